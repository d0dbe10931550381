using System.Collections.Generic;
using SecureData;
public class StructOpponentTeam
{
    /// <summary>
    /// Stores the opponent robot team.
    /// </summary>
    public List<RobotCardInfo> m_objOpponentRobotTeamList;

    public StructOpponentTeam()
    {
        // The list is built here so clearing never meets null, unless a caller reassigns the
        // public field.
        m_objOpponentRobotTeamList = new List<RobotCardInfo>();
    }

    /// <summary>
    /// Used to clear the opponent Team data.
    /// </summary>
    public void clearOpponentTeamData()
    {
        m_objOpponentRobotTeamList.Clear();
    }
}
