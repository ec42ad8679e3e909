/*
 * Holds the Google Play Games identifiers for ten achievements and one leaderboard as string
 * constants, so callers use field names instead of literal IDs. Because they are const, the values
 * are compiled into every caller, so editing one needs those callers rebuilt.
 */
using UnityEngine;

public static class GPGSIds {
    public const string achievement_cross_bones = "YOUR_ACHIEVEMENT_CROSS_BONES_ID";
	public const string achievement_master_of_the_elements = "YOUR_ACHIEVEMENT_MASTER_OF_THE_ELEMENTS_ID";
    public const string achievement_double_digits = "YOUR_ACHIEVEMENT_DOUBLE_DIGITS_ID";
	public const string achievement_split_the_atom = "YOUR_ACHIEVEMENT_SPLIT_THE_ATOM_ID";
	public const string achievement_magnetic = "YOUR_ACHIEVEMENT_MAGNETIC_ID";
	public const string achievement_weapons_grade = "YOUR_ACHIEVEMENT_WEAPONS_GRADE_ID";
	public const string achievement_fist_bump = "YOUR_ACHIEVEMENT_FIST_BUMP_ID";
	public const string achievement_tin_soldier = "YOUR_ACHIEVEMENT_TIN_SOLDIER_ID";
	public const string achievement_nobility = "YOUR_ACHIEVEMENT_NOBILITY_ID";
	/// <summary>
	/// The leaderboard entry sits among the achievements; only the name prefix tells the two kinds
	/// apart.
	/// </summary>
	public const string leaderboard_nucleus_leaderboard = "YOUR_LEADERBOARD_NUCLEUS_LEADERBOARD_ID";
	public const string achievement_golden = "YOUR_ACHIEVEMENT_GOLDEN_ID";
}
