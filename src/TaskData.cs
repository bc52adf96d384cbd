/*
 * Holds a task's text and icon and resolves its step ids into TaskStep objects.
 */
using System.Collections.Generic;

public class TaskData
{
    public int Id { get; set; }

    public string Title { get; set; }

    public string Icon { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public List<TaskStep> StepList { get; private set;}

    /// <summary>
    /// Each assignment rebuilds StepList in the given order from DataCenter.TaskStepDic, so that
    /// table must be filled before step ids are assigned.
    /// </summary>
    public List<int> Step 
    { 
        set
        {
            StepList = new List<TaskStep>();
            for (int i = 0; i < value.Count; i++)
            {
                StepList.Add(DataCenter.TaskStepDic[value[i]]);
            }
        }
    }
}
