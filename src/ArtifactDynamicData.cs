/*
 * Keeps the bonus values granted by the player's artifacts at their current levels.
 * UpdateArtifactEffect writes one artifact's effect into the field or per-skill table chosen by
 * its id and stores an ArtifactEffect entry for its damage side effect. It then rebuilds
 * AllDamageModifier as the sum of all entries and copies it to GameSave. The DPS artifact (id 15)
 * scales every entry's damage by 1 plus its value, so changing it rescales the rest, and Refresh
 * reapplies that scaling and the sum.
 */
using System.Collections.Generic;

public class ArtifactDynamicData
{
    public float MonsterGoldModifier { get; private set; }

    public float TreasureGoldModifier { get; private set; }

    public float TreasureChanceModifier { get; private set; }

    public float BonusGoldChanceModifier { get; private set; }

    public float BossGoldModifier { get; private set; }

    public float UpgradeCostModifier { get; private set; }

    public float GoldAfterPrestigeModifier { get; private set; }

    public float BossLifeModifier { get; private set; }

    public float BossTimeModifier { get; private set; }

    public float HeroDeathChanceModifier { get; private set; }

    public float ReviveTimeModifier { get; private set; }

    public float CriticalChanceModifier { get; private set; }

    public float CriticalDamageModifier { get; private set; }

    public float TapDamageModifier { get; private set; }

    public float HeroDamageModifier { get; private set; }

    public float DPSModifier { get; private set; }

    public float AllDamageModifier
    {
        get
        {
            return allDamageModifier;
        }
        private set
        {
            allDamageModifier = value;
        }
    }

    public float StageMonsterModifier { get; private set; }

    public float PrestigeRelicBonusModifier { get; private set; }

    private float allDamageModifier;


    /// <summary>
    /// Returns 0 for a skill that no cooldown artifact has touched. A sold artifact leaves its
    /// entry at 0 rather than removing it.
    /// </summary>
    public float GetActiveSkillCoolDownModifiers(int id)
    {
        if (activeSkillCoolDownModifiers.ContainsKey(id))
        {
            return activeSkillCoolDownModifiers[id];
        }
        else
        {
            return 0;
        }
    }

    private Dictionary<int, float> activeSkillCoolDownModifiers = new Dictionary<int, float>();

    public float GetActiveSkillDurationModifiers(int id)
    {
        if (activeSkillDurationModifiers.ContainsKey(id))
        {
            return activeSkillDurationModifiers[id];
        }
        else
        {
            return 0;
        }
    }

    private Dictionary<int, float> activeSkillDurationModifiers = new Dictionary<int, float>();

    public float WeakPointSpeedModifier { get; private set; }

    public float WeakPointAreaModifier { get; private set; }

    public float WeakPointDamageModifier { get; private set; }

    public float WeakPointFrequencyModifier { get; private set; }

    public float FairyFrequencyModifier { get; private set; }

    private Dictionary<int, ArtifactEffect> artifactEffectDic = new Dictionary<int, ArtifactEffect>();

    /// <summary>
    /// A missing id gets a new all-zero effect that is not stored, so changing it has no lasting
    /// effect.
    /// </summary>
    public ArtifactEffect GetArtifactEffect(int id)
    {
        if (artifactEffectDic.ContainsKey(id))
        {
            return artifactEffectDic[id];
        }
        else
        {
            return new ArtifactEffect(0,0,0);
        }
        
    }

    /// <summary>
    /// Selling is level 0: the artifact's field or table entry becomes 0, its damage entry is
    /// removed, and the total is rebuilt.
    /// </summary>
    public void SellArtifact(ArtifactData data)
    {
        UpdateArtifactEffect(data, 0);
    }

