/*
 * Runs the game's timed active skills and their cooldowns, and also handles fairy rewards, store
 * purchases, currency drop splitting, the gesture DPS bonus and the guardian shield. A player cast
 * goes through ExecuteActiveSkill(int), which checks that no timer is running for the skill and
 * consumes any Energize boost. The full overload then replaces the skill's effect and cooldown
 * timers, hooks them to the button or fairy UI and applies the skill's effect. When the effect
 * timer ends, ActiveSkillEnd undoes the effect and either hands the still-running cooldown to the
 * button UI or finishes it through CoolDownCompleted, which re-enables the button. The two timer
 * dictionaries, lastEffectId and the Energize fields are state shared by all of these paths. Save
 * and Load move cooldown seconds, the last recorded skill and the shield time to and from
 * GameSave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CalviNor;

public class ActiveEffectController : GameSaveObject 
{
    /// <summary>
    /// Seconds subtracted from an offline duration before cooldowns are reduced: 100 seconds away
    /// cuts cooldowns by 70, while 30 seconds or less changes nothing.
    /// </summary>
    private const int offlineOffset = 30;
    /// <summary>
    /// Assigned in Awake, so it points at whichever instance woke last.
    /// </summary>
    public static ActiveEffectController Instance;
    public static event MethodVoid BundlePurchaseSuccess;
    /// <summary>
    /// Bounds for the drop count in GetCoinAmount; the maximum is exclusive there, so the count is
    /// 20 to 29.
    /// </summary>
    protected const int _CoinMaxAmount = 30; 
    protected const int _CoinMinAmount = 20; 

    /// <summary>
    /// Keyed by skill id. An entry means the skill is cooling down. The cooldown starts at cast
    /// time, alongside the effect rather than after it, and CoolDownCompleted removes the entry.
    /// </summary>
    protected Dictionary<int, Timer> coolDownTimer = new Dictionary<int, Timer>();
    /// <summary>
    /// An entry means the skill's effect is running; ActiveSkillEnd removes it when the period
    /// ends.
    /// </summary>
    protected Dictionary<int, Timer> activeEffectTimer = new Dictionary<int, Timer>();
    /// <summary>
    /// Visual objects for Miracle, Abjuration and Energize. Each is created once on first use, then
    /// moved, shown and hidden again on later casts.
    /// </summary>
    protected Dictionary<int, GameObject> activeSkillEffect = new Dictionary<int, GameObject>();

    /// <summary>
    /// Last symbol whose gesture effect was applied; None means the next recognized symbol counts
    /// as new.
    /// </summary>
    protected GestureShape currentStageSymbol = GestureShape.None;

    /// <summary>
    /// Id of the last skill cast with isRecordId set, used as Abjuration's target; -1 means none.
    /// It is persisted by Save and Load.
    /// </summary>
    private int lastEffectId = -1;

    /// <summary>
    /// One-shot boost armed by Energize and consumed by the next player cast: power 2 with a
    /// modifier of 0.5 becomes 3.
    /// </summary>
    private bool isEnergizeNextEffect;
    private float energizeModifier;

    /// <summary>
    /// Only created when a shield starts or is restored; Save and OnApplicationPause read it only
    /// while GameSave.IsGuardianShield is set.
    /// </summary>
    public Timer GuardianShieldTimer;
    private float holdTimeCount;
    /// <summary>
    /// Kept so a repeated auto-tap purchase can stop the running loop before starting a new one.
    /// </summary>
    private Coroutine autoTapRoutine;

    /// <summary>
    /// Skill id list built lazily from ActiveSkillDataDic on the first Save or Load.
    /// </summary>
    private List<int> skillList;

    /// <summary>
    /// Real time since startup at the moment the app was paused, read again on resume.
    /// </summary>
    private float pauseAtTime;

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    /// <summary>
    /// The subscriptions are paired with OnDisable so a disabled controller does not react to
    /// gestures or region completion.
    /// </summary>
    protected virtual void OnEnable()
    { 
        GestureDetector.OnGestureRecognizeEnd += OnGestureRecognizeEnd;
        ActionController.OnRegionCompleted += OnRegionCompleted;
    }

    protected virtual void OnDisable()
    {   
        GestureDetector.OnGestureRecognizeEnd -= OnGestureRecognizeEnd;
        ActionController.OnRegionCompleted -= OnRegionCompleted;
    }

    #region Active Skills

    /// <summary>
    /// Ready means the skill is learned and neither its effect nor its cooldown is running. Because
    /// the cooldown starts at cast time, both must have ended.
    /// </summary>
    public bool VerifyActiveSkill(int id)
    {
        if (GameSave.GetActiveSkillLevel(id) > 0 && !coolDownTimer.ContainsKey(id) && !activeEffectTimer.ContainsKey(id))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True after the effect has ended while the cooldown is still counting, which is the state
    /// ActiveSkillEnd hands to the button UI.
    /// </summary>
    public bool VerifyCoolingDownSkill(int id)
    {
        if (GameSave.GetActiveSkillLevel(id) > 0 && coolDownTimer.ContainsKey(id) && !activeEffectTimer.ContainsKey(id))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the live dictionary, so callers that change it change this controller's state.
    /// </summary>
    public Dictionary<int, Timer> CoolDownTimer
    {
        get { return coolDownTimer; }
    }

    public Dictionary<int, Timer> ActiveEffectTimer
    {
        get { return activeEffectTimer; }
    }

    /// <summary>
    /// Player entry point. It ignores skills without dynamic data and skills whose effect or
    /// cooldown timer exists. Only this path consumes the Energize boost.
    /// </summary>
    public void ExecuteActiveSkill(int id)
    {
        ActiveSkill skill;
        if (DataCenter.Instance.ActiveSkillDynamicData.TryGetValue(id, out skill) && !coolDownTimer.ContainsKey(id) && !activeEffectTimer.ContainsKey(id))
        {
            var effectValue = skill.Power;
            if (isEnergizeNextEffect)
            {
                effectValue = effectValue * (1f + energizeModifier);
                isEnergizeNextEffect = false;
            }

            // Abjuration and Energize are not recorded, so Abjuration always targets the last
            // other skill cast.
            var isRecordId = (id != (int)SkillId.Abjuration && id != (int)SkillId.Energize);

            ExecuteActiveSkill(DataCenter.ActiveSkillDataDic[id], skill.Peroid, skill.CoolDown, effectValue, isRecordId);
        }
    }

    /// <summary>
    /// Miracle entry point. It skips the cooldown check and passes the target's remaining cooldown
    /// as the new cooldown, so the target's wait is not lengthened. Its power is scaled by
    /// Miracle's value, and the cast is not recorded as lastEffectId.
    /// </summary>
    public void ExecuteActiveSkillByMiracle(int id, float lastCoolDownTime, float modifier)
    {
        ActiveSkill skill;
        if (DataCenter.Instance.ActiveSkillDynamicData.TryGetValue(id, out skill) && !activeEffectTimer.ContainsKey(id))
        {
            var effectValue = skill.Power * modifier;

            ExecuteActiveSkill(DataCenter.ActiveSkillDataDic[id], skill.Peroid, lastCoolDownTime, effectValue, false);
        }
    }

    /// <summary>
    /// Fairy entry point. It uses the skill's stats at one level above the current level, keeps the
    /// current remaining cooldown (0 if none) and checks no timers. The final flag routes the
    /// countdown to the fairy timer UI.
    /// </summary>
    public void ExecuteActiveSkillByFairy(int id)
    {
        var skill = DataCenter.Instance.GetActiveSkillAtLevel(id, GameSave.GetActiveSkillLevel(id) + 1);
        float cd  = 0f;

        if (coolDownTimer.ContainsKey(id))
            cd = coolDownTimer[id].RemainTime;

        ExecuteActiveSkill(DataCenter.ActiveSkillDataDic[id], skill.Peroid, cd, skill.Power, false, true);
    }

    /// <summary>
    /// Order matters. The effect timer is replaced and wired before the cooldown timer, and both
    /// exist before the per-skill effect runs. Miracle reads activeEffectTimer during that effect
    /// step, and ActiveSkillEnd relies on the cooldown entry being present.
    /// </summary>
    public void ExecuteActiveSkill(ActiveSkillData data, float effectPeroid, float coolDownTime, float effectValue, bool isRecordId = false, bool isFairyEffect = false)
    {
        // skill.Id start from 0
        int id = data.Id;

        if (isRecordId)
        {
            lastEffectId = id;
        }

        // Stopping the old timer and clearing its events keeps its OnTimeIsUp from ending the new
        // effect early.
        if (activeEffectTimer.ContainsKey(id))
        {
            activeEffectTimer[id].StopTimer();
            activeEffectTimer[id].ClearEvent();
        }

        activeEffectTimer[id] = new Timer(id, effectPeroid);

        // Fairy-triggered effects show their countdown in the fairy timer UI and leave the skill
        // button untouched.
        if (isFairyEffect)
        {   
            var timer = SceneInstance<FairyEffectTimerHandler>.Instance.GetTimerById(id);
            timer.SetTimer(FairyEffectTimerHandler.Sprites.GetSpriteByName(data.MiniIcon), "+" + SystemExtensions.ToPercentage(effectValue), SystemExtensions.ToTimeFormat(Mathf.RoundToInt(effectPeroid)));

            activeEffectTimer[id].OnCounting += timer.OnCounting;
            activeEffectTimer[id].OnTimeIsUp += timer.OnTimeIsUp;
        }
        else if (ActiveSkillButtonManager.Instance.ActiveSkillTimerDic.ContainsKey(id))
        {   
            ActiveSkillButtonManager.Instance.ActiveSkillTimerDic[id].StartSkill();
            activeEffectTimer[id].OnCounting += ActiveSkillButtonManager.Instance.ActiveSkillTimerDic[id].OnTimerCounting;
        }

        // ActiveSkillEnd reverts the effect and decides what the cooldown does next once the
        // period elapses.
        activeEffectTimer[id].OnTimeIsUp += ActiveSkillEnd;
        activeEffectTimer[id].StartTimer();

        // restart cooldown timer
        if (coolDownTimer.ContainsKey(id))
        {
            // Without this, the old timer could still fire CoolDownCompleted, which removes by id
            // and would delete the new cooldown entry.
            coolDownTimer[id].StopTimer();
            coolDownTimer[id].ClearEvent();
        }   

        coolDownTimer[id] = new Timer(id, coolDownTime);
        coolDownTimer[id].OnTimeIsUp += CoolDownCompleted;
        coolDownTimer[id].StartTimer();

        Vector3 p;

        switch (id)
        {
            case (int)SkillId.ShadowAttack:
                // The clone receives the reciprocal of the power: a power of 4 passes 0.25, and a
                // power of 0 would pass positive infinity.
                SceneInstance<BattleEffect>.Instance.ShadowClone.SetAlive(1f/effectValue);
                Singleton<SoundManager>.Instance.Play("Bombing_Run");
                break;
            case (int)SkillId.HilltopMiracle:
                // The enemy position is captured at cast time, so the delayed strike lands where
                // the enemy was then. Taps stay blocked until ActiveSkillEnd clears HoldTapInput.
                p = DataCenter.Instance.CurrentEnemy.GetDefaultEnemyPosition();
                SceneInstance<BattleEffect>.Instance.HeavenlyStrikeEffect(p);

                //Prevent Tap
                ActionController.HoldTapInput = true;
                StartCoroutine(DelayExecute(data.HitTime,
                    delegate { 
                        SceneInstance<ActionController>.Instance.HeavenlyStrike(effectValue, p);
                        Singleton<SoundManager>.Instance.Play("Mortar_Strike_Hit");
                    }
                ));
                break;
            case (int)SkillId.WeakPoint:
                // These values stay in force until ActiveSkillEnd resets them to false and 0.
                DataCenter.Instance.ActiveForceWeakPoint = true;
                DataCenter.Instance.ActiveWeakPointDamageModifier = effectValue;
                Singleton<SoundManager>.Instance.Play("OtherSkills");
                break;
            case (int)SkillId.GoldMagnet:
                DataCenter.Instance.ActiveGoldDropModifier = effectValue;
                DataCenter.Instance.CurrentEnemy.EnemyAnimation.SetActiveGoldEffect(true);
                Singleton<SoundManager>.Instance.Play("OtherSkills");
                break;
            case (int)SkillId.RapidFire:
                DataCenter.Instance.ActiveTapDamageModifier = effectValue;
                DataCenter.Instance.Vellafen.MainHeroAnimation.SetBullet("Prefab/Effect/PassiveSkills/Fx_bullet_06_Skill05", "Prefab/ClickEffect/Hit_Weakpoint_Effect");
                Singleton<SoundManager>.Instance.Play("OtherSkills");
                break;
            case (int)SkillId.Miracle:
                // Candidates are learned skills with no running effect, other than Miracle itself;
                // skills still cooling down are included.
                List<int> activableSkill = new List<int>();

                foreach (var item in DataCenter.Instance.ActiveSkillDynamicData)
                {
                    if (item.Value.Level > 0 
                        && !activeEffectTimer.ContainsKey(item.Key)
                        && item.Key != id)
                    {
                        activableSkill.Add(item.Key);
                    }
                }

                float lastTime = 0f;

                // With no candidate, Miracle still keeps the effect and cooldown timers started
                // above but does nothing else.
                if (activableSkill.Count > 0)
                {
                    // Random.Range with ints excludes the maximum, so the index is always within
                    // the list.
                    var randomId = activableSkill[UnityEngine.Random.Range(0, activableSkill.Count)];
                    if (coolDownTimer.ContainsKey(randomId))
                        lastTime = coolDownTimer[randomId].RemainTime;

                    if (!activeSkillEffect.ContainsKey(id))
                    {
                        var tmpObj      = InitEffectToMainHero(data.EffectName, ActiveSkillButtonManager.Instance.transform);
                        tmpObj.AddComponent<PointToPointAnimator>();
                        activeSkillEffect.Add(id, tmpObj);
                    } 

                    // Both Miracle's button and the chosen skill's button must be in
                    // ActiveSkillTimerDic, because they are indexed directly.
                    var position = ActiveSkillButtonManager.Instance.ActiveSkillTimerDic[id].transform.position;
                    activeSkillEffect[id].transform.position = position;
                    activeSkillEffect[id].SetActive(true);

                    var targetPosition = ActiveSkillButtonManager.Instance.ActiveSkillTimerDic[randomId].transform.position;

                    var animator = activeSkillEffect[id].GetComponent<PointToPointAnimator>();
                    // The callback is set before Play so the extra effect appears at the target
                    // button when the orb arrives.
                    animator.SetCallback(delegate{ SceneInstance<BattleEffect>.Instance.PointToEffect(data.ExtraEffect, targetPosition); });
                    animator.Play(position, targetPosition, 0.9f, PointToPointAnimator.PathType.RandomCurve);

                    // Replaces the chosen skill's timers. With a Miracle value of 1.5, a target
                    // power of 10 becomes 15.
                    ExecuteActiveSkillByMiracle(randomId, lastTime, effectValue);
                    Singleton<SoundManager>.Instance.Play("FloatingOrb");
                }
                break;
            case (int)SkillId.Abjuration:
                // Acts only while the last recorded skill is still cooling down, cutting its
                // remaining cooldown by the Abjuration value.
                if (lastEffectId != -1 && CoolDownTimer.ContainsKey(lastEffectId))
                {   
                    CoolDownTimer[lastEffectId].ReduceCountTime(effectValue);

                    if (!activeSkillEffect.ContainsKey(id))
                    {
                        var tmpObj      = InitEffectToMainHero(data.EffectName, ActiveSkillButtonManager.Instance.transform);
                        tmpObj.AddComponent<PointToPointAnimator>();
                        activeSkillEffect.Add(id, tmpObj);
                    }

                    var position = ActiveSkillButtonManager.Instance.ActiveSkillTimerDic[id].transform.position;
                    activeSkillEffect[id].transform.position = position;
                    activeSkillEffect[id].SetActive(true);
                    activeSkillEffect[id].GetComponent<PointToPointAnimator>().Play(position, ActiveSkillButtonManager.Instance.ActiveSkillTimerDic[lastEffectId].transform.position, 0.9f, PointToPointAnimator.PathType.RandomCurve);
                    
                    var targetPosition = ActiveSkillButtonManager.Instance.ActiveSkillTimerDic[lastEffectId].transform.position;

                    var animator = activeSkillEffect[id].GetComponent<PointToPointAnimator>();
                    animator.SetCallback(delegate{ SceneInstance<BattleEffect>.Instance.PointToEffect(data.ExtraEffect, targetPosition); });
                    animator.Play(position, targetPosition, 0.9f, PointToPointAnimator.PathType.RandomCurve);

                    Singleton<SoundManager>.Instance.Play("FloatingOrb");
                }
                break;
            case (int)SkillId.MonsterGoldIncrease:
                DataCenter.Instance.ActiveForceMonsterGoldPerTap = true;
                DataCenter.Instance.ActiveForceMonsterGoldPrecentage = effectValue;
                DataCenter.Instance.CurrentEnemy.EnemyAnimation.SetActiveForceMonsterGoldEffect(true);
                Singleton<SoundManager>.Instance.Play("OtherSkills");
                break;
            case (int)SkillId.HeroicLeap:
                // The steps are timed from the cast and run as parallel coroutines: the hero kill
                // at 0.6 s, the hit effect at 1.0 s and the monster kill at 1.2 s. Taps stay
                // blocked until ActiveSkillEnd.
                ActionController.HoldTapInput = true;
                DataCenter.Instance.Vellafen.MainHeroAnimation.SetActiveSkillAnimation(data.HeroSkillName);
                StartCoroutine(DelayExecute(0.6f, delegate { 
                    SceneInstance<ActionController>.Instance.KillRandomHero(effectValue, 2.3f);
                }));

                StartCoroutine(DelayExecute(1f, SceneInstance<BattleEffect>.Instance.InstantlyKillHitEffect));

                StartCoroutine(DelayExecute(1.2f, SceneInstance<ActionController>.Instance.InstantlyKillMonster));

                Singleton<SoundManager>.Instance.Play("HeroicShout");
                break;
            case (int)SkillId.Energize:
                isEnergizeNextEffect = true;
                // The clamp bounds the multiplier applied to the next cast: a value of 0.5 makes
                // the next power 1.5 times larger. The flag is not cleared when Energize's own
                // effect ends.
                energizeModifier = Mathf.Min(effectValue, 1e10f) ;
                if (!activeSkillEffect.ContainsKey(id))
                {
                    var tmpObj = InitEffectToMainHero(data.EffectName, ActiveSkillButtonManager.Instance.transform);
                    activeSkillEffect.Add(id, tmpObj);
                }

                activeSkillEffect[id].transform.position = ActiveSkillButtonManager.Instance.ActiveSkillTimerDic[id].transform.position;
                activeSkillEffect[id].SetActive(true);
                Singleton<SoundManager>.Instance.Play("OtherSkills");
                break;
        }
    }

    /// <summary>
    /// Waits in scaled game time before invoking the callback; the callback runs as a coroutine on
    /// this component.
    /// </summary>
    IEnumerator DelayExecute(float time, MethodVoid callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }

    /// <summary>
    /// Subscribed to each effect timer's OnTimeIsUp. Miracle, Abjuration and Energize have no
    /// revert case here, so only their shared cleanup below runs for them.
    /// </summary>
    private void ActiveSkillEnd(int id)
    {
        Debug.Log("End Effect : " + id);

        switch (id)
        {
            case (int)SkillId.ShadowAttack:
                SceneInstance<BattleEffect>.Instance.ShadowClone.SetDie();
                break;
            case (int)SkillId.HilltopMiracle:
                //Prevent Tap
                ActionController.HoldTapInput = false;
                break;
            case (int)SkillId.WeakPoint:
                DataCenter.Instance.ActiveForceWeakPoint = false;
                DataCenter.Instance.ActiveWeakPointDamageModifier = 0;
                break;
            case (int)SkillId.GoldMagnet:
                DataCenter.Instance.ActiveGoldDropModifier = 0;
                DataCenter.Instance.CurrentEnemy.EnemyAnimation.SetActiveGoldEffect(false);
                break;
            case (int)SkillId.RapidFire:
                DataCenter.Instance.ActiveTapDamageModifier = 0;
                DataCenter.Instance.Vellafen.MainHeroAnimation.SetBackOriginalBullet();
                break;
            case (int)SkillId.MonsterGoldIncrease:
                DataCenter.Instance.ActiveForceMonsterGoldPerTap = false;
                DataCenter.Instance.CurrentEnemy.EnemyAnimation.SetActiveForceMonsterGoldEffect(false);
                break;
            case (int)SkillId.HeroicLeap:
                ActionController.HoldTapInput = false;
                break;
        }

        // The ActionController is notified for every skill, including those with no revert case.
        SceneInstance<ActionController>.Instance.EndActiveSkill(id);

        if (activeSkillEffect.ContainsKey(id))
        {
            activeSkillEffect[id].SetActive(false);
        }

        // clear timer from former effect
        if (activeEffectTimer.ContainsKey(id))
        {
            activeEffectTimer[id] = null;
            activeEffectTimer.Remove(id);
        }

        if (coolDownTimer.ContainsKey(id))
        {   
            if (ActiveSkillButtonManager.Instance.ActiveSkillTimerDic.ContainsKey(id))
            {
                // link timer update event
                coolDownTimer[id].OnCounting += ActiveSkillButtonManager.Instance.ActiveSkillTimerDic[id].OnCoolDownCounting;
                // start cooldown counting
                ActiveSkillButtonManager.Instance.ActiveSkillTimerDic[id].StartCoolDown();
            }
        }
        else
        {
            // The cooldown already finished during the effect, for example a 5 s cooldown on a 10
            // s effect. CoolDownCompleted ran then but did not re-enable the button while the
            // effect ran, so it is called again now.
            CoolDownCompleted(id);
        }
    }

    private GameObject InitEffectToMainHero(string prefabName, Transform container)
    {
        // prefabName is appended to the ActiveSkills folder under Resources, and the loaded prefab
        // is instantiated under container.
        var tmpMatereal = Resources.Load("Prefab/Effect/ActiveSkills/" + prefabName) as GameObject;
        var tmpObj      = SystemExtensions.ToInstantiate(tmpMatereal, container);
        return tmpObj;
    }
    #endregion

    #region Timers 
    /// <summary>
    /// Reached from a cooldown timer's OnTimeIsUp or from ActiveSkillEnd. It re-enables the button
    /// only when no effect is running, so a cooldown shorter than the effect waits for
    /// ActiveSkillEnd.
    /// </summary>
    private void CoolDownCompleted(int id)
    {
        if (coolDownTimer.ContainsKey(id))
        {
            coolDownTimer[id] = null;
            coolDownTimer.Remove(id);
        }

        if (!activeEffectTimer.ContainsKey(id) && ActiveSkillButtonManager.Instance.ActiveSkillTimerDic.ContainsKey(id))
        {
            ActiveSkillButtonManager.Instance.ActiveSkillTimerDic[id].ActivateSkill();
        }
    }
    #endregion 

    public void OfflineCoolDown(int duration)
    {
        duration -= offlineOffset;
        if (duration > 0)
        {
            ReduceCoolDown(duration);
        }
    }

    /// <summary>
    /// Cuts every running cooldown by the same number of seconds.
    /// </summary>
    public void ReduceCoolDown(float duration)
    {
        foreach (var timer in coolDownTimer)
        {
            timer.Value.ReduceCountTime(duration);
        }
    }

    #region Fairy 
    public void ExecuteFairyEffect(FairyEffectData data)
    {
        ExecuteFairyEffect(data, Vector3.zero);
    }

    public void ExecuteFairyEffect(FairyEffectData data, Vector3 position)
    {
        switch (data.Id)
        {
            case (int)FairyEffectId.CoinBlessing: 
            case (int)FairyEffectId.CoinMagic:
                // The reward is a fraction of the stage's total monster gold: a value of 0.5 with
                // 1000 stage gold drops 500 coins in total.
                double coin = data.Value * DataCenter.Instance.CurrentStage.TotalStageMonsterGold;
                CoinRain(coin, position);
                break;
            case (int)FairyEffectId.PremiumCurrency:
                // The gem count is rounded up, so 2.1 drops 3 gems.
                GemRain((int)Mathf.CeilToInt(data.Value), position);
                break;
            case (int)FairyEffectId.TapDMG:
            case (int)FairyEffectId.Critical:
                // Both ids cast their linked active skill through the fairy path, at one level
                // above the skill's current level.
                ExecuteActiveSkillByFairy(data.ExecuteEffectId);
                break;
            case (int)FairyEffectId.GoldMagnet:
                long rainAmount = (int)Mathf.CeilToInt(data.Value);
                GemRain((int)rainAmount, position);
                break;
            case (int)FairyEffectId.DPSIncrease:
                // Adds to the saved multiplier, capped at 10 (9.5 plus 1 gives 10), then
                // recomputes total DPS.
                GameSave.FairyDPSMultiplier = Mathf.Min(GameSave.FairyDPSMultiplier + data.Value, 10);
                DataCenter.Instance.UpdateData(GameProperty.TotalDPS);
                break;
            case (int)FairyEffectId.PremiumCurrencyMagic:
                long collected = (int)Mathf.CeilToInt(data.Value);
                GemRain(collected, position);
                break;
            default: 
                break;
        }

        // Runs after every fairy effect, including unrecognized ids.
        SceneInstance<ActionController>.Instance.CollectFairyPresent();
    }
    #endregion

    #region Store Item 
    public void ExecuteStoreEffect(int id)
    {
        ExecuteStoreEffect(id, Vector3.zero);
    }

    /// <summary>
    /// Ids are the keys of ShopItemDic; unknown ids are ignored entirely. A known id is counted as
    /// purchased before its effect runs, even when no case handles it.
    /// </summary>
    public void ExecuteStoreEffect(int id, Vector3 position)
    {
        ShopItemData data;
        if (DataCenter.ShopItemDic.TryGetValue(id, out data))
        {
            // Record purchase Records
            GameSave.SetPurchaseRecord(id, GameSave.GetPurchaseRecord(id) + 1);

            var value = data.Value;

            switch(id) 
            {
                case 0:
                    var coin = DataCenter.Instance.CurrentStage.TotalStageMonsterGold * value;
                    CoinRain(coin, position);
                    break;
                case 1:
                    // The hit effect shows at once, and the kill follows 0.2 s later.
                    SceneInstance<BattleEffect>.Instance.InstantlyKillHitEffect();
                    StartCoroutine(DelayExecute(0.2f, SceneInstance<ActionController>.Instance.InstantlyKillMonster));
                    break;
                case 2:
                    InputHandler.IsAutoTap = true;
                    if (autoTapRoutine != null)
                        StopCoroutine(autoTapRoutine);
                    // The loop runs 96 seconds at 15 ticks per second and replaces any loop
                    // already running.
                    autoTapRoutine = StartCoroutine(HoldForTap(96f, 1f / 15));
                    break;
                case 3:
                    // Buying while a shield is active does nothing beyond the purchase record. The
                    // value is in hours: 8 gives 28800 seconds.
                    if (GameSave.IsGuardianShield == false)
                    {
                        GameSave.IsGuardianShield = true;
                        int t = Mathf.RoundToInt(value) * 3600;
                        GameSave.GuardianShieldTime = t;
                        GuardianShieldTimer         = new Timer(t);
                        GuardianShieldTimer.OnTimeIsUp += EndOfGuardianShield;
                        GuardianShieldTimer.StartTimer();
                    }
                    break;
                case 4:
                    // Each cooldown is cut by its own remaining time, bringing every one to zero.
                    foreach (var timer in coolDownTimer)
                    {
                        timer.Value.ReduceCountTime(timer.Value.RemainTime);
                    }
                    break;
                case 5:
                    foreach (var timer in activeEffectTimer)
                    {
                        timer.Value.ReduceCountTime(-timer.Value.RemainTime);
                    }
                    break;
                case 6:
                    var collectedRelics = DataCenter.Instance.GetPrestigeBonus(false);
                    KeyRain(collectedRelics, position);
                    break;
                case 7:
                    //Monster Number
                    GameSave.StoreMonsterCountModifier--;
                    DataCenter.Instance.UpdateData(GameProperty.StageMonster);
                    break;
                case 8:
                    // This multiplier stacks additively across purchases, whereas cases 9 to 11
                    // overwrite their multiplier with the item value.
                    GameSave.StoreDPSMultiplier += value;
                    DataCenter.Instance.UpdateData(GameProperty.TotalDPS);
                    break;
                case 9:
                    GameSave.StoreGoldPermanentMultiplier = value;
                    DataCenter.Instance.UpdateData(GameProperty.GoldAmount);
                    break;
                case 10:
                    GameSave.StoreDPSPermanentMultiplier = value;
                    DataCenter.Instance.UpdateData(GameProperty.TotalDPS);
                    break;
                case 11:
                    GameSave.StoreRelicsPermanentMultiplier = value;
                    break;
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                    SceneInstance<ActionController>.Instance.GainPremiumCurrency(Mathf.RoundToInt(value));
                    // The currency is granted immediately, and the rounded amount is also added to
                    // the purchased total.
                    GameSave.PurchasedPremiumCurrency = GameSave.PurchasedPremiumCurrency + Mathf.RoundToInt(value);
                    break;
                case 17:
                    double collectedCoin = DataCenter.Instance.CurrentStage.TotalStageMonsterGold * value;
                    CoinRain(collectedCoin, position);
                    break;
                case 18:
                    // The cast truncates, so 3.9 drops 3 gems; the fairy path rounds up instead.
                    GemRain((int)value, position);
                    break;
                case 19:
                    KeyRain((int)value, position);
                    break;
                case 20:
                case 21:
				
				//Log 
				Debug.Log("Bundle ID: " + id);
				Debug.Log("Premium Value: " + data.Value);
				Debug.Log("BonusValue1: " + data.ExtraValue);
				Debug.Log("BonusValue2: " + data.ExtraValue2);

                    // A bundle grants three rounded values, then raises the EventManager event by
                    // its string name with the item id.
                    SceneInstance<ActionController>.Instance.GainPremiumCurrency(Mathf.RoundToInt(data.Value));
                    SceneInstance<ActionController>.Instance.GainTournamentPoints(Mathf.RoundToInt(data.ExtraValue));
                    SceneInstance<ActionController>.Instance.GainTimeTravelPotion(Mathf.RoundToInt(data.ExtraValue2));
                   EventManager.TriggerEvent("BundlePurchaseSuccess", id);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Ticks every frequency seconds until the time is used up or IsAutoTap is cleared elsewhere.
    /// It attacks only on ticks when the player is holding input; 96 s at 1/15 s gives about 1440
    /// ticks. The flag is cleared at the end.
    /// </summary>
    IEnumerator HoldForTap(float duration, float frequency)
    {
        holdTimeCount = 0;
        while (InputHandler.IsAutoTap && holdTimeCount <= duration)
        {
            yield return new WaitForSeconds(frequency);
            holdTimeCount = holdTimeCount + frequency;
            if (InputHandler.IsHold)
            {
                SceneInstance<MainUIController>.Instance.TapAttack();
            }
        }
        InputHandler.IsAutoTap = false;
    }
    #endregion 

    #region Coin Rain

    public int GetCoinAmount()
    {
        // The int overload of Random.Range excludes the maximum, so this returns 20 to 29.
        return Random.Range(_CoinMinAmount, _CoinMaxAmount);
    }

    public void CoinRain(double coin, Vector3 position)
    {
        int amount = GetCoinAmount();
        // Coin is split evenly as a double, so there is no remainder: 1000 coins over 25 drops
        // gives 40 each.
        double currenyAmount = (double)(coin / amount);

        SceneInstance<CoinController>.Instance.DropCoin(amount, (double)currenyAmount, position, Currency.Coin);
    }

    public void KeyRain(long collectedRelics, Vector3 position)
    {
        // The cached total is updated before the early return, so even a zero amount reaches it.
        GameSave.RainCachedRelics += collectedRelics;
        // Small totals get one drop per relic: 7 relics make 7 drops of 1.
        int amount = (int)System.Math.Min(collectedRelics, GetCoinAmount());
        if (amount <= 0)
            return;
        // For 53 relics over 25 drops, the leftover is 3 and each drop holds (53 - 3) / 25 = 2;
        // the extra single drop of 3 brings the total back to 53.
        long leftAmount = collectedRelics % amount;
        long singleValue = (collectedRelics - leftAmount) / amount;

        SceneInstance<CoinController>.Instance.DropCoin(amount, singleValue, position, Currency.Key);

        if (leftAmount > 0)
            SceneInstance<CoinController>.Instance.DropCoin(1, leftAmount, position, Currency.Key);
    }

    public void GemRain(long collectedGem, Vector3 position)
    {
        GameSave.RainCachedPremiumCurrency += collectedGem;
        // Same split as KeyRain for gems: 3 gems make 3 drops of 1, and 50 gems over 24 drops make
        // 24 drops of 2 plus one drop of 2.
        int amount = (int)Mathf.Min(collectedGem, GetCoinAmount());
        if (amount <= 0)
            return;
        long leftAmount = collectedGem % amount;
        long singleValue = (collectedGem - leftAmount) / amount;

        SceneInstance<CoinController>.Instance.DropCoin(amount, singleValue, position, Currency.Gem);

        if (leftAmount > 0)
            SceneInstance<CoinController>.Instance.DropCoin(1, leftAmount, position, Currency.Gem);
    }

    /// <summary>
    /// FairyController's coroutine schedules the drops and calls back with a position for each.
    /// Each callback drops coinInRain pieces worth currenyAmount, and a positive reminder adds a
    /// separate single drop.
    /// </summary>
    public void MakeItRain(int rainAmount, int divideToRound, int coinInRain, double currenyAmount, double reminder, Currency type)
    {
        StartCoroutine(SceneInstance<FairyController>.Instance.MakeItRain(

                delegate(Vector3 position) 
                { 
                    SceneInstance<CoinController>.Instance.DropCoin(coinInRain, currenyAmount, position, type);
                },
                                
                rainAmount, divideToRound
            )
        );

        if (reminder > 0)
        {
            StartCoroutine(SceneInstance<FairyController>.Instance.MakeItRain(

                delegate(Vector3 position) 
                { 
                    SceneInstance<CoinController>.Instance.DropCoin(1, reminder, position, type);
                },
                                
                1, 1
            )
            );
        }
    }

    #endregion 

    #region  Gesture

    public GestureShape CurrentStageSymbol
    {
        get{ return currentStageSymbol; }
        set{ currentStageSymbol = value; }
    }

    /// <summary>
    /// None results are ignored. Drawing the same symbol again skips the effect, but the UI is
    /// still told and the attempt is logged. Correctness is judged against the stage symbol
    /// regardless of novelty.
    /// </summary>
    private void OnGestureRecognizeEnd(GestureShape result)
    {
        if (result != GestureShape.None)
        {
            bool isNewSymbol = !(currentStageSymbol == result);
            bool isCorrect = (result == DataCenter.Instance.CurrentStage.EffectSymbol);

            if (isNewSymbol) 
            {
                currentStageSymbol = result;
                ExecuteGestureEffect(result);
            }

            SceneInstance<MainUIController>.Instance.GestureEffect(result, isNewSymbol, isCorrect);

            //Log
            var logParams = PluginWrapper.Instance.CommonFlurryLogParams();
            logParams.Add("Drawn_symbol_id: ", result.ToString());
            logParams.Add("Stage_symbol_id: ", DataCenter.Instance.CurrentStage.EffectSymbol.ToString());
            logParams.Add("Symbol_matched: ", isCorrect ?"true":"false");
            PluginWrapper.Instance.LogFlurryEvent("symbol_drawing", logParams);
        }
    }

    public void ExecuteGestureEffect(GestureShape result )
    {
        // The modifier is replaced, not added: the stage symbol gives 0.5 and any other symbol
        // gives 0.2.
        if (result == DataCenter.Instance.CurrentStage.EffectSymbol)
        {   
            SceneInstance<MainUIController>.Instance.PowerUpEffect();
            DataCenter.Instance.GestureDPSModifier = 0.5f;
        }
        else 
        {   
            SceneInstance<MainUIController>.Instance.PowerUpEnd();
            DataCenter.Instance.GestureDPSModifier = 0.2f;
        }

        EventManager.TriggerEvent("GestureEffectUpdate", "Execute"); 
    }

    /// <summary>
    /// Finishing a region ends the gesture bonus both here and in the UI.
    /// </summary>
    private void OnRegionCompleted()
    {
        EndGestureEffect();
        SceneInstance<MainUIController>.Instance.EndGestureEffect();
    }

    public void EndGestureEffect()
    {
        // Resetting to None lets the same symbol count as new in the next region.
        currentStageSymbol = GestureShape.None;

        DataCenter.Instance.GestureDPSModifier = 0;
        SceneInstance<MainUIController>.Instance.PowerUpEnd();

        EventManager.TriggerEvent("GestureEffectUpdate", "End"); 
    }
    #endregion 

    /// <summary>
    /// Only cooldowns, the last recorded skill and the shield time are written; running effect
    /// timers are not saved.
    /// </summary>
    public override void Save()
    {
        if (skillList ==null)
        {
            skillList = new List<int>(DataCenter.ActiveSkillDataDic.Keys);
        }

        for (int i=0; i<skillList.Count; i++)
        {
            if (coolDownTimer.ContainsKey(skillList[i]))
            {
                // Remaining seconds are truncated, so 12.7 is saved as 12; a skill with no
                // cooldown is saved as 0.
                GameSave.SetActiveSkillCoolDownTime(skillList[i], (int)coolDownTimer[skillList[i]].RemainTime);
            }
            else 
            {
                GameSave.SetActiveSkillCoolDownTime(skillList[i], 0);
            }
        }

        // save lastEffectId
        GameSave.LastActiveEffect = lastEffectId;

        // save guardianShield status
        if (GameSave.IsGuardianShield)
        {
            GameSave.GuardianShieldTime = Mathf.RoundToInt(GuardianShieldTimer.RemainTime);
        }
    }

    /// <summary>
    /// Recreates cooldown timers only for skills with a positive saved time and wires them to
    /// CoolDownCompleted. Button cooldown displays are not linked here.
    /// </summary>
    public override void Load()
    {
        if (skillList ==null)
        {
            skillList = new List<int>(DataCenter.ActiveSkillDataDic.Keys);
        }

        for (int i=0; i<skillList.Count; i++)
        {
            var cooldownTime = GameSave.GetActiveSkillCoolDownTime(skillList[i]);

            if (cooldownTime > 0)
            {
                var id = skillList[i]; 
                var timer = new Timer(id, (float)cooldownTime);
                coolDownTimer[id] = timer;

                timer.OnTimeIsUp += CoolDownCompleted;
                timer.StartTimer();
            }
        }

        // load lastEffectId
        lastEffectId = GameSave.LastActiveEffect;

        // load isGuardianShield
        if (GameSave.IsGuardianShield)
        {
            // Elapsed wall time since the last saved game time is charged to the shield: 3600 s
            // left with 1000 s elapsed leaves 2600. A zero or negative offset changes nothing.
            int timeOffset = InGameTimer.CurrentSystemTime - GameSave.LastSystemGameTime;

            if (timeOffset > 0)
            {
                GameSave.GuardianShieldTime = Mathf.Max(0, GameSave.GuardianShieldTime - timeOffset);
            }

            if (GameSave.GuardianShieldTime > 0)
            {
                GuardianShieldTimer = new Timer(GameSave.GuardianShieldTime);
                GuardianShieldTimer.OnTimeIsUp += EndOfGuardianShield;
                GuardianShieldTimer.StartTimer();
            }
            else 
            {
                // A shield that ran out while the game was closed is cleared here, without
                // creating a timer.
                GameSave.IsGuardianShield = false;
            }
        }
    }

    /// <summary>
    /// Pausing records the time, and resuming charges the paused seconds, rounded, to the shield:
    /// 90.4 s becomes 90. This happens only while the shield flag is set.
    /// </summary>
    private void OnApplicationPause(bool isPause)
    {
        if (GameSave.IsGuardianShield)
        {
            if (!isPause)
                GuardianShieldTimer.ReduceCountTime(Mathf.RoundToInt(Mathf.Max(0, Time.realtimeSinceStartup - pauseAtTime)));
            else 
                pauseAtTime = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// Only clears the saved flag; GuardianShieldTimer itself is left as is.
    /// </summary>
    public void EndOfGuardianShield(int timerId)
    {
        GameSave.IsGuardianShield = false;
    }
}
