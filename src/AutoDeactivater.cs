/*
 * Runs a one-shot timer that calls a stored callback, clears it, and then turns this GameObject
 * off. Set must come before Play to replace the default one-second wait.
 */
using UnityEngine;

using System.Collections;

public class AutoDeactivater : MonoBehaviour {
	public delegate void DeactivateCallback ();

	protected DeactivateCallback callback;

	protected float waitTime = 1.0f;

	protected bool isCounting;

	public void Set (DeactivateCallback callback, float time) {
		this.callback = callback;
		this.waitTime = time;
	}

	public void Play () {
		// Play does nothing while a count is already running or while this component is not active
		// and enabled.
		if (!isCounting && isActiveAndEnabled) {
			isCounting = true;
			StartCoroutine (Count ());
		}
	}

	void OnDisable () {
		// Resets the flag so that Play can start a new count after the object has been turned off.
		isCounting = false;
	}

	IEnumerator Count () {
		yield return new WaitForSeconds (waitTime);
		if(callback != null) {
			callback.Invoke ();
			callback = null;
		}
		isCounting = false;
		gameObject.SetActive (false);
	}

}
