/*
 * Shows a fairy bonus icon, value and countdown. OnCounting and OnTimeIsUp are shaped as timer
 * callbacks: the first updates the time text each tick, and the second fades the panel out when
 * time runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviNor.UIAnimation;
using CalviNor;

public class FairyTimer : MonoBehaviour {

	[SerializeField]protected Image icon;
	[SerializeField]protected Text valueText;
	[SerializeField]protected Text timeText;

	[SerializeField]protected UITweenFadeCrossAnimation transitionAnimation;

    public void OnCounting(float remainTime, float totalTime)
    {
        timeText.text = remainTime.ToTimeFormat();
    }

    public void OnTimeIsUp(int timerId)
    {
        FadeOut();
    }

	public void SetTimer(Sprite icon, string sValue, string sTime)
	{
		this.icon.sprite = icon;
		this.valueText.text = sValue;
		this.timeText.text = sTime;
	}

	public void FadeIn(){
		transitionAnimation.FadeIn();
	}

	public void FadeOut(){
		transitionAnimation.FadeOut();
	}
}
