/*
 * Fills the power core page for one hero with the first PowerCoreData entry whose HeroId matches.
 * The page shows the master icon, the localized power-up name and a damage bonus description, the
 * gem text, whether the skill is unlocked, and the scan state from PowerCoreController.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviNor;

using TMPro;

public class PowerCoreHeroPage : MonoBehaviour {
	public static PowerCoreHeroPage Instance;

	[SerializeField]
	private Image masterIcon;

	[SerializeField]
	private Image powerupIcon;
	[SerializeField]
	private Text powerupName;
	[SerializeField]
	private Text powerupDesc;
	[SerializeField]
	private Text gemDesc;
	[SerializeField]
	private Image skillActivated;
	[SerializeField]
	private Image gemActivated;

	[SerializeField]
	private TextMeshProUGUI scanAvailable;
	[SerializeField]
	private TextMeshProUGUI scanLater;

	private string heroName = string.Empty;
	public string HeroName{
		get{return heroName;}
	}

	void Awake(){
		Instance = this;
	}

	public void SetHeroPage(int heroId){
		// If no entry matches, the page and HeroName keep their previous values.
		foreach(PowerCoreData templateData in DataCenter.PowerCoreDataDic.Values){
			if(templateData.HeroId == heroId){
				masterIcon.sprite = PowerCoreController.Instance.Sprites.GetSpriteByName("img_master"+heroId);
				heroName = templateData.Name;
				powerupName.text = Localization.Get(templateData.PowerupName);
				// Hero 0 describes a tap damage bonus built from 0.5 and the other heroes a master
				// damage bonus built from 1, each passed through ToPercentage.
				if(heroId == 0){
					powerupDesc.text = string.Format(Localization.Get("txt_powercore_tap_damage"), (0.5f).ToPercentage());
				}
				else{
					powerupDesc.text = string.Format(Localization.Get("txt_powercore_master_damage"), (1f).ToPercentage());
				}

				gemDesc.text = string.Format(Localization.Get("txt_receive_gems"),5.ToString());

				// The skill counts as unlocked when a damage modifier is already saved or the hero
				// is on the controller's reward list.
				bool isSkillUnlocked = GameSave.GetPowerCoreDamageModifier(heroId) > 0
					|| PowerCoreController.Instance.CheckRewardList(heroId); 
				skillActivated.enabled = isSkillUnlocked;
				gemActivated.enabled = false;

				powerupIcon.sprite = PowerCoreController.Instance.Sprites.GetSpriteByName(templateData.Icon);
				// PowercoreAvalibility is indexed by hero id. When no scan is available, the
				// "already scanned" text is shown along with the scan-later text.
				if(PowerCoreController.Instance.PowercoreAvalibility[heroId]){
					scanAvailable.text = Localization.Get("txt_powercore_scan_now");
					scanLater.enabled = false;
				}
				else{
					scanAvailable.text = Localization.Get("txt_powercore_already_scanned");
					scanLater.enabled = true;
				}
				break;
			}
		}
	}
}
