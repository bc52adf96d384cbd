// Stand-in for GooglePlayGames.BasicApi.SavedGame.SelectUIStatus: how the saved-game picker closed.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SelectUIStatus
    {
        SavedGameSelected = 1,
        UserClosedUI = 2
    }
}
