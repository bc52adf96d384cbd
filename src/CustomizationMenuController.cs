/*
 * Builds and runs the avatar customization menu. Start creates one toggle button per menu
 * category. Choosing a category fades the parts panel out, rebuilds its items for that category
 * when the fade-out completes, then fades it back in. Part items are pooled and reused across
 * categories, with any surplus hidden. Each category button has a 'New' badge, shown while an
 * unlocked, new-flagged part in that category is not yet owned, and refreshed whenever a
 * customization is unlocked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;
using CalviNor;
using PlayFab;
using PlayFab.ClientModels;
using CalviNor.UIAnimation;
using Cache;

public class CustomizationMenuController : SceneInstance<CustomizationMenuController> {

	[SerializeField]
	protected RectTransform menuButtonConatiner;
	[SerializeField]
	protected RectTransform partItemContainer;
	[SerializeField]
	protected UITweenFadeCrossAnimation transition;
	[SerializeField]
	protected TextMeshProUGUI modifierText;
	[SerializeField]
	protected PGHorizontalLayoutGroup buttonLayoutGroup;
	[SerializeField]
	protected PGGridLayoutGroup partsLayoutGroup;

	/// <summary>
	/// Category key of the listed items; it starts at a fixed key and is replaced by the default
	/// menu entry in Start.
	/// </summary>
	protected string currentCatergory = "hairstyle";
	public string CurrentCatergory {
		get { return currentCatergory; }
	}
	protected CustomizationMenuData currentMenuData;

	/// <summary>
	/// Maps each category key to the 'New' badge object on its menu button; filled in Start.
	/// </summary>
	protected Dictionary<string, GameObject> newAlertDic = new Dictionary<string, GameObject>();

	private static SpriteReference sprites;
	public static SpriteReference Sprites{
		get {
			// Loaded from Resources on first access and cached in a static field shared by all
			// instances.
			if (sprites == null) {
				sprites = Resources.Load<SpriteReference> ("ImageDic/CustomizationImages");
			}
			return sprites;
		}
	}

	void Awake()
	{
		instance = this;
	}

	void OnEnable ()
	{
		// While the menu is enabled, each unlock refreshes the modifier text and the badge of the
		// unlocked part's category.
		ActionController.OnCustomizationUnlocked += OnCustomizationUnlocked;
		UpdateModifier ();
	}

	void OnCustomizationUnlocked (CustomizationContentData data)
	{
		UpdateModifier ();
		RefreshMenuStatus (data.Catergory);
	}

	void OnDisable ()
	{
		ActionController.OnCustomizationUnlocked -= OnCustomizationUnlocked;
	}

	protected void ResetMenuButtonLayout ()
	{
		RectTransform rt = buttonLayoutGroup.transform as RectTransform;
		// Insets the button strip on both sides by the grid's largest horizontal spacing plus 8,
		// so the buttons line up with the parts grid; e.g. a spacing of 20 gives an inset of 28 on
		// each side.
		float adj = partsLayoutGroup.MaxSpacingX + 8;
		rt.offsetMin = new Vector2 (adj, rt.offsetMin.y);
		rt.offsetMax = new Vector2 (-adj, rt.offsetMax.y);
		buttonLayoutGroup.CalculateLayoutInputHorizontal ();
	}

	protected void RefreshMenuStatus (string catergoty)
	{
		GameObject go;
		// Categories with no menu button are skipped.
		if (newAlertDic.TryGetValue (catergoty, out go))
		{
			bool newSignAvailable = false;
			List<string> helperList;
			// Only key 0 of the helper dictionary is read; its inner map gives each category's
			// content keys.
			Dictionary<string, List<string>> helperDic = DataCenter.CustomizationContentHelperDic [0];
			if (helperDic.TryGetValue (catergoty, out helperList))
			{
				for (int i=0; i<helperList.Count; i++)
				{
					CustomizationContentData data = DataCenter.CustomizationContentDic [helperList [i]];
					bool isCustomizationUnlock = PluginWrapper.Instance.CheckCustomizationAvailability (data);
					// The badge shows if any part is flagged new, passes the availability check,
					// and is not yet marked as owned in VellafenCustomization.
					newSignAvailable = newSignAvailable || 
					(data.NewSign && isCustomizationUnlock && !DataCenter.Instance.VellafenCustomization[data.SaveCode]);
				}
			}
			go.SetActive(newSignAvailable);
		}

	}

	// Use this for initialization
	void Start () {
		// With switch-off forbidden, the user cannot turn the active category toggle off.
		ToggleGroup toggleGroup = menuButtonConatiner.gameObject.AddComponent<ToggleGroup> ();
		toggleGroup.allowSwitchOff = false;
		foreach(CustomizationMenuData data in DataCenter.CustomizationMenuDic.Values)
		{
			GameObject go = ReuseableObjectManager.Instantiate ("Prefab/CustomizationPartButton", menuButtonConatiner);
			SpriteToggle toggle = go.GetComponent<SpriteToggle> ();
			// Copied to a local so each listener captures its own menu entry.
			CustomizationMenuData tem = data;
			toggle.group = toggleGroup;
			toggle.isOn = data.Default;
			// Turning a toggle on only starts the fade-out; the item list is rebuilt by
			// SetCatergory when the fade-out completes, through the listeners added below.
			toggle.onValueChanged.AddListener ((bool isOn) => {
				if (isOn) {
					currentCatergory = tem.Catergory; 
					currentMenuData = tem;
					ChangeCatergory();
				}
			});
			// The default entry is built at once, with no fade; if several entries are default,
			// the last one processed stays current.
			if (data.Default) {
				currentCatergory = tem.Catergory; 
				currentMenuData = tem;
				SetCatergory();

			}
			GameObject newAlert = go.transform.FindChild("New").gameObject;
			newAlertDic [data.Catergory] = newAlert;

			toggle.transform.GetChild(0).GetComponent<Image> ().sprite = Sprites.GetSpriteByName(data.Icon);
			RefreshMenuStatus (data.Catergory);
		}
		buttonLayoutGroup.CalculateLayoutInputHorizontal ();
		// Fade-out completion first rebuilds the items, then fades the panel back in, so the swap
		// happens while the panel is hidden.
		transition.OnFadeOutCompleted.AddListener (SetCatergory);
		transition.OnFadeOutCompleted.AddListener (transition.FadeIn);
		UpdateModifier ();

		// Re-insets the button strip whenever the parts grid changes its spacing.
		partsLayoutGroup.OnSpacingUpdated += ResetMenuButtonLayout;
	}


    public void ChangeCatergory()
    {
        transition.FadeOut();
    }

    protected void UpdateModifier()
    {
        // No text is set until a category has been chosen.
        if (currentMenuData != null)
        {
            GameProperty prop;
            if(CustomizationDynamicData.CatergoryPropertyDic.TryGetValue(CurrentCatergory, out prop))
            {
                // The localized effect text is a format string; its placeholder receives the
                // modifier as a percentage rounded to two places, e.g. 0.1234 becomes 12.34.
                modifierText.text = string.Format(Localization.Get(currentMenuData.EffectDescription)
                    , (DataCenter.Instance.CustomizationEffect.GetEffectModifier(CurrentCatergory) * 100).Round(2));
            }
            else
            {
                modifierText.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Pool of part items, grown on demand and never shrunk; only its first entries are active for
    /// the current category.
    /// </summary>
    protected List<CustomizationPart> itemList = new List<CustomizationPart>();
   
	protected ToggleGroup itemGroup;
    public void SetCatergory()
    {
        if (itemGroup == null)
        {
            itemGroup = partItemContainer.gameObject.AddComponent<ToggleGroup>();
        }
        List<string> helperList;
        string selectedCustomization = GameSave.GetSelectedCustomization(currentCatergory);
        if (DataCenter.CustomizationContentHelperDic.ContainsKey(0))
        {
            if (DataCenter.CustomizationContentHelperDic[0].TryGetValue(currentCatergory, out helperList))
            {
                List<CustomizationContentData> dataList = new List<CustomizationContentData>();
                for (int i = 0; i < helperList.Count; i++)
                {
                    dataList.Add(DataCenter.CustomizationContentDic[helperList[i]]);
                }
                dataList.Sort((CustomizationContentData x, CustomizationContentData y) =>
                {
                    return x.Order.CompareTo(y.Order);
                });
                // Switch-off is allowed while toggles are set and regrouped, and forbidden again
                // after the loop.
                itemGroup.allowSwitchOff = true;
                usedItemList = new List<CustomizationPart>();
                int targetIndex = 0;
                for (; targetIndex < dataList.Count; targetIndex++)
                {
                    CustomizationContentData data = dataList[targetIndex];
                    CustomizationPart item;
                    // Reuses the pooled item at this position and creates one only when the pool
                    // is shorter than the category's list.
                    if (targetIndex >= itemList.Count)
                    {
                        GameObject obj = (Resources.Load("Prefab/CustomizationPart") as GameObject).ToInstantiate(partItemContainer);
                        item = obj.GetComponent<CustomizationPart>();
                        itemList.Add(item);
                    }
                    else
                    {
                        item = itemList[targetIndex];
                        if (!item.gameObject.activeSelf)
                        {
                            item.gameObject.SetActive(true);
                        }
                    }
                    item.SetCustomizationPart(data);
                    // The part's state and toggle are set while IsInited is false, and it is
                    // marked true again once the group is assigned.
                    item.IsInited = false;
                    // A part counts as owned if the save records it or it is a default part; any
                    // other part is shown locked.
                    bool hasBought = DataCenter.Instance.VellafenCustomization[data.SaveCode] || data.Default;
                    item.IsLock = !hasBought;

                    bool selected = false;
                    // With no saved choice for the category, the default part is selected and
                    // saved as the choice.
                    if (!string.IsNullOrEmpty(selectedCustomization))
                    {
                        selected = data.Mark == selectedCustomization;
                    }
                    else
                    {
                        selected = data.Default;
                        if (data.Default)
                        {
                            GameSave.SetSelectedCustomization(currentCatergory, data.Mark);
                        }
                    }
                    item.SelectionToggle.isOn = selected;
                    item.SetVisualSelected(selected);
                    item.SelectionToggle.group = itemGroup;
                    item.IsInited = true;
					usedItemList.Add(item);
				}
				// Items past this category's count leave the toggle group before being hidden, so
				// hidden items take no part in selection.
				for (int i=targetIndex; i<itemList.Count; i++)
				{
					if (itemList[i].gameObject.activeSelf)
					{
						itemList[i].gameObject.GetComponent<Toggle>().group = null;
						itemList[i].gameObject.SetActive(false);
					}
				}
				SFXController.Instance.CustomizationSFX(currentCatergory);
				itemGroup.allowSwitchOff = false;
			}
			else
			{
				Debug.Log ("Catergory code not found.");
			}
		}
		// Runs even when the category key has no content, then resets the hero preview to the
		// saved selection.
		UpdateModifier ();
		CustomizationHeroPopup.Instance.ResetPreviewCustomizationToSelected ();
	}


	/// <summary>
	/// Items filled for the current category, in sort order; read by RefreshVisualSelected.
	/// </summary>
	protected List<CustomizationPart> usedItemList = new List<CustomizationPart>();

	public void RefreshVisualSelected()
	{
		// Marks as selected only the item whose Mark equals the saved choice.
		string selected = GameSave.GetSelectedCustomization (CurrentCatergory);
		foreach(CustomizationPart item in usedItemList)
		{
			item.SetVisualSelected (selected == item.Data.Mark);
		}
	}
}
