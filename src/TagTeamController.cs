/*
 * Builds one robot object per fighter in Awake, the player side first and then the opponent side.
 * Each robot is a child of this object, carries an AnimationController initialised from its card,
 * and has a disabled camera named sp_cam. The static instance is set in Awake and cleared in
 * OnDestroy only if it still points here. The getters return each side's current fighter by index,
 * or null when the index is out of range.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tag-team fight: the player's and the opponent's robots (the current teams of
/// GameProgressionController, or the daily exhibition's two robots in its mode, each robot an
/// object with its AnimationController), which of each is fighting now (the next opponent comes in
/// when the current one is down), the fight camera and its camera effect.
/// </summary>
public class TagTeamController : MonoBehaviour
{
	public static TagTeamController Instance_TagteamController;

	public Camera m_objGameCamera;
	public PostProcessing m_PostProcessing;

	private List<RobotData> m_PlayerList = new List<RobotData>();
	private List<RobotData> m_OpponentList = new List<RobotData>();
	private int m_iCurrentPlayerIndex = 0;
	private int m_iCurrentOpponentIndex = 0;

	void Awake()
	{
		Instance_TagteamController = this;
		// GameProgressionController.Instance must already exist when this Awake runs. The player
		// cards are cast to SecureData.RobotCardInfo so that both sides go through the same loop
		// type.
		List<SecureData.RobotCardInfo> players = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.ConvertAll(info => (SecureData.RobotCardInfo)info);
		List<SecureData.RobotCardInfo> opponents = GameProgressionController.Instance.m_objCurrentOpponentRobotCardInfiList;
		// In exhibition mode with a current exhibition, each side is just that exhibition's one
		// card; without a current exhibition the normal teams are used.
		if(Globals.CurrentGameMode == eGameModes.EXHIBITION && DailyExhibitionSystem.Instance.CurrentExhibition != null)
		{
			players = new List<SecureData.RobotCardInfo> { DailyExhibitionSystem.Instance.CurrentExhibition.PlayerCardInfo };
			opponents = new List<SecureData.RobotCardInfo> { DailyExhibitionSystem.Instance.CurrentExhibition.OpponentCardInfo };
		}
		foreach(SecureData.RobotCardInfo card in players)
		{
			m_PlayerList.Add(CreateRobot(card, "player_"));
		}
		foreach(SecureData.RobotCardInfo card in opponents)
		{
			m_OpponentList.Add(CreateRobot(card, "opponent_"));
		}
	}

	RobotData CreateRobot(SecureData.RobotCardInfo card, string side)
	{
		RobotData robot = new RobotData();
		GameObject robotObject = new GameObject(side + card.RobotName);
		robotObject.transform.parent = transform;
		robot.m_acRobot = robotObject.AddComponent<AnimationController>();
		robot.m_acRobot.Init(card);
		robot.m_goSPCam = new GameObject("sp_cam");
		robot.m_goSPCam.transform.parent = robotObject.transform;
		robot.m_goSPCam.AddComponent<Camera>().enabled = false;
		return robot;
	}

	void OnDestroy()
	{
		if(Instance_TagteamController == this)
		{
			Instance_TagteamController = null;
		}
	}

	public static TagTeamController GetInstance()
	{
		return Instance_TagteamController;
	}

	public List<RobotData> GetPlayerList()
	{
		return m_PlayerList;
	}

	public int GetCurrentPlayerIndex()
	{
		return m_iCurrentPlayerIndex;
	}

	public int GetCurrentOpponentIndex()
	{
		return m_iCurrentOpponentIndex;
	}

	public RobotData GetCurrentPlayer()
	{
		// An empty player list gives null here instead of an index exception.
		return (m_iCurrentPlayerIndex >= 0 && m_iCurrentPlayerIndex < m_PlayerList.Count) ? m_PlayerList[m_iCurrentPlayerIndex] : null;
	}

	public bool SwitchToNextOpponent()
	{
		// With three opponents and index 2, the test 2 + 1 >= 3 holds, so the method returns false
		// and the index stays on the last opponent.
		if(m_iCurrentOpponentIndex + 1 >= m_OpponentList.Count)
		{
			return false;
		}
		m_iCurrentOpponentIndex++;
		return true;
	}

	public RobotData GetCurrentOpponent()
	{
		return (m_iCurrentOpponentIndex >= 0 && m_iCurrentOpponentIndex < m_OpponentList.Count) ? m_OpponentList[m_iCurrentOpponentIndex] : null;
	}
}
