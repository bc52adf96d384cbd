/// <summary>
/// Data record for one artifact, deriving from ProbabilitySet. Assigning a text name to
/// AffectedType parses it into AffectedProperty, ignoring case; unknown names are logged and become
/// GameProperty.RealTime. The other members hold the level cap, cost coefficients, side effect
/// values, icons, rarity and purchase order.
/// </summary>
public class ArtifactData : ProbabilitySet {

    public ArtifactData() {

    }

    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string VariableFormat { get; set; }
    public float InitValue { get; set; }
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
        } }
    /// <summary>
    /// Only set through AffectedType, and stays at the enum's default until that setter runs.
    /// </summary>
    public GameProperty AffectedProperty { get; private set; }
    public int AffectedId { get; set; }
    public int MaxLv { get; set; }

    public float Probability { get; set; }
    public float SideEffectValue { get; set; }
    public float SideEffectModifier { get; set; }
    public float CostCoX { get; set; }
    public float CostCoY { get; set; }
    public string IconName { get; set; }
    public string SpinIconName { get; set; }
    public string Story { get; set; }
    public int Rarity { get; set; }
    public int PurchaseOrder { get; set; }
}
