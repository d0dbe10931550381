using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Events client interface.
    /// Provides an interface for developers to retrieve general information and 
    /// player count information per event. Event ids are specified in the Google Play games services
    /// console for each game.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetches all events for the current player, signing in if necessary.
        /// Note that this must be called from the game thread. On debug builds this method
        /// checks for the caller and if on a non-game thread will provide instructions on how
        /// to resolve. 
        /// </summary>
        ///
        /// <param name="source">Where to fetch the data from.</param>
        /// <param name="callback">
        /// A callback to receive the result along with a list of events.
        /// </param>
        void FetchAllEvents(DataSource source,
                            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches event information, signing in if necessary.
        /// Note that this must be called from the game thread. On debug builds this method
        /// checks for the caller and if on a non-game thread will provide instructions on how
        /// to resolve. 
        /// </summary>
        ///
        /// <param name="source">Where to fetch the data from.</param>
        /// <param name="eventId">Event ID.</param>
        /// <param name="callback">
        /// A callback to receive the result from a retrieved event.
        /// </param>
        void FetchEvent(DataSource source,
                        string eventId,
                        Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the specified count for the specified player, happens locally.
        /// Actually updates to the cloud happen when the game is found to be in a state to sync
        /// events.  This may cause some lag between when the update is submitted and when other
        /// players see updated progress.
        ///
        /// Calling this method sends information locally to be updated on the server the next time
        /// when the game state is optimal. This means that information may be cached locally on the device
        /// and may not be immediately available to the player.
        /// </summary>
        ///
        /// <param name="eventId">Event ID.</param>
        /// <param name="stepsToIncrement">Steps to increment.</param>
        void IncrementEvent(string eventId,
                               uint stepsToIncrement);

    }
}
