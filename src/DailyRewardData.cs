/*
 * One daily reward: an id, a value, text and a format. The write-only AffectedType parses a name
 * into DailyRewardEffect, ignoring case.
 */
using UnityEngine;

public class DailyRewardData {

    public DailyRewardData() {

    }


    public int Id { get; set; }
    public float Value { get; set; }
    public string AffectedType { set {
            try
            {
                DailyRewardEffect = (DailyRewardEffectType)System.Enum.Parse(typeof(DailyRewardEffectType), value, true);
            }
            catch (System.ArgumentException)
            {
                // Unknown names are logged and mapped to DailyRewardEffectType.None rather than
                // throwing.
                Debug.Log(value + "is not member of DailyRewardEffectType");
                DailyRewardEffect = DailyRewardEffectType.None;
            }
        } }
    public DailyRewardEffectType DailyRewardEffect { get; private set; }
    public string ShortDesc { get; set; }
    public string Desc { get; set; }
    public string VariableFormat { get; set; }
}
