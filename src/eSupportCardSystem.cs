/// <summary>
/// Other names the screens use for the influence of a support card; all mean eSupportCardInfluenceType.
/// </summary>
public static class eSupportCardSystem
{
	public const eSupportCardInfluenceType COMMON = eSupportCardInfluenceType.All_Robots;
}

public static class eSupportCardInflunceType
{
	public const eSupportCardInfluenceType ALL = eSupportCardInfluenceType.All_Robots;
}

