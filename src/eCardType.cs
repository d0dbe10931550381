/// <summary>
/// Card kinds: None is -1, and the rest are numbered 0 to 10 in order.
/// </summary>
public enum eCardType
{
	None = -1,
	Basic,
	Collection,
	DECK,
	Sell,
	Opponent,
	PREFIGHT_PLAYER,
	PREFIGHT_OPP,
	POPUP,
	SYNERGY,
	FIGHT_REWARD,
	UPGRADE,
}
