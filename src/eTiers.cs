/// <summary>
/// Tier1 is 0, so a tier casts to the 0-based playing tier of the saved data (Tier9 is 8).
/// </summary>
public enum eTiers
{
	INVALID_INDEX = -1,
	Tier1 = 0,
	Tier2,
	Tier3,
	Tier4,
	Tier5,
	Tier6,
	Tier7,
	Tier8,
	Tier9,
	MAX_TIERS
}

/// <summary>
/// The PreFightScreen names for the first tier, ladder and fight, as 0-based numbers.
/// </summary>
public static class eTier
{
	public const int TIER_0 = (int)eTiers.Tier1;
}

public static class eBuild
{
	public const int BUILD_0 = (int)eLadders.Ladder_1;
}

public static class eFight
{
	public const int FIGHT_1 = (int)eFightNumber.Fight1;
}