    public void UpdateArtifactEffect(ArtifactData data, int level)
    {
        // The effect grows linearly with level: InitValue 0.05 at level 4 gives 0.2, and level 0
        // gives 0.
        float effectValue = data.InitValue * level;
        switch(data.Id)
        {
            case 0:
                this.MonsterGoldModifier = effectValue;
                break;
            case 1:
                this.TreasureGoldModifier = effectValue;
                break;
            case 2:
                this.TreasureChanceModifier = effectValue;
                break;
            case 3:
                this.BonusGoldChanceModifier = effectValue;
                break;
            case 4:
                this.BossGoldModifier = effectValue;
                break;
            case 5:
                this.UpgradeCostModifier = effectValue;
                break;
            case 6:
                this.GoldAfterPrestigeModifier = effectValue;
                break;
            case 7:
                this.BossLifeModifier = effectValue;
                break;
            case 8:
                this.BossTimeModifier = effectValue;
                break;
            case 9:
                this.HeroDeathChanceModifier = effectValue;
                break;
            case 10:
                this.ReviveTimeModifier = effectValue;
                break;
            case 11:
                this.CriticalChanceModifier = effectValue;
                break;
            case 12:
                this.CriticalDamageModifier = effectValue;
                break;
            case 13:
                this.TapDamageModifier = effectValue;
                break;
            case 14:
                this.HeroDamageModifier = effectValue;
                break;
            case 15:
                this.DPSModifier = effectValue;
                // DPSModifier is set before rescaling, and this artifact's own entry is built
                // below with the new value, so all entries share the same multiplier.
                UpdateArtifactEffectDic(1 + DPSModifier);
                break;
            case 16:
                this.StageMonsterModifier = effectValue;
                break;
            case 17:
                this.PrestigeRelicBonusModifier = effectValue;
                break;
            // Ids 18 to 27 write a cooldown bonus for the skill in AffectedId, replacing any
            // earlier value for that skill. Ids 28 to 31 below do the same for duration.
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
                this.activeSkillCoolDownModifiers[data.AffectedId] = effectValue;
                break;
            case 28:
            case 29:
            case 30:
            case 31:
                this.activeSkillDurationModifiers[data.AffectedId] = effectValue;
                break;
            case 32:
                this.WeakPointSpeedModifier = effectValue;
                break;
            case 33:
                this.WeakPointAreaModifier = effectValue;
                break;
            case 34:
                this.WeakPointDamageModifier = effectValue;
                break;
            case 35:
                this.WeakPointFrequencyModifier = effectValue;
                break;
            case 36:
                this.FairyFrequencyModifier = effectValue;
                break;
        }
        // Every owned artifact gets a damage entry, including ids outside 0 to 36 that set no
        // field. The side effect grows from level 1: SideEffectValue 0.1 and SideEffectModifier
        // 0.05 at level 3 give 0.2, and with DPSModifier 0.5 its damage is 0.3.
        if (level != 0)
        {
            float sideEffectValue = data.SideEffectValue + (data.SideEffectModifier * (level - 1));
            artifactEffectDic[data.Id] = new ArtifactEffect(effectValue, sideEffectValue, sideEffectValue * (1 + DPSModifier));
        }
        else if(artifactEffectDic.ContainsKey(data.Id))
        {
            artifactEffectDic.Remove(data.Id);
        }

        UpdateAllDamageModifier();
    }

    public void Refresh()
    {
        UpdateArtifactEffectDic(1 + DPSModifier);
        UpdateAllDamageModifier();
    }

    /// <summary>
    /// Starts from 0, so with no entries both the total and the saved value are 0.
    /// </summary>
    private void UpdateAllDamageModifier()
    {
        AllDamageModifier = 0;
        foreach (var effectValue in artifactEffectDic.Values)
        {
            AllDamageModifier += effectValue.DamageEffect;
        }
        GameSave.TotalArtifactDamageModifier = allDamageModifier;
    }

    private void UpdateArtifactEffectDic(float newModifier)
    {
        // Only the stored objects change, not the dictionary itself, so updating them while
        // enumerating the keys is allowed.
        foreach(var effectValue in artifactEffectDic.Keys)
        {
            artifactEffectDic[effectValue].UpdateDamage(newModifier);
        }
    }
}
