namespace GooglePlayGames.BasicApi
{
    /// <summary>
	/// Represents the start of the leaderboard to show.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
		/// The leaderboard will start at the top scores.
        /// </summary>
        TopScores = 1,

        /// <summary>
		/// The leaderboard will start centered on the player's score.
        /// </summary>
        PlayerCentered = 2,
    }
}
