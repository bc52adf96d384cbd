/// <summary>
/// Holds one artifact's main effect and damage side effect. UpdateDamage recomputes DamageEffect as
/// BaseDamageEffect times a modifier, for example 0.2 × 1.5 = 0.3, and leaves the other two values
/// fixed.
/// </summary>
public class ArtifactEffect
{
    public ArtifactEffect(float effectValue, float baseDamageEffect, float damageEffect)
    {
        MainEffect = effectValue;
        BaseDamageEffect = baseDamageEffect;
        DamageEffect = damageEffect;
    }

    public float MainEffect { get; private set; }

    public float BaseDamageEffect { get; private set; }

    public float DamageEffect { get; private set; }

    public void UpdateDamage(float newModifier)
    {
        DamageEffect = BaseDamageEffect * newModifier;
    }
}
