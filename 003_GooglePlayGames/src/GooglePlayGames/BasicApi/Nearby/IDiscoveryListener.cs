namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Interface that provides callbacks for detected endpoints.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>Called when the endpoint is found.</summary>
        /// <param name="discoveredEndpoint">Discovered endpoint.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>Called when endpoint is lost.</summary>
        /// <param name="lostEndpointId">The ID of the lost endpoint.</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
