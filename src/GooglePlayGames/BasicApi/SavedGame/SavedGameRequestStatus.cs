namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Result of a call to a method in ISavedGameClient.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        /// <summary>
        /// Result for success.
        /// </summary>
        Success = 1,

        /// <summary>
        /// Result for timeout.
        /// </summary>
        TimeoutError = -1,

        /// <summary>
        /// Result for internal error.
        /// </summary>
        InternalError = -2,

        /// <summary>
        /// Result for client not authorized.
        /// </summary>
        AuthenticationError = -3,

        /// <summary>
        /// Result for bad input (like a filename with '/' in it).
        /// </summary>
        BadInputError = -4
    }
}
