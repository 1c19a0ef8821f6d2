namespace GooglePlayGames.BasicApi
{
    /// <summary>Describes the source of the data.</summary>
    public enum DataSource
    {
        /// <summary>
        /// ReadCacheOrReturnNetwork means to read from disk cache first,
        /// then read from the network only when it is missing from the cache.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// ReadNetworkOnly means to skip reading from the cache, which should
        /// only be used when the latest data is needed.
        /// </summary>
        ReadNetworkOnly,
    }
}
