/*
 * Holds the state of the enemy currently being fought and decides what its death yields. SetEnemy
 * loads a new enemy. For a boss it also plays the entry transition and sound, may schedule a hero
 * kill, and starts bossTimer, whose ticks drive KillHero and whose expiry reports a failed
 * challenge. GotAttacked lowers Hp, and on the hit that reaches zero it stops the timer, plays the
 * death animation and drops relics or gold. The same object and timer are reused from one enemy to
 * the next, so SetEnemy stops any running timer first.
 */
using System;
using UnityEngine;
using CalviNor;

public class Enemy {
	
	public int Id { get; private set; }
    public string Name { get; private set; }
    public object[] NameParameters { get; private set; }
    public double Hp { get; private set; }
    public double TotalHp { get; private set; }
    public float HpPercentage { get { return (float)(Hp / TotalHp); } }
    public EnemyType Type { get; private set; }
    public EnemyStatus Status { get; set; }
    public double GoldDropAmount { get; private set; }
    
    public MassEvilTank EnemyAnimation = new MassEvilTank();

    /// <summary>
    /// Remaining boss time, in seconds, at or below which the hero kill happens; it stays -1 until
    /// a boss sets it.
    /// </summary>
    private float killTime = -1;
    private bool isKillHero = false;

    private Timer bossTimer;
    public Timer BossTimer { get { return bossTimer; } }

	public Enemy()
	{
        // Built once here, while SetEnemy resets its duration for each boss. OnCounting passes the
        // remaining and total time, and KillHero compares the remaining time against killTime.
        bossTimer = new Timer(30);
        bossTimer.OnTimeIsUp += FailToKill;
        bossTimer.OnCounting += KillHero;
	}

    public TargetEnemyData GetTargetEnemyData(int index = -1)
    {
        int i = index;
        // i is passed by reference, so StandIndex reports whatever index GetPosition settles on.
        var position = EnemyAnimation.GetPosition(ref i);

        return new TargetEnemyData() { EvilTankType = Type, Position = position, StandIndex = i };
    }

    public Vector3 GetDefaultEnemyPosition()
    {
        return EnemyAnimation.DefaultPosition;
    }
	
    public void SetEnemy(int id, string name, object[] nameParameters, double hp, EnemyType type, double gold)
    {
        Id = id;
        Name = name;
        NameParameters = nameParameters;
        Hp = hp;
        TotalHp = hp;
        Type = type;
        GoldDropAmount = Math.Round(gold);
        // Stops a boss timer left running from the previous enemy, so it cannot expire against
        // this one.
        StopTimer();

        if (type == EnemyType.Boss)
        {
            SceneInstance<TransitionHandler>.Instance.PlayBossTransition();
            SoundManager.Instance.Play("BossEnter");
            isKillHero = false;

            if (!GameSave.IsGuardianShield)
            {
                // The chance rises by 0.02 per full 100 rounds and is capped at 0.2 before the
                // artifact modifier is applied. Round 350 gives 0.02 × 3 = 0.06. Round 1200 gives
                // 0.24, which is capped to 0.2, and a modifier of 0.5 then makes it 0.3.
                isKillHero = UnityEngine.Random.Range(0f, 1f) <= Mathf.Min(0.2f, 0.02f * Mathf.FloorToInt(DataCenter.Instance.CurrentStage.CurrentRound / 100)) * (1 + DataCenter.Instance.ArtifactEffect.HeroDeathChanceModifier);
                killTime = UnityEngine.Random.Range(5f, 25f);
                if (isKillHero)
                {
                    Debug.Log("Kill Hero at : " + killTime);
                }
            }

            // The 30 s base is scaled by the artifact bonus; for example, a modifier of 0.5 gives
            // 45 s.
            bossTimer.Reset(30f * (1+ DataCenter.Instance.ArtifactEffect.BossTimeModifier));
            bossTimer.StartTimer();


        }
        Status = EnemyStatus.Alive;
    }

    private void StopTimer()
    {
        if (bossTimer.IsCounting)
            bossTimer.StopTimer();
    }

