/*
 * Button group with a main button that can expand into extra buttons. A second click within 0.5 s,
 * or holding the main button for 0.3 s, shows the extras, and they collapse again when the 1.5 s
 * showing timer fires. Clicks while the group is expanded restart that timer. Subclasses report
 * how many buttons are affordable through GetActiveButtonCount; those buttons look active and the
 * rest look inactive. Timers are stopped when the object is disabled.
 */
using CalviNor;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public abstract class MultiButton : MonoBehaviour
{
	[SerializeField]
	protected AdvanceButton[] buttons;

	protected Timer showingTimer = new Timer(1.5f);

	protected Timer showDetectTimer = new Timer(0.5f);

	protected Timer holdDetectTimer = new Timer(0.3f);

	protected bool isInit;

	/// <summary>
	/// Number of visible buttons, counting the main one; 1 means collapsed.
	/// </summary>
	protected int showingButton = 1;

	public bool AllowMultipleButton = true;

	protected abstract int GetActiveButtonCount();

	public Button MainButton
	{
		get
		{
			return buttons[0];
		}
	}

	public int ButtonCount
	{
		get
		{
			return buttons.Length;
		}
	}

	#region MonoBehaviour methods
	protected virtual void Start()
	{
		isInit = true;
		for(int i = 0; i < buttons.Length; i++)
		{
			int id = i; //To resolve the problem that Unity lost the i value
			buttons[i].onClick.AddListener(()=>{OnButtonClick(id);});
			buttons[i].OnPointerDownEvent.AddListener(OnButtonDown);
			buttons[i].OnPointerUpEvent.AddListener(OnButtonUp);
		}
		// Set to the full length so that HideExtraButtons deactivates every extra button, whatever
		// the scene left active.
		showingButton = buttons.Length;
		HideExtraButtons();
		holdDetectTimer.OnTimeIsUp += OnHoldEnd;
		showingTimer.OnTimeIsUp += OnShowingEnd;
	}

	void OnEnable()
	{
		// OnEnable runs before Start on the first activation, so isInit skips the reset until the
		// listeners are attached.
		if(isInit)
		{
			showingButton = buttons.Length;
			HideExtraButtons();
		}
	}

	void OnDisable()
	{
		StopAllTimer();
	}
	#endregion

	#region behavior methods

	protected virtual void OnButtonClick(int id)
	{
		if(buttons.Length > 1)
		{
			// With the group expanded, a click only keeps it open; otherwise the first click
			// starts the 0.5 s window and a second click inside that window expands the group.
			if(showingButton > 1)
			{
				showingTimer.Reset();
			}
			else if(showDetectTimer.IsCounting)
			{
				ShowExtraButton();
				showDetectTimer.StopTimer();
			}
			else
			{
				showDetectTimer.Reset();
				showDetectTimer.StartTimer();
			}
		}
	}

	protected virtual void OnButtonDown(AdvanceButton sender)
	{
		// The hold timer runs only while collapsed, and releasing the button stops it before it
		// fires.
		if(showingButton == 1)
		{
			holdDetectTimer.Reset();
			holdDetectTimer.StartTimer();
		}
	}

	protected virtual void OnButtonUp(AdvanceButton sender)
	{
		holdDetectTimer.StopTimer();
	}

	protected virtual void OnHoldEnd(int id)
	{
		ShowExtraButton();
	}

	protected virtual void ShowExtraButton()
	{
		if(AllowMultipleButton)
		{
			var activeBtnCount = GetActiveButtonCount();
			// Shows the affordable buttons plus one more, capped at the button count. With 3
			// buttons and 1 affordable, the main button and the +10 button are shown, and +10
			// looks inactive.
			showingButton = Mathf.Min(activeBtnCount + 1, buttons.Length);
			ShowButton(showingButton);
			UpdateActiveButton(activeBtnCount);
			showingTimer.Reset();
			showingTimer.StartTimer();
		}
	}

	protected virtual void OnShowingEnd(int id)
	{
		HideExtraButtons();
	}

	protected virtual void HideExtraButtons()
	{
		for(int i = 1; i < showingButton && i < buttons.Length; i++)
		{
			buttons[i].gameObject.SetActive(false);
		}
		showingButton = 1;
	}

	protected virtual void ShowButton(int count)
	{
		for(int i = 1; i < count && i < buttons.Length; i++)
		{
			buttons[i].gameObject.SetActive(true);
		}
	}

	protected virtual void UpdateActiveButton(int activeButton)
	{
		for(int i = 0; i < activeButton; i++)
		{
			buttons[i].SetApparenceActive(true);
		}
		// Only visible buttons beyond the affordable count are set inactive, so this runs after
		// showingButton is updated.
		for(int i = activeButton; i < showingButton; i++)
		{
			buttons[i].SetApparenceActive(false);
		}
	}

	public virtual int UpdateActiveButton()
	{
		var activeBtnCount = GetActiveButtonCount();
		UpdateActiveButton(activeBtnCount);
		return activeBtnCount;
	}

	public virtual void Refresh()
	{
		StopAllTimer();
		HideExtraButtons();
	}

	protected virtual void StopAllTimer()
	{
		showingTimer.StopTimer();
		showDetectTimer.StopTimer();
		holdDetectTimer.StopTimer();
	}
	#endregion behavior methods
}
