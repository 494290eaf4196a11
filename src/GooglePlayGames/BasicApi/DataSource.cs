namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Where to load data from.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// May answer from local cache. ReadNetworkOnly always asks the server.
        /// </summary>
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }
}
