/// <summary>
/// Starts at 1, so EXTREME is 4 and the default value 0 names no member.
/// </summary>
public enum eFightDifficulty
{
    EASY = 1,
    CHALLENGING,
    HARD,
    EXTREME
}
