/*
 * Data for one fairy effect, deriving from ProbabilitySet, with its probability, price, currency
 * unit, text, icon, value and the id of an effect to execute.
 */
using UnityEngine;

public class FairyEffectData : ProbabilitySet {

    public FairyEffectData() { }
    
    public int Id { get; set; }
    public float Probability { get; set; }
    public string Price { get; set; }
    public string Description { get; set; }
    public string IconName { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// Write-only: parses the name into AffectedProperty, ignoring case, and logs and falls back to
    /// GameProperty.RealTime for names the enum lacks.
    /// </summary>
    public string AffectedType { set {
            try
            {
                AffectedProperty = (GameProperty)System.Enum.Parse(typeof(GameProperty), value, true);
            }
            catch (System.ArgumentException)
            {
                Debug.Log(value + "is not member of GameProperty");
                AffectedProperty = GameProperty.RealTime;
            }
        }
    }
    public GameProperty AffectedProperty { get; private set; }
    public string VariableFormat { get; set; }
    public float Value { get; set; }
    public int ExecuteEffectId { get; set; }

    public string CurrencyUnit { get; set; }
}
