/*
 * Shows the results of a weapon spin. ShowResult creates one icon per result, positions it
 * according to the result count, and tallies how many times each WeaponData appears. Completed
 * fade-in animations trigger the burst particles. Either fade-in completion (single result) or
 * swirl completion (several results) attaches the click listener that opens the result popup. From
 * the popup, Comfirm destroys the icons and resets state before the base confirm runs, while
 * SpinAgain hides the menu, destroys the effects and resets. Both reset paths raise
 * OnCloseResultPopup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CalviNor;
using CalviNor.UIAnimation;
using UnityEngine;
using UnityEngine.UI;

public class WeaponSpinResultHandler : SpinResultHandler
{
    /// <summary>
    /// Prefix added to a weapon's icon name to form the sprite name looked up in the loaded
    /// SpriteReference.
    /// </summary>
    public const string weaponKey = "weapon_spin_";
    [SerializeField] private GameObject weaponResultCenterPoint;
    [SerializeField] private GameObject weaponPrefab;
    [SerializeField] private RectTransform resultCanvas;
    [SerializeField] private GameObject magicCircle;
    [SerializeField] private ParticleSystem burstEffect;
    [SerializeField] private Button showResultPopup;
    private SpriteReference sprites;
    private float radius = 1.75f;
    /// <summary>
    /// True when only one result is shown. It decides whether fade-in or swirl completion attaches
    /// the popup listener.
    /// </summary>
    private bool noSwirlEffect = false;
    /// <summary>
    /// The completion events can fire once per icon. This flag keeps the popup listener from being
    /// added more than once per result.
    /// </summary>
    private bool onClickAdded = false;
    private List<GameObject> weaponResultIcons = new List<GameObject>();
    /// <summary>
    /// Maps each distinct WeaponData to how many times it appeared in the current result.
    /// </summary>
    private Dictionary<WeaponData, int> weaponResultData = new Dictionary<WeaponData, int>();
    public static event MethodVoid OnShowResultPopup;
    public static event MethodVoid OnCloseResultPopup;

    public static WeaponSpinResultHandler Instance
    {
        get { return instance as WeaponSpinResultHandler; }
    }

    private void OnEnable()
    {
        if (sprites == null)
        {
            sprites = Resources.Load<SpriteReference>("ImageDic/WeaponImages");
        }
        // These events are static, so they are unsubscribed in OnDisable to stop a disabled
        // handler from receiving them.
        UITweenResizeAnimation.OnAnimationEnd += OnFadeInCompleted;
        SwirlEffect.OnSwirlComplete += OnSwirlEnd;
    }

    private void OnDisable()
    {
        UITweenResizeAnimation.OnAnimationEnd -= OnFadeInCompleted;
        SwirlEffect.OnSwirlComplete -= OnSwirlEnd;
    }

    public virtual void ShowLighting()
    {
        GameObject g = ReuseableObjectManager.Instantiate("Prefab/Effect/SpinEffect/lighting", transform);
        effectList.Add(g);
        g.transform.position = resultIcon.transform.position;
    }

    public virtual void ShowResult(List<WeaponData> weaponSpinResults)
    {
        // Clears the listener and flags from the previous result before new icons start raising
        // completion events.
        showResultPopup.onClick.RemoveAllListeners();
        onClickAdded = false;
        noSwirlEffect = false;
        effectList.Add(ReuseableObjectManager.Instantiate("Prefab/Effect/SpinEffect/item_effect", resultEffectContainer.transform));
        effectList.Add(ReuseableObjectManager.Instantiate("Prefab/Effect/SpinEffect/itembg_effect", resultEffectContainer.transform));
        weaponResultMenu.SetActive(true);
        for (int i = 0; i < weaponSpinResults.Count; i++)
        {
            WeaponData data = weaponSpinResults[i];
            GameObject WeaponIcon = (GameObject)Instantiate(weaponPrefab, weaponResultCenterPoint.transform.position, transform.rotation);
            WeaponDrawIcon draw = WeaponIcon.GetComponent<WeaponDrawIcon>();
            UITweenResizeAnimation uiAnimation = WeaponIcon.GetComponent<UITweenResizeAnimation>();
            SwirlEffect swirl = WeaponIcon.GetComponent<SwirlEffect>();
            WeaponIcon.transform.SetParent(weaponResultCenterPoint.transform, false);
            WeaponIcon.transform.name = "Weapon" + data.Id;
            uiAnimation.FadeIn();
            switch (weaponSpinResults.Count)
            {
                //1 weapon is drew in the middle
                case 1:
                    // A single icon stays at the center with no swirl. Its angle and distance are
                    // not set here.
                    swirl.enabled = false;
                    noSwirlEffect = true; 
                    break;
                //2 weapons are drew opposite each other
                case 2:
                    draw.Swirl = true;
                    draw.Distance = radius * 0.8f;

                    if (i == 0)
                    {
                        // With 2 results there are 4 slots of 90 degrees. Slots 1 and 3 give 90
                        // and 270 degrees, so the two icons sit opposite each other.
                        draw.Angle = CalculateCirclePosition(1, weaponSpinResults.Count * 2);
                    }
                    else
                    {
                        draw.Angle = CalculateCirclePosition(3, weaponSpinResults.Count * 2);
                    }
                    break;
                //3 weapons are drew with an angle of 120 degree
                case 3:
                    draw.Swirl = true;
                    draw.Distance = radius * 0.8f;
                    // With 3 results the angles are 0, 120 and 240 degrees.
                    draw.Angle = CalculateCirclePosition(i, weaponSpinResults.Count);
                    break;
                //other case is calculated in circle
                default:
                    draw.Distance = radius;
                    // With 4 or more results, all but the last share count-1 slots. For example, 5
                    // results give 90-degree slots at 0, 90, 180 and 270 for i from 0 to 3, and
                    // i=4 gets 360.
                    draw.Angle = CalculateCirclePosition(i, weaponSpinResults.Count - 1);
                    // The last icon does not swirl.
                    if (i == (weaponSpinResults.Count - 1))
                    {
                        swirl.enabled = false;
                        draw.Swirl = false;
                    }
                    else
                    {
                        draw.Swirl = true;
                    }
                    break;
            }
            
            draw.CenterPoint = weaponResultCenterPoint.transform.position;
            draw.Id = data.Id;
            draw.SetIconImage(sprites.GetSpriteByName(weaponKey + data.Icon));
            draw.SetWeaponFrame();
            draw.SetSpinIconSize();
            weaponResultIcons.Add(WeaponIcon);
            // Equal WeaponData keys add to one count instead of adding another entry.
            if (!weaponResultData.ContainsKey(data))
            {
                weaponResultData.Add(data, 1);
            }
            else
            {
                weaponResultData[data]++;
            }
        }
    }

    private float CalculateCirclePosition(int elementNum, int totalElements)
    {
        // Zero slots are treated as one to avoid dividing by zero.
        if (totalElements == 0)
        {
            totalElements = 1;
        }
        // Float division: 360/7 gives about 51.43, so slots of uneven counts close the circle
        // evenly.
        float position = (360f / totalElements) * elementNum;
        return position;
    }

    public override void Comfirm()
    {
        for (int i = 0; i < weaponResultIcons.Count; i++)
        {
            Destroy(weaponResultIcons[i]);
        }
        ResetWeaponResultMenu();
        base.Comfirm();
    }

    public void ShowWeaponResultPopup()
    {

        magicCircle.SetActive(false);
        // The icons are destroyed but the list is not cleared, so its Count still gives the number
        // of weapons for the description below.
        for (int i = 0; i < weaponResultIcons.Count; i++)
        {
            Destroy(weaponResultIcons[i]);
        }
        Hashtable property = new Hashtable();
        property[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.WeaponResultPopup);
        property["WeaponList"] = weaponResultData;
        property[PopupProperty.Description] = string.Format(Localization.Get("txt_got_weapons"), weaponResultIcons.Count);
        // UpgradesAvailable is true when fewer than 1 weapon point remains.
        if(DataCenter.Instance.WeaponPoint < 1)
        {
            property["UpgradesAvailable"] = true;
        }
        else
        {
            property["UpgradesAvailable"] = false;
        }
        // Confirming calls Comfirm, and dismissing calls SpinAgain.
        property[PopupProperty.ConfirmButton] = new ButtonFormat(Comfirm);
        property[PopupProperty.DismissButton] = new ButtonFormat(SpinAgain);
        property["DisableWeaponIcon"] = new ButtonFormat(MainUIController.Instance.HideWeaponButton);
        property["SpinAgainText"] = Localization.Get("txt_spin_again") + "\n(" + DataCenter.Instance.WeaponPoint + ")";
        PopupManager.Instance.ShowPopup(property, resultCanvas.transform);
        if (OnShowResultPopup != null)
        {
            OnShowResultPopup();
        }
    }

    void SpinAgain()
    {
        weaponResultMenu.SetActive(false);
        // Effects are destroyed only on this path. Comfirm leaves effect clean-up to the base
        // class.
        foreach (GameObject item in effectList)
        {
            Destroy(item);
        }
        effectList.Clear();
        ResetWeaponResultMenu();
    }

    void ResetWeaponResultMenu()
    {
        magicCircle.SetActive(true);
        weaponResultIcons.Clear();
        weaponResultData.Clear();
        if (OnCloseResultPopup != null)
        {
            OnCloseResultPopup();
        }
    }

    void OnFadeInCompleted()
    {
        ParticleSystem[] particleSystems = burstEffect.gameObject.GetComponentsInChildren<ParticleSystem>();
        //tell child particles to play
        foreach (ParticleSystem particle in particleSystems)
        {
            particle.Play();
        }
        burstEffect.Play();
        // With a single result there is no swirl, so the fade-in end is where the popup button
        // becomes active.
        if (noSwirlEffect && !onClickAdded)
        {
            showResultPopup.onClick.AddListener(ShowWeaponResultPopup);
            onClickAdded = true;
        }
    }

    void OnSwirlEnd()
    {
        // With several results the button becomes active on the first swirl completion.
        // onClickAdded blocks any later ones.
        if (!noSwirlEffect && !onClickAdded)
        {
            showResultPopup.onClick.AddListener(ShowWeaponResultPopup);
            onClickAdded = true;
        }
    }
}
