/*
 * Wires up the power core main page. Each hero icon button opens that hero's power core popup, and
 * unlocked heroes get their lock removed and either a scan-now or countdown state, depending on
 * PowercoreAvalibility. Icon n is paired with PowerCoreController.HeroIdList[n], so both lists
 * must be in the same order and the id list at least as long.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CalviNor;

using TMPro;

public class PowerCoreMainPage : MonoBehaviour {
	public static PowerCoreMainPage Instance;
	
	[SerializeField]
	private Text gemDesc;

	[SerializeField]
	List<PowerCoreMainHeroIcon> heroIconList = new List<PowerCoreMainHeroIcon>();

	void Awake(){
		Instance = this;
	}

	public void SetMainPage(){
		for(int n = 0; n < heroIconList.Count; n++){
			// Clearing the listeners first keeps repeated calls from stacking several popups on
			// one tap.
			heroIconList[n].MasterButton.onClick.RemoveAllListeners();
			List<int> heroIdList = new List<int>();
			heroIdList = PowerCoreController.Instance.HeroIdList;
			// A copy of n per iteration, so each lambda opens its own hero rather than the value n
			// has after the loop.
			int temp = n;
			heroIconList[n].MasterButton.onClick.AddListener(()=>{
				PowerCoreController.Instance.ShowPowerCorePopup(1,heroIdList[temp]);      
			});   
			// Locked heroes are only logged, and their icon and button are left as they are.
			if(GameSave.GetPowerCoreDamageModifier(heroIdList[n]) > 0 || PowerCoreController.Instance.CheckRewardList(heroIdList[n])){
				heroIconList[n].DisableLockImage();
				heroIconList[n].MasterButton.interactable = true;
				if(PowerCoreController.Instance.PowercoreAvalibility[heroIdList[n]]){
					heroIconList[n].ShowScanNow();
				}
				else{
					heroIconList[n].EnableScanNow();
					heroIconList[n].ShowCountdown();
				}
			}
			else{
				Debug.Log("PowerCore Master " +heroIconList[n].name + " is not yet unlocked");
			}
		}

		gemDesc.text = string.Format(Localization.Get("txt_receive_gems"),5.ToString());
	}
}
