/*
 * Shows one of four tutorial tasks with its steps and progress. InitPopup sets the static Instance
 * and IsShowing, fills the view through UpdateInfo and subscribes UpdateProgress to task updates;
 * Close undoes these and invokes the task's completion callback. Next works only once the task
 * counts as completed. It animates gems, then either closes on the last task with a callback or
 * passes the callback to RefreshEffect. UpdateProgress depends on data set by UpdateInfo.
 */
using CalviNor;
using CalviNor.UIAnimation;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TaskPopup : SimplePopup
{
    [SerializeField]
    private TextMeshProUGUI taskTitle;

    [SerializeField]
    private Image taskIcon;

    [SerializeField]
    private TextMeshProUGUI taskName;

    [SerializeField]
    private Text taskDescription;

    [SerializeField]
    private Image[] stepIcon;

    [SerializeField]
    private Text[] stepDescription;

    [SerializeField]
    private TaskMainProgress mainProgress;

    [SerializeField]
    private TaskProgressBar[] stepProgressBar;

    [SerializeField]
    private GameObject closeButton;

    [SerializeField]
    private GameObject completedButton;

    [SerializeField]
    private TextMeshProUGUI buttonText;

	[SerializeField]
	private GameObject copyTarget;

    private bool isCompletedTask;

    private bool isCompletedAllTask;

    /// <summary>
    /// The completion callback from TaskInfo, run by Close or through RefreshEffect.
    /// </summary>
    private MethodVoid callback;

    public static TaskPopup Instance;

    private TaskData data;

    /// <summary>
    /// Static so other code can check it without an instance.
    /// </summary>
    public static bool IsShowing = false;

    protected override void InitPopup()
    {
        base.InitPopup();
        IsShowing = true;
        Instance = this;
        UpdateInfo(parameters);
		SceneInstance<TaskHandler>.Instance.OnTaskUpdate += UpdateProgress;
    }

    public override void Close()
    {
        base.Close();
		SceneInstance<TaskHandler>.Instance.OnTaskUpdate -= UpdateProgress;
        IsShowing = false;
        if (callback != null)
        {
            callback();
        }
    }

    public void UpdateInfo(Hashtable parameters)
    {
        TaskInfo info = (TaskInfo)parameters["info"];
        int key = info.Id;
        callback = info.CompletedCallBack;
        data = DataCenter.TaskDic[key];
        // The title shows the task's position, for example Id 0 gives "1/4".
        taskTitle.text = string.Format(Localization.Get(data.Title), info.Id + 1 + "/" + 4);
        taskIcon.sprite = TutorialController.Sprites.GetSpriteByName(data.Icon);
        taskName.text = Localization.Get(data.Name);
        taskDescription.text = Localization.Get(data.Description);
        int completedCount = 0;
        // stepIcon, stepDescription and stepProgressBar need at least as many entries as StepList.
        for (int i = 0; i < data.StepList.Count; i++)
        {
            TaskStep step = data.StepList[i];

            stepIcon[i].sprite = TutorialController.Sprites.GetSpriteByName(step.Icon);
            // "na" means the description has no variable; otherwise the variable is either
            // localized or inserted as it is.
            if (step.DescriptionVariable.Equals("na"))
            {
                stepDescription[i].text = Localization.Get(step.Description);
            }
            else if (step.VariableLocalization)
            {
                stepDescription[i].text = string.Format(Localization.Get(step.Description), Localization.Get(step.DescriptionVariable));
            }
            else
            {
                stepDescription[i].text = string.Format(Localization.Get(step.Description), step.DescriptionVariable);
            }
            
            // Steps before CurrentStep show full, later steps show 0, and the current step shows
            // its ratio, for example progress 3 of target 5 gives 0.6 and "3/5".
            if (i < info.CurrentStep)
            {
                stepProgressBar[i].UpdateProgress(1, step.Target + "/" + step.Target);
                completedCount++;
            }
            else if (i > info.CurrentStep)
            {
                stepProgressBar[i].UpdateProgress(0, 0 + "/" + step.Target);
            }
            else
            {
                float displayProgress = (float)info.CurrentProgress / (float)step.Target;
                stepProgressBar[i].UpdateProgress(displayProgress, info.CurrentProgress + "/" + step.Target);
                if (displayProgress >= 1)
                {
                    completedCount++;
                }
            }
        }
        mainProgress.SetProgress(completedCount);
        // The task counts as completed once at least two steps are done.
        isCompletedTask = completedCount >= 2;
        // Only the fourth task (Id 3 or more) marks all tasks done.
        isCompletedAllTask = isCompletedTask && info.Id >= 3;
        // The close button and the completed button are shown in turn, never together.
        closeButton.SetActive(!isCompletedTask);
        buttonText.text = "<sprite=1> " + Localization.Get(isCompletedAllTask ? "txt_completed_all_task" : "txt_next_task");
        completedButton.SetActive(isCompletedTask);
    }

	public void RefreshEffect(MethodVoid refresh)
	{
		// A copy of copyTarget fades out and destroys itself while the original resets and fades
		// in, so the old content appears to leave as the new arrives; refresh runs right after
		// both animations start.
		GameObject copy = copyTarget.ToInstantiate(copyTarget.transform.parent);
		UITweenFadeCrossAnimation c = copy.GetComponent<UITweenFadeCrossAnimation>();
		c.OnFadeOutCompleted.AddListener(() =>
		{
			Destroy(copy);
		});
		c.FadeOut();

		UITweenFadeCrossAnimation u = copyTarget.GetComponent<UITweenFadeCrossAnimation>();
		u.ResetPosition();
		u.FadeIn();
		if (refresh != null)
		{
			refresh();
		}
	}

	public void UpdateProgress(int step, int progress)
	{
		// Dividing by a float keeps the ratio fractional, for example 3 of 5 gives 0.6.
		stepProgressBar[step].UpdateProgress(progress / (float)data.StepList[step].Target, progress + "/" + data.StepList[step].Target);
	}

	public void Next()
	{
		if (isCompletedTask)
		{
			SceneInstance<CurrencyAnimation>.Instance.FadeIn(Currency.Gem);
			// On the last task, Close runs the callback; otherwise, or when the callback is null,
			// RefreshEffect receives it.
			if (isCompletedAllTask && callback != null)
			{
				Close();
			}
			else
			{
				RefreshEffect(callback);
			}
		}
	}
}
