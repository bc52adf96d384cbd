/// <summary>
/// Artifact rarity as the table's Rarity value, which is also the number of stars shown; only the
/// top rarity is named by the code.
/// </summary>
public enum RarityType
{
    Rainbow = 5
}
