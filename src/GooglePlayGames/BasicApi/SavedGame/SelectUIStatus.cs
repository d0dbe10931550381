namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Result of calls to ShowSelectSavedGameUI in ISavedGameClient.
    /// </summary>
    public enum SelectUIStatus
    {
        /// <summary>
        /// The status for a valid selection.
        /// </summary>
        SavedGameSelected = 1,
        /// <summary>
        /// The status for a valid user dismissal.
        /// </summary>
        UserClosedUI = 2,

        /// <summary>
        /// The status for an internal error.
        /// </summary>
        InternalError = -1,

        /// <summary>
        /// The status for a timeout error.
        /// </summary>
        TimeoutError = -2,

        /// <summary>
        /// The status when the player is not authoried.
        /// </summary>
        AuthenticationError = -3,

        /// <summary>
        /// The status for bad input.
        /// </summary>
        BadInputError = -4
    }
}
