/// <summary>
/// ToString() of a member is the scene name the loader opens.
/// </summary>
public enum eArena
{
	none = -1,
	GameMenu,
	temple_ruined,
	garage_arena,
	hoover_dam,
	asian_palace,
	rooftop,
	aircraft_carrier,
	iron_factory,
	subway,
	dojo,
}
