/// <summary>
/// The six buffs sit at 0..5 (screens loop over (eBuffs)0..5); NONE is outside that range. Names are
/// also card object names, sprite names (lower case), shop item names and localization prefixes.
/// </summary>
public enum eBuffs
{
	NONE = -1,
	THUG_WAYS = 0,
	DAMAGE_BUFF,
	HEALTH_BUFF,
	COIN_BUFF,
	XP_BUFF,
	FREE_BUFF,
}
