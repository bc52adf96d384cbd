/*
 * Keeps a frame-driven clock that raises static tick events five times a second, once a second and
 * every five seconds, counts played seconds into the save, and checks elapsed time against a
 * server timestamp. Update feeds frame time into UpdateTime, whose ticks drive UpdatePerSecond and
 * UpdateInLowFrequency; the latter saves and asks for server time on every twelfth call. The
 * server reply only stores the time and sets a flag, and the next once-per-second tick runs
 * ServerTimeEventExecution. That method checks for a new day and, after launch or resume, works
 * out offline time from the saved counters.
 */
using System;
using UnityEngine;

namespace CalviNor
{
    public class InGameTimer : SceneInstance<InGameTimer>
    {
        public const float TimerUpdateFrequency = 1f; // 1 time per second
        public const float LowTimerUpdateFrequency = 5f; // every 5 seconds
        /// <summary>
        /// 0.2 divided by a once-per-second rate gives 0.2 seconds, so UpdateTime raises five
        /// reaction ticks for each TimeUpdateEvent.
        /// </summary>
        public const float ReactionTime = 0.2f / TimerUpdateFrequency; // 5 times per second

        [SerializeField]
        protected bool ignoreTimescale = false;

        /// <summary>
        /// Seconds since the Unix epoch from the last server reply; it is -1 until one arrives, and
        /// ServerTimeEventExecution treats -1 as no server time.
        /// </summary>
        protected static int serverTime = -1;
        /// <summary>
        /// The gameTime measures the amount of time during which the game is on
        /// </summary>
        protected static int gameTime = 0;

        /// <summary>
        /// Seconds played in the previous session after its last accepted server time. The first
        /// Start in the process reads it from the save while it is still -1, and the first offline
        /// check zeroes it. Being static, a new instance does not read it again.
        /// </summary>
        protected static int lastOfflineTime = -1;
        protected int lastActiveTime = -1;
        /// <summary>
        /// Set by the server reply and cleared on the next per-second tick, so the reply is handled
        /// on that tick rather than where it arrived.
        /// </summary>
        protected bool isServerTimeUpdated = false;

        private float lastRealTime;

        private float lastUpdateTime;
        /// <summary>
        /// timeCount and lastUpdateTime both start at the real time of Start, so only their
        /// difference matters.
        /// </summary>
        private float timeCount;
        private int updateCount;
        private int secondCount;
        private int serverTimeUpdateCount;

        /// <summary>
        /// True while a server time request is pending; it blocks overlapping requests until
        /// OnServerTimeUpdate clears it.
        /// </summary>
        protected bool isVerifingServerTime = false;
        /// <summary>
        /// Marks that the next accepted server time should also be checked for offline time; it is
        /// set on Start and on resume.
        /// </summary>
        protected bool isOfflineVerify = false;


        public static event TimeUpdateVoid TimeUpdateEvent;
        public static event TimeUpdateVoid TimeLowUpdateEvent;
        public static event TimeUpdateVoid ReactionTimeUpdate;
        public static event TimeUpdate OnCounterUpdate;
        public static event NewDay OnNewDay;
        public static event ServerTimeUpdate OnServerTimeUpdated;
        public static event ServerTimeUpdate OnGameResume;

        #region Singleton

        private void Awake()
        {
            instance = this;
        }

        #endregion

        #region Getter/Setter

