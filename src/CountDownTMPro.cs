/*
 * TextMeshPro version of the countdown label, whose FormatType chooses how the remaining seconds
 * are formatted before they are shown.
 */
using UnityEngine;
using CalviNor;
using TMPro;

[RequireComponent(typeof(TextMeshProUGUI))]
public class CountDownTMPro : CountDownText {

	[SerializeField]
	protected TextMeshProUGUI countdownText;

	//only use for "countdown" or  "countdownSimple"
	string formatType = string.Empty;

	public string FormatType {
		get {
			return formatType;
		}
		set {
			formatType = value;
		}
	}

	protected override void SetText(string message) {
		countdownText.text = message;
	}

	/// <summary>
	/// "countdown" and "countdownSimple" repeat the base end check but use their own formatting
	/// extensions; any other value, including the empty default, uses the base time format.
	/// </summary>
	public override  void TimeUpdate () {
		switch(formatType){
		case "countdown":
			if(System.DateTime.Now > target){
				End ();
			}else{
				System.TimeSpan s = target - System.DateTime.Now;
				SetText(((int)s.TotalSeconds).ToCountdownFormat());
			}
			break;
		case "countdownSimple":
			if(System.DateTime.Now > target){
				End ();
			}else{
				System.TimeSpan s = target - System.DateTime.Now;
				SetText(((int)s.TotalSeconds).ToCountdownSimpleFormat());
			}
			break;
		default:
			base.TimeUpdate();
			break;
		}
	}
}
