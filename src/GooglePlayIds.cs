/// <summary>
/// Holds Google Play Games identifiers as compile-time string constants, thirteen for achievements
/// and one for a leaderboard. Code that unlocks achievements or posts scores refers to them by
/// these names.
/// </summary>
public static class GooglePlayIds{
public const string achievement_franky_is_a_pilot = "YOUR_ACHIEVEMENT_ID_01";
public const string achievement_collect_100_stars = "YOUR_ACHIEVEMENT_ID_02";
public const string achievement_collect_5_cups = "YOUR_ACHIEVEMENT_ID_03";
public const string achievement_collect_50_cups = "YOUR_ACHIEVEMENT_ID_04";
public const string achievement_cheat_private_ryan = "YOUR_ACHIEVEMENT_ID_05";
public const string achievement_orbital_cow = "YOUR_ACHIEVEMENT_ID_06";
public const string achievement_run_away_from_the_grim_reaper = "YOUR_ACHIEVEMENT_ID_07";
public const string achievement_collect_20_cups = "YOUR_ACHIEVEMENT_ID_08";
public const string achievement_dirty_friend = "YOUR_ACHIEVEMENT_ID_09";
/// <summary>
/// The only leaderboard id sits among the achievement constants, so look ids up by name rather than
/// by position or suffix.
/// </summary>
public const string leaderboard_total_stars_collected = "YOUR_LEADERBOARD_ID_01";
public const string achievement_weve_come_with_peace = "YOUR_ACHIEVEMENT_ID_10";
public const string achievement_collect_30_stars = "YOUR_ACHIEVEMENT_ID_11";
public const string achievement_collect_250_stars = "YOUR_ACHIEVEMENT_ID_12";
public const string achievement_evil_and_good_cop = "YOUR_ACHIEVEMENT_ID_13";
}
