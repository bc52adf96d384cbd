/*
 * Shows progress as an image fill plus a text label, and subclasses may override UpdateProgress.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ProgressBar : MonoBehaviour
{
	[SerializeField] protected Image imageProgress;
	[SerializeField] protected TextMeshProUGUI textProgress;

	public virtual void UpdateProgress(float progress, string display)
	{
		// Unity clamps fillAmount to 0–1, so progress is expected as a fraction, e.g. 0.25 for a
		// quarter.
		imageProgress.fillAmount = progress;
		textProgress.text = display;
	}
}
