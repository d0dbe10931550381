/// <summary>
/// The kind of entry condition a challenge sets (column 6 of a challenge row).
/// </summary>
public enum ChEntryConditionRequired
{
	SYNERGY_REQUIRED,
	ROBOT_REQUIRED,
	CATEGORY_ROBOT_REQUIRED,
	ROBOT_LEVEL_REQUIRED,
	ROBOT_RANK_REQUIRED,
	COMBINATION_REQUIRED,
}
