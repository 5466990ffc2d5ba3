/*
 * Holds the achievement identifiers as string constants, one field per achievement named by that
 * field. Because the fields are const, C# copies their values into code in other assemblies when
 * that code is compiled, so a changed identifier only reaches those callers after they are
 * rebuilt.
 */
using UnityEngine;

public static class GPGSIds
{
	public const string achievement_perform_a_triple_kill = "ACHIEVEMENT_ID_PLACEHOLDER_01";

	public const string achievement_fully_upgrade_a_weapon = "ACHIEVEMENT_ID_PLACEHOLDER_02";

	/// <summary>
	/// The headshot achievements form three tiers by their field names: 20, 50 and 100 headshots.
	/// </summary>
	public const string achievement_perform_100_headshots = "ACHIEVEMENT_ID_PLACEHOLDER_03";

	public const string achievement_purchase_a_second_sniper_rifle = "ACHIEVEMENT_ID_PLACEHOLDER_04";

	public const string achievement_complete_jandsburg = "ACHIEVEMENT_ID_PLACEHOLDER_05";

	public const string achievement_purchase_an_assault_rifle = "ACHIEVEMENT_ID_PLACEHOLDER_06";

	public const string achievement_perform_a_double_kill = "ACHIEVEMENT_ID_PLACEHOLDER_07";

	public const string achievement_complete_tonka_bay = "ACHIEVEMENT_ID_PLACEHOLDER_08";

	public const string achievement_perform_50_headshots = "ACHIEVEMENT_ID_PLACEHOLDER_09";

	public const string achievement_purchase_a_pistol = "ACHIEVEMENT_ID_PLACEHOLDER_10";

	public const string achievement_perform_20_headshots = "ACHIEVEMENT_ID_PLACEHOLDER_11";

	public const string achievement_complete_porter_heights = "ACHIEVEMENT_ID_PLACEHOLDER_12";

	public const string achievement_purchase_all_weapons = "ACHIEVEMENT_ID_PLACEHOLDER_13";

	public const string achievement_purchase_a_shotgun = "ACHIEVEMENT_ID_PLACEHOLDER_14";
}
