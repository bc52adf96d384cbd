/*
 * Sums passive skill effects into modifiers. ExecutePassiveEffect routes each value by the skill
 * type's TypeId. Type 0 adds to a per-hero damage bonus keyed by hero id, types 1 to 9 each add to
 * one shared modifier, and any other id is ignored. Values only accumulate here.
 */
using System.Collections.Generic;

/// <summary>
/// Passive skill dynamic data.
/// </summary>
public class PassiveSkillDynamicData
{
    private Dictionary<int, float> heroDamageModifiers = new Dictionary<int, float>();

    /// <summary>
    /// A hero's damage bonus always includes AllDamageModifier. A hero with 0.3 of its own and 0.2
    /// shared gets 0.5, while a hero with no entry gets just 0.2.
    /// </summary>
    public float HeroDamageModifiers(int id)
    {
        if (heroDamageModifiers.ContainsKey(id))
            return heroDamageModifiers[id] + AllDamageModifier;
        else return AllDamageModifier;
    }

    public float AllDamageModifier { get; private set; }
    public float CriticalChanceModifier { get; private set; }
    public float CriticalDamageModifier { get; private set; }
    public float TapDamageOfDPSModifier { get; private set; }
    public float TapDamageModifier { get; private set; }
    public float AllDamageOnBossModifier { get; private set; }
    public float WeakPointDamageModifier { get; private set; }
    public float GoldDropAmountModifier { get; private set; }
    public float TreasureGoldModifier { get; private set; }

    public void ExecutePassiveEffect(PassiveSkillTypeData data, int heroId, float value)
    {
        switch (data.TypeId)
        {
            case 0:
                // Creates the entry at 0 first, because += on a missing key would throw
                // KeyNotFoundException.
                if (!heroDamageModifiers.ContainsKey(heroId))
                    heroDamageModifiers[heroId] = 0;
                heroDamageModifiers[heroId] += value;
                break;
            case 1:
                AllDamageModifier += value;
                break;
            case 2:
                CriticalDamageModifier += value;
                break;
            case 3:
                CriticalChanceModifier += value;
                break;
            case 4:
                TapDamageOfDPSModifier += value;
                break;
            case 5:
                TapDamageModifier += value;
                break;
            case 6:
                GoldDropAmountModifier += value;
                break;
            case 7:
                TreasureGoldModifier += value;
                break;
            case 8:
                AllDamageOnBossModifier += value;
                break;
            case 9:
                WeakPointDamageModifier += value;
                break;
        }
    }
}
