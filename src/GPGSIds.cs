// This file is auto-generated. Order of resources may change.
public static class GPGSIds {
  /// <summary>
  /// This is the only leaderboard constant here; any code using it reads this string.
  /// </summary>
  public const string leaderboard_leaderboard_1 = "YOUR_LEADERBOARD_ID";
}
