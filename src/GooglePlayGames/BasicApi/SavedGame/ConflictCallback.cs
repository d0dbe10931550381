using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Delegate for conflict callbacks
    /// </summary>
    public delegate void ConflictCallback (
        IConflictResolver resolver, ISavedGameMetadata original,
        byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);
}
