namespace GooglePlayGames.BasicApi
{
	/// <summary>
    /// Values that represent leaderboard time spans.
    /// </summary>
	public enum LeaderboardTimeSpan
	{
		/// <summary>
        /// Only shows scores submitted in the current day.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Only shows scores submitted in the current week.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// All score data for leaderboard is available.
        /// </summary>
        AllTime = 3
	}
}
