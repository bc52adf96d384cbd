/// <summary>
/// Vertical place on screen. GameObjectAlignment names the edges Top and Bottom, InGameCoordinate
/// Up and Down, and both put them at the same y, so Up and Down are the same values.
/// </summary>
public enum Vertical
{
    Top,
    Bottom,
    Center,
    None,
    Up = Top,
    Down = Bottom
}
