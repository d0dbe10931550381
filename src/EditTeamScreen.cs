using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The team for the fight ("edit_team_screen"): the team's robots in m_Center/TeamGrid and the
/// other owned robots in m_Bottom/RobotGrid. Tapping a team robot picks its place, tapping an
/// owned robot puts it there (in the weakest robot's place when none is picked). Shown with a
/// robot, the smart system's pick, that robot goes in at once. Back returns to the pre-fight
/// screen. In the tutorial's team step the hand shows the new robot's way into the team, and
/// putting a robot in moves the tutorial to its next step.
/// </summary>
public class EditTeamScreen : BaseScreen, IScreen
{
	UIGrid m_TeamGrid;
	UIGrid m_RobotGrid;
	eRobotCardName m_SelectedRobot = eRobotCardName.none;

	void OnEnable()
	{
		RobotCardHandler.OnRobotCardPressed += OnRobotCardPressed;
	}

	void OnDisable()
	{
		RobotCardHandler.OnRobotCardPressed -= OnRobotCardPressed;
	}

	protected void Start()
	{
		base.Start();
		GetAllHandler();
	}

	void GetAllHandler()
	{
		if (m_TeamGrid != null)
		{
			return;
		}
		m_TeamGrid = m_Center.Find("TeamGrid").GetComponent<UIGrid>();
		m_RobotGrid = m_Bottom.Find("RobotGrid").GetComponent<UIGrid>();
		UIEventListener.Get(m_Topleft.Find("button_back").gameObject).onClick = (obj) => BackButtonPressed();
	}

	void OnRobotCardPressed(eRobotCardName robot, eCardType cardType)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		if (GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Exists(member => member.m_eRobotName == robot))
		{
			m_SelectedRobot = robot;
		}
		else
		{
			PutInTeam(robot);
			if (IsFtueStep(FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2))
			{
				FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3;
				FtueController.Instance.ProcessCheckPoint();
			}
		}
		FillCards();
	}

	static bool IsFtueStep(FTUE_CHECKPOINT_STATES state)
	{
		return Globals.IsFTUEActive && FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_2 && FtueController.Instance.m_FtueCheckPointStates == state;
	}

	/// <summary>
	/// A team short of robots takes the robot in addition; a full one swaps it for the picked
	/// robot, else for the weakest.
	/// </summary>
	public void PutInTeam(eRobotCardName robot)
	{
		List<PlayerRobotCardInfo> team = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList;
		PlayerRobotCardInfo info = GameProgressionController.Instance.GetOwnedRobotCardInfo(robot);
		if (info == null || team.Exists(member => member.m_eRobotName == robot))
		{
			return;
		}
		if (team.Count < GameProgressionController.TEAM_SIZE)
		{
			team.Add(info);
			return;
		}
		int index = team.FindIndex(member => member.m_eRobotName == m_SelectedRobot);
		if (index < 0)
		{
			index = 0;
			for (int i = 1; i < team.Count; i++)
			{
				if (team[i].CurrentAPS.Stats < team[index].CurrentAPS.Stats)
				{
					index = i;
				}
			}
		}
		team[index] = info;
		m_SelectedRobot = eRobotCardName.none;
	}

	void FillCards()
	{
		ClearGrid(m_TeamGrid.transform);
		ClearGrid(m_RobotGrid.transform);
		List<PlayerRobotCardInfo> team = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList;
		foreach (PlayerRobotCardInfo member in team)
		{
			RobotCardHandler card = Globals.InstantiateOwnRobotCard(member.m_eRobotName, m_TeamGrid.transform, eCardType.PREFIGHT_PLAYER);
			card.transform.Find("selected").gameObject.SetActive(member.m_eRobotName == m_SelectedRobot);
		}
		foreach (eRobotCardName robot in GameProgressionController.Instance.OwnedRobotCardNameList)
		{
			if (!team.Exists(member => member.m_eRobotName == robot))
			{
				Globals.InstantiateOwnRobotCard(robot, m_RobotGrid.transform, eCardType.Collection);
			}
		}
		m_TeamGrid.Reposition();
		m_RobotGrid.Reposition();
	}

	static void ClearGrid(Transform grid)
	{
		for (int i = grid.childCount - 1; i >= 0; i--)
		{
			GameObject card = grid.GetChild(i).gameObject;
			card.transform.parent = null;
			Destroy(card);
		}
	}

	public void InitScreen()
	{
	}

	public void ShowScreen(object obj, int index, int subIndex)
	{
		GetAllHandler();
		gameObject.SetActive(true);
		m_SelectedRobot = eRobotCardName.none;
		GameProgressionController.Instance.SetupPlayerAndOppontRobotcardInfo(GameProgressionController.Instance.CurrentFightNumber);
		if (obj is eRobotCardName)
		{
			PutInTeam((eRobotCardName)obj);
		}
		FillCards();
		if (IsFtueStep(FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2) && m_RobotGrid.transform.childCount > 0)
		{
			FtueController.Instance.m_FtueMenu.SetHandCard(m_RobotGrid.transform.GetChild(0).position, m_TeamGrid.transform.position);
		}
	}

	public void HideScreen()
	{
		gameObject.SetActive(false);
	}

	public void UpdateScreen()
	{
		FillCards();
	}

	public void ShowPanel(string strPanelName)
	{
	}

	public void HidePanel()
	{
	}

	public string GetBackScreenName()
	{
		return MainMenuContoller.PrefightScreenName;
	}

	public int GetIndex()
	{
		return 0;
	}

	public int GetSubIndex()
	{
		return 0;
	}

	public void BackButtonPressed()
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		if (m_MainMenuController.GetPreviousScreen() == MainMenuContoller.PrefightScreenName)
		{
			m_MainMenuController.PopScreen();
		}
		else
		{
			m_MainMenuController.PushScreen(MainMenuContoller.PrefightScreenName, null, false);
		}
	}

	public void DeviceBackKeyPressed()
	{
		BackButtonPressed();
	}
}
