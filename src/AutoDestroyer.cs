/*
 * Destroys its own GameObject once a serialized delay has passed after Start, half a second by
 * default.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroyer : MonoBehaviour {

	[SerializeField]
	protected float time = 0.5f;

	IEnumerator Start () {
		yield return new WaitForSeconds (time);
		Destroy (gameObject);
	}
}
