/*
 * Shows the sprite that matches a button status on the Image of the same object. Each of the three
 * statuses has its own serialized sprite. If that sprite is unassigned, the Image keeps its
 * current sprite. SetUIActive maps true to Normal and false to Deactive.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Image))]
public class ImageSetter : StatusSetter
{
	[SerializeField]
	protected Sprite normalSprite;
	[SerializeField]
	protected Sprite activeSprite;
	[SerializeField]
	protected Sprite deactiveSprite;

	[SerializeField]
	protected bool setNativeSize;
	protected Image target;

	#region Properties

	public Sprite NormalSprite
	{
		get { return normalSprite; }
		set { normalSprite = value; }
	}
	public Sprite ActiveSprite
	{
		get { return activeSprite; }
		set { activeSprite = value; }
	}
	public Sprite DeactiveSprite
	{
		get { return deactiveSprite; }
		set { deactiveSprite = value; }
	}
	public Image Target
	{
		// Fetches the Image once and caches it; RequireComponent makes sure the object has one.
		get
		{
			if(target == null)
			{
				target = GetComponent<Image>();
			}
			return target;
		}
	}
	#endregion

	#region Public methodss

	public override void SetStatus(ButtonStatus status)
	{
		switch(status)
		{
		case ButtonStatus.Normal:
			if(normalSprite)
			{
				Target.sprite = normalSprite;
			}
			break;
		case ButtonStatus.Active:
			if(activeSprite)
			{
				Target.sprite = activeSprite;
			}
			break;
		case ButtonStatus.Deactive:
			if(deactiveSprite)
			{
				Target.sprite = deactiveSprite;
			}
			break;
		}
		// Native size is reapplied even when no sprite was changed, for example when the status
		// sprite is unassigned.
		if(setNativeSize)
		{
			Target.SetNativeSize();
		}
	}

	public override void SetUIActive(bool isActive)
	{
		if(isActive)
		{
			SetStatus(ButtonStatus.Normal);
		}
		else
		{
			SetStatus(ButtonStatus.Deactive);
		}
	}
	#endregion
}
