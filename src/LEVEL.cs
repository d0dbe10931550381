/// <summary>
/// Achievement medal levels; LEVEL_1 is 0 so a level indexes the three medals.
/// </summary>
public enum LEVEL
{
	NONE = -1,
	LEVEL_1 = 0,
	LEVEL_2,
	LEVEL_3,
}
