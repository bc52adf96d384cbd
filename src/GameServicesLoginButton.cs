/*
 * Labels the button login or logout from the social user's authentication state each time it is
 * enabled. On click it either starts authentication through GPGSController or logs out.
 */
using UnityEngine;
using UnityEngine.UI;
using Cache;

public class GameServicesLoginButton : MonoBehaviour {

	Button button;

	// Use this for initialization
	void Awake () {
		button = GetComponent<Button> ();
	}
	void OnEnable()
	{
		if (button) {
			button.GetComponentInChildren<Text> ().SetLocalization (Social.Active.localUser.authenticated ? "txt_logout" : "txt_login");
		}
	}

	public void OnClick()
	{
		if (!Social.Active.localUser.authenticated) {
			GPGSController.Instance.LoginInWithAction ((int)GooglePlayServiceType.Authentication);
		} else {
			GPGSController.Instance.LogoutGameService ();

		}
	}

}
