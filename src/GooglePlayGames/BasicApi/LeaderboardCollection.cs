namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Values that represent leaderboard collections.
	/// </summary>
	public enum LeaderboardCollection
	{
		/// <summary>
		/// A collection of all scores that have been posted to a leaderboard by the player's devices.
		/// </summary>
		Public = 1,

		/// <summary>
		///  A collection of scores from only circled friends. 
		/// </summary>
		Social = 2
	}
}
