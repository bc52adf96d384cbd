/*
 * Holds the settings of one active skill: timing, power, cost growth, unlock level, effect names
 * and icon names. Values are set through properties, and the write-only AffectedType turns a text
 * name into a GameProperty.
 */
using UnityEngine;

public class ActiveSkillData {
    public ActiveSkillData() {

    }
    public float CoolDownDuration { get; set; }
    public float Power { get; set; }
    public int Id { get; set; }
    public int DescriptionVariable { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string Info { get; set; }
    public string UpgradeDescription { get; set; }
    public float InitValue { get; set; }
    public int VariableDisplayMultiplier { get; set; }
    public double InitCost { get; set; }
    public float CostModifier { get; set; }
    public float EffectPeroid { get; set; }
    public int UnLockLevel { get; set; }

    public bool IsHeroEffect { get; set; }
    public bool IsFollowRotation { get; set; }
    public string EffectName { get; set; }
    public string ExtraEffect { get; set; }
    public string EffectContainer { get; set; }

    public string HeroSkillName { get; set; }
    public float HitTime { get; set; }
    public string IconName { get; set; }

    public string MenuIcon { get; set; }
    public string SmallMenuIcon { get; set; }
    public string MiniIcon { get; set; }

    /// <summary>
    /// Write-only: parsing ignores case, so "realtime" and "RealTime" give the same member; read
    /// the result from AffectedProperty.
    /// </summary>
    public string AffectedType {
        set {
            try
            {
                AffectedProperty = (GameProperty)System.Enum.Parse(typeof(GameProperty), value, true);
            }
            catch (System.ArgumentException)
            {
                // Any name that is not in GameProperty is logged and falls back to RealTime
                // instead of throwing.
                Debug.Log(value + "is not member of GameProperty");
                AffectedProperty = GameProperty.RealTime;
            }
        }
    }

    public GameProperty AffectedProperty { get; private set; }
}
