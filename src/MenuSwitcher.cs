/*
 * Cross-fades between a row of panels so that one is visible at a time. It can also mark matching
 * tab images and labels as Normal for the open panel and Deactive for the rest. On Start it can
 * show only the default panel and deactivate the others. Switch fades out the current panel and
 * fades in the new one, and the callback gets the new index only when the index actually changes.
 */
using UnityEngine;
using CalviNor.UIAnimation;
using UnityEngine.Events;

[System.Serializable]
public class MenuCallback : UnityEvent<int>
{
}

public class MenuSwitcher: MonoBehaviour
{
	[SerializeField]
	protected UITweenFadeCrossAnimation[] transitions;

	[SerializeField]
	protected bool fadeInOnStart;

	[SerializeField]
	protected bool resetTransitionInitStatus;

	[SerializeField]
	protected int defaultIndex;

	[SerializeField]
	protected MenuCallback callback;

	[SerializeField]
	protected ImageSetter[] imageSetters;

	[SerializeField]
	protected StatusSetter[] textSetters;

	[SerializeField]
	protected bool isSetButton;

	/// <summary>
	/// Starts at 0 unless fadeInOnStart copies defaultIndex here, so a switch before that treats
	/// panel 0 as current.
	/// </summary>
	protected int currentIndex;

	public void SetDefaultIndex(int i)
	{
		defaultIndex = i;
	}

	protected virtual void Start()
	{
		if(fadeInOnStart)
		{
			for(int i = 0; i < transitions.Length; i++)
			{
				if(i == defaultIndex)
				{
					if(resetTransitionInitStatus)
					{
						transitions[i].SetInitStatus(false, false);
					}
					if(!transitions[i].gameObject.activeSelf)
					{
						transitions[i].gameObject.SetActive(true);
					}
					transitions[i].FadeIn();
					// imageSetters and textSetters are indexed like transitions, so when
					// isSetButton is set they need at least as many entries.
					if(isSetButton)
					{
						imageSetters[i].SetStatus(ButtonStatus.Normal);
						textSetters[i].SetStatus(ButtonStatus.Normal);
					}
				}
				else
				{
					if(resetTransitionInitStatus)
					{
						transitions[i].SetInitStatus(true, true);
					}
					if(transitions[i].gameObject.activeSelf)
					{
						transitions[i].gameObject.SetActive(false);
					}
					if(isSetButton)
					{
						imageSetters[i].SetStatus(ButtonStatus.Deactive);
						textSetters[i].SetStatus(ButtonStatus.Deactive);
					}
				}
			}
			currentIndex = defaultIndex;
		}
	}

	public virtual void Switch(int index)
	{
		// Requesting the panel already shown does nothing and raises no callback.
		if(currentIndex != index)
		{
			transitions[currentIndex].FadeOut();
			if(!transitions[index].gameObject.activeSelf)
			{
				transitions[index].gameObject.SetActive(true);
			}
			transitions[index].FadeIn();
			if(isSetButton)
			{
				imageSetters[currentIndex].SetStatus(ButtonStatus.Deactive);
				textSetters[currentIndex].SetStatus(ButtonStatus.Deactive);
				imageSetters[index].SetStatus(ButtonStatus.Normal);
				textSetters[index].SetStatus(ButtonStatus.Normal);
			}
			currentIndex = index;
			if(callback != null)
			{
				callback.Invoke(index);
			}
		}
	}
}
