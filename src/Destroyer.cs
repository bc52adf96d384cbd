/*
 * Exposes a public method that destroys this component's own GameObject when called.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour {


	public Destroyer () {

	}
	public void DestroyObject () {
		GameObject.Destroy (this.gameObject);
	}

}
