/*
 * Table cell for the main hero. It fills its labels from DataCenter's main hero and runs level-ups
 * through a three-step upgrade button. UpdateProgressiveInformations asks the upgrade button how
 * many steps the player can afford and greys out the rest. The click handlers upgrade by 1, 10 or
 * 100 levels, or by the affordable level count when the larger step can't be afforded. Each
 * upgrade attempt opens a short window in which a tap on the cell closes the window instead of
 * opening the detail popup.
 */
using System.Collections;
using CalviNor;
using UnityEngine;
using UnityEngine.UI;


public class MainHeroCell : GameTableViewCell
{
	[SerializeField]
	Image icon;
	[SerializeField]
	Text name, level, description, price;

	[SerializeField]
	MainHeroUpgradeButton levelupButton;
	[SerializeField]
	StatusSetter[] buttonStatusSetters;
	[SerializeField]
	Text buttonDescription;

	/// <summary>
	/// Number of leading affordable upgrade steps, as last reported by the upgrade button (0 to 3);
	/// the second and third click handlers read it.
	/// </summary>
	int activeButton;

	MainHero data;

	static SpriteReference sprites;

	const float timeTemporaryDisable = 1f;

	float disableTime;
	IEnumerator temporarilyDisableFunction;
	bool isShowDetail = true;

	#region MonoBehaviour methods

	void OnEnable()
	{
		Localization.LocalizeUpdate += OnLocalize;
	}

	void OnDisable()
	{
		Localization.LocalizeUpdate -= OnLocalize;
	}

	void Start()
	{
		if(sprites == null)
		{
			sprites = Resources.Load<SpriteReference>("ImageDic/CommanderSkillImages");
		}
	}
	#endregion MonoBehaviour methods

	#region Overiden methods

	public override void UpdateInformations()
	{
		data = DataCenter.Instance.Vellafen;
		name.text = Localization.Get(data.Data.Name);
		price.text = string.Empty + data.BaseUpgradePrice.ToDecimalDisplay();
		description.text = data.Damage.ToDecimalDisplay();
		level.text = data.Level.ToString();
		buttonDescription.text = string.Format("{0}\n+{1} {2}",Localization.Get("txt_level_up"), data.DamageIncrease.ToDecimalDisplay(), Localization.Get("txt_damage"));
	}

	public override void UpdateProgressiveInformations()
	{
		activeButton = levelupButton.UpdateActiveButton();
		for(int i = 0; i < levelupButton.ButtonCount; i++)
		{
			// Button i is enabled only when i < activeButton; with activeButton 2, the +1 and +10
			// buttons are enabled and +100 is disabled.
			buttonStatusSetters[i].SetUIActive(activeButton > i);
		}
	}
	#endregion Overiden methods

	#region Event handlers

	public void OnFirstClick()
	{
		UpgradeHero(1);
	}

	public void OnSecondClick()
	{
		// With 0 nothing is affordable; with 1 the +10 step is out of reach, so the upgrade uses
		// the count of levels that can currently be afforded.
		if(activeButton != 0)
		{
			if(activeButton >= 2)
			{
				UpgradeHero(10);
			}
			else
			{
				UpgradeHero(DataCenter.Instance.CheckMainHeroUpgradableLevel());
			}
		}
	}

	public void OnThirdClick()
	{
		if(activeButton != 0)
		{
			if(activeButton >= 3)
			{
				UpgradeHero(100);
			}
			else
			{
				UpgradeHero(DataCenter.Instance.CheckMainHeroUpgradableLevel());
			}
		}
	}

	void UpgradeHero(int amount)
	{
		// An amount of 0 skips the upgrade call, and the labels are refreshed only when the
		// upgrade succeeds.
		if(amount > 0 && SceneInstance<ActionController>.Instance.UpgradeMainHero(amount))
		{
			icon.transform.SetGlowFrame();
			SceneInstance<MainUIController>.Instance.UpgradeEffect(0);
			UpdateInformations();
			UpdateProgressiveInformations();
		}
		// Every attempt resets the countdown, so rapid taps stretch the window; a new coroutine
		// starts only when none is running (isShowDetail still true).
		disableTime = timeTemporaryDisable;
		if(isShowDetail)
		{
			isShowDetail = false;
			temporarilyDisableFunction = TemporarilyDisableDetail();
			StartCoroutine(temporarilyDisableFunction);
		}
	}

	IEnumerator TemporarilyDisableDetail()
	{
		// Counts down in 0.2 s steps, so the window closes about one second after the last upgrade
		// attempt.
		while(disableTime > 0)
		{
			yield return new WaitForSeconds(0.2f);
			disableTime -= 0.2f;
		}
		isShowDetail = true;
	}

	public void ShowHeroDetail()
	{
		if(isShowDetail)
		{
			HeroPassiveSkillTableView.SelectedHeroId = 0;
			Hashtable config = new Hashtable();

			config["title"] = Localization.Get("txt_vellafen");
			config["name"] = Localization.Get(data.Data.Name);
			config["lv"] = string.Format(Localization.Get("txt_level") + ". <color=#D2BB3CFF>{0}</color>", data.Level);
			config["dps"] = string.Format(Localization.Get("txt_dps_colon") + ". <color=#D2BB3CFF>{0}</color>", data.Damage.ToDecimalDisplay());
			config["description"] = Localization.Get(data.Data.Description);
			// Id 0 marks the main hero, matching SelectedHeroId set above.
			config["id"] = 0;
			config["prefab"] = data.Data.PrefabName;
			config["isUnlocked"] = true;
			config[PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.MainHeroDetailPopup);

			SceneInstance<PopupManager>.Instance.AddPopupToQueueAndShow(config);
		}
		else
		{
			// While the window is open, a tap only ends it early and opens no popup.
			if(temporarilyDisableFunction != null)
			{
				StopCoroutine(temporarilyDisableFunction);
			}
			isShowDetail = true;
		}
	}
	#endregion

	void OnLocalize()
    {
        Debug.Log("OnLocalize MainHeroCell: " + Localization.language);
        // Both branches resolve to the sprite name "icon_skill_1_English".
        switch (Localization.language)
        {
			case "English":
				icon.sprite = sprites.GetSpriteByName("icon_skill_1_" + Localization.language);
				break;
			default:
				icon.sprite = sprites.GetSpriteByName("icon_skill_1_English");
				break;
        }
    }
}
