/*
 * Shows the fairy offer or reward popup using "isReward" and "data" from the popup parameters. A
 * non-reward offer made while FairyController's timer is counting shows a waiting view: it listens
 * to the timer, shows the countdown, and on expiry switches to the offer, or to a reward when the
 * effect's price is "Free". Otherwise the popup builds a localized name and description whose
 * value comes from an active skill, the stage's monster gold or the effect's own value, and offers
 * either a watch button or a collect button. Confirm starts a video ad or grants the bonus.
 * Closing an unwatched offer resets the fairy and logs a "Decline_Video" analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CalviNor;

public class FairyPopup : SimplePopup {
	[SerializeField]
	protected GameObject videoGroup;
	[SerializeField]
	protected Image icon;
	[SerializeField]
	protected Text effectName;
	[SerializeField]
	protected Text description;
	[SerializeField]
	protected Image rewardIcon;
	[SerializeField]
	protected UnitImage unit;
	[SerializeField]
	protected Text buttonDescrption;
	[SerializeField]
	protected Button comfirmButton;
	[SerializeField]
	protected Button crossButton;

	[SerializeField]
	protected GameObject videoIcon;
	
	/// <summary>
	/// True when the popup grants the effect directly, and false when the player must watch a video
	/// to get it.
	/// </summary>
	protected bool isReward = false;
	/// <summary>
	/// Set only while the timer listeners are attached, and RemoveListener relies on it to detach
	/// them exactly once.
	/// </summary>
	protected bool isWaiting = false;

	protected FairyEffectData effectData;
	protected override void InitPopup ()	{
		base.InitPopup ();

		// Both keys must be present with these types, or the casts throw.
		isReward = (bool)parameters["isReward"];
		effectData = (FairyEffectData)parameters["data"];

		RefreshPopup();

		// The cross button is hidden for rewards, so they can only be collected.
		crossButton.gameObject.SetActive(!isReward);
	}
	
	public void RefreshPopup(){
		// The waiting view is used only for offers, never for rewards, and only while the fairy
		// timer is running.
		if(!isReward && SceneInstance<FairyController>.Instance.FairyTimer.IsCounting){
			SceneInstance<FairyController>.Instance.FairyTimer.OnCounting += OnCounting;
			SceneInstance<FairyController>.Instance.FairyTimer.OnTimeIsUp += OnTimeIsUp;
			isWaiting = true;
			unit.SetUnit(Currency.Timer);
			effectName.text = string.Empty;
			description.text = Localization.Get("txt_fairy_wait_timer");
			buttonDescrption.text = Localization.Get("txt_ok");
			videoIcon.SetActive(false);
			icon.sprite = SpriteDicCenter.Instance.GetFairyRewardImagesDic().GetSpriteByName("tut_icon_4");
		}
		else{
			string displayDesc, displayName;
			if(effectData.ExecuteEffectId != -1){
				// The value comes from the skill at the player's next level, one above the saved
				// level, scaled by 100 for "Percentage", so a power of 0.25 becomes "25".
				ActiveSkill skillData = DataCenter.Instance.GetActiveSkillAtLevel(effectData.ExecuteEffectId,GameSave.GetActiveSkillLevel(effectData.ExecuteEffectId)+1);
 				string value = (skillData.Power * (effectData.VariableFormat.Equals("Percentage") ? 100 : 1)).ToString();

				displayDesc = string.Format(Localization.Get(effectData.Description),value);
				displayName = string.Format(Localization.Get(effectData.Name),value);
			}
			else if(!effectData.VariableFormat.Equals("na")){
				string value;
				// Ids 0 and 6 scale the current stage's total monster gold by the effect value
				// instead of showing the value itself.
				switch(effectData.Id){
					case 0:
					case 6:
						value= (DataCenter.Instance.CurrentStage.TotalStageMonsterGold * effectData.Value).ToDecimalDisplay();
						break;
					default:
						value = (effectData.Value * (effectData.VariableFormat.Equals("Percentage") ? 100 : 1)).ToString();
						break;
				}
				displayDesc = string.Format(Localization.Get(effectData.Description),value);
				displayName = string.Format(Localization.Get(effectData.Name),value);
			}	
			else{
				displayDesc = Localization.Get(effectData.Description);
				displayName = Localization.Get(effectData.Name);
			}
			Currency type;
			try{
				// The currency name is parsed case-insensitively, and an unknown or null name
				// falls back to Currency.NA.
				type = (Currency)System.Enum.Parse(typeof(Currency), effectData.CurrencyUnit,true);
			}
			catch{
				type = Currency.NA;
			}
			unit.SetUnit(type);
			icon.sprite = SpriteDicCenter.Instance.GetFairyRewardImagesDic().GetSpriteByName(effectData.IconName);
			effectName.text = displayName;
			description.text = displayDesc;

			if(isReward){
				buttonDescrption.text = Localization.Get("txt_collect_reward");
				videoIcon.SetActive(false);
			}
			else{
				buttonDescrption.text = Localization.Get("txt_watch");
				videoIcon.SetActive(true);
			}
		}
	}
	
	protected void OnCounting(float progress, float duration)
	{
		// The countdown replaces the effect-name text on every tick.
		SetPopupTime(progress.ToTimeFormat());
	}
	
	protected void OnTimeIsUp(int timerId)
	{
		RemoveListener();
		// Once the wait ends, a "Free" effect becomes a direct reward and anything else becomes a
		// video offer, and RefreshPopup rebuilds the view for that case.
		isReward = effectData.Price.Equals("Free");
		RefreshPopup();
	}
	
	public void SetPopupTime(string time){
		effectName.text = time;
	}

	public override void Close ()	{
		base.Close ();
		// Only a declined video offer resets the fairy and is logged. Rewards and waiting views
		// close without either.
		if(!isReward && !isWaiting){
			SceneInstance<FairyController>.Instance.Reset();

			Dictionary<string,string> analyticsDic = new Dictionary<string, string>(); 
			// Stage and prestige counts go through FlurryParamRounding with steps of 100 and 10
			// before being logged.
			analyticsDic.Add("Current_Stage: ",PluginWrapper.Instance.FlurryParamRounding(DataCenter.Instance.CurrentStage.CurrentRound,100));
			analyticsDic.Add(VideoRewardType.Fairy.ToString() + "_Video: ",Localization.Get(effectData.Description));
			analyticsDic.Add("Prestige_Count: ",PluginWrapper.Instance.FlurryParamRounding(GameSave.PrestigeTimes,10));
			PluginWrapper.Instance.LogFlurryEvent("Decline_Video",analyticsDic);
			
		}
	}

	public override void BackAction(){
		// Back collects a reward instead of discarding it. For offers it calls base.Close, which
		// skips this class's decline reset and logging.
		if(isReward){
			Confirm();
		}
		else{
			base.Close();
		}
	}

	protected override void OnDisable ()	{
		base.OnDisable ();
		RemoveListener();
	}

	protected void RemoveListener(){
		if(isWaiting){
			SceneInstance<FairyController>.Instance.FairyTimer.OnCounting -= OnCounting;
			SceneInstance<FairyController>.Instance.FairyTimer.OnTimeIsUp -= OnTimeIsUp;
			isWaiting = false;
		}
	}
	
	public void Confirm(){
		// While waiting, Confirm only closes the popup. Otherwise the video reward is cached
		// before the ad is shown so it can be matched to this fairy later, and the fairy resets in
		// both cases.
		if(!isWaiting){
			if(!isReward){
				PluginWrapper.CachedVideoReward = new VideoReward(VideoRewardType.Fairy,effectData.Id,effectData.Name);
				PluginWrapper.Instance.ShowVideoAd();
			}
			else{
				SceneInstance<ActionController>.Instance.GetFairyBonus(effectData, Vector3.zero);
			}
			
			SceneInstance<FairyController>.Instance.Reset();
		}
		
		// Calling base.Close keeps an accepted offer from being logged as declined.
		base.Close();
	}
}
