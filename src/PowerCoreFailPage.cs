/*
 * Switches the power core failure page between a connection view and a time view. Each view turns
 * on its own pair of texts, turns off the other pair, and loads its sprite from
 * PowerCoreController.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class PowerCoreFailPage : MonoBehaviour {
	public static PowerCoreFailPage Instance;

	[SerializeField]
	private Image failImage;
	[SerializeField]
	private TextMeshProUGUI connectionText;
	[SerializeField]
	private Text connectionText1;
	[SerializeField]
	private TextMeshProUGUI timeText;
	[SerializeField]
	private Text timeText1;

	void Awake(){
		Instance = this;
	}
	
	public void SetFailPage(int id){
		string spriteName = string.Empty;
		// Id 0 shows the connection failure and id 1 the time failure. Any other id changes
		// nothing, including the image.
		switch(id){
		case 0:
			spriteName = "img_connection";
			connectionText.enabled = true;
			connectionText1.enabled = true;
			timeText.enabled = false;
			timeText1.enabled = false;
			break;
		case 1:
			spriteName = "img_time";
			connectionText.enabled = false;
			connectionText1.enabled = false;
			timeText.enabled = true;
			timeText1.enabled = true;
			break;
		}
		if(spriteName != string.Empty)
			failImage.sprite = PowerCoreController.Instance.Sprites.GetSpriteByName(spriteName);
	}
}
