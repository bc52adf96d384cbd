/// <summary>
/// Horizontal place on screen (InGameCoordinate, GameObjectAlignment's stored int).
/// </summary>
public enum Horizontal
{
    Left,
    Right,
    Center,
    None
}
