namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;
    using GooglePlayGames.BasicApi;

    /// <summary>Uniquely specifies the data source for event lookups.</summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Specifies that the default event visibility should be used.
        ///
        /// The default visibility for events is
        /// <see cref="Achievement.VisibilityState.Revealed"/>. This means
        /// this API will only return events that the user could see in the app
        /// itself.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// Specifies that the event visibility is not important.
        ///
        /// This API will only return events that the user could see in the app
        /// itself. An detection API may be introduced in the future to support
        /// other visibility levels.
        /// </summary>
        Revealed = 2,
    }

    /// <summary>
    /// Interface that provides access to events. Games can use events to
    /// record player progress towards certain in-game goals.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetches all events for the current player.
        /// </summary>
        /// <remarks>If there is no cached data this function will block until
        /// the remote data can be retrieved.  Otherwise the cached data will
        /// be returned to the callback immediately and if the late copy on the
        /// network is different it will be retruned in a second call.
        /// </remarks>
        /// <param name="source">The data source for the events.</param>
        /// <param name="callback">Callback invoked with the loaded events.
        /// </param>
        void FetchAllEvents(
            DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches the specified event for the current player.
        /// </summary>
        /// <remarks>If there is no cached data this function will block until
        /// the remote data can be retrieved.  Otherwise the cached data will
        /// be returned to the callback immediately and if the late copy on the
        /// network is different it will be retruned in a second call.
        /// </remarks>
        /// <param name="source">The data source for the events, either cache
        /// or network.</param>
        /// <param name="eventId">Identifier of the event to increment.</param>
        /// <param name="callback">Callback invoked with the loaded events.
        /// </param>
        void FetchEvent(DataSource source, string eventId,
                        Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the specified event for the current player.
        /// </summary>
        /// <param name="eventId">Identifier of the event to increment.</param>
        /// <param name="stepsToIncrement">Number of steps to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
