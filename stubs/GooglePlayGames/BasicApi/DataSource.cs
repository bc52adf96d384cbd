// Stand-in for GooglePlayGames.BasicApi.DataSource: where saved-game data is read from.
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork = 1
    }
}
