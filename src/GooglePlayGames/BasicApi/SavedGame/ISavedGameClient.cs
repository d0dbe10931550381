using System;
using System.Collections.Generic;


namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Provides access to the Saved Games service.
    /// The Saved Games service enables players to have their game progress available on
    /// all their devices. Games are enabled to do simple cloud saving without the need
    /// for writing a cloud backend.
    ///
    /// Most calls take parameter BasicApi.DataSource. Passing a value of ReadCacheOrNetwork
    /// means a call made first to the cache and then to the network. ReadNetworkOnly
    /// reduces the time to data, as the value will not be coming from the cache. However,
    /// ReadNetworkOnly requires the user to be online.
    /// 
    /// The IOS platform does NOT SUPPORT the use of ReadNetworkOnly.
    /// 
    /// Callbacks happen on the Unity application thread.
    /// </summary>
    public interface ISavedGameClient
    {
        /// <summary>
        /// Opens the saved game with the specified filename, waiting if there are conflicts.
        /// The conflicts will be resolved using the strategy specified
        /// (see ConflictResolutionStrategy).
        ///
        /// Example usage:
        ///    savedGameClient.OpenWithAutomaticConflictResolution(filename, source,
        ///        ConflictResolutionStrategy.UseMostRecentlySaved, callback);
        /// The completedCallback will call back when the file is opened.
        /// The method must be called on the Game thread.
        /// </summary>
        /// <param name="filename">Filename to open.</param>
        /// <param name="source">Where to potentially read the file from.</param>
        /// <param name="resolutionStrategy">Conflict resolution strategy.</param>
        /// <param name="callback">A callback that will be invoked to handle the opened game.</param>
        void OpenWithAutomaticConflictResolution(
            string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);


        /// <summary>
        /// Opens the saved game with the specified filename.
        /// If there is a conflict that can not be automatically resolved, the conflictCallback
        /// callback will be called providing the client the opportunity to resolve the conflict.
        ///
        /// If conflict resolution succeeds on the first attempt (cached data), the initial file
        /// is returned rather than waiting for a potential conflict on the network. This provides
        /// desirable behavior when conflict resolution is not feasible. However, this means
        /// that if there is a conflict, multiple returns to the callback may happen.
        /// Example usage:
        ///     OpenWithManualConflictResolution(filename, src, false, onConflict, completedCallback);
        /// The complationCallback will call when the file is opened.
        /// The method must be called on the Game thread.
        /// </summary>
        /// <param name="filename">Filename.</param>
        /// <param name="source">Source to potentially fetch file from.</param>
        /// <param name="prefetchDataOnConflict">If set to <c>true</c> prefetch data on conflict.</param>
        /// <param name="conflictCallback">Callback to handle and resolve conflicts.</param>
        /// <param name="completedCallback">Called when the saved game is opened.</param>
        void OpenWithManualConflictResolution(
            string filename, DataSource source,
            bool prefetchDataOnConflict, ConflictCallback conflictCallback,
            Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);


        /// <summary>
        /// Reads the binary data for a specified saved game.
        /// Since cached contents are not supported for read, neither the open
        /// nor the read methods require the source for content.
        /// Example usage:
        ///    client.ReadBinaryData(metadata, completedCallback);
        /// where completedCallback handles the data retrieved (a byte[] and status).
        /// The method must be called on the Game thread.
        /// </summary>
        /// <param name="metadata">The game for which to read data.</param>
        /// <param name="completedCallback">A callback to handle the retrieved game data.</param>
        void ReadBinaryData(ISavedGameMetadata metadata,
                                   Action<SavedGameRequestStatus, byte[]> completedCallback);

        /// <summary>
        /// Shows the game saves selector UI, allowing the user to select a game to
        /// save / load. Also allows the user to create a new game and/or delete
        /// previously saved games.
        /// Sample usage:
        ///   ShowSelectSavedGameUI("Load or create game", maxDisplayGames, true, true, callback);
        /// The method must be called on the Game thread.
        /// </summary>
        /// <param name="uiTitle">Title of the dialog.</param>
        /// <param name="maxDisplayedSavedGames">Max displayed saved games.</param>
        /// <param name="showCreateSaveUI">If set to <c>true</c> show create save user interface.</param>
        /// <param name="showDeleteSaveUI">If set to <c>true</c> show delete save user interface.</param>
        /// <param name="callback">Used to handle the user action.</param>
        void ShowSelectSavedGameUI(
            string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI,
            bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);


        /// <summary>
        /// Commits the updates to a previously opened game.
        /// This method commits the necessary updates to metadata and (possibly) saved data to
        /// the Saved Game Service for a game previously opened through the open methods of this
        /// class. 
        /// When this method finishes, the metadata that is present onthe saved game object will be
        /// updated to reflect the metadata from the server, including the new "modified" value.
        /// The method must be called on the Game thread.
        /// </summary>
        /// <param name="metadata">The previously opened game.</param>
        /// <param name="updateForMetadata">The metadata update to apply.</param>
        /// <param name="updatedBinaryData">Updated data.</param>
        /// <param name="callback">Callback to receive the result.</param>
        void CommitUpdate(ISavedGameMetadata metadata,
            SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Fetches all of the saved game metadata available for the player.
        /// The method must be called on the Game thread.
        /// </summary>
        /// <param name="source">Source to fetch data from.</param>
        /// <param name="callback">Callback to receive the results.</param>
        void FetchAllSavedGames (DataSource source,
            Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);

        /// <summary>
        /// Deletes the saved saved game data associated with the metadata provided.
        /// Any opened saved game will remain open after a call to save, but future
        /// commits to the saved game will fail.
        /// The method must be called on the Game thread.
        /// </summary>
        /// <param name="metadata">The game to delete.</param>
        void Delete(ISavedGameMetadata metadata);

    }
}
