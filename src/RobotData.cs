using UnityEngine;

/// <summary>
/// A robot in the fight, reached through the tag-team controller's player list.
/// </summary>
public class RobotData
{
	public AnimationController m_acRobot;
	public NormalRobotConfig m_objRobotConfig;
	public GameObject m_goSPCam;
}
