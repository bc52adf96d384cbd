/*
 * Lets an animation event fire one of several inspector-assigned UnityEvents by index; an index
 * past the end or a null entry does nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimationCallback : MonoBehaviour {

	[SerializeField]
	protected UnityEvent [] Callbacks;

	public void Execute () {
		ExecuteCallback (0);
	}

	public void ExecuteCallback (int index) {
		if (this.Callbacks.Length > index && Callbacks[index] != null) {
			this.Callbacks [index].Invoke ();
		}
	}
}
