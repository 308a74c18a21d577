/// <summary>
/// Holds the leaderboard identifier string used for the top players board.
/// </summary>
public static class GPGSIds {
	public const string leaderboard_top_players = "YOUR_LEADERBOARD_ID"; 
}
