using System.Collections.Generic;
using CalviNor;
using CalviNor.UIAnimation;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the weapon collection page and a second page; page 1 is the weapon list, page 0 the other
/// page.
/// </summary>
public class WeaponListPopup : HeroPopup
{
	/// <summary>
	/// Contrainer of weapon icon to create
	/// </summary>
	[SerializeField] private RectTransform content;

	/// <summary>
	/// Scrollble UI
	/// </summary>
	[SerializeField] private ScrollRect scrollView;

	/// <summary>
	/// Array of 2 Ui Tween Fade Cross
	/// </summary>
	[SerializeField] private UITweenFadeCrossAnimation[] pageAnimation;

	/// <summary>
	/// Anchor for all the weapon icon
	/// </summary>
	[SerializeField] private GridLayoutGroup weaponIconGroup;

	/// <summary>
	/// Weapon icon prefab
	/// </summary>
	[SerializeField] private GameObject iconPrefab;

	/// <summary>
	/// Back Button
	/// </summary>
	[SerializeField] private GameObject backButton;

	/// <summary>
	/// Describe details for damage
	/// </summary>
	[SerializeField] private Text damageDescText;

	/// <summary>
	/// Damage Modifier
	/// </summary>
	[SerializeField] private Text damageModifierText;

	[SerializeField] private Text collectionLevelText;

	/// <summary>
	/// Reference to weapon icons
	/// </summary>
	public static SpriteReference sprites;

	/// <summary>
	/// Page index
	/// </summary>
	private int pageIndex = 0;

	/// <summary>
	/// Flag to indicate whether is it display page
	/// </summary>
	private bool initOnWeaponPage = false;

	/// <summary>
	/// List of weapon icon reference
	/// </summary>
	protected List<int> iconList = new List<int>();

	#region Singleton
	/// <summary>
	/// Static, so the value is shared across all popup instances.
	/// </summary>
	public static int SelectedWeaponId = -1;
	protected void OnEnable()
	{
		if(sprites == null)
		{
			sprites = Resources.Load<SpriteReference>("ImageDic/WeaponImages");
		}
	}
	#endregion

	/// <summary>
	/// Initiate popup components
	/// </summary>
	protected override void InitPopup()
	{
		base.InitPopup();

		// The "WeaponPage" parameter is required and must be a bool.
		initOnWeaponPage = (bool)parameters["WeaponPage"];

		if (parameters.ContainsKey("DamageDescription"))
		{
			damageDescText.text = parameters["DamageDescription"].ToString();
		}

		if (parameters.ContainsKey("DamageModifier"))
		{
			damageModifierText.text = parameters["DamageModifier"].ToString();
		}

		if (parameters.ContainsKey("CollectionLevel"))
		{
			collectionLevelText.text = parameters["CollectionLevel"].ToString();
		}

		if (initOnWeaponPage)
		{
			// Opening straight on the weapon page hides the back button, because SwitchPage checks
			// initOnWeaponPage.
			SwitchPage(1);
		}
		else
		{
			SwitchPage(0);
		}
	}

	#region Methods
	/// <summary>
	/// Show every weapon in the collection
	/// </summary>
	public override void PopupDidShow()
	{
		base.PopupDidShow();
		scrollView.enabled = true;
		// With no completed sets, the description is replaced by the "no weapon set" text.
		if (GameSave.WeaponCollectionLevel == 0)
		{
			damageDescText.text = Localization.Get("txt_no_weapon_set");
		}

		RefreshIcons();
	}

	/// <summary>
	/// Hide the popup
	/// </summary>
	public override void Close()
	{
		scrollView.enabled = false;
		initOnWeaponPage = false;
		base.Close();
	}

