/*
 * Holds inspector settings for a required Button component; Start is empty, so no code here reads
 * them.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Button))]
public class ButtonVerifyByCOPPA : MonoBehaviour {

	[SerializeField]
	protected Button targetButton;

	[SerializeField]
	protected bool isDeactive;

	[SerializeField]
	protected bool includedImageSetter;


	void Start () {
	}
}
