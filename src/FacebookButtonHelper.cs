/*
 * Keeps a button's label in step with the Facebook login state by checking it every frame and
 * relabeling on change. On click it either starts a login with publish permission or logs out.
 */
using UnityEngine;
using CalviNor;
public class FacebookButtonHelper : MonoBehaviour {

	[SerializeField]
	protected TMProLocalize facebookText;

	protected bool isLoggedIn;



	void OnEnable()
	{
		if (Facebook.Unity.FB.IsLoggedIn) {
			facebookText.Key = "txt_logout";
		} else {
			facebookText.Key = "txt_login";
		}
		isLoggedIn = Facebook.Unity.FB.IsLoggedIn;
	}

	// Update is called once per frame
	void Update () {
		// The cached state means the label is rebuilt only when the login status actually changes.
		if (isLoggedIn != Facebook.Unity.FB.IsLoggedIn) {
			OnEnable();
		}
	}

	public void FacebookButtonClick()
	{
		if (!Facebook.Unity.FB.IsLoggedIn) {
			SocialMenu.Instance.FBLoginWithPublishPermission ();
		} else {
			SocialMenu.Instance.OnLogoutButtonClicked ();
		}
	}
}