	/// <summary>
	/// Generates the weapon icon.
	/// </summary>
	protected void GenerateWeaponIcon()
	{
		// Weapon data keys run from 1 to Count, so the dictionary must hold every key in that
		// range without gaps.
		for (int i = 1; i < DataCenter.WeaponDataDic.Count + 1; i ++)
		{
			WeaponData item = DataCenter.WeaponDataDic[i];
			// iconList stops duplicate icons when the list is opened again; icons are created once
			// and then only refreshed.
			if(!iconList.Contains(i))
			{
				GameObject icon = (GameObject)Instantiate(iconPrefab, transform.position, transform.rotation);
				WeaponListIcon weaponIcon = icon.GetComponent<WeaponListIcon>();
				icon.transform.SetParent(weaponIconGroup.transform, false);
				icon.transform.name = "Weapon" + i;
				weaponIcon.Id = i;
				weaponIcon.Type = "weapon";
				// Scale is reset after parenting so the layout group sees a unit scale.
				icon.transform.localScale = new Vector3(1f, 1f, 1f);
				weaponIcon.SetIconImage(sprites.GetSpriteByName(WeaponListHandler.Instance.WeaponKey + item.Icon));
				weaponIcon.SetLockImage(sprites.GetSpriteByName("icon_hero_lock"));
				weaponIcon.SetLock();
				weaponIcon.SetWeaponFrame();
				weaponIcon.SetLevelText();
				iconList.Add(i);
			}
		}
	}

	/// <summary>
	/// Refreshs the icons.
	/// </summary>
	private void RefreshIcons()
	{
		WeaponListIcon[] icons = weaponIconGroup.gameObject.GetComponentsInChildren<WeaponListIcon>(true);

		foreach (WeaponListIcon icon in icons)
		{
			icon.SetLock();
			icon.SetLevelText();
			icon.SetWeaponFrame();			
		}
	}

	/// <summary>
	/// Back the action.
	/// </summary>
	public void Back()
	{
		Title.text = Localization.Get("txt_master");
		if (Id == -1)
		{
			Id = 1;
		}
		SwitchPage(0);
	}

	/// <summary>
	/// Show list of weapons
	/// </summary>
	public void ShowWeaponList()
	{
		SwitchPage(1);
		GenerateWeaponIcon();

		Title.text = Localization.Get("txt_weapon_upgrades");
		damageDescText.text = string.Format(Localization.Get("txt_weapon_full_sets"), GameSave.WeaponCollectionLevel);
		// Each completed set adds 5 to the multiplier, e.g. level 2 gives 1 + 2*5 = 11 before
		// percentage formatting.
		damageModifierText.text = string.Format(Localization.Get("txt_weapon_master_dps_x"), (1f + GameSave.WeaponCollectionLevel * 5f).ToPercentage());

		// Shows the next set level to reach, one above the current level.
		collectionLevelText.text = string.Format(Localization.Get("txt_weapon_upgrade_set"), GameSave.WeaponCollectionLevel + 1);
	}

	/// <summary>
	/// Switch UI page based on the index param
	/// </summary>
	private void SwitchPage(int index)
	{
		// Skips the fade when the page is already shown, so the same page is never faded in and
		// out at once.
		if(index != pageIndex)
		{
			// The target page is activated before fading in, since a fade on an inactive object
			// would not show.
			if(!pageAnimation[index].gameObject.activeSelf)
			{
				pageAnimation[index].gameObject.SetActive(true);
			}

			pageAnimation[index].FadeIn();
			pageAnimation[pageIndex].FadeOut();

			pageIndex = index;
		}

		// The back button is only offered on the weapon page when it was reached from page 0.
		if (pageIndex == 1 && !initOnWeaponPage)
		{
			backButton.SetActive(true);
		}
		else
		{
			backButton.SetActive(false);
		}
		
		// Button click sfx
		SoundManager.Instance.Play("UIButtonClick");
	}
	#endregion
	/// <summary>
	/// Back Action
	/// </summary>
	public override void BackAction()
	{
		// Back on the weapon page returns to page 0 unless the popup was opened on it; otherwise
		// the popup's own back handling runs.
		if (pageIndex != 0 && !initOnWeaponPage)
		{
			Title.text = Localization.Get("txt_master");
			if (Id == -1)
			{
				Id = 1;
			}

			SwitchPage(0);
		}
		else
		{
			base.BackAction();
		}
	}
}
