namespace GooglePlayGames.BasicApi
{
	/// <summary>
    /// Values that represent the page alignment for score data returned to clients.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Start the page alignment at the top of the leaderboard.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Start the page alignment around the player's own position on the leaderboard.
        /// </summary>
        PlayerCentered = 2,
    }
}
