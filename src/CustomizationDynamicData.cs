/*
 * Accumulates bonuses from customization items and answers queries for them. ExecuteEffect adds
 * each item's EffectValue to the one modifier that matches its GameProperty. The GetEffectModifier
 * overloads read those totals back, either by property or by category string through
 * CatergoryPropertyDic. Totals only grow in this class; nothing here resets them, so applying the
 * same item twice counts it twice.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomizationDynamicData
{
    /// <summary>
    /// Category keys are matched exactly by the dictionary's default string comparer, so "Weapon"
    /// does not find "weapon".
    /// </summary>
    public static readonly Dictionary<string, GameProperty> CatergoryPropertyDic = new Dictionary<string, GameProperty>()
    {
        {"weapon", GameProperty.AllDamage},
        
        // *  Gold medal found in boss fight
        {"headpiece", GameProperty.BossGoldAmount},

        //* Critical damage increased
        {"hairstyle", GameProperty.CriticalDamage},

        //* Gold medal found in Treasure
        {"shield", GameProperty.ChestGoldAmount},

        //* gold medal discovery rate
        {"outfit", GameProperty.GoldAmount},

        //* Tapping damage increased
        {"effect", GameProperty.TapDamage },
    };


    public float AllDamageModifier { get; protected set; }
    public float CriticalDamageModifier { get; protected set; }
    public float TapDamageModifier { get; protected set; }
    public float BossGoldModifier { get; protected set; }
    public float GoldDropAmountModifier { get; protected set; }
    public float TreasureGoldModifier { get; protected set;}

    /// <summary>
    /// Values add up rather than replace: two items, each with an EffectValue of 0.1 for TapDamage,
    /// leave TapDamageModifier at 0.2.
    /// </summary>
    public void ExecuteEffect(CustomizationContentData data)
    {
        switch(data.Effect)
        {
            case GameProperty.BossGoldAmount:
                BossGoldModifier += data.EffectValue;
                break;

            case GameProperty.CriticalDamage:
                CriticalDamageModifier += data.EffectValue;
                break;

            case GameProperty.ChestGoldAmount:
                TreasureGoldModifier += data.EffectValue;
                break;

            case GameProperty.AllDamage:
                AllDamageModifier += data.EffectValue;
                break;

            case GameProperty.GoldAmount:
                GoldDropAmountModifier += data.EffectValue;
                break;

            case GameProperty.TapDamage:
                TapDamageModifier += data.EffectValue;
                break;

            // A property with no modifier in this class is logged and otherwise ignored.
            default:
                Debug.Log("No such effect.");
                break;

        }
    }

    /// <summary>
    /// An unknown category returns 0 instead of throwing, which is the same neutral value the
    /// GameProperty overload returns for an unhandled property.
    /// </summary>
    public float GetEffectModifier(string catergory)
    {
        GameProperty type;
        if (CatergoryPropertyDic.TryGetValue(catergory, out type))
            return GetEffectModifier(type);
        else
            return 0;
    }

    public float GetEffectModifier(GameProperty type)
    {
        switch(type)
        {
            case GameProperty.BossGoldAmount:
                return BossGoldModifier;
            case GameProperty.CriticalDamage:
                return CriticalDamageModifier;
            case GameProperty.ChestGoldAmount:
                return TreasureGoldModifier;
            case GameProperty.AllDamage:
                return AllDamageModifier;
            case GameProperty.GoldAmount:
                return GoldDropAmountModifier;
            case GameProperty.TapDamage:
                return TapDamageModifier;
            default:
                return 0;
        }
    }
}
