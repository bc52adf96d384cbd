/*
 * Models a purchasable hero: its level-based damage and upgrade prices, its evolution, and a dead
 * timer that keeps it from fighting until it revives. Activate ties the hero to its Tank, restores
 * the saved dead time and reapplies a saved power-core effect. UpdateInfo caches the next upgrade
 * price and the current and next base damage that the price methods read, which is why Evolve
 * reruns it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Hero : BaseHero
{
	public int EvolveCount { get; protected set; }
	public Tank TankObject;
    public bool IsAvaliable;
    public List<int> OwnedSkill = new List<int>();

	// A wounded hero counts down to its revival, as HeroAnimationHandler's dead timer does.
	private readonly Timer deadTimer = new Timer(0f);

	public bool IsAlive { get { return IsAvaliable && !deadTimer.IsCounting; }}
	public float DeadTime { get { return deadTimer.IsCounting ? deadTimer.RemainTime : 0f; } }
	public Timer DeadTimer { get { return deadTimer; } }

	public Hero(int id, int level, HeroData data) : base(id, level, data)
	{
		EvolveCount = GameSave.GetHeroEvolveCount (id);
        UpdateInfo();
        // Revival is reported through this handler both when the timer runs out and when Revive
        // forces it.
        deadTimer.OnTimeIsUp += timerId => SceneInstance<ActionController>.Instance.HeroRevived(Id);
	}

    public void Activate(Tank tank)
    {
        IsAvaliable = true;
        TankObject = tank;
        // A saved dead time of 0 or less leaves the hero alive.
        Die(GameSave.GetHeroDeadTime(Id));

        if (GameSave.GetPowerCoreDamageModifier(Id) > 0)
        {
            AddPowerCoreEffect();
        }

    }

    public void UniqueSkillAttack()
    {
        if (IsAlive)
        {
            // As HeroAnimationHandler.UniqueSkill: no other unique skill starts until the blocker clears it after 2 s.
            HeroAnimationHandler.UniqueSkillExecuting = true;
            HeroAnimationHandler.UniqueSkillUsed(Id);
            UniqueSkillBlocker.Instance.Show(() => HeroAnimationHandler.UniqueSkillExecuting = false, 2f);
            SceneInstance<ActionController>.Instance.HeroUniqueAttack(Id);
        }
    }

    public void SetDamage(double damage, double bossDamage, double increase)
    {
        Damage = damage;
        BossDamage = bossDamage;
        DamageIncrease = increase;
    }

    public override void UpdateInfo()
    {
        BaseUpgradePrice = GetPriceAtLevel(Level + 1);
        BaseDamage = GetBaseDamage(Level);
        NextBaseDamage = GetBaseDamage(Level + 1);
    }

    protected override double GetBaseDamage(int level)
    {
        // Each evolution multiplies damage by 2.5e7, with a further factor of 2500 for every
        // evolution from the second on. Each hero id above 9 divides the damage by 5.
        return Data.InitCost * Math.Pow(0.9718, level) * (Math.Pow(1.075, level) - 1) * Math.Pow(2.5e7, EvolveCount) * Math.Pow(2500, Math.Max(0, EvolveCount - 1)) * Math.Pow(0.2, Math.Max(0, Id - 9)) * 4;
    }

	public virtual void Evolve()
	{
		EvolveCount ++;
		GameSave.SetHeroEvolveCount (Id, EvolveCount);
        UpdateInfo();
	}

	public double EvolveCost
	{
		// Ten times the price of the level at the cap.
		get { return GetPriceAtLevel (MaxLevel) * 10; }
	}

	public int MaxLevel
	{
		// The level cap is 1000 with no evolutions and 2000 after one.
		get { return (EvolveCount + 1) * 1000;  }
	}

	public void OfflineRevive(int duration)
	{
		if (IsAvaliable && !IsAlive)
		{
			// Only shortens the countdown. The revival callback fires on the timer's next update
			// once the remaining time is 0.
			deadTimer.ReduceCountTime(duration);
		}
	}

	public void Die(float deadTime)
	{
		if (deadTime > 0)
		{
			deadTimer.Reset(deadTime);
			deadTimer.StartTimer();
		}
	}

	public void Revive()
	{
		if (IsAvaliable && !IsAlive)
		{
			deadTimer.StopTimerAndExecuteCallback();
		}
	}

	public override double GetPrice(int amount)
    {
		double price;
		if(amount ==1){
			price = BaseUpgradePrice;
		}
		// This is the geometric sum of amount consecutive level prices, each 7.5% higher than the
		// last. For example, an amount of 2 gives BaseUpgradePrice × 2.075.
		price = BaseUpgradePrice * ( 1 - Math.Pow( 1.075 , amount)) / (1 - 1.075);

        return price * (1 + DataCenter.Instance.ArtifactEffect.UpgradeCostModifier);
    }

    public override double GetPriceAtLevel(int targetLevel)
    {
        return Data.InitCost * Math.Pow(1.075, targetLevel - 1) * (1 + DataCenter.Instance.ArtifactEffect.UpgradeCostModifier);
    }

	public override int GetUpgradableLevel(double currency)
	{
		// Below one level's price nothing is affordable. As a worked case, currency of exactly
		// 2.075 × BaseUpgradePrice gives log(1.155625) / log(1.075) = 2 levels.
		if (currency < BaseUpgradePrice)
			return 0;

		// Inverts the geometric sum to find how many levels the currency buys, capped so the level
		// does not pass MaxLevel.
		return Mathf.Min(MaxLevel - Level, (int)(Math.Log(1 - currency * (1 - 1.075) / BaseUpgradePrice) / Math.Log(1.075)));
	}


}
