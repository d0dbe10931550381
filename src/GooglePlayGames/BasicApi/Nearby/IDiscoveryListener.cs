namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Listener interface for receiving endpoint discovery events.  All methods are
    /// guaranteed to be invoked on the game thread.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Called only once for each endpoint id that has been discovered.
        /// </summary>
        /// <param name="discoveredEndpoint">The details of the endpoint that has been discovered.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Called when an endpoint is lost.  This happens when the endpoint takes
        /// itself out of discoverability.
        /// </summary>
        /// <param name="lostEndpointId">the endpointId that has been lost.</param>
        void OnEndpointLost(string lostEndpointId);

    }
}
