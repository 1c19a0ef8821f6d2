namespace GooglePlayGames.BasicApi
{
    /// <summary>Which collection of players a leaderboard covers.</summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// The values start at 1, so default 0 is not a named member.
        /// </summary>
        Public = 1,
        Social = 2,
    }

    /// <summary>Where a leaderboard query starts.</summary>
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2,
    }

    /// <summary>The time span of a leaderboard.</summary>
    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3,
    }
}
