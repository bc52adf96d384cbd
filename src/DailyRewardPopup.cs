/*
 * Shows the daily reward popup, with the cell row, the day's icon and its localized description,
 * and a collect button enabled only when DailyRewardHandler reports a reward ready. While enabled
 * it listens to the handler's availability event and re-reads the reward index, quantity and
 * format from the handler and DataCenter. Claiming goes through the handler, then plays an icon
 * transition and a floating text effect before refreshing.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviNor;

public class DailyRewardPopup : SimplePopup
{
	[SerializeField]
	private DailyRewardCellGroup cellGroup;

	[SerializeField]
	private Button collectButton;

	[SerializeField]
	private Text todayRewardDesc;
	[SerializeField]
	private FloatInEffect effect;

	[SerializeField]
	private Image todayRewardIcon;
	[SerializeField]
	private ZoomFadeTransition todayRewardIconTransition;

	/// <summary>
	/// Tracks whether the popup has already shown an available reward, so repeated availability
	/// events for the same index do not refresh the details again.
	/// </summary>
	private bool isRewardAvaliable = false;
	private int currentReward = -1;
	/// <summary>
	/// Kept so the float-in effect can show the same text as the description after a successful
	/// claim.
	/// </summary>
	private string currentRewardDes = string.Empty;

	protected void OnEnable () {
		UpdateInformations();
		UpdateRewardImage();
		// Subscribing only when the handler exists lets the popup open in scenes without one.
		if(SceneInstance<DailyRewardHandler>.Instance != null){
			SceneInstance<DailyRewardHandler>.Instance.OnDailyRewardAvaliable += OnDailyRewardAvaliable;
		}
	}

	protected override void OnDisable (){
		base.OnDisable ();
		if(SceneInstance<DailyRewardHandler>.Instance != null){
			SceneInstance<DailyRewardHandler>.Instance.OnDailyRewardAvaliable -= OnDailyRewardAvaliable;
		}
	}

	protected void OnDailyRewardAvaliable(){
		UpdateCollectButton();
		// The collect button is refreshed on every event, but the details only when the reward
		// index changed or the reward was not yet marked available.
		if(currentReward != SceneInstance<DailyRewardHandler>.Instance.GetCurrentDailyRewardIndex()
		   || !isRewardAvaliable){
			isRewardAvaliable = true;
			UpdateInformations();
			UpdateRewardImage();
		}
	}

	protected void UpdateRewardImage(){
		// Icons are numbered from 1, so index 0 loads "icon_day_1".
		todayRewardIcon.sprite = 
			DailyRewardHandler.Sprites.GetSpriteByName(string.Format("icon_day_{0}",
			                                                         SceneInstance<DailyRewardHandler>.Instance.GetCurrentDailyRewardIndex()+1));
	}

	public void UpdateInformations(){
		cellGroup.UpdateCells();

		currentReward = SceneInstance<DailyRewardHandler>.Instance.GetCurrentDailyRewardIndex();

		DailyRewardData dailyReward = null;
		// If there is no data for the index, the cells are updated but the description and button
		// keep their old state.
		if(!DataCenter.DailyRewardDataDic.TryGetValue(currentReward, out dailyReward)){
			return;
		}

		float quantity = SceneInstance<DailyRewardHandler>.Instance.GetDailyRewardQuantity(currentReward);

		if(dailyReward.VariableFormat == "Percentage"){
			// A "Percentage" quantity is shown as a whole percent, for example 0.5 becomes "50%".
			// Other formats pass the raw quantity to the localized format.
			currentRewardDes = string.Format(Localization.Get(dailyReward.Desc),quantity * 100 + "%");	
		}
		else{
			currentRewardDes = string.Format(Localization.Get(dailyReward.Desc),quantity);
		}

		todayRewardDesc.text = currentRewardDes;
		UpdateCollectButton();
	}

	public void RewardImageTransition(){

	}

	protected void UpdateCollectButton(){
		bool isCollectAvaliable = SceneInstance<DailyRewardHandler>.Instance.IsDailyRewardReady;
		collectButton.GetComponentsInChildren<StatusSetter>().SetUIActive(isCollectAvaliable);
		collectButton.interactable = isCollectAvaliable;
	}

	public void ClaimDailyReward(){
		// The handler decides whether the claim succeeds, and nothing changes on failure.
		bool isclaimed = SceneInstance<DailyRewardHandler>.Instance.ClaimDailyReward();
		if(isclaimed){
			isRewardAvaliable = false;
			todayRewardIconTransition.PlayTransition(
				DailyRewardHandler.Sprites.GetSpriteByName(string.Format("icon_day_{0}",
				                                                         SceneInstance<DailyRewardHandler>.Instance.GetCurrentDailyRewardIndex()+1)));

			effect.transform.position = collectButton.transform.position;
			if(!effect.gameObject.activeSelf){
				effect.gameObject.SetActive(true);
			}
			// The text floats from the collect button to one unit above it, using the description
			// captured before UpdateInformations overwrites it.
			effect.Play(currentRewardDes,collectButton.transform.position,collectButton.transform.position+ new Vector3(0,1),FontIconIndex.INDEX_LABELED_GEM);
			UpdateInformations();
		}
	}
}
