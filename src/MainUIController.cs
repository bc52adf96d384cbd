/*
 * Keeps the battle screen's HUD in step with game state by reacting to events rather than polling.
 * OnEnable subscribes handlers to ActionController, DailyRewardHandler and InGameTimer events, and
 * OnDisable removes the same handlers. When a monster spawns, the handler picks the boss bar or
 * the normal HP bar as currentHPBar, and later attack events refresh that bar from
 * DataCenter.Instance.CurrentEnemy. Reward buttons are loaded from Resources into
 * rewardButtonGroup the first time they are needed and only toggled afterwards. Hit and gesture
 * effects come from ReuseableObjectManager, and popups are Hashtable parameter sets queued on
 * PopupManager.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CalviNor;

public class MainUIController : SceneInstance<MainUIController>
    {
        [SerializeField]
        private Text mainCurrency;
        [SerializeField]
        private BarHandler hpBar;
        [SerializeField]
        private BossBarHandler bossHpBar;
        [SerializeField]
        private StageBar stageBar;
        [SerializeField]
        private TopProgress topProgressBar;
        [SerializeField]
        private Button leaveBattleButton;
        [SerializeField]
        private Localize leaveBattleButtonDescription;
        [SerializeField]
        private VerticalLayoutGroup rewardButtonGroup;
        [SerializeField]
        private ImageSetter leaveBattleButtonImage;
        private string enemyName;
        /// <summary>
        /// Bar that attack updates write to. OnMonsterGenerated sets it to bossHpBar or hpBar, and
        /// it stays null until the first monster is generated, which is why OnAttacked and
        /// OnMonsterBeKilled check it.
        /// </summary>
        private BarHandler currentHPBar;
        /// <summary>
        /// Most recent gesture info panel spawned by GestureEffect. Spawning a new one fades this
        /// one out first, and EndGestureEffect fades it on request.
        /// </summary>
        protected GestureInfo gestureEffectInfo;
        /// <summary>
        /// These button references stay null until the matching show method instantiates the
        /// prefab; later calls reuse the same object by toggling its active state.
        /// </summary>
        private GameObject dailyRewardButton;
        private GameObject offlineGoldButton;
        private GameObject weaponUpgradeButton;
        private GameObject bingoButton;
        private GameObject bundleButton;

        public GameObject WeaponUpgradeButton
        {
            get
            {
                return weaponUpgradeButton;
            }

            set
            {
                weaponUpgradeButton = value;
            }
        }

        /// <summary>
        /// World position where gesture symbols are drawn and where the gesture info panel starts
        /// its flight toward the gesture bar.
        /// </summary>
        public Vector3 GestureTargetPosition = new Vector3(0f, 1.54f, 0f);
        public const string DefaultClickEffectName = "Hit_Effect";
        public const string EasterClickEffectName = "Hit_easter_egg";
        public const string ActiveClickEffectName = "Fx_bullet_06_Skill05";
        /// <summary>
        /// Static, so the chosen prefab name is shared by every instance and survives scene
        /// reloads. PlayClickEffect appends it to "Prefab/ClickEffect/" for hits that are not
        /// active-skill, weak-point or advance.
        /// </summary>
        public static string ClickEffectName = DefaultClickEffectName;

        private const string dailyRewardButtonName = "DailyRewardButton";
        private const string offlineGoldButtonName = "OfflineGoldButton";
        private const string weaponUpgradeButtonName = "WeaponUpgradeButton";

        /// <summary>
        /// Each subscription here has a matching removal in OnDisable. A handler left on the static
        /// ActionController events would keep firing into this component after it is disabled or
        /// destroyed. Both the upgraded and purchased artifact events route to OnArtifactPurchased.
        /// </summary>
        private void OnEnable()
        {
            ActionController.OnAttacked += OnAttacked;
            ActionController.OnMonsterBeKilled += OnMonsterBeKilled;
            ActionController.OnMonsterGenerated += OnMonsterGenerated;
            ActionController.OnLeaveBossBattle += OnLeaveBossBattle;
            ActionController.OnBossFightFail += OnBossFightFail;
            ActionController.OnMainCurrencyIncreased += OnMainCurrencyIncreased;
            ActionController.OnArtifactUpgraded += OnArtifactPurchased;
            ActionController.OnArtifactPurchased += OnArtifactPurchased;
            ActionController.OnStageCompleted += OnStageCompleted;
            ActionController.OnWeaponPointsIncreased += OnWeaponPointsIncreased;
            // DailyRewardHandler's instance is dereferenced without a check, so it must already
            // exist when this component is enabled.
            SceneInstance<DailyRewardHandler>.Instance.OnDailyRewardAvaliable += OnDailyRewardAvaliable;
            SceneInstance<DailyRewardHandler>.Instance.OnDailyRewardClaim += OnDailyRewardClaim;
            InGameTimer.OnServerTimeUpdated += OnServerTimeUpdated;
        }

        private void OnDisable()
        {
            ActionController.OnAttacked -= OnAttacked;
            ActionController.OnMonsterBeKilled -= OnMonsterBeKilled;
            ActionController.OnMonsterGenerated -= OnMonsterGenerated;
            ActionController.OnLeaveBossBattle -= OnLeaveBossBattle;
            ActionController.OnBossFightFail -= OnBossFightFail;
            ActionController.OnMainCurrencyIncreased -= OnMainCurrencyIncreased;
            ActionController.OnArtifactUpgraded -= OnArtifactPurchased;
            ActionController.OnArtifactPurchased -= OnArtifactPurchased;
            ActionController.OnStageCompleted -= OnStageCompleted;
            ActionController.OnWeaponPointsIncreased -= OnWeaponPointsIncreased;
            // During scene teardown the reward handler may already be gone, so its instance is
            // checked before removing handlers; the static events need no such check.
            if (SceneInstance<DailyRewardHandler>.Instance != null)
            {
                SceneInstance<DailyRewardHandler>.Instance.OnDailyRewardAvaliable -= OnDailyRewardAvaliable;
            }
            if (SceneInstance<DailyRewardHandler>.Instance != null)
            {
                SceneInstance<DailyRewardHandler>.Instance.OnDailyRewardClaim -= OnDailyRewardClaim;
            }
            InGameTimer.OnServerTimeUpdated -= OnServerTimeUpdated;

        }

        /// <summary>
        /// Sets the singleton in Awake so other components can reach
        /// SceneInstance&lt;MainUIController&gt;.Instance from their own Start.
        /// </summary>
        void Awake()
        {
            instance = this;
        }

        private void OnServerTimeUpdated(int currentTime)
        {

        }

        /// <summary>
        /// Events report only later changes, so the leave-battle button, currency text and stage
        /// bar are first filled from the current saved state here.
        /// </summary>
        void Start()
        {
            CheckProgress();
            mainCurrency.text = DataCenter.Instance.MainCurrency.ToDecimalDisplay();
            UpdateStageBar();            
           
        }

        /// <summary>
        /// Public entry point for other code to refresh the currency text; it formats the total the
        /// same way OnMainCurrencyIncreased does.
        /// </summary>
        public void UpdateMainCurrency()
        {
            mainCurrency.text = DataCenter.Instance.MainCurrency.ToDecimalDisplay();
        }

        /// <summary>
        /// Ignores the attack type and re-reads the current enemy from DataCenter, so the bar shows
        /// HP after the hit. Before any monster is generated, currentHPBar is null and nothing is
        /// drawn.
        /// </summary>
        private void OnAttacked(AttackType type)
        {
            if (currentHPBar != null)
            {
                currentHPBar.UpdateContent(DataCenter.Instance.CurrentEnemy.Name, DataCenter.Instance.CurrentEnemy.Hp.ToDecimalDisplay() + " HP", DataCenter.Instance.CurrentEnemy.HpPercentage, DataCenter.Instance.CurrentEnemy.NameParameters);
            }
        }

        /// <summary>
        /// The index is Random.Range(0, 100) % numSounds, which always falls in 0..numSounds-1.
        /// With numSounds 5 and a roll of 37, this plays "MonsterHit2". A numSounds of zero throws
        /// DivideByZeroException.
        /// </summary>
        public void PlayRandomSound(int numSounds, string soundName)
        {
            int whichSound = Random.Range(0, 100) % numSounds;
            CalviNor.Singleton<SoundManager>.Instance.Play(soundName + whichSound);
        }

        private bool canPlayMonsterSound = true;
        private List<string> monsterSound0 = new List<string>() { "txt_enemy_6", "txt_enemy_6" };

        /// <summary>
        /// Plays one of three female cries or one of five hit sounds, then re-enables
        /// canPlayMonsterSound after one second of scaled time.
        /// </summary>
        IEnumerator PlayMonsterSound(bool femaleMonster)
        {
            if (femaleMonster)
            {
                PlayRandomSound(3, "MonsterFemaleCry");
            }
            else
            {
                PlayRandomSound(5, "MonsterHit");
            }

            yield return new WaitForSeconds(1f);

            canPlayMonsterSound = true;
        }

        /// <summary>
        /// Only a boss death changes the HUD here: the leave button and the active bar are hidden.
        /// Normal kills leave the HUD alone until OnMonsterGenerated sets it up for the next enemy.
        /// </summary>
        private void OnMonsterBeKilled(EnemyType type)
        {
            if (type == EnemyType.Boss)
            {
                leaveBattleButton.gameObject.SetActive(false);
                if (currentHPBar != null)
                {
                    currentHPBar.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Relabels the button as the boss-fight entry and shows its image; its visibility is left
        /// as it was.
        /// </summary>
        private void OnLeaveBossBattle(EnemyType type)
        {
            leaveBattleButtonDescription.Key = "txt_boss_fight";
            leaveBattleButtonImage.SetUIActive(true);            
        }

        /// <summary>
        /// Boss spawns switch to the boss bar, show the leave button and hook the boss timer. Other
        /// spawns let CheckProgress decide whether the button shows. Both branches then fill the
        /// chosen bar and the stage bar.
        /// </summary>
        private void OnMonsterGenerated(EnemyType type)
        {
            if (type == EnemyType.Boss)
            {              
                // Hooks this boss's countdown so UpdateBossTime drives the time display on the
                // boss bar.
                DataCenter.Instance.CurrentEnemy.BossTimer.OnCounting += UpdateBossTime;
                leaveBattleButtonDescription.Key = "txt_leave_boss";
                leaveBattleButtonImage.SetUIActive(true);
                leaveBattleButton.gameObject.SetActive(true);
                SceneInstance<TopProgress>.Instance.SetStageStatus(true);
                bossHpBar.gameObject.SetActive(true);
                hpBar.gameObject.SetActive(false);
                currentHPBar = bossHpBar;
            }
            else
            {
                CheckProgress();
                SceneInstance<TopProgress>.Instance.SetStageStatus(false);
                bossHpBar.gameObject.SetActive(false);
                hpBar.gameObject.SetActive(true);
                currentHPBar = hpBar;

            }
            // Runs after either branch has assigned currentHPBar, so it is non-null here; this
            // fills the bar with the new enemy's full HP before any hit.
            currentHPBar.UpdateContent(DataCenter.Instance.CurrentEnemy.Name, DataCenter.Instance.CurrentEnemy.Hp.ToDecimalDisplay() + " HP", DataCenter.Instance.CurrentEnemy.HpPercentage, DataCenter.Instance.CurrentEnemy.NameParameters);
            UpdateStageBar();
        }
        
        /// <summary>
        /// When GameSave.IsOnProgress is false, the button is shown. It reads "txt_offline" with
        /// its image hidden in an offline tournament, and is the boss-fight prompt otherwise. When
        /// IsOnProgress is true, the button is hidden. The activeSelf checks skip SetActive calls
        /// that would change nothing.
        /// </summary>
        public void CheckProgress()
        {
            if (!GameSave.IsOnProgress)
            {
                if (!leaveBattleButton.gameObject.activeSelf)
                {
                    leaveBattleButton.gameObject.SetActive(true);
                }
                if(ActionController.GameMode == GameModeType.Tournament && !ActionController.TournamentOnline)
                {
                    leaveBattleButtonDescription.Key = "txt_offline";
                    leaveBattleButtonImage.SetUIActive(false);
                }
                else
                {
                    leaveBattleButtonDescription.Key = "txt_boss_fight";
                    leaveBattleButtonImage.SetUIActive(true);
                }
                
            }
            else
            {
                if (leaveBattleButton.gameObject.activeSelf)
                {
                    leaveBattleButton.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Shows the remaining seconds rounded to the nearest whole number, plus the remaining
        /// fraction. For example, remain 12.6 of total 30 displays "13" with a fill of 0.42.
        /// </summary>
        private void UpdateBossTime(float remain, float total)
        {
            bossHpBar.UpdateTime(Mathf.RoundToInt(remain).ToString(), remain / total);
        }

        /// <summary>
        /// The increase amount is ignored; the text always shows the current total from DataCenter.
        /// </summary>
        private void OnMainCurrencyIncreased(double amount)
        {
            mainCurrency.text = DataCenter.Instance.MainCurrency.ToDecimalDisplay();
        }

        /// <summary>
        /// Pauses boss progress and shows the fail hint once per save. The flag is set before the
        /// popup is queued, so a second failure will not queue the hint again.
        /// </summary>
        private void OnBossFightFail()
        {
            GameSave.BossPaused = true;
            if (!GameSave.IsShownHintsFail)
            {
                GameSave.IsShownHintsFail = true;
                ShowFailHints();
            }
        }

        private void OnArtifactUpgraded(int id)
        {
            OnArtifactUpdated(id);
        }

        private void OnArtifactPurchased(int id)
        {
            OnArtifactUpdated(id);
        }

        /// <summary>
        /// Only artifacts that affect GameProperty.StageMonster change the stage progress display,
        /// so other artifacts skip the refresh.
        /// </summary>
        private void OnArtifactUpdated(int id)
        {
            if (DataCenter.ArtifactDataDic[id].AffectedProperty == GameProperty.StageMonster)
            {
                UpdateStageBar();
            }
        }

        /// <summary>
        /// Refreshes the stage text, then moves the top progress bar to the following stage;
        /// completing level 4 shifts it to 5 before the next-stage icon is updated.
        /// </summary>
        private void OnStageCompleted(int level)
        {
            UpdateStageBar();
            SceneInstance<TopProgress>.Instance.ShiftStage(level+1);
            SceneInstance<TopProgress>.instance.SetNextStageIcon();
        }

        /// <summary>
        /// Does nothing during the tutorial. On first use it loads the prefab, parents it with
        /// worldPositionStays false so the layout group places it, clears runtime click listeners
        /// and wires ShowDailyReward. Later calls only reactivate it.
        /// </summary>
        private void OnDailyRewardAvaliable()
        {
            if (TutorialController.IsTutorial)
            {
                return;
            }
            if (dailyRewardButton == null)
            {
                var button = Resources.Load("Prefab/RewardButtons/DailyRewardButton") as GameObject;
                var rewardButtonObj = button.ToInstantiate(rewardButtonGroup.transform);
                dailyRewardButton = rewardButtonObj;
                dailyRewardButton.transform.SetParent(rewardButtonGroup.transform, false);
                var rewardButton = dailyRewardButton.GetComponent<Button>();
                rewardButton.onClick.RemoveAllListeners();
                rewardButton.onClick.AddListener(ShowDailyReward);
            }
            else
            {
                dailyRewardButton.SetActive(true);
            }
        }

        /// <summary>
        /// Relies on OnDailyRewardAvaliable having created the button before a claim is reported.
        /// </summary>
        private void OnDailyRewardClaim()
        {
            dailyRewardButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Writes the same "round - description" text and progress value to both the stage bar and
        /// TopProgress; for example, round 3 with description "Forest" shows "3 - Forest".
        /// </summary>
        public void UpdateStageBar()
        {
            stageBar.UpdateContent(DataCenter.Instance.CurrentStage.CurrentRound + " - " + DataCenter.Instance.CurrentStage.Description, DataCenter.Instance.CurrentStage.StageProgress);
            SceneInstance<TopProgress>.Instance.UpdateContent(DataCenter.Instance.CurrentStage.CurrentRound + " - " + DataCenter.Instance.CurrentStage.Description, DataCenter.Instance.CurrentStage.StageProgress);
        }

        public void HeroPurchasedEffect(int id, Vector3 position)
        {

        }

        /// <summary>
        /// Runs on this MonoBehaviour, so the wait uses scaled time and the callback is dropped if
        /// the object is disabled or destroyed first.
        /// </summary>
        IEnumerator DelayAnimation(float time, MethodVoid callback)
        {
            yield return new WaitForSeconds(time);
            callback.Invoke();
        }

        public void UpgradeEffect(int heroId)
        {
           
        }

        public void PowerUpEffect(int heroId)
        {

        }

        /// <summary>
        /// Deactivates every tracked power-up effect, then empties the list so the next power-up
        /// starts with a fresh set.
        /// </summary>
        public void PowerUpEnd()
        {
            for (int i = 0; i < powerupEffectList.Count; i++)
            {
                powerupEffectList[i].SetActive(false);
            }
            powerupEffectList.Clear();
        }

        /// <summary>
        /// Applies the per-hero upgrade and power-up effects to each living hero, skipping the hero
        /// with id 0.
        /// </summary>
        public void PowerUpEffect()
        {
            foreach (Hero hero in DataCenter.Instance.HeroDic.Values)
            {
                if (hero.Id != 0 && hero.IsAlive)
                {
                    UpgradeEffect(hero.Id);
                    PowerUpEffect(hero.Id);
                }
            }
        }

        /// <summary>
        /// Triggers a normal tap attack without the visual hit effect that TapAttack also plays.
        /// </summary>
        public void Slash()
        {
            SceneInstance<ActionController>.Instance.TriggerTapAttack(AttackType.Normal);
        }
     
        public void TapAttack()
        {
            SceneInstance<ActionController>.Instance.TriggerTapAttack(AttackType.Normal);
            PlayClickEffect(AttackType.Normal);
        }

        void Update()
        {
            isAllowTap = true;
        }
        private bool isAllowTap = true;
        protected List<GameObject> powerupEffectList = new List<GameObject>();
        /// <summary>
        /// Converts the pointer's screen position to world space and jitters it by up to 0.2 units
        /// in a random direction, so repeated taps do not stack exactly.
        /// </summary>
        public void PlayClickEffect(AttackType type)
        {
            PlayClickEffect(UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition) + (Vector3)(UnityEngine.Random.insideUnitCircle * 0.2f), type);
        }

        public void PlayClickEffect(Vector3 position, AttackType type)
        {
            // Depth is forced to 0 so the effect sits on the 2D play plane whatever depth the
            // screen conversion produced.
            position.z = 0f;
            // Prefab choice by type: ActiveSkill uses Skill_00, WeakPoint and Advance share
            // Hit_Weakpoint_Effect, and every other type uses ClickEffectName. All are parented to
            // the GameController.
            var effectObj = type == AttackType.ActiveSkill
                ? ReuseableObjectManager.Instantiate("Prefab/Effect/ActiveSkills/Skill_00", SceneInstance<GameController>.Instance.transform)
                : (type == AttackType.WeakPoint || type == AttackType.Advance) 
                    ? ReuseableObjectManager.Instantiate("Prefab/ClickEffect/" + "Hit_Weakpoint_Effect", SceneInstance<GameController>.Instance.transform)
                    : ReuseableObjectManager.Instantiate("Prefab/ClickEffect/" + ClickEffectName, SceneInstance<GameController>.Instance.transform);
            // Only the weak-point style hits add a sound here; the other hit types play no sound
            // in this method.
            if (type == AttackType.WeakPoint || type == AttackType.Advance)
            {
                CalviNor.Singleton<SoundManager>.Instance.Play("Weakpoint");
            }
            effectObj.transform.position = position;
        }

        /// <summary>
        /// Shapes missing from PatternDataMapDic produce nothing. A matched gesture shakes the
        /// camera and plays "Drawing_Symbols"; an unmatched one plays "Drawing_Symbols2". When
        /// shift is set, a GestureInfo panel is also flown to the gesture bar.
        /// </summary>
        public void GestureEffect(GestureShape shape, bool shift, bool match)
        {
            if (DataCenter.PatternDataMapDic.ContainsKey(shape))
            {
                if (match)
                {
                    SceneInstance<CameraShaker>.Instance.Shake(CameraShaker.IntensityLevel.High);
                }
                var pattern = DataCenter.PatternDataMapDic[shape];
                var effectObj = ReuseableObjectManager.Instantiate("Prefab/Effect/" + "Drawing_Symbols", SceneInstance<BattleEffect>.Instance.transform);

                var sprite = effectObj.GetComponentInChildren<SpriteRenderer>();

                string animeName = match ? "Drawing_Symbols" : "Drawing_Symbols2";
                
                Animator anim = effectObj.GetComponentInChildren<Animator>();
                // A cross-fade of zero duration switches to the chosen state immediately, even if
                // the reused object was mid-animation.
                anim.CrossFade(animeName, 0f);
                
                if (sprite != null)
                {
                    sprite.sprite = GestureDetector.Sprites.GetSpriteByName(pattern.EffectImage);
                }
                sprite.transform.eulerAngles = new Vector3(0, 0, pattern.RotateAngle);
                sprite.transform.position = GestureTargetPosition;

                // Reused effect objects may or may not carry an AutoDeactivater, so one is added
                // when missing before it is configured and started.
                var autoDeactivate = effectObj.GetComponent<AutoDeactivater>();
                if (autoDeactivate == null)
                {
                    autoDeactivate = effectObj.AddComponent<AutoDeactivater>();
                }
                autoDeactivate.Set(null, 2f);
                autoDeactivate.Play();

                // The sequence is a 0.4 s wait, then a flight to the gesture bar with a duration
                // argument of 0.8, then another 0.4 s before the panel effect is turned off.
                if (shift)
                {
                    StartCoroutine(DelayAnimation(0.4f, delegate
                    {
                        // Fades out the previous panel first, so only the newest gesture info
                        // stays on the bar.
                        if (gestureEffectInfo != null && gestureEffectInfo.gameObject.activeSelf)
                        {
                            gestureEffectInfo.FadeOut();
                        }
                        var gestureInfoObj = ReuseableObjectManager.Instantiate("Prefab/GestureInfo", SceneInstance<FairyEffectTimerHandler>.Instance.GestureBarContainer);
                        gestureInfoObj.transform.position = GestureTargetPosition;
                        gestureEffectInfo = gestureInfoObj.GetComponent<GestureInfo>();
                        gestureEffectInfo.Reset(shape);
                        gestureEffectInfo.SetEffectActive(true);
                        var script2 = gestureInfoObj.GetComponent<PointToPointAnimator>();
                        if (script2 == null)
                        {
                            script2 = gestureInfoObj.AddComponent<PointToPointAnimator>();
                        }
                        // Runs when the flight ends: it plays the panel animation, snaps the panel
                        // to its container's origin so it lands exactly despite the random curve,
                        // and then turns the effect off after 0.4 s.
                        script2.SetCallback(delegate
                        {
                            gestureEffectInfo.PlayAnimator();
                            gestureEffectInfo.gameObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                            StartCoroutine(DelayAnimation(0.4f, delegate
                            {
                                gestureEffectInfo.SetEffectActive(false);
                            }));
                        });
                        script2.Play(GestureTargetPosition, SceneInstance<FairyEffectTimerHandler>.Instance.GestureBarContainer.position, 0.8f, PointToPointAnimator.PathType.RandomCurve);

                    }));
                }
            }
        }

        public void EndGestureEffect()
        {
            if (gestureEffectInfo != null && gestureEffectInfo.gameObject.activeSelf)
            {
                gestureEffectInfo.FadeOut();
            }
        }

        /// <summary>
        /// During a boss fight, this pauses the challenge. Otherwise, if no progress run is active
        /// and the game is not in an offline tournament, it clears BossPaused and returns to
        /// progress. While IsOnProgress is true, it does nothing.
        /// </summary>
        public void BossSwitch()
        {
            if ((DataCenter.Instance.CurrentEnemy.Type == EnemyType.Boss))
            {
                GameSave.BossPaused = true;
                SceneInstance<ActionController>.Instance.PauseBossChallenge();
            }
            else
            {
                if (!GameSave.IsOnProgress)
                {
                    if(ActionController.GameMode == GameModeType.Tournament && !ActionController.TournamentOnline)
                    {
                        //do nothing
                    }
                    else
                    {
                        GameSave.BossPaused = false;
                        SceneInstance<ActionController>.Instance.BackToProgress();
                    }
                    
                }
            }
        }

        /// <summary>
        /// The offline hint is shown once per save. The click action is chosen only when the button
        /// is first created: with a video available it opens the double-or-collect popup, otherwise
        /// it collects directly. Later reactivations keep that first choice.
        /// </summary>
        public void ShowOfflineCollectButton()
        {
            if (!GameSave.IsShownHintsOffline)
            {
                GameSave.IsShownHintsOffline = true;
                ShowOfflineHints();
            }

            if (offlineGoldButton == null)
            {
                var button = Resources.Load("Prefab/RewardButtons/" + "OfflineBonus") as GameObject;
                var rewardButtonObj = button.ToInstantiate(rewardButtonGroup.transform);
                offlineGoldButton = rewardButtonObj;
                offlineGoldButton.transform.SetParent(rewardButtonGroup.transform, false);
                var rewardButton = offlineGoldButton.GetComponent<Button>();
                rewardButton.onClick.RemoveAllListeners();
                if (PluginWrapper.Instance.CheckVideoAvailability())
                {
                    rewardButton.onClick.AddListener(ShowOfflineCollectPopup);
                }
                else
                {
                    rewardButton.onClick.AddListener(CollectOfflineBonus);
                }
            }
            else
            {
                offlineGoldButton.SetActive(true);
            }
        }

        /// <summary>
        /// Does nothing until PluginWrapper.Instance.IsTakeoverEnd is true. The dismiss button
        /// collects the normal amount, and the confirm button goes through DoubleOfflineCollect.
        /// </summary>
        public void ShowOfflineCollectPopup()
        {
            if (PluginWrapper.Instance.IsTakeoverEnd)
            {
                Hashtable param = new Hashtable();
                param[PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.OfflinePopup);
                param[PopupProperty.Title] = "txt_tutorial_text_9_title";
                param["Name"] = GameSave.OfflineBonus.ToDecimalDisplay();
                param[PopupProperty.Description] = Localization.Get("txt_offline_gold_description");
                param[PopupProperty.DismissButton] = new ButtonFormat("txt_collect_gold", CollectOfflineBonus, UnityEngine.SpriteAlignment.BottomRight, false, new Vector3(-200f, 90f, 0f));
                param[PopupProperty.ConfirmButton] = new ButtonFormat("txt_double_gold_free", DoubleOfflineCollect, UnityEngine.SpriteAlignment.BottomLeft, false, new Vector3(200f, 90f, 0f));
                SceneInstance<PopupManager>.Instance.AddPopupToQueueAndShow(param);
            }
        }

        public void CollectOfflineBonus()
        {
            CollectOfflineBonus(false);
        }

        /// <summary>
        /// Passes the button's world position and the doubling flag to ActionController, then hides
        /// the button. The button must already exist.
        /// </summary>
        public void CollectOfflineBonus(bool doubleAmount)
        {
            SceneInstance<ActionController>.Instance.CollectOfflineBonus(offlineGoldButton.transform.position, doubleAmount);
            offlineGoldButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Each Show method builds a Hashtable holding at least the popup prefab, queues it on
        /// PopupManager and plays the click sound.
        /// </summary>
        public void ShowAchievement()
        {
            var param = new Hashtable();
            param[PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.AchievementPopup);
            SceneInstance<PopupManager>.Instance.AddPopupToQueueAndShow(param);
            CalviNor.Singleton<SoundManager>.Instance.Play("UIButtonClick");
        }

        public void ShowSetting()
        {
            var param = new Hashtable();
            param[PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.SettingPopup);
            SceneInstance<PopupManager>.Instance.AddPopupToQueueAndShow(param);
            CalviNor.Singleton<SoundManager>.Instance.Play("UIButtonClick");
            // Statistics are refreshed only when a StatisticsUpdate instance exists in the scene.
            if(StatisticsUpdate.Instance!= null)
            {
                StatisticsUpdate.Instance.setStatistics();
            }
        }

        public void ShowGameServices()
        {
            var param = new Hashtable();
            param[PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.GameServicesPopup);
            SceneInstance<PopupManager>.Instance.AddPopupToQueueAndShow(param);
            CalviNor.Singleton<SoundManager>.Instance.Play("UIButtonClick");
        }

        public void ShowDailyReward()
        {
            var param = new Hashtable();
            param[PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.DailyRewardPopup);
            SceneInstance<PopupManager>.Instance.AddPopupToQueueAndShow(param);
            CalviNor.Singleton<SoundManager>.Instance.Play("UIButtonClick");
        }

        public void ShowOfflineHints()
        {
            var param = new Hashtable();
            param[PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.TutorialHints);
            param[PopupProperty.Image] = TutorialController.Sprites.GetSpriteByName("tut_icon_8");
            param[PopupProperty.Title] = "txt_tutorial_text_9_title";
            param[PopupProperty.Description] = "txt_tutorial_text_9";
            param[PopupProperty.ConfirmButton] = new ButtonFormat("txt_ok", null, UnityEngine.SpriteAlignment.BottomCenter, false, new Vector3(0f, 100f));
            SceneInstance<PopupManager>.Instance.AddPopupToQueueAndShow(param);
        }

        public void ShowFailHints()
        {
            var param = new Hashtable();
            param[PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.TutorialHints);
            param[PopupProperty.Image] = TutorialController.Sprites.GetSpriteByName("tut_icon_7_a");
            param[PopupProperty.Title] = "txt_tutorial_text_8_title";
            param[PopupProperty.Description] = "txt_tutorial_text_8";
            // Pressing OK on the fail hint points the player at the leave-battle button.
            param[PopupProperty.ConfirmButton] = new ButtonFormat("txt_ok", delegate
            {
                IndicateBackButton();
            }, UnityEngine.SpriteAlignment.BottomCenter, false, new Vector3(0f, 100f));
            SceneInstance<PopupManager>.Instance.AddPopupToQueueAndShow(param);
        }

        public void IndicateBackButton()
        {
            StartCoroutine(PointToBackButton());
        }

        /// <summary>
        /// After a 0.1 s wait, an indicator is spawned on the leave-battle button if it is visible.
        /// It stays for up to three one-second steps, ending early once the button hides, and is
        /// then destroyed.
        /// </summary>
        IEnumerator PointToBackButton()
        {
            yield return new WaitForSeconds(0.1f);
            if (leaveBattleButton.gameObject.activeSelf)
            {
                var go = (Resources.Load("Tutorial/Indicator") as GameObject).ToInstantiate(transform);
                go.transform.position = leaveBattleButton.transform.position;
                go.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
                int count = 3;
                while (count > 0 && leaveBattleButton.gameObject.activeSelf)
                {
                    yield return new WaitForSeconds(1f);
                    count--;
                }
                Destroy(go);
            }
        }

        /// <summary>
        /// Stores the reward descriptor in PluginWrapper's static cache before requesting the ad;
        /// the -1 argument is passed as given.
        /// </summary>
        public void DoubleOfflineCollect()
        {
            PluginWrapper.CachedVideoReward = new VideoReward(VideoRewardType.OfflineGold, -1, "DoubleOfflineGold");
            PluginWrapper.Instance.ShowVideoAd();
        }

        /// <summary>
        /// Same lazy pattern as the other reward buttons, with the click bound to
        /// WeaponListHandler's ShowSpinPopup when the button is first created.
        /// </summary>
        public void ShowWeaponButton()
        {
            if (weaponUpgradeButton == null)
            {
                var button = Resources.Load("Prefab/RewardButtons/WeaponUpgrade") as GameObject;
                var rewardButtonObj = button.ToInstantiate(rewardButtonGroup.transform);
                weaponUpgradeButton = rewardButtonObj;
                weaponUpgradeButton.transform.SetParent(rewardButtonGroup.transform, false);
                var rewardButton = weaponUpgradeButton.GetComponent<Button>();
                rewardButton.onClick.RemoveAllListeners();
                rewardButton.onClick.AddListener(WeaponListHandler.Instance.ShowSpinPopup);
            }
            else
            {
                weaponUpgradeButton.SetActive(true);
            }
        }

        /// <summary>
        /// Requires ShowWeaponButton to have created the button first.
        /// </summary>
        public void HideWeaponButton()
        {
            weaponUpgradeButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Only a positive amount shows the button; zero or a negative amount leaves it as it is.
        /// Every amount is logged.
        /// </summary>
        public void OnWeaponPointsIncreased(int amount)
        {
            if(amount > 0)
            {
                ShowWeaponButton();
            }
            Debug.Log("Amount: "+ amount);
        }
    }
