/*
 * Turns every kind of attack into kills, stage progress and rewards, and routes all spending and
 * income through one place. Attack methods pass DataCenter's kill result to AttackedMonster, which
 * raises kill events, advances the stage's round and then either starts a stage transition or
 * schedules the next monster. Each purchase or upgrade method follows the same order: ask
 * DataCenter for the price, deduct the currency through a Gain method (which also raises that
 * currency's event), apply the change, raise the matching event and log analytics. Positive
 * main-currency gains are batched into a cache and flushed on the timer's reaction tick. Remote
 * credits and cached tournament rewards are polled on the low-frequency tick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CalviNor;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Event signatures for attack kinds, enemy kinds, enemy instances and customization unlocks.
/// </summary>
public delegate void MethodAttackType(AttackType type);
public delegate void MethodType(EnemyType type);
public delegate void MethodEnemy(Enemy enemy);
public delegate void MethodUnlockCustomization(CustomizationContentData data);

public class ActionController : SceneInstance<ActionController> {

    #region Event

    /// <summary>
    /// Static, so the chosen mode outlives scene reloads; SetOnline acts only while this is
    /// Tournament.
    /// </summary>
    public static GameModeType GameMode = GameModeType.General;

    /// <summary>
    /// Static events are shared by every instance and stay subscribed across scenes, so listeners
    /// must unsubscribe themselves.
    /// </summary>
    public static event MethodVoid OnTap;
    public static event MethodAttackType OnAttacked;
    /// <summary>
    /// Raised with the enemy's type before the stage round advances, so listeners still see the
    /// killed enemy as current.
    /// </summary>
    public static event MethodType OnMonsterBeKilled; 
    public static event MethodEnemy OnMonsterBeKilledMethodEnemy;
    public static event MethodType OnMonsterGenerated;
    public static event MethodEnemy OnMonsterGeneratedMethodEnemy; 
    public static event MethodVoid OnMonsterReadyForFight;
    /// <summary>
    /// Carries the active skill id, and only after the skill has run and DataCenter has refreshed
    /// its affected property.
    /// </summary>
    public static event MethodInt OnActiveSkillUsed;
	public static event MethodVoid OnBossFightFail;
    public static event MethodType OnLeaveBossBattle;
    public static event MethodInt OnHeroDead;
    public static event MethodLong OnPremiumCurrencyIncreased;
	public static event MethodDouble OnMainCurrencyIncreased;
    public static event MethodLong OnRelicsIncreased;
    public static event MethodLong OnTournamentPointsIncreased;
    public static event MethodInt OnWeaponPointsIncreased;
    public static event MethodInt OnTimeTravelPotionIncreased;
	/// <summary>
	/// The first argument is the hero id (0 for the main hero); the second is the levels gained,
	/// and 0 means an evolution.
	/// </summary>
	public static event MethodIntInt OnHeroUpgraded;
    public static event MethodInt OnHeroPurchased;
    public static event MethodInt OnHeroRevived;
    public static event MethodInt OnActiveSkillUpgraded;
    public static event MethodInt OnPassiveSkillUpgraded;
    public static event MethodInt OnArtifactUpgraded;
    public static event MethodInt OnArtifactPurchased;
    public static event MethodInt OnArtifactSold;
    public static event MethodInt OnStorePurchased;
    public static event MethodInt OnStageCompleted;
    public static event MethodVoid OnRegionCompleted;
    /// <summary>
    /// Carries the relics granted by the prestige, raised just before the game saves and loads the
    /// prestige scene.
    /// </summary>
    public static event MethodLong OnGamePrestiged;
    public static event MethodVoid OnFairyPresentCollected;
    public static event MethodInt OnAchievementRewardCollected;
    public static event MethodVoid OnForceUpdate;
    public static event MethodUnlockCustomization OnCustomizationUnlocked;
    public static event MethodInt OnSpecialEventCurrencyIncrease;

    #endregion

    #region Member

    protected int timeCount;
    private string fairyEffectDescription;
    private string fairyEffectName;
    /// <summary>
    /// Written only by SetOnline, and only in Tournament mode.
    /// </summary>
    public static bool TournamentOnline = false;
    /// <summary>
    /// Counts taps so the tap sound plays on the 1st, 11th, 21st tap and so on, not on every hit.
    /// </summary>
    private int shootCounter = 0;
    /// <summary>
    /// Counts shadow clone hits so the bombing sound plays on every third hit (counts 0, 3, 6...).
    /// </summary>
    private int bombCounter = 0;
    /// <summary>
    /// True while a NextMonster coroutine is pending; guards against two monsters being generated
    /// for one kill.
    /// </summary>
    private bool isWaitingForNextMonster = false;
    /// <summary>
    /// The pending NextMonster coroutine, kept so it can be stopped when a kill or a mode switch
    /// replaces it.
    /// </summary>
    private IEnumerator thread;
    /// <summary>
    /// Hero id of the revive popup most recently shown by ShowRevivePopup.
    /// </summary>
    private int currentHeroId;
    /// <summary>
    /// Set from outside through InstantRevive; ReviveHero reads it only to choose the analytics
    /// event name, then clears it.
    /// </summary>
    private bool instantRevive;
    /// <summary>
    /// Skill id stored when a video ad is offered for a cooling-down skill; GetVideoReward uses
    /// this field, not the reward's id, to find the timer.
    /// </summary>
    private int activeSkillID;
    /// <summary>
    /// Positive main-currency gains waiting for the next reaction tick; flushed and reset to 0 by
    /// GainMainCurrencyFromCache.
    /// </summary>
    private double cacheCurrenyIncrease = 0;
    
    private List<int> physicalHero = new List<int> { 1, 2, 3, 5, 7, 8, 11, 12, 15, 16, 18, 19, 20 };
	private List<int> magicHero = new List<int> { 4, 6, 9, 10, 13, 14, 17 };


    #endregion

    #region Properties
    public string FairyEffectDescription {
        get { return fairyEffectDescription; }
    }
    
    public string FairyEffectName
    {
        get { return fairyEffectName; }
    }

    public static bool HoldTapInput { get; set; }

    /// <summary>
    /// True when any of the three saved counters is above zero; all are read from GameSave, so the
    /// result persists across sessions.
    /// </summary>
    public static bool IsCheater {
        get {
            return GameSave.ObscuredCheatCount > 0 || GameSave.InjectionCount > 0 || GameSave.SpeedHackCount > 0;
        }
    }
    #endregion

    #region Unity Method
	
	private void Awake() {
		// Sets the singleton before any Start runs, so other objects' Start methods can reach
		// Instance.
		instance = this;
	}
	
	private void OnEnable() {
        // The reaction tick flushes batched gold, and the low tick polls remote credits and
        // tournament rewards; every handler here must be removed in OnDisable.
        InGameTimer.ReactionTimeUpdate += GainMainCurrencyFromCache;
        InGameTimer.TimeLowUpdateEvent += TimeLowUpdateEvent;
        InGameTimer.TimeUpdateEvent += TimeUpdateEvent;
	}

    private void TimeUpdateEvent()
    {
      
    }

    private void TimeLowUpdateEvent()
    {
        // Runs on every low-frequency tick, so credits that arrive mid-session are granted without
        // a restart.
        CollectRemoteCredits();
        if (GameSave.IsReceivedTournamentReward)
        {
            CollectTournamentReward();
            GameSave.IsReceivedTournamentReward = false;
        }
    }


    /// <summary>
    /// Grants every cached credit record, then clears both the in-memory list and the saved copy so
    /// no record is granted twice; does nothing when the cache is null or empty.
    /// </summary>
    public void CollectRemoteCredits()
    {
        if (PluginWrapper.Instance.CachedRemoteCredits != null && PluginWrapper.Instance.CachedRemoteCredits.RemoteCreditList.Count > 0)
        {
            foreach (RemoteCredit record in PluginWrapper.Instance.CachedRemoteCredits.RemoteCreditList)
            {
                GainConsolePoints(record.Quantity, record.ProductType, record.Message);
            }
            PluginWrapper.Instance.CachedRemoteCredits.RemoteCreditList.Clear();
            GameSave.CachedRemoteCredits = string.Empty;
        }
    }
	
	private void OnDisable() {
        // Mirrors OnEnable; because the timer events are static, leaving a handler attached would
        // keep this object referenced after it is destroyed.
        InGameTimer.ReactionTimeUpdate -= GainMainCurrencyFromCache;
        InGameTimer.TimeLowUpdateEvent -= TimeLowUpdateEvent;
        InGameTimer.TimeUpdateEvent -= TimeUpdateEvent;
	}
    
    private void Start() {
        // Generates the first monster of the scene without replacing one.
        GenerateMonster(false);
        
        // Relics kept by ExecutePrestige are shown as a key rain on the next load, then zeroed so
        // they rain only once.
        if (GameSave.CachedRelics > 0)
        {
            ActiveEffectController.Instance.KeyRain(GameSave.CachedRelics, Vector3.zero);
            GameSave.CachedRelics = 0;
        }
    }

	#endregion
	
    public static void SetGameMode(GameModeType gamemode) {
        GameMode = gamemode;
    }
        
    /// <summary>
    /// Reacts only in Tournament mode. When idle and coming online it resumes progress unless the
    /// boss is paused; when progressing and going offline it stops progress. Going offline
    /// refreshes the progress UI; coming online while already progressing only sets the flag.
    /// </summary>
    public static void SetOnline(bool isOnline)
    {
        if (GameMode == GameModeType.Tournament)
        {
            if (!GameSave.IsOnProgress)
            {          
                if (!isOnline)
                {
                    TournamentOnline = false;
                    MainUIController.Instance.CheckProgress();
                }
                else
                {   if (!GameSave.BossPaused)
                    {
                        GameSave.IsOnProgress = true;
                    }
                    TournamentOnline = true;
                    MainUIController.Instance.CheckProgress();
                }
            }
            else
            {
                if (!isOnline)
                {
                    GameSave.IsOnProgress = false;
                    TournamentOnline = false;
                    MainUIController.Instance.CheckProgress();
                }
                else
                {
                    TournamentOnline = true;
                }
            }
        }
    }
    
	public void RefreshCurrency()
	{
		// Zero amounts change no balances but still raise each currency event, so listeners redraw
		// their totals; a zero main-currency gain takes the immediate path and also plays the coin
		// sound.
		GainMainCurrency(0);
		GainPremiumCurrency(0);
		GainRelics(0);
	}

    #region Attack and Enemy

    /// <summary>
    /// Triggers only the tap event, sound and animation; damage is applied separately through
    /// TapAttack.
    /// </summary>
    public void TriggerTapAttack(AttackType type) {
        OnTap.SafeInvoke();
        // With counts 0..10 the sound plays at 0 and 10, so it fires once per ten taps.
        if (shootCounter % 10 == 0)
        {
            SoundManager.Instance.Play("Tap_Shoot");
            shootCounter++;
        }
        else
        {
            shootCounter++;
        }
        DataCenter.Instance.Vellafen.MainHeroAnimation.SetGeneralAttackAnimation(type);
	}
    
    public void TapAttack(AttackType type, double damage) {
        // DataCenter applies the damage and returns whether the enemy died; AttackedMonster
        // handles the aftermath.
        AttackedMonster(DataCenter.Instance.TapAttackEnemy(type, damage), type);
    }

    public void ShadowCloneAttack(float multiplier, Vector3 targetPosition)
    {
        AttackedMonster(DataCenter.Instance.ShadowCloneAttack(multiplier, targetPosition), AttackType.ActiveSkill);
        // Counts start at 0, so the first hit and then every third hit play the sound.
        if (bombCounter % 3 == 0)
        {
            SoundManager.Instance.Play("Bombing_Run_Hit");
            bombCounter++;
        }
        else
        {
            bombCounter++;
        }
    }

    public void HeroUniqueAttack(int heroId) {
        // The camera shakes before the damage is applied.
        SceneInstance<CameraShaker>.Instance.Shake(CameraShaker.IntensityLevel.High);
        AttackedMonster(DataCenter.Instance.HeroUniqueAttackEnemy(heroId), AttackType.Heroes);
    }

    public void HeroAttack(int id, float frequency) {
        AttackedMonster(DataCenter.Instance.HeroAttackEnemy(id, frequency), AttackType.Heroes);
    }
    
	public void HeavenlyStrike(float multipier, Vector3 targetPosition) {
        AttackedMonster(DataCenter.Instance.HeavenlyStrike(multipier, targetPosition), AttackType.ActiveSkill);
    }
    
    public void InstantlyKillMonster() {
        AttackedMonster(DataCenter.Instance.InstantlyKillMonster(), AttackType.ActiveSkill);
    }

    /// <summary>
    /// Shared aftermath of every attack: raises OnAttacked, and on a kill raises kill events,
    /// advances the round for ordinary monsters, saves the enemy index, and either starts a stage
    /// transition or schedules the next monster.
    /// </summary>
    private void AttackedMonster(bool isKilled, AttackType type) {
        OnAttacked.SafeInvoke(type);
        
        if (isKilled) {

            // Read before NextRound so the kill events describe the enemy that died, not the next
            // one.
            var enemyType = DataCenter.Instance.CurrentEnemy.Type;

            OnMonsterBeKilled.SafeInvoke(enemyType);
            OnMonsterBeKilledMethodEnemy.SafeInvoke(DataCenter.Instance.CurrentEnemy);
            
            var moveToNextStage = false;

            // Only ordinary monsters advance the round; other enemy types fall through with
            // moveToNextStage false and get a replacement monster.
            if (enemyType == EnemyType.Monster) {
				// The round number is taken before NextRound advances it, so OnStageCompleted
				// reports the round just finished.
				var lastRound = DataCenter.Instance.CurrentStage.CurrentRound;
                moveToNextStage = DataCenter.Instance.CurrentStage.NextRound();
                OnStageCompleted.SafeInvoke(lastRound);
            }

            // Saved after NextRound so a reload resumes at the enemy that comes next.
            GameSave.EnemyIndex = DataCenter.Instance.CurrentStage.CurrentIndexOfEnemy;
            
            if (moveToNextStage) {
                // NextStage runs as the fade-in callback, so the new stage is built while the
                // screen is covered.
                SceneInstance<TransitionHandler>.Instance.StartStageTransitionFadeIn(false, NextStage);
                OnRegionCompleted.SafeInvoke();
            } else {
                // A pending spawn means a second kill happened before the first replacement
                // appeared; the old coroutine is stopped so only one monster is generated.
                if (isWaitingForNextMonster)
                {
                    Debug.Log("Error at kill monster cause duplicate monster.");
                    StopCoroutine(thread);
                }
                // A 0.33 second delay leaves time between the kill and the next monster.
                this.thread = NextMonster(0.33f);
                isWaitingForNextMonster = true;
                StartCoroutine(this.thread);
            }
        }
    }

    /// <summary>
    /// Clears the waiting flag only after GenerateMonster, so kills during the delay see the spawn
    /// as pending.
    /// </summary>
    private IEnumerator NextMonster(float time) {
        yield return new WaitForSeconds(time);
        GenerateMonster();
        isWaitingForNextMonster = false;
    }

    /// <summary>
    /// Preload runs before the background and monster are set so the new stage's data is ready, and
    /// the fade-out starts last to reveal the finished stage.
    /// </summary>
    private void NextStage() {
        DataCenter.Instance.CurrentStage.Preload();
        SceneInstance<GameController>.Instance.SetStage(DataCenter.Instance.CurrentStage.BackgroundIndex);
        GenerateMonster();
        SceneInstance<TransitionHandler>.Instance.StartStageTransitionFadeOut(true);
    }

    /// <summary>
    /// Books the full amount as pending rain relics, then drops at most ten key coins. With amount
    /// 25: 10 coins worth max(1, round(2)) = 2 each and one more of the 5 left; with amount 5: 5
    /// coins worth max(1, 0) = 1 each. The integer division happens before rounding.
    /// </summary>
    public void DropRelics(long amount)
    {
        GameSave.RainCachedRelics += amount;
        
        int createAmount = 10;
        
        SceneInstance<CoinController>.Instance.DropCoin((int)Math.Min(amount, createAmount), System.Math.Max(1, Mathf.Round(amount / createAmount)), CoinController.MonsterGoldDropPosition, Currency.Key);
        if (amount > createAmount && amount % createAmount > 0)
            SceneInstance<CoinController>.Instance.DropCoin(1, amount % createAmount, CoinController.MonsterGoldDropPosition, Currency.Key);
    }

    /// <summary>
    /// Scales the gold by the active drop modifier and splits it evenly over the coins; for example
    /// 100 gold with modifier 0.5 over 5 coins gives 5 coins of 30. Zero or negative gold drops
    /// nothing.
    /// </summary>
    public void DropGold(double dropGold, int amount, bool isContainSpecial) {
        if (dropGold > 0) {
			
			dropGold = dropGold * (1 + DataCenter.Instance.ActiveGoldDropModifier);

            SceneInstance<CoinController>.Instance.DropCoin(amount, dropGold / amount, isContainSpecial);
		}
    }
    
    /// <summary>
    /// Creates an egg when the random value is at most GameSetting.EventCurrencyChance (0.066), so
    /// on about 6.6 percent of kills.
    /// </summary>
    public void DropEventCurrency()
    {
        if (UnityEngine.Random.Range(0f, 1f) <= GameSetting.EventCurrencyChance)
        {
            EventCurrencyController.Instance.CreateEgg();
        }
    }

    /// <summary>
    /// With isReplace true DataCenter replaces the current enemy; both generated events fire once
    /// the new enemy exists.
    /// </summary>
    public void GenerateMonster(bool isReplace = false) {
        var enemy = DataCenter.Instance.GenerateEnemy(isReplace);
        var enemyType = enemy.Type;
        OnMonsterGenerated.SafeInvoke(enemyType);
        OnMonsterGeneratedMethodEnemy.SafeInvoke(enemy);
    }
    
    public void MonsterReadyForFight() {
        OnMonsterReadyForFight.SafeInvoke();
    }

	/// <summary>
	/// Leaves the boss fight only when the current enemy has boss status; the progress UI is
	/// refreshed in every case.
	/// </summary>
	public void PauseBossChallenge() {
		if (DataCenter.Instance.CurrentEnemy.Status == EnemyStatus.Boss) {
			DataCenter.Instance.CurrentEnemy.StopBossChallenge();
		    BackToGeneralChallenge();
            OnLeaveBossBattle.SafeInvoke(EnemyType.Boss);
        }

	    MainUIController.Instance.CheckProgress();
	}

	/// <summary>
	/// Plays the fail transition first, then leaves the boss fight, then lets DataCenter apply the
	/// failure, and only then tells listeners.
	/// </summary>
	public void FailToKillBoss() {
	    TransitionHandler.Instance.PlayBossFailTransition();
		PauseBossChallenge();
		DataCenter.Instance.FailToKillBoss();
		OnBossFightFail.SafeInvoke();
	}

	/// <summary>
	/// Cancels any pending spawn first so the replacement made here is the only new monster.
	/// </summary>
	public void BackToProgress() {
		if (isWaitingForNextMonster) {
			StopCoroutine(thread);
			isWaitingForNextMonster = false;
		}

		GameSave.IsOnProgress = true;
		GenerateMonster(true);
	}

    /// <summary>
    /// Same cancellation as BackToProgress, then quits the boss in DataCenter before generating a
    /// replacement, so the new enemy is not a boss.
    /// </summary>
    public void BackToGeneralChallenge(){
        if (isWaitingForNextMonster)
        {
            StopCoroutine(thread);
            isWaitingForNextMonster = false;
        }

        DataCenter.Instance.QuitBoss();
        GenerateMonster(true);
    }

    #endregion

    #region Hero Related

    /// <summary>
    /// RandomHeroDie returns -1 when no hero died, and then no popup is shown; a positive delay
    /// shows the popup later through a coroutine.
    /// </summary>
    public void KillRandomHero(float modifier = 0, float delay = 0) {
        int heroId = RandomHeroDie(modifier);
        if (heroId != -1) {
            if (delay > 0) {
                StartCoroutine(WaitForCallback(() => ShowRevivePopup(heroId), delay));
            } else {
                ShowRevivePopup(heroId);
            }
        }
    }

    /// <summary>
    /// Waits the given seconds of scaled game time, then runs the callback once.
    /// </summary>
    IEnumerator WaitForCallback(MethodVoid callback, float delay) {
        yield return new WaitForSeconds(delay);
        callback.Invoke();
    }

    /// <summary>
    /// Stores the hero id in currentHeroId and queues the revive popup with the id passed through
    /// the popup's hashtable.
    /// </summary>
    public void ShowRevivePopup(int heroId)
    {
        currentHeroId = heroId;
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        hashtable["id"] = heroId;
        hashtable[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.RevivePopup);
        PopupManager.Instance.AddPopupToQueueAndShow(hashtable);
    }
    
    /// <summary>
    /// SetDeadData and the death effect are called with the id even when it is -1; hero data
    /// refresh and OnHeroDead happen only for a real hero.
    /// </summary>
    public int RandomHeroDie(float modifier) {
        var heroId = DataCenter.Instance.RandomHeroDie(modifier);
        
        DataCenter.Instance.SetDeadData(heroId);

        BattleEffect.Instance.HeroDieEffect(heroId);
        
        if (heroId != -1) {
            DataCenter.Instance.UpdateHeroRelatedData(heroId);
            OnHeroDead.SafeInvoke(heroId);
        }
        return heroId;
    }
	
	/// <summary>
	/// Revives every available dead hero at full price; each ReviveHero checks its own cost, so
	/// once gems run short the remaining heroes stay dead.
	/// </summary>
	public void ReviveAllHero() {
		foreach (var hero in DataCenter.Instance.HeroDic.Values) {
			if (hero.IsAvaliable && !hero.IsAlive) {
				ReviveHero(hero.Id, 0f);
			}
		}
	}
	
    public bool InstantRevive
    {
        get
        {
            return instantRevive;
        }
        set
        {
            instantRevive = value;
        } 
    }

    /// <summary>
    /// Returns false without spending when DataCenter reports the cost cannot be paid; otherwise
    /// the gems are deducted before the hero is revived.
    /// </summary>
    public bool ReviveHero(int heroId, float discount) {
        long gemCost = 0;
        if (DataCenter.Instance.CheckReviveCost(heroId, out gemCost, discount)) {
            GainPremiumCurrency(-gemCost);
            DataCenter.Instance.ReviveHero(heroId);
            
            // The flag only changes the analytics event name and is reset here, so it applies to
            // one revive.
            if (instantRevive)
            {
                var flurryParemeters = new Dictionary<string, string>();
                flurryParemeters.Add("Unlocked_Hero_ID: ", heroId.ToString());

                PluginWrapper.Instance.LogFlurryEvent("Instant_Revive_Hero", flurryParemeters);
                instantRevive = false;
            } else
            {
                var flurryParemeters = new Dictionary<string, string>();
                flurryParemeters.Add("Unlocked_Hero_ID: ", heroId.ToString());
                
                PluginWrapper.Instance.LogFlurryEvent("Revive_Hero", flurryParemeters);
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// Refreshes data that depends on this hero, then tells listeners it is alive again.
    /// </summary>
    public void HeroRevived(int heroId) {
        DataCenter.Instance.UpdateHeroRelatedData(heroId);
        OnHeroRevived.SafeInvoke(heroId);
    }

    /// <summary>
    /// The main hero's upgrade raises OnHeroUpgraded with id 0.
    /// </summary>
    public bool UpgradeMainHero(int amount) {
        double moneyCost = 0;
		if (DataCenter.Instance.CheckMainHeroPrice(amount, out moneyCost)) {
			GainMainCurrency(-moneyCost);
            DataCenter.Instance.UpgradeMainHero(amount);
            OnHeroUpgraded.SafeInvoke(0, amount); 
			return true;
		}
		return false;
	}

    /// <summary>
    /// Rejects zero or negative amounts before any price check. A hero at level 0 being upgraded
    /// counts as a purchase and raises OnHeroPurchased instead of OnHeroUpgraded.
    /// </summary>
    public bool UpgradeHero(int id, int amount) {
        double moneyCost = 0;
        if (amount > 0 && DataCenter.Instance.CheckHeroPrice(id, amount, out moneyCost)) {
			//the hero is unlockable before
            var isUnlockable = GameSave.GetHeroLevel(id) > 0;
			
			GainMainCurrency(-moneyCost);
            DataCenter.Instance.UpgradeHero(id, amount);
			if (isUnlockable) {
                OnHeroUpgraded.SafeInvoke(id, amount);
			} else {
                OnHeroPurchased.SafeInvoke(id);
                var flurryParemeters = new Dictionary<string, string>();
                flurryParemeters.Add("Unlocked_Hero_ID: ", id.ToString());
                flurryParemeters.Add("Current_Stage: ", PluginWrapper.Instance.FlurryParamRounding(DataCenter.Instance.CurrentStage.Data.Id, 100));
                flurryParemeters.Add("Prestige_Count: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.PrestigeTimes, 10));
                PluginWrapper.Instance.LogFlurryEvent("Unlock_Hero", flurryParemeters);
			}
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises OnHeroUpgraded with amount 0, so listeners treat an evolution as an upgrade that
    /// gained no levels.
    /// </summary>
    public bool EvolveHero(int id) {
        double moneyCost = 0;
		if (DataCenter.Instance.CheckHeroEvolvePrice(id, out moneyCost)) {
			GainMainCurrency(-moneyCost);
			DataCenter.Instance.EvolveHero(id);

			OnHeroUpgraded.SafeInvoke(id, 0);

			var flurryParemeters = new Dictionary<string, string>();
			flurryParemeters.Add("Evolved_Hero_ID: ", id.ToString());
            flurryParemeters.Add("Current_Stage: ", PluginWrapper.Instance.FlurryParamRounding(DataCenter.Instance.CurrentStage.Data.Id, 100));
            flurryParemeters.Add("Prestige_Count: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.PrestigeTimes, 10));
            PluginWrapper.Instance.LogFlurryEvent("Evolve_Hero", flurryParemeters);

            return true;
		}
		return false;
	}

    public bool UpgradeActiveSkill(int id) {
        double moneyCost = 0;
        if (DataCenter.Instance.CheckActiveSkillPrice(id, out moneyCost)) {
            GainMainCurrency(-moneyCost);
            DataCenter.Instance.UpgradeActiveSkill(id);
            OnActiveSkillUpgraded.SafeInvoke(id);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The event carries the hero id, not the passive skill id, so listeners refresh the whole
    /// hero.
    /// </summary>
    public bool PurchasePassiveSkill(int heroID, int id, int index) {
        double moneyCost = 0;
        if (DataCenter.Instance.CheckPassiveSkillPrice(heroID, id, out moneyCost)) {
            GainMainCurrency(-moneyCost);
            DataCenter.Instance.PurchasePassiveSkill(heroID, id, index);
			OnPassiveSkillUpgraded.SafeInvoke(heroID);
            return true;
        }
        return false;
    }

    /// <summary>
    /// A ready skill runs immediately. Otherwise, when an ad can play and the skill is cooling
    /// down, the ad is offered and the skill id is kept for GetVideoReward; in any other case
    /// nothing happens but a log line.
    /// </summary>
    public void UseActiveSkill(int id) {
        if (ActiveEffectController.Instance.VerifyActiveSkill(id)) {
            ActiveEffectController.Instance.ExecuteActiveSkill(id);
            // The skill's affected property is recomputed after the effect starts so it includes
            // the new bonus.
            DataCenter.Instance.UpdateData(DataCenter.ActiveSkillDataDic[id].AffectedProperty);
            OnActiveSkillUsed.SafeInvoke(id);

			var flurryParemeters = new Dictionary<string, string>();
			flurryParemeters.Add("ActiveSkill_ID: ", id.ToString());
			PluginWrapper.Instance.LogFlurryEvent("Use_Active_Skill", flurryParemeters);
        } else if(PluginWrapper.Instance.CheckVideoAvailability()) {
            if (ActiveEffectController.Instance.VerifyCoolingDownSkill(id)) {
                activeSkillID = id;
                PluginWrapper.CachedVideoReward = new VideoReward(VideoRewardType.ActiveSkill, id, DataCenter.ActiveSkillDataDic[id].Name);
                PluginWrapper.Instance.ShowVideoAd();
            }
        } else {
            Debug.Log("Skill Not Available");
        }
    }

    /// <summary>
    /// Recomputes the skill's affected property once the effect has ended so the bonus is removed.
    /// </summary>
    public void EndActiveSkill(int id) {
        DataCenter.Instance.UpdateData(DataCenter.ActiveSkillDataDic[id].AffectedProperty);
    }
    #endregion

    #region Fairy & Video Reward
    
    public void ShowFairyPopopup(FairyEffectData data, bool isWaiting) {
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();

        hashtable[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.FairyPopup);

        // The popup is a reward only when the fairy's price string is exactly "Free" and the
        // caller is not waiting.
        hashtable["isReward"] = data.Price.Equals("Free") && !isWaiting;
        hashtable["data"] = data;

        PopupManager.Instance.AddPopupToQueueAndShow(hashtable);
    }

    /// <summary>
    /// Runs the effect at the given position, then recomputes the property it changes.
    /// </summary>
    public void GetFairyBonus(FairyEffectData data, Vector3 position) {
        Debug.Log("Collect Bonus: " + data.Id);
        ActiveEffectController.Instance.ExecuteFairyEffect(data, position);
        DataCenter.Instance.UpdateData(data.AffectedProperty);
    }

    /// <summary>
    /// Applies the reward for a finished video ad. A missing dictionary key is logged and rethrown
    /// as a new KeyNotFoundException naming the reward type and id.
    /// </summary>
    public void GetVideoReward(VideoReward data, Vector3 position) {
        try {
            switch (data.RewardType) {
                case VideoRewardType.Fairy:
                    GetFairyBonus(DataCenter.FairyDataDic[data.Id], position);
                    break;
                case VideoRewardType.Shop:
                    ActiveEffectController.Instance.ExecuteStoreEffect(data.Id);
                    break;
                case VideoRewardType.ActiveSkill:
                    // Reducing the timer by its own remaining time ends the cooldown at once;
                    // activeSkillID was stored when the ad was offered.
                    if (ActiveEffectController.Instance.CoolDownTimer.ContainsKey(activeSkillID)) {
                        Timer timer = null;
                        if (ActiveEffectController.Instance.CoolDownTimer.TryGetValue(activeSkillID, out timer)) {
                            timer.ReduceCountTime(timer.RemainTime);
                        }
                    } else {
                        Debug.Log(activeSkillID + "Skill isn't on cooldown");
                    }
                    break;
                case VideoRewardType.OfflineGold:
                    SceneInstance<MainUIController>.Instance.CollectOfflineBonus(true);
                    break;
            }
        } catch (KeyNotFoundException) {
            Debug.Log("KeyNotFoundException: " + data.RewardType + data.Id);
            throw new KeyNotFoundException(string.Format("Reward type {0} with id {1} is not found.", data.RewardType.ToString(), data.Id));
        }
    }
    #endregion

    #region Artifact

    /// <summary>
    /// Needs both enough relics and at least one artifact left to buy; returns null otherwise, and
    /// the relics are deducted before DataCenter picks the artifact.
    /// </summary>
    public ArtifactData PurchaseArtifact() {
        long needRelics = 0;
        if (DataCenter.Instance.CheckArtifactPrice(out needRelics) && DataCenter.Instance.AvailableArtifactCount > 0) {
            GainRelics(-needRelics);
            var purchasedArtifact = DataCenter.Instance.PurchaseArtifact();
            OnArtifactPurchased.SafeInvoke(purchasedArtifact.Id);
            return purchasedArtifact;
        }
        return null;
    }

    /// <summary>
    /// Selling costs premium currency and refunds relics; both amounts come from DataCenter, and
    /// nothing changes when the check fails.
    /// </summary>
    public void SellArtifact(int id) {
        long needPremiumCurrency, relics;
        if (DataCenter.Instance.CheckSellArtifactPrice(id, out needPremiumCurrency, out relics)) {
            GainPremiumCurrency(-needPremiumCurrency);
            GainRelics(relics);
            DataCenter.Instance.SellArtifact(id);
            OnArtifactSold.SafeInvoke(id);
        }
    }

    public bool UpgradeArtifact(int id, bool free = false) {
        long needRelics = 0;
        // A free upgrade skips the price check, so needRelics stays 0 and GainRelics(0) only
        // raises a zero relics event.
        if (free || DataCenter.Instance.CheckArtifactUpgradePrice(id, out needRelics)) {
            GainRelics(-needRelics);
            DataCenter.Instance.UpgradeArtifact(id);
            if (free) {
                // Clears both the saved free-upgrade time and the table's flag so the free upgrade
                // is used once.
                GameSave.FreeUpgradeTime = -1;
                ArtifactTableView.IsFreeUpgrade = false;
            }
            OnArtifactUpgraded.SafeInvoke(id);
            return true;
        }
        return false;
    }

    #endregion

    #region Package & IAP

    /// <summary>
    /// True only for known items priced in real money; unknown ids give false.
    /// </summary>
    public bool CheckIsPackageIAP(int id) {
        ShopItemData itemData;
        if (DataCenter.ShopItemDic.TryGetValue(id, out itemData)) {
            return itemData.CurrencyType == ShopCurrency.Real;
        }
        return false;
    }

    /// <summary>
    /// Gem items are bought and applied here; real-money items only start the store purchase and
    /// return false, so their effect is not applied here; video items cache a Shop reward that
    /// GetVideoReward applies after the ad. A gem item returns true whether or not its price check
    /// passed.
    /// </summary>
    public bool PurchasePackage(int id) {
        ShopItemData itemData;
        if (DataCenter.ShopItemDic.TryGetValue(id, out itemData)) {
            switch (itemData.CurrencyType) {
                case ShopCurrency.Gem:
                    int price;
                    if (DataCenter.Instance.CheckShopItemPrice(id, out price)) {
                        GainPremiumCurrency(-price);
                        OnPurchasePackageSuccess(id);

					    Dictionary<string, string> flurryParemeters = new Dictionary<string, string>();
					    flurryParemeters.Add("Current_Stage: ", PluginWrapper.Instance.FlurryParamRounding(DataCenter.Instance.CurrentStage.Data.Id, 100));
					    flurryParemeters.Add("Prestige_Count: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.PrestigeTimes, 10));
					    flurryParemeters.Add("Price: ", price.ToString()); 
					    flurryParemeters.Add("Id: ", id.ToString());

						// Items 7 and 8 also log the stage monster modifier and the store DPS
						// multiplier.
						if (id == 7)
						{
							flurryParemeters.Add("Monsters_Modified: ",DataCenter.Instance.StageMonsterModifier.ToString());
						}

						if (id == 8)
						{
							flurryParemeters.Add("DPS_Modifier: ",GameSave.StoreDPSMultiplier.ToString());
						}

					    PluginWrapper.Instance.LogFlurryEvent("Purchase_PowerUp", flurryParemeters);
                    }
                    return true;
                case ShopCurrency.Real:
                    PluginWrapper.Instance.PurchaseProduct(DataCenter.ShopItemDic[id].ProductId);
                    Debug.Log("IAP_" + DataCenter.ShopItemDic[id].ProductId);
					Dictionary<string, string> flurryIAPParemeters = new Dictionary<string, string>();
					flurryIAPParemeters.Add("Highest_Stage: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.HighestRound, 100));
                    flurryIAPParemeters.Add("Prestige_Count: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.PrestigeTimes, 10));
                    flurryIAPParemeters.Add("Shopitem: ", DataCenter.ShopItemDic[id].ProductId);
					PluginWrapper.Instance.LogFlurryEvent("IAP_Purchase", flurryIAPParemeters); 
                    Dictionary<string, object> parameter = new Dictionary<string, object>
                    {
                        { "item", DataCenter.ShopItemDic[id].ProductId }
                    };
                    break;
                case ShopCurrency.Video:
                    PluginWrapper.CachedVideoReward = new VideoReward(VideoRewardType.Shop, itemData.Id, itemData.Name);
                    PluginWrapper.Instance.ShowVideoAd();
                    break;
            }
        }
        return false;
    }

    /// <summary>
    /// Applies an item's effect. A new purchase also grants any promotion bonus for its product,
    /// uploads the save to the cloud for real-money items when signed in with auto-save on, and
    /// reports a transaction using the product's local price.
    /// </summary>
    public void OnPurchasePackageSuccess(int id, bool isRestore = false) {
        ActiveEffectController.Instance.ExecuteStoreEffect(id);
        ShopItemData itemData;
		StoreBonus storeBonus;
        // Restores skip the promotion bonus so it is granted only once per real purchase.
        if (!isRestore && DataCenter.ShopItemDic.TryGetValue(id, out itemData) && PluginWrapper.Instance.IAPPromotion.TryGetValue(itemData.ProductId, out storeBonus)) {
            GainCurrency(storeBonus.BonusCurrency, storeBonus.Credits);
        }

        OnStorePurchased.SafeInvoke(id);

        if (Social.localUser.authenticated && GameSave.AutoSaveEnabled && !isRestore)
        {
            itemData = DataCenter.ShopItemDic[id];
            if (itemData.CurrencyType == ShopCurrency.Real)
            {
                PGCloudSavedGameManager.Instance.UploadToCloud();
            }
        }

		Dictionary<string, string> flurryIAPParemeters = new Dictionary<string, string>();
		flurryIAPParemeters.Add("Highest_Stage: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.HighestRound, 100));
        flurryIAPParemeters.Add("Prestige_Count: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.PrestigeTimes, 10));
        flurryIAPParemeters.Add("Shopitem: ", DataCenter.ShopItemDic[id].ProductId);
		PluginWrapper.Instance.LogFlurryEvent("IAP_PurchaseSuccess", flurryIAPParemeters);
		
		Dictionary<string, object> purchaseSuccessparameter = new Dictionary<string, object>
        {
            { "item", DataCenter.ShopItemDic[id].ProductId }
        };

        // Missing price or currency entries throw here; the exception is logged so the purchase
        // itself still completes.
        try
        {
            var productID = DataCenter.ShopItemDic[id].ProductId;
            Analytics.Transaction(productID, (decimal)DataCenter.ProductLocalPriceValueList[productID],DataCenter.ProductLocalPriceCurrencyList[productID]);
        }catch(Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// The first format argument of the localized text receives the id parameter, which callers
    /// fill with the credited quantity.
    /// </summary>
    public void ShowConsoleRewardPopup(int id, string productName, string message)
    {
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();

        hashtable[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.SimplePopup);

        hashtable[PopupProperty.Title] = "txt_reward";
        hashtable[PopupProperty.Description] = string.Format(Localization.Get("txt_reward_from"), id, productName) + "\n" + message;

        hashtable[PopupProperty.ConfirmButton] = new ButtonFormat("txt_ok", null, SpriteAlignment.BottomCenter, false, new Vector3(0, 100, 0));

        PopupManager.Instance.AddPopupToQueueAndShow(hashtable);
    }

    /// <summary>
    /// Grants one remote credit by product name. Gems, keys, medals, weapon upgrades and potions
    /// are added and shown in a popup; customization credits unlock matching content for free;
    /// unknown names are only logged.
    /// </summary>
    private void GainConsolePoints(int credit, string productName, string message)
    {
        Debug.Log("Console Product: " + productName + " : " + credit);

        Dictionary<string, CustomizationContentData> customizationDataDic = new Dictionary<string, CustomizationContentData>();

        customizationDataDic = DataCenter.CustomizationContentDic;

        switch (productName) {
            case "Gems":
                GainPremiumCurrency(credit);
                ShowConsoleRewardPopup(credit, productName, message);
                break;
            case "DEBUG_STAGE":
                // Clamps the stage to 1..3500 (credit 5000 gives 3500, credit 0 gives 1), saves it
                // and quits so the new stage applies on the next launch.
                int stage = Mathf.Max(1,Mathf.Min(3500,credit));
                GameSave.TotalRound = stage;
                Application.Quit();
                break;
            case "DEBUG_GOLD":
                try
                {
                    // The credit is an exponent: credit 3 gives 1.7 × 10³ = 1700 gold.
                    double gold = 1.7 * Math.Pow(10, credit);
                    if (gold > 0)
                    {
                        GainMainCurrency(gold);
                    }
                }
                catch(Exception e)
                {
                    Debug.Log("DEBUG_GOLD: " + e.Message);
                }
                break;
            case "DEBUG_KEY":
                GainRelics(credit);
                ShowConsoleRewardPopup(credit, "Key", message);
                break;
            case "DEBUG_TP":
                GainTournamentPoints(credit);
                ShowConsoleRewardPopup(credit, "Medal(s)", message);
                break;
            case "DEBUG_WP":
                GainWeaponPoints(credit);
                ShowConsoleRewardPopup(credit, "Weapon Upgrade(s)", message);
                break;
            case "DEBUG_TTP":
                GainTimeTravelPotion(credit);
                ShowConsoleRewardPopup(credit, "Time Travel Potion", message);
                break;
            case "Customization":
                // Every entry whose SaveCode equals the credit is unlocked, and each shows its own
                // popup.
                foreach (KeyValuePair<string, CustomizationContentData> element in customizationDataDic)
                {
                    if (element.Value.SaveCode == credit)
                    {
                        UnlockCustomizationFree(element.Value);
                        ShowConsoleRewardPopup(1, element.Value.Name, message );
                    }
                }
                break;
            case "Customization_Set":
                // The popup names the last matched entry, or "default" when nothing matched, while
                // still showing a popup.
                string contentName = "default";
                foreach (KeyValuePair<string, CustomizationContentData> element in customizationDataDic)
                {
                    if (element.Value.SetID == credit)
                    {
                        UnlockCustomizationFree(element.Value);
                        contentName = element.Value.Name;
                    }
                }
                ShowConsoleRewardPopup(1, contentName + " set", message);
                break;
            default:
                Debug.Log("Should not be giving anything other than Gems");
                break;
        }
    }

    /// <summary>
    /// Each cached reward is granted and then zeroed, so a reward is never collected twice; zero
    /// amounts are skipped.
    /// </summary>
    public void CollectTournamentReward() {
        if (GameSave.CachedGemReward > 0) {
            GainPremiumCurrency(GameSave.CachedGemReward);
            GameSave.CachedGemReward = 0;
        }
        if (GameSave.CachedKeyReward > 0) {
            GainRelics(GameSave.CachedKeyReward);
            GameSave.CachedKeyReward = 0;
        }
        if (GameSave.CachedWeaponPointReward > 0) {
            GainWeaponPoints(GameSave.CachedWeaponPointReward);
            GameSave.CachedWeaponPointReward = 0;
        }
        if (GameSave.CachedTimeTravelPotionReward > 0) {
            GainTimeTravelPotion(GameSave.CachedTimeTravelPotionReward);
            GameSave.CachedTimeTravelPotionReward = 0;
        }
        if (GameSave.CachedTournamentPointReward > 0) {
            GainTournamentPoints(GameSave.CachedTournamentPointReward);
            GameSave.CachedTournamentPointReward = 0;
        }
    }

    /// <summary>
    /// Unknown ids are ignored.
    /// </summary>
    public void ClaimBingoReward(int id) {
        BingoPrizeData data;
        if (DataCenter.BingoPrizesDataDic.TryGetValue(id, out data)) {
            ClaimBingoReward(data);
        }
    }

    /// <summary>
    /// Prizes and PrizesAmount are parallel lists read by the same index. Unknown prize names are
    /// skipped, and the customization prize goes through UnlockCustomization, which still checks
    /// and charges its price.
    /// </summary>
    public void ClaimBingoReward(BingoPrizeData data) {
        for (int i = 0; i < data.Prizes.Count; i++) {
            switch (data.Prizes[i]) {
                case "Bingo":
                    GainSpecialCurrency("Bingo", data.PrizesAmount[i]);
                    break;
                case "Gem":
                    GainPremiumCurrency(data.PrizesAmount[i]);
                    break;
                case "Medal":
                    GainTournamentPoints(data.PrizesAmount[i]);
                    break;
                case "TimeTravelPotion":
                    GainTimeTravelPotion(data.PrizesAmount[i]);
                    break;
                case "Weapon":
                    GainWeaponPoints(data.PrizesAmount[i]);
                    break;
                case "Customization":
                    CustomizationContentData contentData;
                    if (DataCenter.CustomizationContentDic.TryGetValue(data.CustomizationMark, out contentData)) {
                        UnlockCustomization(contentData);
                    }
                    break;
            }
        }
    }

    #endregion
    /// <summary>
    /// The currency name is not used; the amount always goes to BingoPoint. A negative amount adds
    /// nothing to the save but is still passed to listeners.
    /// </summary>
    public void GainSpecialCurrency(string curreny, int amount)
    {   
        GameSave.BingoPoint += Mathf.Max(0, amount);

        if (OnSpecialEventCurrencyIncrease != null)
        {
            OnSpecialEventCurrencyIncrease.SafeInvoke(amount);
        }
    }


    /// <summary>
    /// Subtracts the collected amount from the pending rain total, floored at 0 (pending 5, amount
    /// 8 gives 0), then grants it.
    /// </summary>
    public void GainRainPremiumCurrency(long amount)
    {
        if (GameSave.RainCachedPremiumCurrency >0 )
            GameSave.RainCachedPremiumCurrency = (long)Math.Max(GameSave.RainCachedPremiumCurrency - amount, (long)0);
        GainPremiumCurrency(amount);
    }

    /// <summary>
    /// Negative amounts spend; the event is raised with the signed amount either way.
    /// </summary>
    public void GainPremiumCurrency(long amount) {
        DataCenter.Instance.GainPremiumCurrency(amount);
        OnPremiumCurrencyIncreased.SafeInvoke(amount);
    }

    /// <summary>
    /// Counterpart of DropRelics: as key coins are collected, the pending total falls toward 0 and
    /// the relics are granted.
    /// </summary>
    public void GainRainRelics(long amount)
    {
        if (GameSave.RainCachedRelics > 0)
            GameSave.RainCachedRelics = (long)Math.Max(GameSave.RainCachedRelics - amount, (long)0);

        GainRelics(amount);
    }

    public void GainRelics(long amount) {
        DataCenter.Instance.GainRelics(amount);
        OnRelicsIncreased.SafeInvoke(amount);
    }

	/// <summary>
	/// Positive gains wait in the cache until the next reaction tick, so many coin pickups raise
	/// one event and one sound; zero and negative amounts apply at once. Pending gains are not yet
	/// in DataCenter's balance.
	/// </summary>
	public void GainMainCurrency(double amount) {
        if (amount > 0)
        {
            cacheCurrenyIncrease += amount;
        } else
        {
            GainMainCurrencyImmediate(amount);
        }
	}

    /// <summary>
    /// Three pickups of 10, 20 and 30 flush as one gain of 60.
    /// </summary>
    private void GainMainCurrencyFromCache()
    {
        if (cacheCurrenyIncrease > 0)
        {
            GainMainCurrencyImmediate(cacheCurrenyIncrease);
            cacheCurrenyIncrease = 0;
        }
    }

    /// <summary>
    /// Every immediate change, spending included, plays the coin sound.
    /// </summary>
    private void GainMainCurrencyImmediate(double amount)
    {
        DataCenter.Instance.GainMainCurrency(amount);
        OnMainCurrencyIncreased.SafeInvoke(amount);
        SoundManager.Instance.Play("Coin");
    }

    public void GainTournamentPoints(long amount) {
        DataCenter.Instance.GainTournamentPoint(amount);
        OnTournamentPointsIncreased.SafeInvoke(amount);
    }

    public void GainWeaponPoints(int amount) {
        DataCenter.Instance.GainWeaponPoint(amount);
        OnWeaponPointsIncreased.SafeInvoke(amount);
    }

    public void GainTimeTravelPotion(int amount) {
        DataCenter.Instance.GainTimeTravelPotion(amount);
        OnTimeTravelPotionIncreased.SafeInvoke(amount);
    }

    /// <summary>
    /// Pays one reward level per call, taking the reward at the claimed level's index: level 3 with
    /// 1 claimed pays AchievementRewardList[1] and sets the claimed level to 2. Nothing happens
    /// when no level is earned or all are claimed.
    /// </summary>
    public void CollectAchievementReward(int id) {
        int lv = GameSave.GetAchievementLevel(id);
        int claimLv = GameSave.GetAchievementRewardLevel(id);
        if (lv > 0 && claimLv < lv) {
            var reward = GameSetting.AchievementRewardList[claimLv];
            GameSave.SetAchievementRewardLevel(id, claimLv + 1);
            GainPremiumCurrency(reward);
            OnAchievementRewardCollected.SafeInvoke(id);

            var flurryParemeters = new Dictionary<string, string>();
            flurryParemeters.Add("Highest_Stage: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.HighestRound, 100));
            flurryParemeters.Add("Achievement_ID: ", id.ToString());
            flurryParemeters.Add("Reward_Quantity", reward.ToString());
            PluginWrapper.Instance.LogFlurryEvent("Collect_Achievement", flurryParemeters);
        }
    }

    public void CollectFairyPresent() {
        OnFairyPresentCollected.SafeInvoke();
    }

    /// <summary>
    /// Spreads the bonus over 20 coins: a bonus of 1000 gives 20 coins of 50, or 100 each when
    /// doubled. The bonus is zeroed so it is collected once.
    /// </summary>
    public void CollectOfflineBonus(Vector3 position, bool doubleAmount = false) {
        if (GameSave.OfflineBonus > 0) {
			var createAmount = 20;
			
			if(doubleAmount){
                SceneInstance<CoinController>.Instance.OfflineClaimCoinExplsion(createAmount, (GameSave.OfflineBonus  * 2) / createAmount, position);
            } else {
                SceneInstance<CoinController>.Instance.OfflineClaimCoinExplsion(createAmount, GameSave.OfflineBonus / createAmount, position);
            }
            SoundManager.Instance.Play("OfflineCollect");
            GameSave.OfflineBonus = 0;
        }
    }

    public void OfflineRevive(int duration) {
        DataCenter.Instance.OfflineRevive(duration);
    }

    /// <summary>
    /// Shows the prestige breakdown; the values are formatted for display and passed to the popup
    /// as data0 to data4.
    /// </summary>
    public void ShowPrestige() {
        long enemyReward, coinReward, relicsFromEquipment, relicsFromTournament;
        var total = DataCenter.Instance.GetPrestigeBonus(out enemyReward, out coinReward, out relicsFromEquipment, out relicsFromTournament, true);


        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        hashtable[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.PrestigePopup);
        hashtable["data0"] = enemyReward.ToDecimalDisplay();
        hashtable["data1"] = coinReward.ToDecimalDisplay();
        hashtable["data2"] = relicsFromEquipment.ToDecimalDisplay();
        hashtable["data3"] = relicsFromTournament.ToDecimalDisplay();
        hashtable["data4"] = total.ToDecimalDisplay();
        PopupManager.Instance.AddPopupToQueueAndShow(hashtable);
    }

    /// <summary>
    /// Only runs when the prestige would grant relics. When signed in with auto-save on, it uploads
    /// first and runs ExecutePrestige after the upload succeeds or fails; otherwise it runs it at
    /// once.
    /// </summary>
    public void Prestige() {
		
        long tempRelics = DataCenter.Instance.GetPrestigeBonus(true);
        if (tempRelics > 0) {
            GameSave.IsTimeTravelling = true;
            if (Social.localUser.authenticated && GameSave.AutoSaveEnabled) {
                PGCloudSavedGameManager.Instance.UploadToCloud();
                // Heard once: a later cloud save must not travel in time again.
                PGCloudSavedGameManager.msgCallback saved = null;
                saved = (msg) => {PGCloudSavedGameManager.SaveGameDataDidSuccessEvent -= saved; PGCloudSavedGameManager.SaveGameDataDidFailEvent -= saved; ExecutePrestige();};
                PGCloudSavedGameManager.SaveGameDataDidSuccessEvent += saved; 
                PGCloudSavedGameManager.SaveGameDataDidFailEvent += saved;
            } else {
                ExecutePrestige();
            }
        }
    }

    /// <summary>
    /// Recomputes the bonus and keeps it in CachedRelics, which Start shows as a key rain and
    /// clears. It raises the prestige count, uses one time travel potion if any, and saves before
    /// loading the prestige scene so the reset state is on disk.
    /// </summary>
    private void ExecutePrestige() {
        long tempRelics = DataCenter.Instance.GetPrestigeBonus(true);
        if (tempRelics > 0) {
            GameSave.CachedRelics = tempRelics;
            GameSave.PrestigeTimes++;
            if (DataCenter.Instance.TimeTravelPotion > 0) {
                ActionController.Instance.GainTimeTravelPotion(-1);
            }
            OnGamePrestiged.SafeInvoke(tempRelics);
            GameSave.Save();
            SceneManager.LoadScene("PrestigeScene");

			var flurryParemeters = new Dictionary<string, string>();
			flurryParemeters.Add("Highest_Stage: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.HighestRound, 100));
			flurryParemeters.Add("Play_Time_Hours: ", PluginWrapper.Instance.FlurryParamRounding((int)GameSave.TimePlayedInSeconds/60, 10));
            flurryParemeters.Add("Prestige_Count: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.PrestigeTimes, 10));
			PluginWrapper.Instance.LogFlurryEvent("Prestige", flurryParemeters);
        }
    }

    /// <summary>
    /// Only checks the balance in the item's own currency; nothing is spent.
    /// </summary>
    public bool CheckCustomizationPrice(CustomizationContentData data) {
        return DataCenter.Instance.CheckEnoughCurrency(data.PriceCurrency, data.Cost);
    }

    /// <summary>
    /// Charges the item's price in its own currency, records the part and marks its save code as
    /// owned; returns false without changes when the balance is short.
    /// </summary>
    public bool UnlockCustomization(CustomizationContentData data) {

        if (CheckCustomizationPrice(data)) {
            GainCurrency(data.PriceCurrency, -data.Cost);
            DataCenter.Instance.PurchaseCustomizationPart(data);
            DataCenter.Instance.VellafenCustomization[data.SaveCode] = true;
            OnCustomizationUnlocked.SafeInvoke(data);
            //catch customization data and send back Flurry/Analytics events
            Dictionary<string, string> flurryCustomizationParemeters = new Dictionary<string, string>();
            flurryCustomizationParemeters.Add("Unlocked_Customization_ID: ", data.SaveCode.ToString());
            flurryCustomizationParemeters.Add("Highest_Stage: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.HighestRound, 100));
            flurryCustomizationParemeters.Add("Limited_Time: ", data.LimitedTime.ToString());
            flurryCustomizationParemeters.Add("Gifted_Free: ", "false");
            PluginWrapper.Instance.LogFlurryEvent("Customization", flurryCustomizationParemeters);

            Debug.Log("Unlocked_Customization_ID: " + data.SaveCode.ToString());
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same unlock as UnlockCustomization but with no price check or charge, so it always returns
    /// true; analytics mark it as gifted.
    /// </summary>
    public bool UnlockCustomizationFree(CustomizationContentData data)
    {
        DataCenter.Instance.PurchaseCustomizationPart(data);
        DataCenter.Instance.VellafenCustomization[data.SaveCode] = true;
        OnCustomizationUnlocked.SafeInvoke(data);
        //catch customization data and send back Flurry/Analytics events
        Dictionary<string, string> flurryCustomizationParemeters = new Dictionary<string, string>();
        flurryCustomizationParemeters.Add("Unlocked_Customization_ID: ", data.SaveCode.ToString());
        flurryCustomizationParemeters.Add("Highest_Stage: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.HighestRound, 100));
        flurryCustomizationParemeters.Add("Limited_Time: ", data.LimitedTime.ToString());
        flurryCustomizationParemeters.Add("Gifted_Free: ", "true");
        PluginWrapper.Instance.LogFlurryEvent("Customization", flurryCustomizationParemeters);

        Debug.Log("Unlocked_Customization_ID: " + data.SaveCode.ToString());
        return true;
    }

    /// <summary>
    /// Routes an amount to the matching currency; coin gains go through GainMainCurrency, so
    /// positive coin amounts wait for the next flush. Other currencies are only logged.
    /// </summary>
    public void GainCurrency(Currency type, long amount) {
        switch (type) {
            case Currency.Coin:
                GainMainCurrency(amount);
                break;
            case Currency.Gem:
                GainPremiumCurrency(amount);
                break;
            case Currency.Key:
                GainRelics(amount);
                break;
            case Currency.TournamentPoint:
                GainTournamentPoints(amount);
                break;
            default:
                Debug.Log("No such currency!");
                break;
        }
    }

    /*************
    * RESTORE IAPs
    * ***********/
    public void ShowRestoreInfoPopup(bool success) {
        // Lists the restored item names from PluginWrapper; shown only when success is true.
        string itemList = string.Empty;
        itemList = itemList + Localization.Get("txt_purchase_restored") + ": \n\n";
        for (int i = 0; i < PluginWrapper.Instance.RestoreItemListName.Count; i++) {
            itemList = itemList + PluginWrapper.Instance.RestoreItemListName[i] + "\n";
        }

        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();

        hashtable[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.SimplePopup);

        hashtable[PopupProperty.Title] = "txt_restore_purchase";
        if (success) {
            hashtable[PopupProperty.Description] = itemList;
        } else {
            hashtable[PopupProperty.Description] = Localization.Get("txt_nothing_to_restore");
        }

        hashtable[PopupProperty.ConfirmButton] = new ButtonFormat("txt_ok", null, SpriteAlignment.BottomCenter, false, new Vector3(0, 100, 0));
        // Shown directly instead of through the popup queue.
        PopupManager.Instance.ShowPopup(hashtable);
    }

    /*********************
     * RESTORE IAP Handling
     * ***************/
    public bool CheckRestoredPurchases(List<int> itemIds)
    {
        // Returns false only when every id is 9, 10 or 11 and its permanent multiplier is already
        // 2, meaning there is nothing to restore. Any other id never matches, so it makes the
        // result true, and an empty list gives false.
        int matchCount = 0;
        for (int i = 0; i < itemIds.Count; i++)
        {
            switch (itemIds[i])
            {
                case 9:
                    if (GameSave.StoreGoldPermanentMultiplier == 2)
                    {
                        matchCount++;
                    }
                    break;
                case 10:
                    if (GameSave.StoreDPSPermanentMultiplier == 2)
                    {
                        matchCount++;
                    }
                    break;
                case 11:
                    if (GameSave.StoreRelicsPermanentMultiplier == 2)
                    {
                        matchCount++;
                    }
                    break;
            }
        }

        if (matchCount == itemIds.Count)
        {
            return false;
        }
        return true;
    }

    public bool CheckRestoredPurchaseStatus(int itemId)
    {
        // True when the item is 9, 10 or 11 and its permanent multiplier is not yet 2; every other
        // id gives false.
        switch (itemId)
        {
            case 9:
                if (GameSave.StoreGoldPermanentMultiplier != 2)
                {
                    return true;
                }
                break;
            case 10:
                if (GameSave.StoreDPSPermanentMultiplier != 2)
                {
                    return true;
                }
                break;
            case 11:
                if(GameSave.StoreRelicsPermanentMultiplier != 2)
                {
                    return true;
                }            
                break;
        }
        return false;
    }

    /********************
     * Force App Version Update
     * *******************/
    public void ForceUpdate()
    {
        // Only raises the event; listeners decide how to handle the forced update.
        OnForceUpdate.SafeInvoke();     
    }


}
