namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Interface for conflict resolution callbacks.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Chooses the metadata.
        /// Example usage:
        ///     res.ChooseMetadata(metadata);
        /// </summary>
        /// <param name="chosenMetadata">Chosen metadata.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);

        /// <summary>
        /// Resolves the conflict.
        /// Example usage:
        ///     res.ResolveConflict(metadata, update, updateBytes);
        /// </summary>
        /// <param name="chosenMetadata">Metadata for the chosen conflict resolution.</param>
        /// <param name="metadataUpdate">The metadata to use when committing the update.</param>
        /// <param name="updatedData">Updated saved game data.</param>
        void ResolveConflict(ISavedGameMetadata chosenMetadata,
                             SavedGameMetadataUpdate metadataUpdate,
                             byte[] updatedData);
    }
}
