/*
 * Runs the task tutorial. Start resumes at the task index stored in GameSave.TaskTutorial, or
 * destroys the object when that index is -1 or past the last task. ActionController events feed
 * progress into the current step, and each step Id listens to one kind of event. Reaching the
 * target stops checking and shows a popup whose completion callback is Next, which moves on to the
 * next step or task; after the last task the object is destroyed.
 */
using UnityEngine;
using System.Collections;
using CalviNor;
using CalviNor.UIAnimation;
using CalviNor.AssetConfig;

public class TaskHandler : SceneInstance<TaskHandler> {

    /// <summary>
    /// Task indexes run from 0 to 3, and reaching 4 ends the tutorial.
    /// </summary>
    public const int TotalTask = 4;

    [SerializeField]
    protected ProgressBar previewBar;
    [SerializeField]
    UITweenFadeCrossAnimation transition;
    
    bool isShown = false;

    protected TaskData currentTask;
    protected TaskStep currentStep;
    protected int currentTaskIndex;
    protected int currentStepIndex;
    protected int currentProgress;
    /// <summary>
    /// Cleared while a finished step waits on its popup, so events arriving then are ignored until
    /// Next sets it again.
    /// </summary>
    protected bool isChecking = false;

    public event MethodIntInt OnTaskUpdate;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        ActionController.OnMainCurrencyIncreased += OnMainCurrencyIncreased;
        ActionController.OnRelicsIncreased += OnRelicsIncreased;
        ActionController.OnHeroPurchased += OnHeroPurchased;
        ActionController.OnArtifactPurchased += OnArtifactPurchased;
        ActionController.OnActiveSkillUpgraded += OnActiveSkillUpgraded;
        ActionController.OnActiveSkillUsed += OnActiveSkillUsed;
        ActionController.OnHeroUpgraded += OnHeroUpgraded;
    }

    void OnDisable()
    {
        ActionController.OnMainCurrencyIncreased -= OnMainCurrencyIncreased;
        ActionController.OnRelicsIncreased -= OnRelicsIncreased;
        ActionController.OnHeroPurchased -= OnHeroPurchased;
        ActionController.OnArtifactPurchased -= OnArtifactPurchased;
        ActionController.OnActiveSkillUpgraded -= OnActiveSkillUpgraded;
        ActionController.OnActiveSkillUsed -= OnActiveSkillUsed;
        ActionController.OnHeroUpgraded -= OnHeroUpgraded;
    }

    void OnMainCurrencyIncreased(double n)
    {
        // The first currency gain fades the panel in, even on task 0, where Start leaves it
        // hidden.
        if (!isShown)
        {
            transition.FadeIn();
            isShown = true;
        }
        if (isChecking)
        {
            // Steps 0 and 2 track the current main currency amount, truncated to int, rather than
            // summing the increases.
            if (currentStep.Id == 0 || currentStep.Id == 2)
            {
                currentProgress = (int)DataCenter.Instance.MainCurrency;
                UpdateProgress();
            }
        }
    }

    void OnHeroUpgraded(int id, int amout)
    {
        // Only upgrades of hero id 0 count, and each adds the reported amount, so an amount of 3
        // moves progress by 3.
        if (isChecking && currentStep.Id == 1 && id == 0)
        {
            currentProgress += amout;
            UpdateProgress();
        }
    }

    void OnHeroPurchased(int n)
    {
        // Steps 3, 4, 5 and 7 count one per event, and the event's argument is ignored.
        if (isChecking && currentStep.Id == 3)
        {
            currentProgress++;
            UpdateProgress();
        }
    }

    void OnActiveSkillUpgraded(int n)
    {
        if (isChecking && currentStep.Id == 4)
        {
            currentProgress++;
            UpdateProgress();
        }
    }

    void OnActiveSkillUsed(int n)
    {
        if (isChecking && currentStep.Id == 5)
        {
            currentProgress++;
            UpdateProgress();
        }
    }

    void OnRelicsIncreased(long n)
    {
        // Step 6 mirrors the current Relics value, as the currency steps do.
        if (isChecking && currentStep.Id == 6)
        {
            currentProgress = (int)DataCenter.Instance.Relics;    
            UpdateProgress();
        }
    }

    void OnArtifactPurchased(int n)
    {
        if (isChecking && currentStep.Id == 7)
        {
            currentProgress++;
            UpdateProgress();
        }
    }

	// Use this for initialization
	void Start () {
        currentTaskIndex = GameSave.TaskTutorial;
        // A stored value of 4 or more, or -1, means no task is left, so the handler removes
        // itself.
        if (currentTaskIndex < TotalTask && currentTaskIndex != -1)
        {
            // Past task 0 the panel fades in at once; on task 0 it waits for the first currency
            // gain.
            if (GameSave.TaskTutorial > 0 && !isShown)
            {
                isShown = true;
                transition.FadeIn();
            }
            currentTask = DataCenter.TaskDic[currentTaskIndex];
            currentStepIndex = 0;
            currentStep = currentTask.StepList[currentStepIndex];
            isChecking = true;
            RefreshUI();
        }
        else
        {
            Destroy(gameObject);
        }
	}
	
	/// <summary>
	/// Example: with Target 5 and progress going from 4 to 5, the bar shows 5/5, checking stops and
	/// the step completes, and OnTaskUpdate is not raised for that update.
	/// </summary>
	public void UpdateProgress()
    {
        RefreshUI();
        if (currentProgress >= currentStep.Target)
        {
            isChecking = false;
            OnStepCompleted();
        }
        if (isChecking && OnTaskUpdate != null)
        {
            OnTaskUpdate(currentStepIndex, currentProgress);
        }
    }

    public void RefreshUI()
    {
        // Fill is progress over target: 3 of 10 gives 0.3, with the step's ShortCut text and
        // "3/10" on the next line.
        previewBar.UpdateProgress((float)currentProgress / currentStep.Target, currentStep.ShortCut + "\n" + currentProgress + "/" + currentStep.Target);
    }

    public void OnStepCompleted()
    {
        // Passing Next as the popup's completion callback holds the move to the next step until
        // that callback runs.
        ShowProgress(Next);
    }

    /// <summary>
    /// Within a task, moves to the next step and refreshes the bar. At the end of the step list,
    /// opens the next task, resets progress and shows its popup with no callback. Past the last
    /// task, destroys the handler.
    /// </summary>
    public void Next()
    {
        currentStepIndex ++;
        if (currentStepIndex >= currentTask.StepList.Count)
        {
            currentTaskIndex++;
            if (currentTaskIndex < TotalTask)
            {
                currentTask = DataCenter.TaskDic[currentTaskIndex];
                currentStepIndex = 0;
                currentStep = currentTask.StepList[currentStepIndex];
                currentProgress = 0;
                RefreshUI();
                isChecking = true;
                ShowProgress();
            }
            else
            {
                Destroy(gameObject);
            }
        } else
        {
            currentStep = currentTask.StepList[currentStepIndex];
            currentProgress = 0;
            RefreshUI();
            isChecking = true;
        }
    }

    public void ShowProgress()
    {
        ShowProgress(null);
    }

    /// <summary>
    /// Updates an open task popup in place with the new info; otherwise queues a new task popup
    /// built from its prefab.
    /// </summary>
    public void ShowProgress(MethodVoid callback)
    {
        TaskInfo info = new TaskInfo();
        info.Id = currentTask.Id;
        info.CurrentStep = currentStepIndex;
        info.CurrentProgress = currentProgress;
        info.CompletedCallBack = callback;
        if (TaskPopup.IsShowing)
        {
            Hashtable values = new Hashtable();
            values["info"] = info;
            TaskPopup.Instance.UpdateInfo(values);
        }
        else
        {
            Hashtable infoValues = new Hashtable();
            infoValues["info"] = info;    
            infoValues[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.TaskPopup);
            PopupManager.Instance.AddPopupToQueueAndShow(infoValues);
        }
    }
}

/// <summary>
/// Snapshot passed to the task popup under the "info" key; CompletedCallBack is Next after a
/// finished step and null when a new task is announced.
/// </summary>
public class TaskInfo
{
    public int Id;
    public int CurrentStep;
    public int CurrentProgress;
    public MethodVoid CompletedCallBack;
}