        public static int CurrentSystemTime
        {
            get
            {
                // Whole seconds since the Unix epoch by the device's UTC clock, truncated to int.
                return (Int32)(System.DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            }
        }

        public static int ServerTime
        {
            get
            {
                return serverTime;
            }
        }

        public static int GameTime
        {
            get { return gameTime; }
        }

        #endregion

        private void Start()
        {
            // Keeps the device screen from dimming or sleeping while the game runs.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // Initialize time

            lastRealTime = Time.realtimeSinceStartup;
            lastUpdateTime = lastRealTime;
            timeCount = lastRealTime;
            // Only the first Start in the process loads the saved offline counter, then zeroes the
            // save so this session counts from 0.
            if (lastOfflineTime == -1)
            {
                lastOfflineTime = GameSave.OfflineTime;
                GameSave.OfflineTime = 0;
            }

            // Verify internal time, dispatch time update events
            isOfflineVerify = true;
            // Because isOfflineVerify is set just before, the first server reply after launch also
            // runs the offline check.
            VerifyServerTime();
        }

        private void OnEnable()
        {
            TimeUpdateEvent += UpdatePerSecond;
            TimeLowUpdateEvent += UpdateInLowFrequency;
            Encryption.Instance.OnServerTimeRequested += OnServerTimeUpdate;
        }

        private void OnDisable()
        {
            TimeUpdateEvent -= UpdatePerSecond;
            TimeLowUpdateEvent -= UpdateInLowFrequency;
            Encryption.Instance.OnServerTimeRequested -= OnServerTimeUpdate;
        }

        private void Update()
        {
            float deltaTime = Time.deltaTime;
            if (ignoreTimescale)
            {
                // With ignoreTimescale, frame time is measured from the real clock, so a paused or
                // scaled Time does not stop the ticks.
                deltaTime = Time.realtimeSinceStartup - lastRealTime;
                lastRealTime = Time.realtimeSinceStartup;
            }
            UpdateTime(deltaTime);
        }

        protected virtual void UpdateTime(float deltaTime)
        {
            if (OnCounterUpdate != null)
            {
                OnCounterUpdate(deltaTime);
            }

            // Each frame fires at most one reaction tick and moves lastUpdateTime forward by 0.2
            // s. A single 1 s frame therefore releases its five ticks over the next five frames
            // rather than all at once.
            timeCount += deltaTime;
            if (timeCount >= lastUpdateTime + ReactionTime)
            {
                if (ReactionTimeUpdate != null)
                    ReactionTimeUpdate();
                updateCount++;
                // Every fifth reaction tick counts as one second, and every fifth second
                // (LowTimerUpdateFrequency) raises the low-frequency event.
                if (updateCount >= 5)
                {
                    if (TimeUpdateEvent != null)
                        TimeUpdateEvent();
                    updateCount = 0;
                    secondCount++;
                    if (secondCount >= LowTimerUpdateFrequency)
                    {
                        if (TimeLowUpdateEvent != null)
                            TimeLowUpdateEvent();
                        secondCount = 0;
                    }
                }
                lastUpdateTime += ReactionTime;
            }
        }

        protected virtual void UpdatePerSecond()
        {
            // Update Time
            lastActiveTime = CurrentSystemTime;
            // gameTime and the saved OfflineTime both grow by one per tick. OfflineTime counts
            // played seconds since the last accepted server time and is later subtracted from the
            // offline duration.
            gameTime += 1;
            GameSave.OfflineTime += 1;

            if (isServerTimeUpdated)
            {
                isServerTimeUpdated = false;
                // In the Editor, the server's value is replaced by the local clock before it is
                // handled.
                if (Application.isEditor) // manual change server time in Editor for testing, not in publish version
                    serverTime = CurrentSystemTime;
                ServerTimeEventExecution(serverTime);
            }
        }

        protected virtual void UpdateInLowFrequency()
        {
            GameSave.Save();

            // Update server time every 60s
            serverTimeUpdateCount++;
            // UpdateInLowFrequency runs every 5 seconds, so wrapping at 12 calls VerifyServerTime
            // once per 60 seconds; saving happens on every call.
            serverTimeUpdateCount %= 12;
            if (serverTimeUpdateCount == 0)
            {
                VerifyServerTime();
            }

        }

        private void NewDayReset(DateTime date)
        {
            // Reset PC reward
            GameSave.ResetPowerCoreReward = true;
        }

        /// <summary>
        /// Attempts to get server time
        /// </summary>
        public virtual void VerifyServerTime()
        {
            // Skipped while a request is pending. The reply arrives through OnServerTimeRequested,
            // which OnEnable binds to OnServerTimeUpdate.
            if (!isVerifingServerTime)
            {
                isVerifingServerTime = true;
                Encryption.Instance.GetNetworkTimeAsync();
            }
        }
        
        protected virtual void OnServerTimeUpdate(int currentTime)
        {
            serverTime = currentTime;
            isVerifingServerTime = false;
            isServerTimeUpdated = true;
        }
        
        protected virtual void ServerTimeEventExecution(int currentTime)
            // Use validated server time
        {
            Debug.Log("Game Server Time: " + currentTime);

            // Without a server time (-1), only the local clock is stored and the rest is skipped.
            GameSave.LastSystemGameTime = currentTime != -1 ? currentTime : CurrentSystemTime;
            if (currentTime != -1)
            {
                // Must run before LastEffectiveServerGameTime is overwritten below, since it
                // compares against the previously accepted time.
                VerifyNewDay(currentTime);

                if (isOfflineVerify)
                {
                    isOfflineVerify = false;
                    // -1 means no server time was ever accepted, so there is nothing to measure
                    // against.
                    int lastEffectiveServerGameTime = GameSave.LastEffectiveServerGameTime;
                    if (lastEffectiveServerGameTime != -1)
                    {
                        // Time not spent in the game: the server's current time minus the last
                        // accepted time, minus seconds played before the last session closed and
                        // since this launch. Example: last accepted 1000, 50 seconds played after
                        // it last session, and now 5000 with 3 seconds played here, gives 5000 - 3
                        // - 1050 = 3947.
                        int offlineDuration = currentTime - GameSave.OfflineTime - (lastEffectiveServerGameTime + lastOfflineTime);
                        lastOfflineTime = 0;

                        Debug.Log("Offline Duration: " + offlineDuration);

                        // The bonus needs at least 300 seconds away and no tutorial, while
                        // cooldowns, revive and OnGameResume get the duration either way.
                        if (offlineDuration >= GameSetting.OfflineClaimTimeRequest && !TutorialController.IsTutorial)
                        {
                            GameSave.OfflineBonus = DataCenter.Instance.CalculateOfflineBonus(offlineDuration);
                            MainUIController.Instance.ShowOfflineCollectButton();
                        }

                        // Reduce cooldown
                        ActiveEffectController.Instance.OfflineCoolDown(offlineDuration);

                        // Offline Revive
                        ActionController.Instance.OfflineRevive(offlineDuration);

                        if (OnGameResume != null) OnGameResume(offlineDuration);
                    }
                }
                else
                {
                    // Reached on the routine 60-second checks, which skip the offline handling.
                    Debug.Log("Invalid time");
                }

                // Set effective time
                GameSave.OfflineTime = 0;
                // Resets the baseline, so played seconds now count from this accepted server time.
                GameSave.LastEffectiveServerGameTime = currentTime;

                if (OnServerTimeUpdated != null) OnServerTimeUpdated(currentTime);
            }
        }

        void OnApplicationPause(bool isPause)
        {
            if (!isPause)
            {
                // Resuming re-runs the offline check against a fresh server time, while pausing
                // only saves.
                isOfflineVerify = true;
                VerifyServerTime();
            }

            if (isPause)
            {
                GameSave.Save();
            }
        }

        private void OnApplicationQuit()
        {
            // Save Data
            GameSave.Save();
        }

        protected void VerifyNewDay(int serverTime)
        {
            // A new day starts at the midnight after the last accepted time's date. Example: last
            // accepted at 10:00, current time 00:05 on the next day is on or past that midnight,
            // so the reset and OnNewDay fire.
            DateTime currentDate = Tools.UnixTimeStampToDateTime(serverTime);
            DateTime lastEffectiveDate = Tools.UnixTimeStampToDateTime(GameSave.LastEffectiveServerGameTime);
            DateTime lastRewardDate = new DateTime(lastEffectiveDate.Year, lastEffectiveDate.Month, lastEffectiveDate.Day).AddDays(1);


            Debug.Log($"[InGameTimer]: Reward Day - {lastRewardDate.ToString()}");
            if (currentDate >= lastRewardDate)
            {
                Debug.Log($"[InGameTimer]: New Day - {currentDate.ToString()}");
                NewDayReset(currentDate);
                if (OnNewDay != null)
                {
                    OnNewDay(currentDate);
                }
            }
        }
        private void ClearEvent()
        {
            Debug.Log("Clear Event");
            // Drops subscribers of the static events listed here, so handlers added during this
            // instance's lifetime are not kept for a later instance.
            TimeUpdateEvent = null;
            TimeLowUpdateEvent = null;
            ReactionTimeUpdate = null;
            OnCounterUpdate = null;
            OnServerTimeUpdated = null;
            OnGameResume = null;
        }
        private void OnDestroy()
        {
            ClearEvent();
        }
    }
}
