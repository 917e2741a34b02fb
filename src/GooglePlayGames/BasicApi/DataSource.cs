namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The source of data for this request.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read from the cache if possible. If a cache miss occurs, the
        /// cache will be updated from the network.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Only read from the network.  This is an expensive call, use
        /// sparingly.
        /// </summary>
        ReadNetworkOnly = 1,
    }
}
