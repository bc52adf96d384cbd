/// <summary>
/// The play mode held by ActionController.GameMode; General is the default.
/// </summary>
public enum GameModeType
{
    General,
    Tournament
}
