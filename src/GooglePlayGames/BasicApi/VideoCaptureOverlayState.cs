namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Possible states that the overlay can be in.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// Returned when the state is unknown.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// The overlay is shown to the user.
        /// </summary>
        Shown = 1,

        /// <summary>
        /// The user has started a recording.
        /// </summary>
        Started = 2,

        /// <summary>
        /// The user has stopped a recording.
        /// </summary>
        Stopped = 3,

        /// <summary>
        /// The overlay was dimissed by the user.
        /// </summary>
        Dismissed = 4,
    }
}
