namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The collections of leaderboards.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// The collection of public leaderboards.
        /// </summary>
        Public = 1,

        /// <summary>
        /// The leaderboards related to the user's social circles in games.
        /// </summary>
        Social = 2
    }
}
