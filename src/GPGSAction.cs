/// <summary>
/// What GPGSController.LoginInWithAction does once signed in; it also travels as an int.
/// </summary>
public enum GPGSAction
{
    Leaderboard,
    Achievement,
    SaveGame,
    LoadSave
}
