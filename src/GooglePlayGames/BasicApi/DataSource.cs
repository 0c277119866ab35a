/*
 * Two read modes; ReadCacheOrNetwork is 0, so an unset DataSource selects it.
 */
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1
    }
}