    public bool GotAttacked(double damage, AttackType type)
    {
        try
        {
            // Hits that arrive while the animation disallows attacks, or after death, are ignored
            // and return false. Only the killing hit returns true and triggers drops.
            if (EnemyAnimation.IsAllowAttack && Status == EnemyStatus.Alive)
            {
                // Clamped at 0, so overkill damage never leaves Hp negative.
                Hp = Math.Max(Hp - damage, 0);
                if (Hp > 0) return false;
                Status = EnemyStatus.Dead;
                StopTimer();
                EnemyAnimation.Die();

                if (Type == EnemyType.Boss)
                {
                    SoundManager.Instance.Play("BossDefeated");
                }

                // Relics drop only for bosses on rounds 10, 20, 30 and so on. Every other kill,
                // including a boss on any other round, drops gold.
                if (Type == EnemyType.Boss && (DataCenter.Instance.CurrentStage.CurrentRound >= 10) && (((DataCenter.Instance.CurrentStage.CurrentRound - 10) % 10) == 0))
                    DropRelics();
                else
                    DropGold();
                SceneInstance<ActionController>.Instance.DropEventCurrency();
                return true;
            }
        }
        catch (Exception e)
        {
            // An exception during the kill is logged and the call returns false, even if Hp or
            // Status had already changed.
            Debug.Log(e.Message);
        }
        return false;
    }

	/// <summary>
	/// Sets Hp to 0 without changing Status, stopping the timer or dropping anything.
	/// </summary>
	public void InstantlyKill()
	{
		Hp = 0f;
	}

    public void StopBossChallenge()
    {
        Status = EnemyStatus.Idle;
        StopTimer();
    }

    private void DropGold()
    {
        // Sets how many pieces the total GoldDropAmount is split into. Random.Range with ints
        // excludes its upper bound, so bosses get 5–7 pieces, chest monsters 8–13, normal monsters
        // 2–4 and any other type 1.
        int dropAmount = 1;
        switch (Type)
        {
            case EnemyType.Boss:
                dropAmount = UnityEngine.Random.Range(5, 8);
                break;
            case EnemyType.ChestMonster:
                dropAmount = UnityEngine.Random.Range(8, 14);
                break;
            case EnemyType.NormalMonster:
                dropAmount = UnityEngine.Random.Range(2, 5);
                break;
        }

        // There are never more pieces than gold units: 3 gold with 4 pieces becomes 3 pieces.
        if (GoldDropAmount < dropAmount)
            dropAmount = (int)Math.Round(GoldDropAmount);


        SceneInstance<ActionController>.Instance.DropGold(GoldDropAmount, dropAmount, true);
    }

    private void DropRelics()
    {
        long dropAmount = 0;

        if (DataCenter.Instance.CurrentStage.CurrentRound <= 500)
        {
            dropAmount = (long)(3 * GameSave.StoreRelicsPermanentMultiplier);
        }
        else
        {
            // Past round 500, the bonus is looked up at the next hundred above the round and
            // divided by 100; for example, round 523 looks up 600. Long division truncates the
            // result before the multiplier is applied.
            dropAmount = GameSetting.GetPrestigeStageCompletionBonus(((DataCenter.Instance.CurrentStage.CurrentRound / 100) + 1) * 100) / 100;
            dropAmount = (long)(dropAmount * GameSave.StoreRelicsPermanentMultiplier); 
        }
        
        SceneInstance<ActionController>.Instance.DropRelics(dropAmount);
    }

    private void FailToKill(int id)
    {
        SceneInstance<ActionController>.Instance.FailToKillBoss();
    }

    /// <summary>
    /// Runs on every boss-timer tick and kills at most once per boss, because isKillHero is cleared
    /// after the kill. The shield is checked again here, so a shield active at tick time still
    /// prevents the kill.
    /// </summary>
    private void KillHero(float remainTime, float totalTime)
    {
        if (isKillHero && killTime >= remainTime)
        {
            if (!GameSave.IsGuardianShield)// Check if shield effectt exist
            {
                SceneInstance<ActionController>.Instance.KillRandomHero(0, 0);
                isKillHero = false;
            }
        }
    }

    public bool IsSkeletor
    {
        get
        {
            return Type == EnemyType.Boss
                && Id == 1;
        }
    }
}
