/*
 * Shows the result of an artifact spin. ShowResult looks up the artifact's rarity, spawns its item
 * effects, fills in the icon, name and description, and fades the icon in. ShowLighting adds the
 * rarity's lighting effect at the icon, and ShowRarity plays the star animation half a second
 * later. Spawned effects are tracked so Close can destroy them while hiding the menus, and Comfirm
 * raises OnSpinEnd.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using CalviNor;
using CalviNor.UIAnimation;

public class SpinResultHandler : SceneInstance<SpinResultHandler> {

    [SerializeField]
    private GameObject resultMenu;
    [SerializeField]
    private UITweenFadeCrossAnimation resultIconEffect;
    [SerializeField]
    protected Image resultIcon;
    [SerializeField]
    private Text name;
    [SerializeField]
    private Text description;
    [SerializeField]
    private Transform spinAnimationContainer;
    [SerializeField]
    protected Transform resultEffectContainer;
    [SerializeField]
    private Image frame;
    [SerializeField]
    protected GameObject weaponResultMenu;
    [SerializeField]
    protected Animator starGroupAnimator;
    /// <summary>
    /// Saved by ShowResult and read by ShowRarity, so ShowResult must run before ShowRarity.
    /// </summary>
    protected ArtifactRarityData _rarityData;

    /// <summary>
    /// Effects spawned by ShowLighting and ShowResult; Close destroys each one and empties the
    /// list, so effects do not pile up across spins.
    /// </summary>
    protected List<GameObject> effectList = new List<GameObject>();

    public event MethodVoid OnSpinEnd;

    void Awake() {
        instance = this;
    }

    public Transform SpinAnimationContainer {
        get {
            return spinAnimationContainer;
        }
    }

    public virtual void Close()
    {
        resultMenu.SetActive(false);
        resultIconEffect.gameObject.SetActive(false);
        weaponResultMenu.SetActive(false);

        foreach (GameObject go in effectList)
        {
            Destroy(go);
        }
        effectList.Clear();
    }

    public virtual void ShowLighting(ArtifactData data)
    {
        ArtifactRarityData rarity = DataCenter.ArtifactRarityDic[data.Rarity];
        GameObject go = ReuseableObjectManager.Instantiate("Prefab/Effect/SpinEffect/" + rarity.LightingEffect, transform);
        effectList.Add(go);
        // The lighting effect is parented to this object but placed at the icon's world position.
        go.transform.position = resultIcon.transform.position;
    }

    public virtual void ShowResult(ArtifactData data)
    {
        ArtifactRarityData rarity = DataCenter.ArtifactRarityDic[data.Rarity];
        _rarityData = rarity;
        effectList.Add(ReuseableObjectManager.Instantiate("Prefab/Effect/SpinEffect/" + rarity.ItemEffect, resultEffectContainer.transform));
        effectList.Add(ReuseableObjectManager.Instantiate("Prefab/Effect/SpinEffect/" + rarity.ItemBgEffect, resultEffectContainer.transform));

        resultIcon.sprite = ArtifactTableView.Sprites.GetSpriteByName(data.SpinIconName);
        resultIcon.SetNativeSize();
        name.text = Localization.Get(data.Name);
        // The localized text is a format string filled with InitValue; with VariableFormat
        // "Percentage" the value is scaled by 100, so 0.15 shows as 15.
        description.text = string.Format(Localization.Get(data.Description), data.InitValue * (data.VariableFormat.Equals("Percentage") ? 100 : 1));
        // Adds a second line with this artifact's damage effect from ArtifactEffect, formatted by
        // ToPercentage.
        description.text += "\n" + Localization.Get("txt_plus_all_damage") + " " + SystemExtensions.ToPercentage(DataCenter.Instance.ArtifactEffect.GetArtifactEffect(data.Id).DamageEffect);
        resultIconEffect.gameObject.SetActive(true);
        resultIconEffect.FadeIn();
    }

    public void ShowRarity()
    {
        StartCoroutine(DelayShowRarity());
    }

    IEnumerator DelayShowRarity()
    {
        yield return new WaitForSeconds(0.5f);
        // A zero-length crossfade switches to the rarity's star state at once, after the
        // half-second wait.
        starGroupAnimator.CrossFade(_rarityData.StarAnimation, 0);
    }

    /// <summary>
    /// Raises OnSpinEnd only when it has subscribers, and does not close the menus itself.
    /// </summary>
    public virtual void Comfirm() {
        if (OnSpinEnd != null)
        {
            OnSpinEnd();
        }
    }

}
