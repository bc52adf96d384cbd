using System.Collections.Generic;
using UnityEngine;
using CalviNor;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class PowerCoreCallbackHandler : SceneInstance<PowerCoreCallbackHandler> {

	//callback delegate when camera scan complete with Data
	public delegate void ScanCompleted (PowerCoreData data);
	public static event ScanCompleted OnScanComplete;

	private bool isActivationEnded = false;

	void Awake () {
		instance = this;
	}

	//called by the device's camera scan with the scanned toy's SKU, empty when it found none
	public void OnScanResult (string sku) {
		foreach (PowerCoreData data in DataCenter.PowerCoreDataDic.Values) {
			if (data.SKU == sku) {
				if (OnScanComplete != null) OnScanComplete (data);
				return;
			}
		}
		Debug.Log ("PowerCore not found: " + sku);
	}

	public bool GetRewardAvalibility(int id) {
		return (GameSave.PowerCoreRewardAvailabilities >> id & 1) == 1;
	}

	public void SetRewardAvalibility(int id, bool value) {
		if (value == true) {
			GameSave.PowerCoreRewardAvailabilities |= (1 << id);
		}
		else {
			GameSave.PowerCoreRewardAvailabilities &= ~(1 << id);
		}
	}

	public void UpdatePowerCoreRewardAvailabilities() {
		if (GameSave.ResetPowerCoreReward) {
			GameSave.PowerCoreRewardAvailabilities = ~0;
			GameSave.ResetPowerCoreReward = false;
		}
	}

	public void PowerCoreEffect (int Id) {
		if (DataCenter.PowerCoreDataDic.ContainsKey(Id)) {
			PowerCoreData data = DataCenter.PowerCoreDataDic[Id];
			int heroId = data.HeroId;

			bool rewardForThisHero = GetRewardAvalibility(heroId);
			if (rewardForThisHero) {
				Debug.Log (string.Format ("PowerCore Reward {0} to Hero {1} ({2})", data.Id, data.HeroId, data.SKU));
				bool isOneTimeReward = GameSave.GetPowerCoreDamageModifier(heroId) == 0f;
				if (isOneTimeReward) {	//reward will only be granted to those haven't been activated
					GameSave.PowerCoreToysCount++;
					GameSave.SetPowerCoreDamageModifier(heroId, heroId == 0 ? 0.5f : 1.0f);
					DataCenter.Instance.UpdateData(GameProperty.AllDamage);
					ActionController.Instance.ForceUpdate();

					if ((heroId == 0) || (DataCenter.Instance.HeroDic.ContainsKey(heroId) && DataCenter.Instance.HeroDic[heroId].IsAvaliable)) {
						if (heroId == 0) {
							DataCenter.Instance.Vellafen.AddPowerCoreEffect();
						}
						else {
							DataCenter.Instance.HeroDic[heroId].AddPowerCoreEffect();
						}
						SceneInstance<MainUIController>.Instance.UpgradeEffect(heroId);
					}
				}
				else {
					ActiveEffectController.Instance.GemRain(5, Vector3.zero);
				}

				SetRewardAvalibility(data.HeroId, false);
				Dictionary<string, string> param = PluginWrapper.Instance.CommonFlurryLogParams();
				param.Add("powercore_toys_count: ", GameSave.PowerCoreToysCount.ToString());
				param.Add("hero_id: ", heroId.ToString());
				param.Add("is_success: ", "true");
				PluginWrapper.Instance.LogFlurryEvent("powercore_scan_result", param);
			}
		}
		else {
			Debug.Log("Reward not exist: " + Id);
		}
	}
}
