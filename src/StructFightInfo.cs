/*
 * Groups a fight's rewards, its opponent count and its opponents. The list starts empty, not null.
 */
using System.Collections.Generic;

public class StructFightInfo
{
	public int m_iMaxXPGainInFight;
	public int m_iCoinsGain;
	public int m_iNoOfOpponents;
	public List<StructOpponenetRobotInfo> m_ListOpponenetRobotInfo;

	public StructFightInfo()
	{
		m_ListOpponenetRobotInfo = new List<StructOpponenetRobotInfo>();
	}
}
