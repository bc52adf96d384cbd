/*
 * Component that stores two endpoint vectors, p0 and p1, and has no behavior.
 */
using UnityEngine;

public class Line : MonoBehaviour {

	public Vector3 p0, p1;
}
