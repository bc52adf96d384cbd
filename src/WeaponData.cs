/// <summary>
/// Holds a weapon's id, icon index, description, rarity, modifier and probability, and derives from
/// ProbabilitySet.
/// </summary>
public class WeaponData : ProbabilitySet
{
    public int Id { get; set; }

    public int Icon { get; set; }

    public string Description { get; set; }

    public int Rarity { get; set; }

    public float Modifier { get; set; }

    public float Probability { get; set; }
}
