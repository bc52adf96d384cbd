/*
 * Scroll view that settles on a grid of snapValue steps. On release, OnEndDrag rewrites the fling
 * velocity so inertia stops near a grid point. LateUpdate waits until both velocity components
 * fall below 15, then zeroes velocity and runs SnapMove to slide the content onto the nearest
 * multiple. A new drag stops any running snap, and isCheckSnap and isSnapping carry this state
 * between the callbacks and the coroutine.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class SnapScrollView : ScrollRect
{
	[SerializeField] protected Vector2 snapValue = new Vector2(100, 100);
	/// <summary>
	/// Seconds a snap takes, since progress grows by deltaTime / snapDuration each frame.
	/// </summary>
	protected float snapDuration = 0.6f;

	protected bool isCheckSnap;
	protected bool isSnapping;

	protected IEnumerator snapThread;

	public override void OnBeginDrag(PointerEventData eventData)
	{
		base.OnBeginDrag(eventData);

		// isSnapping turns true only after snapThread is assigned, so StopCoroutine gets the
		// running coroutine.
		if (isSnapping)
		{
			// Stop Snap Coroutine
			StopCoroutine(snapThread);
			isSnapping = false;
			isCheckSnap = false;
		}

		// A new drag also ends any pending snap check from the previous drag.
		isCheckSnap = false;
	}

	public override void OnEndDrag(PointerEventData eventData)
	{
		base.OnEndDrag(eventData);

		// Start Snap Check
		isCheckSnap = true;

		float x = 0f;
		float y = 0f;

		if (horizontal)
		{
			// The current content position is passed so the predicted stop lands on a multiple in
			// content coordinates.
			x = CorrectVelocity(velocity.x, snapValue.x, content.anchoredPosition.x);
		}

		if (vertical)
		{
			y = CorrectVelocity(velocity.y, snapValue.y, content.anchoredPosition.y);
		}
		
		velocity = new Vector2(x, y);
	}

	protected override void LateUpdate()
	{
		base.LateUpdate();

		if (isCheckSnap)
		{
			// Both axes must be under 15 before snapping. Rounding then picks the nearest
			// multiple, e.g. position −230 with step 100 gives −200.
			if(Mathf.Abs(velocity.x) < 15f)
			{
				if (Mathf.Abs(velocity.y) < 15f)
				{
					isCheckSnap = false;

					// Stop Rigibody Velocity
					velocity = Vector2.zero;
					// Snap
					Vector2 target = new Vector2(Mathf.Round(content.anchoredPosition.x / snapValue.x) * (snapValue.x), Mathf.Round(content.anchoredPosition.y / snapValue.y) * (snapValue.y));

					// Stop Snap MoveTo Co
					snapThread = SnapMove(content.anchoredPosition, target);
					isSnapping = true;
					StartCoroutine(snapThread);
				}
			}
		}
	}

	private IEnumerator SnapMove(Vector2 origin, Vector2 target)
	{
		float progress = 0f;

		while (progress < 1f)
		{
			// Movement starts one frame later. Lerp clamps any progress past 1, and the final
			// assignment puts the content exactly on target.
			yield return new WaitForEndOfFrame();

			progress += Time.deltaTime / snapDuration;
			content.anchoredPosition = Vector2.Lerp(origin, target, progress);
		}

		content.anchoredPosition = target;
		isSnapping = false;
	}

	/// <summary>
	/// Models inertia as v·r^t with r = decelerationRate. thresh is the time until speed drops to
	/// 1, x is the position reached then, and resolve is the distance from offset to the snap
	/// multiple nearest x. The result is about the starting speed whose full deceleration covers
	/// resolve; e.g. r 0.135 (ln ≈ −2) and resolve 100 return 201. A zero velocity returns 0.
	/// </summary>
	protected float CorrectVelocity(float v, float snap, float offset)
	{
		if (v == 0f)
		{
			return 0f;
		}

		float log = Mathf.Log(decelerationRate);
		float thresh = Mathf.Log(1f / Mathf.Abs(v)) / log; 
		float x = v * (Mathf.Pow(decelerationRate, thresh) - 1) / log + offset; 
		float resolve = Mathf.Round(x / snap) * snap - offset; 

		return 1f - resolve * log; 
	}
}
