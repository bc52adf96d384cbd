/*
 * The player's main hero, whose damage and price curves differ from Hero's. SetAnimationHandler
 * links it to its MainTank and reapplies a saved power-core effect. UpdateInfo caches the next
 * price and the base damages that GetPrice and GetUpgradableLevel rely on.
 */
using System;
using UnityEngine;
using CalviNor;

public class MainHero : BaseHero
{
    public MainHero(int id, int level, HeroData data):base(id, level, data) 
	{
        UpdateInfo();
    }

    public double WeakPointDamage { get; set; }
    public MainTank MainHeroAnimation { get; private set; }

    public void SetAnimationHandler(MainTank handler)
    {
        MainHeroAnimation = handler;

        if (GameSave.GetPowerCoreDamageModifier(Id) > 0)
        {
            AddPowerCoreEffect();
        }
    }

    public void SetDamage(double damage, double bossDamage, double weakPointDamage, double increase)
	{
		Damage = damage;
        BossDamage = bossDamage;				
        WeakPointDamage = weakPointDamage;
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
        // level / 50 is integer division, so damage doubles with each full 50 levels; for example,
        // level 100 gets a factor of 4.
        return level * Math.Pow(1.05, level) * Math.Pow(2, Mathf.Round(level / 50));
    }

    public override double GetPrice(int amount)
    {
        if (amount == 1)
        {
            return BaseUpgradePrice;
        }
		int from = Level +1;
        int to = from + amount;
        // A closed form evaluated at both ends of the level range, rather than a loop over the
        // levels.
        return 13.5135 * (Math.Exp(0.07139 * to) * (to - 12.5135) - Math.Exp(0.07139 * from) * (from - 12.5135));
    }

    public override double GetPriceAtLevel(int targetLevel)
    {
		return (Level +2) * Math.Pow(1.074, targetLevel);
    }

	public override int GetUpgradableLevel(double currency)
	{
		if (currency < BaseUpgradePrice)
			return 0;
		
		// Binary search for the largest amount whose GetPrice fits the currency. The upper bound
		// is the count that one level's price would allow, and low is treated as affordable
		// throughout.
		int high = (int)Math.Ceiling(currency/ BaseUpgradePrice);
		int low = 1;
		
		while(high - low >1)
		{
			int mid = (high +low) / 2;
			if(GetPrice(mid) > currency){
				high = mid;
			} else {
				low = mid;
			}
		}
		Debug.Log("Upgradable: "+low);
		return low;
	}
}
