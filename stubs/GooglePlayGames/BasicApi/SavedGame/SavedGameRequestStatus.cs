// Stand-in for GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus: the outcome of a saved-game request.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success = 1
    }
}
