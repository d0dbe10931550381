namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// A Data source.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// The Data source is a network service.
        /// </summary>
        ReadCacheOrNetwork = 0,
        /// <summary>
        /// The Data source is a network service without cache.
        /// </summary>
        ReadNetworkOnly = 1
    }
}
