/// <summary>
/// The result of checking a challenge's entry condition.
/// </summary>
public enum ChEntryConditionStatus
{
	INVALID,
	VALID,
	GET,
	INFO,
}
