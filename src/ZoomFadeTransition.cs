using UnityEngine;
using UnityEngine.UI;

public class ZoomFadeTransition : MonoBehaviour
{
	/// <summary>
	/// Image on which this transition would apply to
	/// </summary>
	[SerializeField] private Image targeImage;

	/// <summary>
	/// Animator that drives this transition from black to defined image
	/// </summary>
	[SerializeField] private Animator transitionAnimator;

	Sprite replaceImage;

	/// <summary>
	/// The sprite is stored so that the animation can swap it in mid-transition through
	/// ImageChange.
	/// </summary>
	public void PlayTransition(Sprite sprite)
	{
		replaceImage = sprite;
		transitionAnimator.enabled = true;
		transitionAnimator.Play("ZoomFade", -1, 0f);
	}

	public void ImageChange() 
	{
		// A null sprite leaves the current image in place.
		if (replaceImage != null)
		{
			targeImage.sprite = replaceImage;
		}
	}

	public void End() 
	{ 
		// Disabling the animator leaves the image at its final animated state.
		transitionAnimator.enabled = false; 
	}
}
