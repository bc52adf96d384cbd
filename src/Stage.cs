/*
 * Tracks round progress and derives per-round enemy hp and gold. Rounds are grouped into stages of
 * five, and each stage takes its StageData from DataCenter.StageList, cycling back to the start
 * when the rounds outrun the list. The constructor resumes from the saved total round. NextRound
 * saves the round, advances it, recomputes cached values in UpdateInfo and refreshes the stage
 * data on the first round of a new stage. The gold and boss hp getters combine the cached base
 * values with DataCenter multipliers read at call time.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System;

public class Stage {


    public int EnemyCount { get; set;}

    public StageData Data { get { return data; } }
    public GestureShape EffectSymbol { get { return data.ShapePattern; } }
    public Dictionary<string, GameObject> EnemyPool { get; private set; }

    private ObscuredInt currentRound;
    private StageData data;
    private float bossHpModifier;
    private float bossGoldModifier;

	public Stage ()
	{
        // Resumes at the round after the last saved one, never above 3500.
        currentRound = Mathf.Min(GameSave.TotalRound + 1, 3500);
        CurrentIndexOfEnemy = GameSave.EnemyIndex;
        UpdateInfo();
        RefreshStage();
        Preload();
	}


    private void RefreshStage()
    {
        // Wraps by modulo: with 20 entries, stage 21 uses entry 0 again.
        data = DataCenter.StageList[(CurrentStage - 1) % DataCenter.StageList.Count];
    }

    public bool NextRound()
    {
        // Saves the round just finished before advancing.
        GameSave.TotalRound = currentRound; 
        currentRound = Mathf.Min(currentRound + 1, 3500);
        CurrentIndexOfEnemy = 0;
        UpdateInfo();
        // Returns true only when the new round starts a stage, as rounds 6, 11, 16 and so on do.
        if ((CurrentRound - 1) % 5 == 0)
        {
            RefreshStage();
            return true;
        }
        return false;
    }

    public int BackgroundIndex { get { return data.BackgroundIndex; } }

    public int CurrentRound { get { return currentRound; } }

    /// <summary>
    /// Five rounds make a stage: rounds 1–5 are stage 1, and round 7 is in stage 2.
    /// </summary>
    public int CurrentStage { get { return (currentRound - 1) / 5 + 1; } }

    /// <summary>
    /// Each round of a stage picks its own boss from the stage's list, by its position 0 to 4.
    /// </summary>
    public int BossId { get { return data.BossIds[(CurrentRound - 1) % 5]; } }

    public int CurrentIndexOfEnemy { get; set; }

    /// <summary>
    /// The boss comes once the enemy index passes the wave count, but it counts as a boss fight
    /// only while GameSave.IsOnProgress holds.
    /// </summary>
    public bool IsBoss { get { return CurrentIndexOfEnemy > EnemyCount && GameSave.IsOnProgress; } }

    public bool BossReady { get { return CurrentIndexOfEnemy > EnemyCount; } }

    public int EnemyId { get { return data.MonsterPool[UnityEngine.Random.Range(0, data.MonsterPool.Count)]; } }

    public float StageProgress {
        get
        {
            return Mathf.Min(1, (float)CurrentIndexOfEnemy / (float)EnemyCount);
        }
    }

    public string Description { get { return Mathf.Min(CurrentIndexOfEnemy, EnemyCount) + " / " + EnemyCount; } }

    public double MonsterHp { get; private set; }
    public double BossHp { get { return MonsterHp * bossHpModifier * (1 + DataCenter.Instance.ArtifactEffect.BossLifeModifier); } }

    public double BaseMonsterGold { get; private set; }
    public double MonsterGold { get { return BaseMonsterGold * DataCenter.Instance.MonsterGoldMultiplier; } }

    public double BaseChestGold { get; private set; }
    public double ChestGold { get { return BaseChestGold * DataCenter.Instance.TreasureGoldMultiplier; } }

    public double BaseBossGold { get { return BaseMonsterGold * bossGoldModifier; } }
    public double BossGold { get { return BaseBossGold * DataCenter.Instance.BossGoldMultiplier; } }

    public double TotalStageMonsterGold
    {
        get
        {
            return GameSetting.GetTotalStageMonsterGold(MonsterGold, ChestGold, BossGold, DataCenter.Instance.TreasureChance, DataCenter.Instance.ArtifactEffect.BonusGoldChanceModifier);
        }
    }

    /// <summary>
    /// Recomputes everything from the round number alone, without touching this stage's cached
    /// values, so rounds other than the current one can be projected.
    /// </summary>
    public double TotalStageMonsterGoldAtRound(int round)
    {
        float treasureChance = DataCenter.Instance.TreasureChance;
        float bonusArtifactModifier = DataCenter.Instance.ArtifactEffect.BonusGoldChanceModifier;

        double monsterHp = GameSetting.GetMonsterHp(round);
        double monsterGold = GameSetting.GetMonsterGold(round, monsterHp) * DataCenter.Instance.MonsterGoldMultiplier;
        double chestGold = GameSetting.GetChestGold(monsterGold) * DataCenter.Instance.TreasureGoldMultiplier;
        double bossGold = monsterGold * GameSetting.GetBossGoldModifier(round) * DataCenter.Instance.BossGoldMultiplier;

        return GameSetting.GetTotalStageMonsterGold(monsterGold, chestGold, bossGold, treasureChance, bonusArtifactModifier);
    }

    public void UpdateInfo()
    {
        MonsterHp = GameSetting.GetMonsterHp(currentRound);
        BaseMonsterGold = GameSetting.GetMonsterGold(currentRound, MonsterHp);
        BaseChestGold = GameSetting.GetChestGold(BaseMonsterGold);
        bossHpModifier = GameSetting.GetBossHpModifier(currentRound);
        bossGoldModifier = GameSetting.GetBossGoldModifier(currentRound);
        EnemyCount = DataCenter.Instance.EnemyCountInWave;
    }

    public void Preload()
    {
    }
}
