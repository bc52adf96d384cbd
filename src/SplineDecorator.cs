/*
 * In Awake, clones every item frequency times and spaces the copies evenly by curve parameter
 * along the spline. It parents the copies under this object and can turn each one to face along
 * the curve.
 */
using UnityEngine;

public class SplineDecorator : MonoBehaviour {

	public BezierSpline spline;

	public int frequency;

	public bool lookForward;

	public Transform[] items;

	void Awake () {
		if (frequency <= 0 || items == null || items.Length == 0) {
			return;
		}
		// An open spline places its last copy at t = 1: frequency 2 with 3 items gives 6 copies at
		// steps of 1/5. A loop uses 1/6 so the last copy does not repeat t = 0.
		float stepSize = frequency * items.Length;
		if (spline.Loop || stepSize == 1) {
			stepSize = 1f / stepSize;
		}
		else {
			stepSize = 1f / (stepSize - 1);
		}
		int index = 0;
		for (int p = 0; p < frequency; p++) {
			for (int i = 0; i < items.Length; i++) {
				Transform item = Instantiate(items[i]);
				Vector3 position = spline.GetPoint(index * stepSize);
				// The clone has no parent yet, so this acts as a world position, and the parent
				// assignment below keeps that placement.
				item.transform.localPosition = position;
				if (lookForward) {
					item.transform.LookAt(position + spline.GetDirection(index * stepSize));
				}
				item.transform.parent = transform;
                index++;
			}
		}
	}
}
