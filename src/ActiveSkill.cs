/// <summary>
/// Holds an active skill's level, price, power, period, cooldown and unlock level. Id and
/// UnlockLevel are fixed once constructed, while the other values stay settable.
/// </summary>
public class ActiveSkill
{
    public ActiveSkill(int id, int level, double price, float power, float peroid, float coolDown, int unlockLevel)
    {
        Id = id;
        Level = level;
        Price = price;
        Power = power;
        Peroid = peroid;
        CoolDown = coolDown;
        UnlockLevel = unlockLevel;
    }

    public int Id { get; private set; }

    public int Level { get; set; }

    public double Price { get; set; }

    public float Power { get; set; }

    public float Peroid { get; set; }

    public float CoolDown { get; set; }

    public int UnlockLevel { get; private set; }
}
