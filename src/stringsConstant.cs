/*
 * Gathers the identifiers for level-unlock, full-upgrade and three-star achievements and for the
 * per-level and endless leaderboards in one static class, so other code can refer to them by field
 * name instead of repeating literals.
 */
using UnityEngine;

public static class stringsConstant {

	/// <summary>
	/// These fields are public static but not readonly or const, so any code can reassign them at
	/// runtime, and every later read sees the new value. The level-unlock achievements start at
	/// level 2.
	/// </summary>
	public static string achievement_level_2_unlocked = "ACHIEVEMENT_LEVEL_2_UNLOCKED_ID";
	public static string achievement_level_3_unlocked = "ACHIEVEMENT_LEVEL_3_UNLOCKED_ID";
	public static string achievement_level_4_unlocked = "ACHIEVEMENT_LEVEL_4_UNLOCKED_ID";
	public static string achievement_level_5_unlocked = "ACHIEVEMENT_LEVEL_5_UNLOCKED_ID";
	public static string achievement_level_6_unlocked = "ACHIEVEMENT_LEVEL_6_UNLOCKED_ID";
	public static string achievement_level_7_unlocked = "ACHIEVEMENT_LEVEL_7_UNLOCKED_ID";
	public static string achievement_level_8_unlocked = "ACHIEVEMENT_LEVEL_8_UNLOCKED_ID";
	public static string achievement_level_9_unlocked = "ACHIEVEMENT_LEVEL_9_UNLOCKED_ID";
	public static string achievement_level_10_unlocked = "ACHIEVEMENT_LEVEL_10_UNLOCKED_ID";
	public static string achievement_level_endless_unlocked = "";
	public static string achievement_completed_full_upgrade_plane = "ACHIEVEMENT_COMPLETED_FULL_UPGRADE_PLANE_ID";
	public static string achievement_full_3_star_all_level = "ACHIEVEMENT_FULL_3_STAR_ALL_LEVEL_ID";
	/// <summary>
	/// There is one top-score board for each numbered level from 1 to 10, plus boards for endless
	/// mode and for the highest level unlocked.
	/// </summary>
	public static string leaderboard_top_score_level_1 = "LEADERBOARD_TOP_SCORE_LEVEL_1_ID";
	public static string leaderboard_top_score_level_2 = "LEADERBOARD_TOP_SCORE_LEVEL_2_ID";
	public static string leaderboard_top_score_level_3 = "LEADERBOARD_TOP_SCORE_LEVEL_3_ID";
	public static string leaderboard_top_score_level_4 = "LEADERBOARD_TOP_SCORE_LEVEL_4_ID";
	public static string leaderboard_top_score_level_5 = "LEADERBOARD_TOP_SCORE_LEVEL_5_ID";
	public static string leaderboard_top_score_level_6 = "LEADERBOARD_TOP_SCORE_LEVEL_6_ID";
	public static string leaderboard_top_score_level_7 = "LEADERBOARD_TOP_SCORE_LEVEL_7_ID";
	public static string leaderboard_top_score_level_8 = "LEADERBOARD_TOP_SCORE_LEVEL_8_ID";
	public static string leaderboard_top_score_level_9 = "LEADERBOARD_TOP_SCORE_LEVEL_9_ID";
	public static string leaderboard_top_score_level_10 = "LEADERBOARD_TOP_SCORE_LEVEL_10_ID";
	public static string leaderboard_top_score_level_endless = "LEADERBOARD_TOP_SCORE_LEVEL_ENDLESS_ID";
	public static string leaderboard_top_level_unlocked = "LEADERBOARD_TOP_LEVEL_UNLOCKED_ID";
}
