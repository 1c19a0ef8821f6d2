namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Status of the client initialization.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>The client is successfully initialized.</summary>
        Success = 0,

        /// <summary>Internal Error.</summary>
        InternalError = 2,

        /// <summary>
        /// Client requires version upgrade, for example as the Nearby service
        /// has been fundamentally changed.
        /// </summary>
        VersionUpdateRequired = 1,
    }
}
