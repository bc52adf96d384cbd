/// <summary>
/// Immutable bundle of a tap damage value plus gold and critical damage modifiers, set once by the
/// constructor and read-only afterwards.
/// </summary>
public class DeadDataSet
{
    public double TapDamage { get; private set; }
    public float GoldModifier { get; private set; }
    public float CriticalDamageModifier { get; private set; }

    public DeadDataSet(double tapDamage, float goldModifier, float criticalDamageModifier)
    {
        TapDamage = tapDamage;
        GoldModifier = goldModifier;
        CriticalDamageModifier = criticalDamageModifier;
    }
}
