using UnityEngine;
using UnityEngine.UI;
using CalviNor;

/// <summary>
/// Display for one tank slot or enemy: image, level text, cooldown bar and effect overlays.
/// </summary>
public class TankUI : MonoBehaviour {

	public Image TankBg;
	public Image TankImage;
	public Text TankDes;	
	public Image ProgressBar;
	public GameObject GoldEffect;
	public GameObject ForceMonsterGold;

	public Transform[] TargetPoint;

	public Vector3 GetPosition () {
		// With no target points the object's own position is used.
		if (TargetPoint != null && TargetPoint.Length > 0) {
			return  TargetPoint[Random.Range(0, TargetPoint.Length)].position;
		} else {
			return transform.position;
		}
	}

	/// <summary>
	/// The gold frame is created on first use and reused afterwards.
	/// </summary>
	public void SetActiveGoldEffect (bool active) {
		if (active) {
			if (GoldEffect == null) {
				GoldEffect = ReuseableObjectManager.Instantiate ("Prefab/Effect/ActiveSKills/Skill_04_HeroFrame", TankBg.transform);
			} 
			GoldEffect.SetActive (true);
		} else {
			// Turning off before creation does nothing.
			if (GoldEffect != null && GoldEffect.activeSelf) {
				GoldEffect.SetActive (false);
			}
		}
	}

	public void SetActiveForceMonsterGoldEffect (bool active) {
			if (active) {
				if (ForceMonsterGold == null) {
					ForceMonsterGold = ReuseableObjectManager.Instantiate ("Prefab/Effect/ActiveSKills/Skill_08_HeroFrame", TankBg.transform);
				} 
				ForceMonsterGold.SetActive (true);
			} else {
				if (ForceMonsterGold != null && ForceMonsterGold.activeSelf) {
					ForceMonsterGold.SetActive (false);
				}
			}
	}

	/// <summary>
	/// Each level up creates a new effect under the background.
	/// </summary>
	public void AddLevelUpEffect () {
		GameObject effect = ReuseableObjectManager.Instantiate ("Prefab/Effect/Lvup_Effect", TankBg.transform);
		effect.SetActive (true);
	}
}
