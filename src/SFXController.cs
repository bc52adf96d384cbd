/*
 * Plays sound effects in reaction to game events by subscribing handlers to static events while
 * enabled and removing them when disabled. Each handler passes a fixed clip name to the shared
 * sound manager, and some filter first, such as keeping only the lightning powerup or only
 * positive currency amounts. Customization categories and hero unique skills are mapped to clip
 * names by switch statements that other code can also call directly.
 */
using System.Collections.Generic;
using UnityEngine;
using CalviNor;

public class SFXController : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake; the last controller to wake is the one exposed.
    /// </summary>
    public static SFXController Instance;

    static Dictionary<string, int> button;

    private void Awake ()
    {
        Instance = this;
    }

    /// <summary>
    /// Several events share one handler, and overloads such as PlayLevelUpSound(int, int) let a
    /// handler match each event's signature. Every += here has a matching -= in OnDisable; without
    /// it, this object would stay subscribed to static events after being disabled or destroyed.
    /// </summary>
    private void OnEnable ()
    {
        ActionController.OnStorePurchased += PlayPowerupSound;
        ActionController.OnPremiumCurrencyIncreased += PlayPremiumCurrencySound;
        ActionController.OnRelicsIncreased += PlayPremiumCurrencySound;
        ActionController.OnHeroPurchased += PlayUnlockSound;
        ActionController.OnHeroUpgraded += PlayLevelUpSound;
        ActionController.OnActiveSkillUpgraded += PlayLevelUpSound;
        ActionController.OnArtifactSold += PlaySalvageArtifactSound;
        ActionController.OnArtifactUpgraded += PlayLevelUpSound;
        ActionController.OnStageCompleted += PlayLevelChangeSound;
        ActionController.OnCustomizationUnlocked += PlayUnlockSound;
        HeroAnimationHandler.OnUniqueSkillUsed += UniqueSkillSFX;
    }

    private void OnDisable ()
    {
        ActionController.OnStorePurchased -= PlayPowerupSound;
        ActionController.OnPremiumCurrencyIncreased -= PlayPremiumCurrencySound;
        ActionController.OnRelicsIncreased -= PlayPremiumCurrencySound;
        ActionController.OnHeroPurchased -= PlayUnlockSound;
        ActionController.OnHeroUpgraded -= PlayLevelUpSound;
        ActionController.OnActiveSkillUpgraded -= PlayLevelUpSound;
        ActionController.OnArtifactSold -= PlaySalvageArtifactSound;
        ActionController.OnArtifactUpgraded -= PlayLevelUpSound;
        ActionController.OnStageCompleted -= PlayLevelChangeSound;
        ActionController.OnCustomizationUnlocked -= PlayUnlockSound;
        HeroAnimationHandler.OnUniqueSkillUsed -= UniqueSkillSFX;
    }
    
    /// <summary>
    /// Only purchases whose id is the lightning powerup make a sound; other ids are ignored.
    /// </summary>
    private void PlayPowerupSound (int id)
    {
        // Powerup Buy
        if (id == (int)PowerupId.lightning)
        {
            Singleton<SoundManager>.Instance.Play("Lightning");
        }
    }

    /// <summary>
    /// Also wired to relic increases; an amount of 0 or -5 plays nothing.
    /// </summary>
    private void PlayPremiumCurrencySound (long amount)
    {
        if (amount > 0) Singleton<SoundManager>.Instance.Play("PremiumCollect");
    }

    private void PlayUnlockSound (int id) {
        Singleton<SoundManager>.Instance.Play("Unlock");
    }

    private void PlayUnlockSound (CustomizationContentData data) {
        Singleton<SoundManager>.Instance.Play("Unlock");
    }

    private void PlayLevelUpSound (int id) {
        Singleton<SoundManager>.Instance.Play("LevelUpSound");
    }

    /// <summary>
    /// Adapts the two-argument upgrade events to the same sound; the amount is ignored.
    /// </summary>
    private void PlayLevelUpSound (int id, int amount) {
        PlayLevelUpSound(id);
    }
    
    private void PlaySalvageArtifactSound (int id) {
        Singleton<SoundManager>.Instance.Play("ArtifactSalvage");
    }

    private void PlayLevelChangeSound (int id) {
        Singleton<SoundManager>.Instance.Play("LevelChange");
    }

    private void TimeTravelSound ()
    {
        Singleton<SoundManager>.Instance.Play("TimeTravel");
    }

    /// <summary>
    /// Categories must match exactly in lowercase; any other value, including null, plays the
    /// generic button click.
    /// </summary>
    public void CustomizationSFX (string category) {
        switch (category) {
            case "headpiece":
            Singleton<SoundManager>.Instance.Play("Customization_Headpiece_01");
            break;
            case "shield":
            Singleton<SoundManager>.Instance.Play("Customization_Shield_01");
            break;
            case "weapon":
            Singleton<SoundManager>.Instance.Play("Customization_Weapon_02");
            break;
            case "outfit":
            Singleton<SoundManager>.Instance.Play("Customization_Outfit_02");
            break;
            default:
            Singleton<SoundManager>.Instance.Play("UIButtonClick");
            break;
        }
    }

    /// <summary>
    /// Heroes with a similar skill share one clip; a hero id not listed plays nothing, since there
    /// is no default case.
    /// </summary>
    public void UniqueSkillSFX (int heroId) {
        switch (heroId){
            case (int)HeroId.zeppar:
            case (int)HeroId.brown:
            Singleton<SoundManager>.Instance.Play("WindSlash");
            break;
            
            case (int)HeroId.mecha:
            case (int)HeroId.sapphi:
            Singleton<SoundManager>.Instance.Play("HighExplosion");
            break;
            
            case (int)HeroId.coronya:
            Singleton<SoundManager>.Instance.Play("LowExplosion");
            break;
            
            case (int)HeroId.natsuki:
            case (int)HeroId.panya:
            case (int)HeroId.pepe:
            case (int)HeroId.nuke:
            case (int)HeroId.legendra:
            case (int)HeroId.sonicbomb:
            case (int)HeroId.tomoe:
            Singleton<SoundManager>.Instance.Play("ChargeBlast");
            break;

            case (int)HeroId.sonson:
            Singleton<SoundManager>.Instance.Play("FeatherAttack");
            break;
            
            case (int)HeroId.elnia:
            Singleton<SoundManager>.Instance.Play("Tornado");
            break;
            
            case (int)HeroId.greed:
            case (int)HeroId.beatres:
            Singleton<SoundManager>.Instance.Play("LightningSkill");
            break;
            
            case (int)HeroId.python:
            Singleton<SoundManager>.Instance.Play("Laser");
            break;
            
            case (int)HeroId.zann:
            case (int)HeroId.grand:
            case (int)HeroId.guisharp:
            Singleton<SoundManager>.Instance.Play("MeteorFall");
            break;
        }
    }
}
