/*
 * Base for a hero's runtime state: id, level, config data, and the damage and price values that
 * subclasses compute.
 */
using UnityEngine;

public abstract class BaseHero
{

    public BaseHero(int id, int level, HeroData data)
    {
        Id = id;
        Level = level;
        Data = data;
    }

    public int Id { get; protected set; }

    public int Level { get; protected set; }

    public HeroData Data { get; protected set; }

    public double DamageIncrease { get; protected set; }

    public double BaseUpgradePrice { get; protected set; }

    public double BaseDamage { get; protected set; }

    public double NextBaseDamage { get; protected set; }

    public double Damage { get; set; }

    public double BossDamage { get; set; }

    protected GameObject powerCoreEffect;

    /// <summary>
    /// The level is read from GameSave before UpdateInfo runs, so UpdateInfo sees the saved level.
    /// </summary>
    public void UpdateLevel()
    {
        Level = GameSave.GetHeroLevel(Id);
        UpdateInfo();
    }

	public void AddPowerCoreEffect()
	{
	}

    protected abstract double GetBaseDamage(int level);

    public abstract void UpdateInfo();

    public abstract double GetPrice(int amount);

    public abstract double GetPriceAtLevel(int targetLevel);

    public abstract int GetUpgradableLevel(double currency);
}
