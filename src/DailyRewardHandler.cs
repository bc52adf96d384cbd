/*
 * Tracks a daily reward that unlocks once a full day of server time has passed since the last
 * claim, and grants it on request. Server time arrives through InGameTimer.OnServerTimeUpdated,
 * which is subscribed while the component is enabled; each update caches the time, sets the ready
 * flag and raises OnDailyRewardAvaliable. ClaimDailyReward needs that flag, so nothing can be
 * claimed before a server time has arrived. A claim applies the current reward effect, stores the
 * cached time as the new claim time, advances the cyclic reward index, raises OnDailyRewardClaim
 * and logs an analytics event.
 */
using CalviNor;
using System.Collections.Generic;
using UnityEngine;

public class DailyRewardHandler : SceneInstance<DailyRewardHandler>
{
    /// <summary>
    /// One day in seconds (86400), compared against server time differences.
    /// </summary>
    private const int DailyRewardCollectInterval = 1 * 24 * 60 * 60;

    private bool isDailyRewardReady;

    private static SpriteReference sprites;

    public event MethodVoid OnDailyRewardAvaliable;

    public event MethodVoid OnDailyRewardClaim;

    public bool IsDailyRewardReady
    {
        get
        {
            return isDailyRewardReady;
        }
    }

    public static SpriteReference Sprites
    {
        get
        {
            if (sprites == null)
            {
                sprites = Resources.Load<SpriteReference>("ImageDic/DailyBonus");
            }
            return sprites;
        }
    }

    protected virtual void Awake()
    {
        instance = this;
    }

    protected virtual void OnEnable()
    {
        InGameTimer.OnServerTimeUpdated += OnServerTimeUpdated;
    }

    protected virtual void OnDisable()
    {
        InGameTimer.OnServerTimeUpdated -= OnServerTimeUpdated;
    }

    private int cachedServerTimer = -1;

    /// <summary>
    /// Runs on every server time update. While a day or more has passed, it raises
    /// OnDailyRewardAvaliable on each call, not only the first. If more than two days (172800 s)
    /// have passed, the streak restarts at index 0; a gap of exactly 1.5 days keeps the index.
    /// </summary>
    public virtual void OnServerTimeUpdated(int currentTime)
    {
        cachedServerTimer = currentTime;
        int deltaTime = currentTime - GameSave.LastDailyRewardCollectTime;
        if (currentTime - GameSave.LastDailyRewardCollectTime >= DailyRewardCollectInterval)
        {
            isDailyRewardReady = true;
            if ((deltaTime) > 2 * DailyRewardCollectInterval)
            {
                GameSave.DailyRewardIndex = 0;
            }
            if (OnDailyRewardAvaliable != null)
            {
                OnDailyRewardAvaliable();
            }
        }
    }

    /// <summary>
    /// Index 4 is scaled by the prestige bonus: a table value of 2 with a bonus of 3 gives 6. Every
    /// other index returns its table value unchanged.
    /// </summary>
    public virtual float GetDailyRewardQuantity(int index)
    {
        float value = DataCenter.DailyRewardDataDic[index].Value;
        switch (index)
        {
            case 4:
                return DataCenter.Instance.GetPrestigeBonus(false) * value;

            default:
                return value;
        }
    }

    public virtual int GetDailyRewardCount()
    {
        return DataCenter.DailyRewardDataDic.Count;
    }

    public int GetCurrentDailyRewardIndex()
    {
        return GameSave.DailyRewardIndex;
    }

    public virtual bool ClaimDailyReward()
    {
        if (isDailyRewardReady)
        {
            int index = GameSave.DailyRewardIndex;
            ExecuteDailyRewardEffect(index);
            GameSave.LastDailyRewardCollectTime = cachedServerTimer;
            // The index wraps around the table. With 7 entries, index 6 goes back to 0. The table
            // needs at least one entry.
            GameSave.DailyRewardIndex = (index + 1) % GetDailyRewardCount();
            isDailyRewardReady = false;
            if (OnDailyRewardClaim != null)
            {
                OnDailyRewardClaim();
            }
            Dictionary<string, string> parames = new Dictionary<string, string>();
            parames.Add("rewardIndex: ", index.ToString());
            PluginWrapper.Instance.LogFlurryEvent("DailyReward", parames);
            return true;
        }
        return false;
    }

    protected virtual void ExecuteDailyRewardEffect(int index)
    {
        ExecuteDailyRewardEffect(index, Vector3.zero);
    }

    /// <summary>
    /// Quantities are truncated to whole numbers for the gem and key rains and for the monster
    /// count. The DPS multiplier is capped at 10, so 9.5 plus 1 gives 10. Effect types without a
    /// case do nothing.
    /// </summary>
    protected virtual void ExecuteDailyRewardEffect(int index, Vector3 position)
    {
        DailyRewardData data = DataCenter.DailyRewardDataDic[index];
        float quantity = GetDailyRewardQuantity(index);
        switch (data.DailyRewardEffect)
        {
            case DailyRewardEffectType.Gem:
                ActiveEffectController.Instance.GemRain((long)quantity, position);
                break;

            case DailyRewardEffectType.Relic:
                ActiveEffectController.Instance.KeyRain((long)quantity, position);
                break;

            case DailyRewardEffectType.StageMonster:
                GameSave.StoreMonsterCountModifier -= (int)quantity;
                DataCenter.Instance.UpdateData(GameProperty.StageMonster);
                break;

            case DailyRewardEffectType.TotalDPS:
                GameSave.FairyDPSMultiplier = Mathf.Min(GameSave.FairyDPSMultiplier + quantity, 10f);
                DataCenter.Instance.UpdateData(GameProperty.TotalDPS);
                break;
        }
    }
}
