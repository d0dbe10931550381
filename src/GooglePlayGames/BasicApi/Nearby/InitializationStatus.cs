namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// The status of initialization result used in the callback of
    /// NearbyConnectionClientFactory.Create.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// The result for succesful initialization.
        /// </summary>
        Success,
        /// <summary>
        /// The result for initialization request with a version that is not supported by
        /// the service. The installed service must be updated (upgraded to a new version).
        /// </summary>
        VersionUpdateRequired,
        /// <summary>
        /// The result for initialization failure due to internal error. Further retry
        /// of the request is unlikely to succeed.
        /// </summary>
        InternalError


    }

}
