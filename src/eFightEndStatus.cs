/// <summary>
/// Lists fight outcomes, from NONE at 0 to CHALLENGE_FIGHT_OVER at 7.
/// </summary>
public enum eFightEndStatus
{
    NONE,
    FIGHT_LOSE,
    FIGHT_COMPLETED,
    LADDER_COMPLETED,
    TIER_COMPLETED,
    GAME_COMPLETED,
    FIGHT_QUIT,
    CHALLENGE_FIGHT_OVER
}
