using System.Collections.Generic;

/// <summary>
/// One support card: what it boosts, by how much (a fraction, 0.1 is 10%) and which robots it
/// works for. Common cards work for every robot and have an empty robot list.
/// </summary>
public class StructSupportCard
{
	public eSupportCardID SupportCardId = eSupportCardID.None;
	public eSupportCardType SupportCardType = eSupportCardType.None;
	public eSupportCardInfluenceType SupportCardInfluenceType;
	public float Percentage;
	public List<eRobotCardName> m_RobotNameList = new List<eRobotCardName>();

	public List<eRobotCardName> RobotNameList
	{
		get { return m_RobotNameList; }
	}

	public bool IsForRobot(eRobotCardName robot)
	{
		if (SupportCardInfluenceType == eSupportCardInfluenceType.All_Robots)
		{
			return true;
		}
		return m_RobotNameList.Contains(robot);
	}
}
