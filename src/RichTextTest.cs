/*
 * Holds a serialized Text reference; its Start and Update methods are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class RichTextTest : MonoBehaviour {
	[SerializeField]
	Text textField;

	void Start () {
	}
	
	void Update () {
	
	}
}
