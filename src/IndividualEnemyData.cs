/*
 * Holds one enemy type's settings: display and skin names, attack and explosion effect names, path
 * type, and attack speed and frequency.
 */
using UnityEngine;

public class IndividualEnemyData
{

    public int Id { get; set; }

    public string Name { get; set; }

    public string SkinName { get; set; }

    public string EffectName { get; set; }

    public string ExplosionName { get; set; }

    public int PathType { get; set; }

    public float AttackSpeed { get; set; }

    public float AttackFrequency { get; set; }
}
