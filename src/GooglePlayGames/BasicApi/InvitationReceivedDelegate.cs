using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// A delegate when setting when you receive an invitation.
    /// </summary>
    /// <param name="invitation">invitation - the invitation you are receiving.</param>
    /// <param name="shouldAutoAccept">If set to <c>true</c> should auto accept.</param>
    public delegate void InvitationReceivedDelegate (Invitation invitation,
                                                     bool shouldAutoAccept);

}
