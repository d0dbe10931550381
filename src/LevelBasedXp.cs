/// <summary>
/// XP granted for a band of robot levels, read from "minLevel,maxLevel,xp".
/// </summary>
public class LevelBasedXp
{
	public int m_iMinLevel;
	public int m_iMaxLevel;
	public int m_iXp;

	public LevelBasedXp(string data)
	{
		string[] values = Globals.Split(data, ',', true);
		if (values.Length > 0)
		{
			m_iMinLevel = Globals.ConvertToInt(values[0]);
		}
		if (values.Length > 1)
		{
			m_iMaxLevel = Globals.ConvertToInt(values[1]);
		}
		if (values.Length > 2)
		{
			m_iXp = Globals.ConvertToInt(values[2]);
		}
	}
}
