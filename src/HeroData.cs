/*
 * Holds one hero's loaded configuration: cost, names, icons, prefab names, skill lists, and
 * per-attack timing and effect settings. Two write-only properties take raw list values and turn
 * them into Unity types. SkillColor and GlobalEmitPoint are meant to be filled through
 * SkillColorArray and GlobalPointVector.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroData
{
    public int Id { get; set; }

    public double InitCost { get; set; }
    public string Name { get; set; }

    public string Icon { get; set; }

    public string PrefabName { get; set; }

    public string DetailIcon { get; set; }

    public string Description { get; set; }

    public List<int> Skills { get; set; }

    public List<float> SkillValues { get; set; }

    public List<string> SkillName { get; set; }

    /// <summary>
    /// Write-only. Three bytes give an opaque color, four bytes include alpha, and any other count
    /// gives white; for example [255, 0, 0] gives opaque red. A null list throws on Count inside
    /// the try and also ends as white.
    /// </summary>
    public List<byte> SkillColorArray
    {
        set
        {
            try 
            {
                if(value.Count==3) {
                    SkillColor = new Color32(value[0],value[1],value[2], 255);
                } else if(value.Count==4) {
                    SkillColor = new Color32(value[0],value[1],value[2],value[3]);
                } else {
                    SkillColor = Color.white;
                }
            }
            catch{
                SkillColor = Color.white;
            }
            
        }
    } 

    public Color32 SkillColor { get; set; } 

    public int AnimationCount { get; set; } 

    public float AttackPeroidOffset { get; set; }

    public float[] AttackFrequency { get; set; }

    public float[] AttackDuration { get; set; }

    public float[] AttackHitTime { get; set; }

    public bool[] IsLongDistanceAttack { get; set; }

    public float[] LongDistanceEffectDuration { get; set; }

    public string[] EffectName { get; set; }

    public string[] ExplosionName { get; set; }

    public string[] EmitPoint { get; set; }

    public float[] AttackSpeed { get; set; }

    public float DieTime { get; set; }

    public string UniqueSkillPrefab { get; set; }

    public string ReservePrefab { get; set; }

    public string HitPrefab { get; set; }

    public string EmitFrom { get; set; }

    public string EmitPointName { get; set; }

    /// <summary>
    /// Write-only and needs a non-null list. Exactly three values become GlobalEmitPoint, and any
    /// other count sets it to Vector3.zero.
    /// </summary>
    public List<float> GlobalPointVector {
        set {
            if(value.Count==3){
                GlobalEmitPoint = new Vector3(value[0],value[1],value[2]);
            } else {
                GlobalEmitPoint = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// The protected setter leaves GlobalPointVector as the only public way to set this.
    /// </summary>
    public Vector3 GlobalEmitPoint { get; protected set; }


    public float HitDuration { get; set; }

    public float HitTime { get; set; }

    public bool ChaseMonster { get; set; }

    public int PathType { get; set; }
}
