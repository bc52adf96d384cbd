/*
 * Runs the game services popup with two cross-fading pages, a main page and a cloud save page,
 * indexed by the GameServicesPage values. The Back action returns from cloud save to the main page
 * before closing, and the buttons start login flows through GPGSController or the login button.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviNor;
using CalviNor.UIAnimation;

public class GameServicesPopup : SimplePopup {
	public enum GameServicesPage{
		MainPage,
		CloudSave
	}
	[SerializeField]
	private Localize title;

	/// <summary>
	/// Must be ordered like GameServicesPage, since page indices are the enum values cast to int.
	/// </summary>
	[SerializeField]
	private UITweenFadeCrossAnimation[] pages;

	[SerializeField]
	private GameServicesLoginButton loginButton;
	
	private GameServicesPage currentPage = GameServicesPage.MainPage;
	
	public void SwitchPage(int pageIndex){
		int index = (int)currentPage;
		// Switching to the current page only plays the click sound. Otherwise the target is
		// activated if needed before fading in, so its fade can run.
		if(index!=pageIndex){
			if(!pages[pageIndex].gameObject.activeSelf){
				pages[pageIndex].gameObject.SetActive(true);
			}
			pages[pageIndex].FadeIn();
			pages[index].FadeOut();
			currentPage = (GameServicesPage)pageIndex;
		}
		SoundManager.Instance.Play("UIButtonClick");
	}

	public override void BackAction(){
		if(currentPage == GameServicesPage.MainPage)
			base.BackAction();
		else
			SwitchPage((int)GameServicesPage.MainPage);
	}
	
	public void OnLeaderboardsButtonPressed(){
		SceneInstance<GPGSController>.Instance.LoginInWithAction(GPGSAction.Leaderboard);
	}

	public void OnAchievementsButtonPressed() {
		SceneInstance<GPGSController>.Instance.LoginInWithAction(GPGSAction.Achievement);
	}

	public void OnCloudSaveButtonPressed() {
		SwitchPage((int)GameServicesPage.CloudSave);
	}

	public void OnLoginButtonPressed() {
		if(loginButton) {
			loginButton.OnClick();
		}
		// The popup closes after the login button is clicked, whether or not a login button is
		// assigned.
		this.Close();
	}
}
