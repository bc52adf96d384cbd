/*
 * Owns the daily bingo event: the board, a prize pool with a cache of unlocked but unclaimed
 * prizes, and the ids of every prize ever unlocked. Awake restores these from GameSave strings or
 * builds a board, and Save writes them back. FillNumber marks numbers up to a daily cap; when
 * lines form, CheckPrizes moves unlocked ids to the cache, and CollectPrizes claims them through
 * ActionController. Each new day logs analytics, resets the board and tracks a streak that grants
 * special prizes. Static events report each change.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CalviNor;
using UnityEngine;

/// <summary>
/// 賓果遊戲中心.
/// </summary>
public class BingoController : SceneInstance<BingoController>, GameSaveInterface
{
    /// <summary>
    /// Bingos the event.
    /// </summary>
    /// <param name="isHit">If set to <c>true</c> is hit.</param>
    /// <param name="hitPoint">Hit point.</param>
    /// <param name="lines">Lines.</param>
    public delegate void BingoEvent(bool isHit, Point hitPoint, List<BoardLine> lines);
    /// <summary>
    /// Bingos the collected.
    /// 當集滿賓果.
    /// </summary>
    public static BingoEvent OnBingoCollected;
    /// <summary>
    /// Bingos the prizes added.
    /// 當獲得獎品.
    /// </summary>
    public static MethodVoid OnPrizesAdded;
    /// <summary>
    /// Bingos the prizes collected.
    /// 收集獎品.
    /// </summary>
    public static MethodVoid OnPrizesCollected;
    /// <summary>
    /// Bingos the board reset.
    /// 賓果盤重置.
    /// </summary>
    public static MethodVoid OnBoardReset;
    /// <summary>
    /// The bingo number range minimum.
    /// 最小隨機數.
    /// </summary>
    public const int BingoNumberRangeMin = 1;
    /// <summary>
    /// The bingo number range max.
    /// 最大隨機數.
    /// </summary>
    public const int BingoNumberRangeMax = 50;
    /// <summary>
    /// The bingo hit limitation.
    /// 賓果擊中限制.
    /// </summary>
    public const int BingoHitLimitation = 18;
    /// <summary>
    /// 特殊配置要求天數.
    /// </summary>
    protected const int SpecialPrizeRequestedDay = 21;
    /// <summary>
    /// 特殊獎品.
    /// </summary>
    protected static readonly int[] SpecialPrize = new[] { 4, 5, 6 };
    /// <summary>
    /// 精靈參考.
    /// </summary>
    protected static SpriteReference sprites;

    private static Dictionary<string, int> prizeTotals;

    protected Bingo bingo;
    /// <summary>
    /// Holds the ids ever unlocked. It is saved under its own key and InitNewBoard never clears it,
    /// so it survives the daily reset.
    /// </summary>
    protected List<int> collectedPrize = new List<int>();
    protected BingoPrizes prizes;
    private string input = string.Empty;

    /// <summary>
    /// Gets the sprites.
    /// </summary>
    /// <value>The sprites.</value>
    public static SpriteReference Sprites
    {
        get
        {
            if (sprites == null)
            {
                // Loaded on first use and then kept in a static field shared by all instances.
                sprites = Resources.Load<SpriteReference>("ImageDic/BingoImages");
            }
            return sprites;
        }
    }

    /// <summary>
    /// Gets the bingo.
    /// </summary>
    /// <value>The bingo.</value>
    public Bingo Bingo
    {
        get
        {
            return bingo;
        }
    }

    /// <summary>
    /// Gets the prizes.
    /// </summary>
    /// <value>The prizes.</value>
    public BingoPrizes Prizes
    {
        get
        {
            return prizes;
        }
    }

    /// <summary>
    /// Gets the line count.
    /// </summary>
    /// <value>The line count.</value>
    public int LineCount
    {
        get
        {
            return Bingo.Lines.Count;
        }
    }

    /// <summary>
    /// Gets the new lines.
    /// </summary>
    /// <value>The new lines.</value>
    public List<BoardLine> NewLines
    {
        get
        {
            return Bingo.NewLines;
        }
    }

    /// <summary>
    /// 物件起始檢察.
    /// </summary>
    protected void Awake()
    {
        if (!string.IsNullOrEmpty(GameSave.BingoEasterPrizeRecord2017))
        {
            collectedPrize = JsonConvert.DeserializeObject<List<int>>(GameSave.BingoEasterPrizeRecord2017);
        }
        if (!string.IsNullOrEmpty(GameSave.BingoEaster2017))
        {
            // A saved board is reused; if there is no cached prize data, a fresh pool of every
            // prize id in DataCenter is built for it.
            bingo = JsonConvert.DeserializeObject<Bingo>(GameSave.BingoEaster2017);
            if (!string.IsNullOrEmpty(GameSave.CachedPrizes))
            {
                prizes = JsonConvert.DeserializeObject<BingoPrizes>(GameSave.CachedPrizes);
            }
            else
            {
                prizes = new BingoPrizes(new List<int>(DataCenter.BingoPrizesDataDic.Keys));
            }
        }
        else
        {
            InitNewBoard();
        }
        // Registering with GameSave.SaveObjectList lets the game save reach Save.
        PushToGameSave();
    }

    /// <summary>
    /// 當本體啟動.
    /// </summary>
    protected void OnEnable()
    {
        // These subscriptions are paired with OnDisable, so a disabled controller reacts to
        // neither new days nor currency gains.
        InGameTimer.OnNewDay += OnNewDay;
        ActionController.OnSpecialEventCurrencyIncrease += OnSpecialEventCurrencyIncrease;
    }

    /// <summary>
    /// 當本體停用.
    /// </summary>
    protected void OnDisable()
    {
        InGameTimer.OnNewDay -= OnNewDay;
        ActionController.OnSpecialEventCurrencyIncrease -= OnSpecialEventCurrencyIncrease;
    }

    /// <summary>
    /// 獲得活動貨幣时候检测条件.
    /// </summary>
    /// <param name="n">增加的活動貨幣數量.</param>
    private void OnSpecialEventCurrencyIncrease(int n)
    {
        // Any gain of event currency rechecks the pool, since Bingo-type prizes unlock on
        // GameSave.BingoPoint; the amount itself isn't used.
        if (CheckPrizes() && OnPrizesAdded != null)
        {
            OnPrizesAdded.SafeInvoke();
        }
    }

    /// <summary>
    /// Gets the total prize.
    /// 獲取總共獎品.
    /// </summary>
    /// <returns>The total prize.</returns>
    public Dictionary<string, int> GetTotalPrize()
    {
        // Returns null, not an empty dictionary, when nothing is cached.
        if (prizes.CachedPrizes.Count > 0)
        {
            Dictionary<string, int> totalPrize = new Dictionary<string, int>();
            for (int i = 0; i < prizes.CachedPrizes.Count; i++)
            {
                var data = DataCenter.BingoPrizesDataDic[prizes.CachedPrizes[i]];
                for (int j = 0; j < data.Prizes.Count; j++)
                {
                    // Customization entries are keyed by CustomizationMark and overwritten rather
                    // than summed. Other names add up; for example, cached prizes giving Gem 10
                    // and Gem 5 yield Gem 15. Prizes and PrizesAmount are read as parallel lists.
                    if (data.Prizes[j] == "Customization")
                    {
                        totalPrize[data.CustomizationMark] = data.PrizesAmount[j];
                    }
                    else if (totalPrize.ContainsKey(data.Prizes[j]))
                    {
                        totalPrize[data.Prizes[j]] += data.PrizesAmount[j];
                    }
                    else
                    {
                        totalPrize[data.Prizes[j]] = data.PrizesAmount[j];
                    }
                }
            }
            return totalPrize;
        }
        return null;
    }

    /// <summary>
    /// 收集獎品.
    /// </summary>
    public void CollectPrizes()
    {
        // The cache is copied and emptied before claiming, so it is already empty while rewards
        // are claimed and when OnPrizesCollected listeners run.
        List<int> tempData = new List<int>(prizes.CachedPrizes);
        prizes.CachedPrizes.Clear();

        foreach (var id in tempData)
        {
            SceneInstance<ActionController>.Instance.ClaimBingoReward(id);
        }
        if (OnPrizesCollected != null)
        {
            OnPrizesCollected.SafeInvoke();
        }
    }

    /// <summary>
    /// 為遊戲介面發佈新的一天.
    /// 複數功能會於這天開始與結束時生成.
    /// </summary>
    /// <param name="date">Date.</param>
    protected void OnNewDay(DateTime date)
    {
        // The log is built before the resets below, so it reports the ending day's hit count and
        // streak.
        var eventDictionary = new Dictionary<string, string>();
        eventDictionary.Add("BundlePackage1", GameSave.GetEaster2017BundlePurchased(0).ToString());
        eventDictionary.Add("BundlePackage2", GameSave.GetEaster2017BundlePurchased(1).ToString());
        eventDictionary.Add("Continuous_Bingo", PluginWrapper.Instance.FlurryParamRounding(GameSave.ContinuousEasterBingoDay, 5));
        eventDictionary.Add("Today_Bingo_Hit", PluginWrapper.Instance.FlurryParamRounding(GameSave.TodayBingoHit, 6));
        eventDictionary.Add("Bingo_Points", PluginWrapper.Instance.FlurryParamRounding(GameSave.BingoPoint, 5));
        eventDictionary.Add("Highest_Stage", PluginWrapper.Instance.FlurryParamRounding(GameSave.HighestRound, 100));
        PluginWrapper.Instance.LogFlurryEvent("Bingo_Daily_Log_Event", eventDictionary);

        //今日全部清空.
        InitNewBoard();
        if (OnBoardReset != null)
        {
            OnBoardReset.SafeInvoke();
        }
        // Resetting the count reopens FillNumber, which stops at BingoHitLimitation hits a day.
        GameSave.TodayBingoHit = 0;

        //獲得特殊獎品.
        if (string.IsNullOrEmpty(GameSave.LastEasterBingoDate))
        {
            GameSave.ContinuousEasterBingoDay = 1;
        }
        else
        {
            DateTime lastBingoDay;
            if (DateTime.TryParse(GameSave.LastEasterBingoDate, out lastBingoDay))
            {
                // The streak continues when the calendar date is exactly one day after the last
                // one; for example, 23:00 on the 10th followed by 08:00 on the
                // 11th continues it. A same-day call or a gap of two days resets it to 1. If the
                // stored date can't be parsed, the streak is left as it is.
                if ((date.Date - lastBingoDay.Date).Days == 1)
                {
                    GameSave.ContinuousEasterBingoDay++;
                    // From day 21 on, each special id that is still in today's pool and not in
                    // collectedPrize moves to the cache.
                    if (GameSave.ContinuousEasterBingoDay >= SpecialPrizeRequestedDay)
                    {
                        bool add = false;
                        for (int i = 0; i < SpecialPrize.Length; i++)
                        {
                            if (prizes.PrizePool.Contains(SpecialPrize[i]) && !collectedPrize.Contains(SpecialPrize[i]))
                            {
                                prizes.CachedPrizes.Add(SpecialPrize[i]);
                                prizes.PrizePool.Remove(SpecialPrize[i]);
                                collectedPrize.Add(SpecialPrize[i]);
                                add = true;
                            }
                        }
                        if (add && OnPrizesAdded != null)
                        {
                            OnPrizesAdded.SafeInvoke();
                        }
                    }
                }
                else
                {
                    GameSave.ContinuousEasterBingoDay = 1;
                }
            }
        }
        Debug.Log("Continuous Bingo Day: " + GameSave.ContinuousEasterBingoDay);
        // Stored as text with DateTime.ToString and read back with TryParse above; both use the
        // current culture.
        GameSave.LastEasterBingoDate = date.ToString();
    }

    /// <summary>
    /// Inits the new board.
    /// 初始化整張賓果圖.以及創造新獎品池.
    /// </summary>
    public void InitNewBoard()
    {
        Debug.Log("Create new bingo board.");
        bingo = new Bingo(5, BingoNumberRangeMin, BingoNumberRangeMax);
        bingo.Prefill(2, 2);
        // Replacing prizes builds a full pool of every prize id and drops anything still in the
        // old cache.
        prizes = new BingoPrizes(new List<int>(DataCenter.BingoPrizesDataDic.Keys));
    }

    /// <summary>
    /// Fills the number.
    /// 為這次抽獎檢察獎品.
    /// 當擊中賓果則會於獎品中注入賓果的應得獎品.
    /// </summary>
    /// <returns><c>true</c>, if number was filled, <c>false</c> otherwise.</returns>
    /// <param name="n">N.</param>
    public bool FillNumber(int n)
    {
        // With no board, or with BingoHitLimitation (18) hits already made today, this returns
        // false without touching the board or raising events.
        if (bingo != null && GameSave.TodayBingoHit < BingoHitLimitation)
        {
            List<BoardLine> newLines;
            Point hitPoint;
            bool result = bingo.Fill(n, out hitPoint, out newLines);
            if (result)
            {
                // Only successful fills count toward the daily cap.
                GameSave.TodayBingoHit++;
            }
            bool addNewPrize = false;
            if (newLines != null && newLines.Count > 0)
            {
                // New lines pile up in Bingo.NewLines until ClearNewLine runs; prizes are
                // rechecked only when a line was completed.
                Bingo.NewLines.AddRange(newLines);
                addNewPrize = CheckPrizes();
            }
            if (OnBingoCollected != null)
            {
                // Listeners hear about the fill before any prize unlock, and newLines may be null
                // here.
                OnBingoCollected.SafeInvoke(result, hitPoint, newLines);
            }
            if (addNewPrize && OnPrizesAdded != null)
            {
                OnPrizesAdded.SafeInvoke();
            }
            return result;
        }
        return false;
    }

    /// <summary>
    /// Clears the new line.
    /// 清空新的連線.
    /// </summary>
    public void ClearNewLine()
    {
        Bingo.NewLines = new List<BoardLine>();
    }

    /// <summary>
    /// Checks the prizes.
    /// 檢查獎品.
    /// </summary>
    /// <returns><c>true</c>, if prizes was checked, <c>false</c> otherwise.</returns>
    public bool CheckPrizes()
    {
        bool result = false;
        // The loop runs backwards because unlocked ids are removed with RemoveAt; forward order
        // would skip the item after each removal.
        for (int i = prizes.PrizePool.Count - 1; i >= 0; i--)
        {
            var data = DataCenter.BingoPrizesDataDic[prizes.PrizePool[i]];

            bool isUnlock = false;
            switch (data.UnlockCondition)
            {
                case "Line":
                    // Line prizes count every line on the current board, so a new board locks them
                    // again until enough lines form.
                    isUnlock = bingo.Lines.Count >= data.UnlockAmount;
                    break;
                case "Bingo":
                    // Normally user only can see one bingo prize, so use "IF" to check prize unlock condition is more suitable
                    isUnlock = GameSave.BingoPoint >= data.UnlockAmount && !collectedPrize.Contains(data.Id);
                    break;
            }

            // The result is true if at least one prize unlocked; an unknown condition leaves the
            // prize in the pool.
            result = result || isUnlock;
            if (isUnlock)
            {
                prizes.CachedPrizes.Add(data.Id);
                prizes.PrizePool.RemoveAt(i);
                // Recording the id stops Bingo-type prizes from unlocking again on later boards.
                if (!collectedPrize.Contains(data.Id))
                {
                    collectedPrize.Add(data.Id);
                }
                Debug.Log("New Prize: " + data.Id);
            }
        }
        return result;
    }

    /// <summary>
    /// Load this instance.
    /// </summary>
    public virtual void Load()
    {
    }

    /// <summary>
    /// Save this instance.
    /// 當遊戲進行儲存時於本體下注入存檔數值.
    /// </summary>
    public virtual void Save()
    {
        // Writes the three strings that Awake reads back; Awake always sets prizes and bingo
        // before this can run.
        GameSave.CachedPrizes = prizes.ToJson();
        GameSave.BingoEaster2017 = bingo.ToJson();
        GameSave.BingoEasterPrizeRecord2017 = JsonConvert.SerializeObject(collectedPrize);
    }

    /// <summary>
    /// 將自己放置存檔陣列.
    /// </summary>
    public virtual void PushToGameSave()
    {
        // The Contains check stops repeated calls from listing the controller twice.
        if (!GameSave.SaveObjectList.Contains(this))
        {
            GameSave.SaveObjectList.Add(this);
        }
    }

    /// <summary>
    /// 於銷毀時通知存檔陣列移除.
    /// </summary>
    public virtual void OnDestroy()
    {
        // Removal stops the save list from holding a destroyed controller.
        GameSave.SaveObjectList.Remove(this);
    }
}
