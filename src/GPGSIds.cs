/// <summary>
/// Holds two leaderboard identifier strings as compile-time constants.
/// </summary>
public static class GPGSIds
{
        public const string leaderboard_highscore = "YOUR_LEADERBOARD_HIGHSCORE_ID";
        public const string leaderboard_player_highscore = "YOUR_LEADERBOARD_PLAYER_HIGHSCORE_ID";
}
