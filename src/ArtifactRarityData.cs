/// <summary>
/// Per-rarity presentation data: a display name plus the star animation and effect prefab names
/// used for that rarity.
/// </summary>
public class ArtifactRarityData {

    public ArtifactRarityData() {

    }

    public int Rarity { get; set; }
    public string Name { get; set; }
    public string StarAnimation { get; set; }
    public string BgEffect { get; set; }
    public string ItemEffect { get; set; }
    public string ItemBgEffect { get; set; }
    public string LightingEffect { get; set; }
}
