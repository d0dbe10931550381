namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Options for strategies that can be used by the Open methods of this
    /// package to automatically handle conflicts.
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Resolve conflicts using the state with the longest playtime.
        /// </summary>
        UseLongestPlaytime=0,

        /// <summary>
        /// Resolve conflicts using the original state.
        /// </summary>
        UseOriginal=1,

        /// <summary>
        /// Resolve conflicts using the unmerged state.
        /// </summary>
        UseUnmerged=2,

        /// <summary>
        /// Resolve conflicts using a manual resolution strategy.
        /// This strategy must be used with an appropriate
        /// onConflict callback.
        /// </summary>
        UseManual=3,

        /// <summary>
        /// Resolve conflicts using the last known good state.
        /// </summary>
        UseLastKnownGood=4,

        /// <summary>
        /// Resolve conflicts using the most recently saved state.
        /// </summary>
        UseMostRecentlySaved=5
    }
}
