/// <summary>
/// Where a challenge stands in its time window.
/// </summary>
public enum eChallangeState
{
	ALWAYS_ACTIVE,
	ACTIVE,
	INACTIVE,
	EXPIRED,
}
