/// <summary>
/// The pre-fight screen's own-team grid: the same grid as the challenge mode's.
/// </summary>
public class PlayerGridManager : ChallengePlayerGridManager
{
}
