namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Video capture quality levels (see VideoManager class).
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>
        /// The quality is unknown.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Standard Definition (SD) quality video.
        /// </summary>
        SD = 0,

        /// <summary>
        /// High Definition (HD) quality video.
        /// </summary>
        HD = 1,

        /// <summary>
        ///  Extra High Definition (XHD) quality video.
        /// </summary>
        XHD = 2,

        /// <summary>
        /// Full High Definition (FullHD) quality video.
        /// </summary>
        FullHD = 3,
    }
}
