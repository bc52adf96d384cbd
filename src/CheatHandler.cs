/*
 * Records each detected cheat in saved counters and an analytics event, and can show a test popup
 * that names the cheat method.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CalviNor;

public class CheatHandler : MonoBehaviour {

	public CheatHandler () {
		
	}

	public void CheatHandle (string cheatMethod) {
		// Every report raises the total count; only the three known method strings also raise a
		// per-method counter, and any other string falls through.
		GameSave.CheatCount++;
		Debug.Log ("Cheated by method - " + cheatMethod);

		switch (cheatMethod) {
		case "Obscured Cheating":
			GameSave.ObscuredCheatCount++;
			break;
		case "Injection":
			GameSave.InjectionCount++;
			break;
		case "Speed Hack":
			GameSave.SpeedHackCount++;
			break;
		}

		// The analytics event carries the method name and the updated total, so the third report
		// sends CheatCount "3".
		Dictionary<string, string> detailsDic = new Dictionary<string, string> ();
		detailsDic.Add ("CheatMethod", cheatMethod);
		detailsDic.Add ("CheatCount", GameSave.CheatCount.ToString ());
		PluginWrapper.Instance.LogFlurryEvent ("Cheat", detailsDic);

	}

	public void CheatNotice (string method) {
		Hashtable property = new Hashtable ();
		property[PopupProperty.Title] = "Cheat Detaction";
		property [PopupProperty.Description] = "Cheated by method - " + method + "\n (This is only for cheat test)";
		property [PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab (PopupPrefab.SimplePopup);
		property[PopupProperty.CrossButton] = new ButtonFormat();
		SceneInstance<PopupManager>.Instance.ShowPopup (property);
	}
}
