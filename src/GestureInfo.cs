/*
 * Shows the bonus for a recognized gesture shape: its icon and a DPS label built from DataCenter's
 * gesture DPS modifier. Reset hides the label, stops the animator and collapses the bar. The label
 * stays hidden until OnBarOpened is called, and the animator stays off until PlayAnimator is
 * called.
 */
using TMPro;
using CalviNor.UIAnimation;
using UnityEngine;
using UnityEngine.UI;

public class GestureInfo : MonoBehaviour {

	[SerializeField]protected Image icon;
    [SerializeField] protected TextMeshProUGUI valueText;
	[SerializeField]protected UITweenPopupAnimation transitionAnimation;
	[SerializeField]protected Animator animator;

	[SerializeField]protected RectTransform bar;
	[SerializeField]protected GameObject tail;

    public void Reset(GestureShape shape)
    {
        animator.enabled = false;
        valueText.enabled = false;
        bar.sizeDelta = new Vector2(0, 0);

		PatternData patternData = null;
		// A shape with no pattern entry keeps the previous icon and text.
		if(DataCenter.PatternDataMapDic.TryGetValue(shape, out patternData))
		{
			this.SetInfo(
            	GestureDetector.Sprites.GetSpriteByName(patternData.UIImage)
            , "+"+ DataCenter.Instance.GestureDPSModifier.ToPercentage() + " DPS");
		}
    }

	public void SetInfo(Sprite icon, string sValue)
	{
		this.icon.sprite = icon;
		this.valueText.text = sValue;
	}

    public void OnBarOpened()
    {
        valueText.enabled = true;
    }

    public void PlayAnimator()
    {
        animator.enabled = true;
    }

	public void FadeIn(){
		transitionAnimation.FadeIn();
	}

	public void FadeOut(){
		transitionAnimation.FadeOut();
	}

    public void SetEffectActive(bool isActive)
    {
        // The tail effect and the icon are shown one at a time.
        tail.SetActive(isActive);
        icon.enabled = !isActive;
    }
}
