/*
 * Countdown label that writes its text to a legacy UI Text component.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviNor;

[RequireComponent(typeof(Text))]
public class CountDownUIText : CountDownText {

	[SerializeField]
	protected Text countdownText;

	protected override void SetText(string message) {
		countdownText.text = message;
	}

}
