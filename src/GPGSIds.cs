/// <summary>
/// Holds leaderboard identifier strings as constants; Purchaser uses leaderboard_cash_purchased
/// both to load the player's score and to report the new cumulative cash total.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_level_3 = "LEADERBOARD_LEVEL_3_ID";
    public const string leaderboard_level_4 = "LEADERBOARD_LEVEL_4_ID";
    public const string leaderboard_level_5 = "LEADERBOARD_LEVEL_5_ID";
    public const string leaderboard_cash_purchased = "LEADERBOARD_CASH_PURCHASED_ID";
    public const string leaderboard_level_1 = "LEADERBOARD_LEVEL_1_ID";
    public const string leaderboard_level_2 = "LEADERBOARD_LEVEL_2_ID";
}
