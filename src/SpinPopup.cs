/*
 * Runs an artifact draw. StartSpin buys an artifact, plays the spin animation, adds any rarity
 * background effect and starts two timers, whose expiry makes SpinResultHandler show the lighting
 * and the result. isPlaying blocks a second spin and back navigation until OnEnable resets it. The
 * handler's OnSpinEnd closes the popup, and closing destroys the collected effects.
 */
using CalviNor;
using System.Collections.Generic;
using UnityEngine;

public class SpinPopup : SimplePopup
{
    protected enum SpinOrkoAnimation
    {
        idle,
        spin_1,
        spin_2,
        weapon_spin_2,
        weapon_idle
    }

    [SerializeField]
    protected GameObject description;

    [SerializeField]
    protected GameObject backButton;

    [SerializeField]
    private Animator spinAnimator;
    
    [SerializeField]
    private float showLightingTime;

    [SerializeField]
    private float showResultTime = 0.6f;

    protected bool isPlaying;

    /// <summary>
    /// Both timers are created in Start with their inspector durations and are reset and restarted
    /// on each draw.
    /// </summary>
    protected Timer lightingTimer;
    protected Timer spinResultTimer;
    
    private ArtifactData spinResult;

    private List<GameObject> rarityEffect = new List<GameObject>();

    /// <summary>
    /// Resetting isPlaying here lets a reopened popup spin again.
    /// </summary>
    protected virtual void OnEnable()
    {
        isPlaying = false;
        description.SetActive(true);
        backButton.SetActive(true);
    }

    protected override void InitPopup()
    {
        base.InitPopup();
        spinAnimator.CrossFade("SpinBox_idle", 0);
    }

    public override void PopupDidShow()
    {
        base.PopupDidShow();
    }

    public override void Close()
    {
        base.Close();
        Singleton<SoundManager>.Instance.Play("UIButtonClick");
        SceneInstance<SpinResultHandler>.Instance.Close();
        // Effects spawned for each draw are destroyed here, and rarityEffect is then cleared.
        foreach (GameObject effect in rarityEffect)
        {
            Destroy(effect);
        }
        rarityEffect.Clear();
    }

    private void Start()
    {
        // Subscribed once in Start, so every spin end of the handler closes this popup.
        SceneInstance<SpinResultHandler>.Instance.OnSpinEnd += Close;
        lightingTimer = new Timer(showLightingTime);
        spinResultTimer = new Timer(showResultTime);

        spinResultTimer.OnTimeIsUp += ShowResult;
        lightingTimer.OnTimeIsUp += ShowLighting;
    }

    public virtual void StartSpin()
    {
        if (!isPlaying)
        {
            isPlaying = true;
            Singleton<SoundManager>.Instance.Play("ArtifactDraw");
            spinResult = SceneInstance<ActionController>.Instance.PurchaseArtifact();
            ArtifactRarityData gradeData = DataCenter.ArtifactRarityDic[spinResult.Rarity];
            spinAnimator.CrossFade("SpinBox_spin", 0);
            // A BgEffect of "na" means the rarity has no background effect.
            if (!gradeData.BgEffect.Equals("na"))
            {
                rarityEffect.Add(ReuseableObjectManager.Instantiate("Prefab/Effect/SpinEffect/"+gradeData.BgEffect, transform));
            }
            // Reset comes before StartTimer so each draw counts from the full duration.
            spinResultTimer.Reset();
            spinResultTimer.StartTimer();
            lightingTimer.Reset();
            lightingTimer.StartTimer();
            backButton.SetActive(false);
            description.SetActive(false);
        }
    }

    protected virtual void ShowLighting(int timerId)
    {
        SceneInstance<SpinResultHandler>.Instance.ShowLighting(spinResult);
    }

    protected virtual void ShowResult(int timerId)
    {
        SceneInstance<SpinResultHandler>.Instance.ShowResult(spinResult);
    }

    public override void BackAction()
    {
        // Back is ignored while a spin plays.
        if (!isPlaying)
        {
            base.BackAction();
        }
    }
}
