/// <summary>
/// One buff card: its type, the frame colour of its card ("r:g:b", parts 0 to 1, empty for
/// white) and whether it lasts a set time.
/// </summary>
public class Buff
{
	public eBuffs m_eBuffType = eBuffs.NONE;
	public string buffColor = string.Empty;
	public bool isThisTimeBase;

	public Buff(eBuffs buffType)
	{
		m_eBuffType = buffType;
	}
}
