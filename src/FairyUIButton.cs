/*
 * Holds references to a fairy button and its time label for other components to use.
 */
using UnityEngine;
using UnityEngine.UI;
public class FairyUIButton : MonoBehaviour {
	public Text TimeText;
	public Button FairyButton;
}
