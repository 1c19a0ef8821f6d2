namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Interface that provides (incoming) message and connection updates.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>Called when message is reported to be received.</summary>
        /// <param name="remoteEndpointId">Sender endpoint ID.</param>
        /// <param name="data">Message payload.</param>
        /// <param name="isReliableMessage">If set to <c>true</c> is the message
        /// reliable.</param>
        void OnMessageReceived(
            string remoteEndpointId,
            byte[] data,
            bool isReliableMessage);

        /// <summary>Called when the remote endpoint disconnects.</summary>
        /// <param name="remoteEndpointId">The ID of the remote
        /// endpoint.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
