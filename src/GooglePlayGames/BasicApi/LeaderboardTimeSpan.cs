namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The timespans of leaderboards.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// The leaderboards designed for daily competition.
        /// </summary>
        Daily = 1,
        /// <summary>
        /// The leaderboards designed for weekly competition.
        /// </summary>
        Weekly = 2,
        /// <summary>
        /// The leaderboards designed for competition over all data.
        /// </summary>
        AllTime = 3
    }
}
