namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Video capture mode (see VideoManager class).
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// The capture mode is unknown.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// The video capture is saved to a file.
        /// </summary>
        File = 0,

        /// <summary>
        /// The video capture is saved to a stream.
        /// </summary>
        Stream = 1,
    }
}
