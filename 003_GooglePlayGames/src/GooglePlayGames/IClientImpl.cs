namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.BasicApi.Events;
    using GooglePlayGames.BasicApi.Multiplayer;
    using GooglePlayGames.BasicApi.Nearby;
    using GooglePlayGames.OurUtils;
    using GooglePlayGames.Native.PInvoke;
    using UnityEngine;
    using UnityEngine.SocialPlatforms;

    internal interface IClientImpl
    {
        /// <summary>
        /// Creates a TokenClient. The reset flag is passed straight through to the implementation.
        /// </summary>
        TokenClient CreateTokenClient(bool reset);

        PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

        /// <summary>
        /// The outcome comes back only through the callback, paired with a CommonStatusCodes value,
        /// never as a return value. apiClientPtr is a raw native pointer rather than a managed
        /// object.
        /// </summary>
        void GetPlayerStats(
            System.IntPtr apiClientPtr,
            System.Action<CommonStatusCodes, PlayerStats> callback);
    }

    /// <summary>
    /// Delegate for the type of callback that is to be implemented by ClientImpls
    /// supporting achievement progress updates.
    /// </summary>
    /// <remarks>NB that this signature is non-standard in that all other async
    /// callbacks hand a declared success and error instead of a Boolean
    /// indicating a <i>declared</i> success rather than a <i>detected</i>
    /// success or error as indicated for this implementation.</remarks>
    /// <param name="id">Identifier of the achievement being updated.</param>
    /// <param name="progress">Progress value being set.</param>
    /// <param name="callback">Callback to be informed of operation success
    /// upon its resolution.</param>
    internal delegate void ReportProgress(
        string id,
        double progress,
        Action<bool> callback);
}
