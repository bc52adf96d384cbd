/// <summary>
/// Which side of its target a tutorial pointer sits (GeneralTutorialSheet.SetIndicator).
/// </summary>
public enum IndicatorDirection
{
    Right,
    Left,
    Up,
    Down
}
