/// <summary>
/// Ladder shares eMainMenuScreens.LADDER_SELECTION_SCREEN's value, so each casts to the other;
/// eNoSubIndex has one zero member.
/// </summary>
public enum eScreenIndex
{
	Ladder = eMainMenuScreens.LADDER_SELECTION_SCREEN,
}

public enum eNoSubIndex
{
	No_Sub_Index = 0,
}
