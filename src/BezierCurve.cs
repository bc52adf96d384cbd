/*
 * Holds the control points of one cubic curve in local space and maps Bezier results into world
 * space through this object's transform. Reset seeds a straight line along local x.
 */
using UnityEngine;

public class BezierCurve : MonoBehaviour {
	
	/// <summary>
	/// Indices 0 to 3 are read, so the array needs at least four entries.
	/// </summary>
	public Vector3[] points;

	public Vector3 GetPoint (float t) {
		return transform.TransformPoint(Bezier.GetPoint(points[0], points[1], points[2], points[3], t));
	}

	public Vector3 GetVelocity (float t) {
		// Subtracting transform.position after TransformPoint cancels the translation, leaving
		// only rotation and scale on the derivative.
		return transform.TransformPoint(Bezier.GetFirstDerivative(points[0], points[1], points[2], points[3], t)) - transform.position;
	}
	
	public Vector3 GetDirection (float t) {
		return GetVelocity(t).normalized;
	}
	
	public void Reset () {
		points = new Vector3[] {
			new Vector3(1f, 0f, 0f),
			new Vector3(2f, 0f, 0f),
			new Vector3(3f, 0f, 0f),
			new Vector3(4f, 0f, 0f)
		};
	}
}
