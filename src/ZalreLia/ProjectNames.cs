/*
 * Fifteen project names, numbered 0 to 14 in declaration order.
 */
namespace ZalreLia
{
	public enum ProjectNames
	{
		KKSoccer_Testing,
		RealSteel,
		HitTheMarble,
		TagTeam3_URF,
		PuzzleHench_MiniMonsterMania,
		DiscoPanda,
		UZF,
		WRB,
		RealSteelChampions,
		DungeonAndDash,
		JellyRush,
		MonsterTrucks,
		DuckDynasty,
		Drones,
		RealSteelFriends
	}
}
