namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Event visibility.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// The event that is not revealed.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// The event that is revealed.
        /// </summary>
        Revealed = 2
    }
}
