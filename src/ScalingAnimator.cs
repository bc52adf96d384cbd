/*
 * Pop effect: Play resets progress, and each update then shrinks the object from size back to
 * normal scale over duration seconds.
 */
using UnityEngine;

public class ScalingAnimator : AnimatingUpdater
{
	[SerializeField] protected float duration = 0.4f;
	[SerializeField] protected float size = 1.1f;
	/// <summary>
	/// 999 starts past any usual duration, so nothing animates until Play is called.
	/// </summary>
	private float progress = 999;

	public void Play()
	{
		progress = 0f;
	}

	protected override void UpdateProgress(float deltaTime)
	{
		if(progress < duration)
		{
			progress += deltaTime;

			// With size 1.1 and duration 0.4, progress 0.2 gives scale 1.05; Lerp clamps its
			// factor, so the last step lands on exactly 1.
			transform.localScale = Vector3.one * Mathf.Lerp(size, 1, (progress/duration));
		}
	}
}
