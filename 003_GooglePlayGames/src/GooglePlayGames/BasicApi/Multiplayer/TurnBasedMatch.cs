namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>Delegate for Match related notifications.</summary>
    /// <param name="match">The associated match.</param>
    /// <param name="shouldAutoLaunch">If set to <c>true</c>, the game should
    /// automatically launch the match. If <c>false</c>, accepting this
    /// invitation should be confirmed by the user.</param>
    public delegate void MatchDelegate(
        TurnBasedMatch match,
        bool shouldAutoLaunch);
}
