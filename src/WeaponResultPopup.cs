/*
 * Shows the outcome of a weapon draw. InitPopup reads the per-weapon counts and texts from the
 * popup parameters and builds one icon per weapon id, showing its old and new level. When
 * WeaponSpinPopup signals the end of its intro animation, the buttons are rewired from the
 * parameters' button actions. Then either a single confirm button or the confirm and spin-again
 * pair is shown. Close destroys the icons and hides every button.
 */
using CalviNor;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using TMPro;

public class WeaponResultPopup : SimplePopup
{
    private const string weaponKey = "weapon_spin_";

    [SerializeField]
    private GridLayoutGroup weaponIconGroup;

    [SerializeField]
    private GameObject iconPrefab;

    [SerializeField]
    private Button confirmButton;

    [SerializeField]
    private Button spinAgainButton;

    [SerializeField]
    private Text description;

    [SerializeField]
    private Button singleConfirmButton;

    [SerializeField]
    private TextMeshProUGUI spinAgainText;

    /// <summary>
    /// Loaded on the first enable and then shared by every instance.
    /// </summary>
    public static SpriteReference sprites;

    public static int SelectedWeaponId = -1;

    private bool noMoreWeaponUpgrades;

    /// <summary>
    /// The icon list.
    /// </summary>
    protected List<int> iconList = new List<int>();

    /// <summary>
    /// Tracks the created icons so Close can destroy them; iconList only prevents a second icon for
    /// the same id.
    /// </summary>
    private List<GameObject> iconGoList = new List<GameObject>();

    protected Dictionary<WeaponData, int> weaponResults = new Dictionary<WeaponData, int>();

    protected void OnEnable()
    {
        if (sprites == null)
            sprites = Resources.Load<SpriteReference>("ImageDic/WeaponImages");

        WeaponSpinPopup.OnSetInitAnimComplete += OnSetInitAnimComplete;
    }

    protected override void OnDisable()
    {
        WeaponSpinPopup.OnSetInitAnimComplete -= OnSetInitAnimComplete;
    }

	/// <summary>
	/// Inits the popup.
	/// </summary>
	protected override void InitPopup()
	{
		// These four entries must be present, because a missing UpgradesAvailable makes the bool
		// unboxing throw.
		weaponResults = (Dictionary<WeaponData, int>)parameters["WeaponList"];
        noMoreWeaponUpgrades = (bool)parameters["UpgradesAvailable"];
        description.text = (string)parameters[PopupProperty.Description];
        spinAgainText.text = (string)parameters["SpinAgainText"];
        base.InitPopup ();

        GenerateWeaponIcon(weaponResults);
    }

    /// <summary>
    /// Generates the weapon icon.
    /// </summary>
    /// <param name="weaponList">Weapon list.</param>
    protected void GenerateWeaponIcon(Dictionary<WeaponData, int> weaponList)
    {
        // Wider screens, with an aspect above 0.7 such as 3:4 at 0.75, get larger spacing; 9:16,
        // at about 0.56, keeps the prefab's spacing.
        if (WeaponListHandler.Instance.MainCamera.aspect > 0.7f)
        {
            weaponIconGroup.spacing = new Vector2(80, 70);
        }
        
        Debug.Log("WeaponList: " + weaponList.Count);

        iconList.Clear();

        foreach (var pair in weaponList)
        {
            Debug.Log("Key: " + pair.Key.Id + ", Value: " + pair.Value);
            if (!iconList.Contains(pair.Key.Id))
            {
                Debug.Log("Creating weapon result object");
                GameObject realIcon = (GameObject)Instantiate(iconPrefab, Vector3.zero, Quaternion.identity);
                WeaponDrawIcon script = realIcon.GetComponent<WeaponDrawIcon>();

                SwirlEffect effect = realIcon.GetComponent<SwirlEffect>();
                effect.enabled = false;
                script.DisableEffects();

                // Passing false keeps the local layout values so the grid can place the icon.
                realIcon.transform.SetParent(weaponIconGroup.transform, false);
                realIcon.transform.localScale = new Vector3(1, 1, 1);
                realIcon.name = "Weapon" + pair.Key.Id;

                script.Id = pair.Key.Id;
                script.Type = "weapon";
                script.SetIconImage(sprites.GetSpriteByName(weaponKey + pair.Key.Icon));
                script.SetWeaponFrame();
                script.SetResultIconSize();
                // The saved level already includes this draw, so subtracting the count gives the
                // old level. A level of 7 after drawing 3 shows the level label with 4 and 7, plus
                // "x 3".
                script.SetAmountText(Localization.Get("txt_level") + " " + (GameSave.GetWeaponLevel(pair.Key.Id) - pair.Value) 
                                        + "  " + GameSave.GetWeaponLevel(pair.Key.Id), pair.Value);
                iconList.Add(pair.Key.Id);
                iconGoList.Add(realIcon);
            }
        }
    }

    /// <summary>
    /// Close this instance.
    /// </summary>
    public override void Close()
    {
        // The buttons are hidden here so that the next intro animation shows only the set chosen
        // then.
        base.Close();
        iconList.Clear();
        foreach (GameObject icon in iconGoList)
        {
            Destroy(icon);
        }
        iconGoList.Clear();

        confirmButton.gameObject.SetActive(false);
        spinAgainButton.gameObject.SetActive(false);
        singleConfirmButton.gameObject.SetActive(false);
        Singleton<SoundManager>.Instance.Play("UIButtonClick");
    }

    private void OnSetInitAnimComplete()
    {
        // Cleared first so that repeated completions do not stack duplicate actions on the
        // buttons.
        confirmButton.onClick.RemoveAllListeners();
        spinAgainButton.onClick.RemoveAllListeners();
        singleConfirmButton.onClick.RemoveAllListeners();
        // When the UpgradesAvailable flag is true, only the single confirm button is shown. Once
        // no weapon points remain, it also runs the DisableWeaponIcon and confirm actions.
        // Otherwise the confirm and spin-again buttons are shown.
        if (noMoreWeaponUpgrades)
        {
            singleConfirmButton.gameObject.SetActive(true);

            if (DataCenter.Instance.WeaponPoint <= 0)
            {
                singleConfirmButton.onClick.AddListener(((ButtonFormat)parameters["DisableWeaponIcon"]).ButtonAction.Invoke);
                singleConfirmButton.onClick.AddListener(((ButtonFormat)parameters[PopupProperty.ConfirmButton]).ButtonAction.Invoke);
            }
        }
        else
        {
            spinAgainButton.gameObject.SetActive(true);
            confirmButton.gameObject.SetActive(true);
        }
        // Confirm and spin again get their actions even while hidden. Each runs its parameter
        // action and then closes, and the single button always closes.
        confirmButton.onClick.AddListener(((ButtonFormat)parameters[PopupProperty.ConfirmButton]).ButtonAction.Invoke);
        confirmButton.onClick.AddListener(Close);

        spinAgainButton.onClick.AddListener(((ButtonFormat)parameters[PopupProperty.DismissButton]).ButtonAction.Invoke);
        spinAgainButton.onClick.AddListener(Close);

        singleConfirmButton.onClick.AddListener(Close);
    }
}
