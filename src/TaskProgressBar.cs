/*
 * A progress bar that shows a tick once progress reaches 1 and enables its animator only on the
 * update that crosses into completion.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskProgressBar : ProgressBar {
	[SerializeField]
	protected Image tick;
	[SerializeField]
	protected Animator animator;
	protected float lastProgress;

	public override void UpdateProgress(float progress, string display){
		base.UpdateProgress (progress, display);

		if (progress >= 1f) {
			tick.enabled = true;
			// Enabled only when the previous value was below 1; later full updates turn the
			// animator off.
			animator.enabled = lastProgress < 1f;
		} else {
			tick.enabled = false;
		}

		lastProgress = progress;
	}
}
