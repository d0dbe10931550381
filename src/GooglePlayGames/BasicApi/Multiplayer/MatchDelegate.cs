/*
 * Declares a callback shape taking a TurnBasedMatch and an auto-launch flag.
 */
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public delegate void MatchDelegate (TurnBasedMatch match, bool shouldAutoLaunch);
}
