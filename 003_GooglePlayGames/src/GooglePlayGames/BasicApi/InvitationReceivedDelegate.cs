namespace GooglePlayGames.BasicApi
{
    /// <summary>Delegate for invitation related notifications.</summary>
    /// <param name="invitation">The received invitation.</param>
    /// <param name="shouldAutoAccept">If set to <c>true</c>, the invitation
    /// should be accepted automatically.</param>
    public delegate void InvitationReceivedDelegate(
        GooglePlayGames.BasicApi.Multiplayer.Invitation invitation,
        bool shouldAutoAccept);
}
