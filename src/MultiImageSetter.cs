/*
 * Works like ImageSetter, but on Android it takes its sprites from a second set of three. On other
 * platforms, and for any status without a sprite in the Android set, the behaviour is the same as
 * the base class. SetUIActive in the base class calls SetStatus, so it also follows this platform
 * choice.
 */
using UnityEngine;
using UnityEngine.UI;


public class MultiImageSetter : ImageSetter
{
	[SerializeField]
	protected Sprite googleNormalSprite;
	[SerializeField]
	protected Sprite googleActiveSprite;
	[SerializeField]
	protected Sprite googleDeactiveSprite;

	#region Public methodss

	public override void SetStatus(ButtonStatus status)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			SetAndroidStatus(status);
		}
		else
		{
			base.SetStatus(status);
		}
	}

	/// <summary>
	/// This path doesn't reapply native size, even when setNativeSize is set.
	/// </summary>
	public virtual void SetAndroidStatus(ButtonStatus status)
	{
		switch(status)
		{
		case ButtonStatus.Normal:
			if(googleNormalSprite)
			{
				Target.sprite = googleNormalSprite;
			}
			break;
		case ButtonStatus.Active:
			if(googleActiveSprite)
			{
				Target.sprite = googleActiveSprite;
			}
			break;
		case ButtonStatus.Deactive:
			if(googleDeactiveSprite)
			{
				Target.sprite = googleDeactiveSprite;
			}
			break;
		}
	}
	#endregion
}
