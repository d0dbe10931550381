/*
 * Holds a single friend's id string.
 */
namespace ZalreLia.Leaderboard
{
	public class FriendInfo
	{
		public string id;
	}
}
