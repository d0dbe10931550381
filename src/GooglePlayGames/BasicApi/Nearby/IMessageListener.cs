namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Listener interface for receiving messages sent via the IConnectionRequest interface.  All methods
    /// are guaranteed to be invoked on the game thread.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Called when message is recieved from the remote endpoint.
        /// </summary>
        /// <param name="remoteEndpointId">The endpoint id that the message came from.</param>
        /// <param name="data">The message payload</param>
        /// <param name="isReliableMessage">True if this was sent as a reliable message,
        /// false if as an unreliable message.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, 
                               bool isReliableMessage);

        /// <summary>
        /// Called when remote endpoint is disconnected either from the other end calling
        /// Disconnect or because of network failure.  Either way there is no way to recover
        /// the connection at this level.  The user must request a new connection.
        /// </summary>
        /// <param name="remoteEndpointId">endpoint id that got disconnected.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
