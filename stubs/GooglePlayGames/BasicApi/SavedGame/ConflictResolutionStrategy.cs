// Stand-in for GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy: how conflicting saves are merged.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime = 1
    }
}
