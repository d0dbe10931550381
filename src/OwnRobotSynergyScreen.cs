/*
 * Lists the synergy packs that match one robot card, inside a screen that the main menu controller
 * pushes and pops. ShowScreen reads the robot name through SetParam only on a push, grants a
 * first-visit achievement, shows a one-off popup and fills the grid through LoadItems. HideScreen
 * empties the grid through UnLoadItems. Each robot slot in a pack opens the showcase screen when
 * the player holds none of that robot. robotCardName persists between visits, so returning by a
 * pop rebuilds the same list.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

public class OwnRobotSynergyScreen : BaseScreen , IScreen
{
	[SerializeField] private GameObject synergy_grid;
	private PlayerRobotCardInfo cardInfo;
	private UILabel no_own_synergy_msg;

	private eRobotCardName robotCardName = eRobotCardName.none;

	// Use this for initialization
	void Start () {
		base.Start();
		GetAllHandler();
	}

	#region IScreen implementation

	void OnEnable()
    {
	}

	void OnDisable()
    {
	}

	public void GetAllHandler()
    {
		no_own_synergy_msg = Utility.FindTransform(m_Center, "no_own_synergy_msg").gameObject.GetComponent<UILabel>();
	}

	public void InitScreen()
    {
	}

	public void ShowScreen(object obj, int index, int subIndex)
    {
		// On a pop the earlier robotCardName is reused, since no parameter is read.
		if(m_MainMenuController.ScreenAppearedThrough == ScreenAppear.THROUGH_PUSH)
        {
			SetParam(obj);
		}

		// The zero flag lets the Neural_Linking achievement fire only on the first visit, and the
		// prefs are saved at once.
		if(StatsData.Instance.ExporeSynergy == 0)
        {
			StatsData.Instance.ExporeSynergy = 1;
            StatsData.Instance.AchievementWithLevelID(ACHIEVEMENTS.Neural_Linking, 1, null, LEVEL.LEVEL_2);
			StatsData.Instance.SaveToPrefs ();
		}

		this.gameObject.SetActive(true);
		LoadItems();

		// The secret-synergy popup appears once and is held back while the FTUE runs.
		if(Globals.SecretToSynergyShown == 0 && !Globals.IsFTUEActive)
        {
			Globals.SecretToSynergyShown = 1;
			string[] btnTextKeys = {ScriptLocalization.Get("ok_text").ToUpper()};
			PopUpController.ButtonStates[] buttons = new PopUpController.ButtonStates[1];
			PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, ScriptLocalization.Get("SecretSynergy_heading"), ScriptLocalization.Get("SecretSynergy"), false, btnTextKeys, buttons, null);
		}
	}

	public void HideScreen()
    {
		this.gameObject.SetActive(false);
		UnLoadItems();
	}

	public void UpdateScreen()
    {
	}

	public void ShowPanel(string strPanelName)
    {
	}

	public void HidePanel()
    {
	}
	public string GetBackScreenName()
    {
		return string.Empty;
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
		m_MainMenuController.PopScreen();
	}

	public void OnClick(GameObject obj) {
	}

	void LoadItems()
    {
		List<ePassiveSkills> synergyList = PassiveSkills.Instance.GetMatchingTeamSkills(robotCardName);

		if(synergyList == null)
        {
			return;
		}

		// The message shows only for an empty list. A null list returns before this line, leaving
		// both the message and the grid untouched.
		no_own_synergy_msg.gameObject.SetActive(synergyList.Count <= 0);

        for(int i=0; i< synergyList.Count; i++)
        {
            GameObject synergyObj = Globals.InstantiateSynergyPack(synergyList[i], synergy_grid.transform,eCardType.SYNERGY, robotCardName).gameObject;
			synergyObj.name = "0_" + synergyObj.name;

            // Each pack has the slots robot_0 to robot_2, and the first child of each gets the
            // click handler.
            for(int j=0; j<3; j++)
            {
                Transform robot_slotTransform = Utility.FindTransform(synergyObj.transform, "robot_" + j).transform;
                if(robot_slotTransform.GetChild(0) != null)
                {
                    UIEventListener.Get(robot_slotTransform.GetChild(0).gameObject).onClick += OnRobotClick;
                }
            }
        }
        synergy_grid.GetComponent<UIGrid>().repositionNow = true;
	}

    public void OnRobotClick(GameObject obj)
    {
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);

		// The slot child's name must match an eRobotCardName member exactly, or Enum.Parse throws.
		eRobotCardName	robotName = (eRobotCardName)System.Enum.Parse(typeof(eRobotCardName), obj.name);

		// Owned robots do nothing. For others the showcase receives this screen's name as
		// prevScreen.
		if(SecureData.PlayerGameData.Instance.GetRobotCardQuantity(robotName) > 0)
        {
			return;
		}
        else
        {
			ShowCaseRobotStruct showCaseInfo = new ShowCaseRobotStruct();
			showCaseInfo.robotName = robotName;
			showCaseInfo.prevScreen = "own_robot_synergy_screen";

			m_MainMenuController.PushScreen("showcase_screen", showCaseInfo, true, true);
		}
    }

	void UnLoadItems()
    {
        // Destroys the first child until none remain, which clears the grid before the next
        // LoadItems.
        while(synergy_grid.transform.childCount > 0)
        {
            NGUITools.Destroy(synergy_grid.transform.GetChild(0).gameObject);
        }
	}

	#endregion


	// Update is called once per frame
	void Update ()
    {
	}

	/// <summary>
	/// obj must be a boxed eRobotCardName. Null keeps the current name.
	/// </summary>
	public void SetParam(object obj)
    {
		// parameter : robo card name
		if(obj != null)
        {
			eRobotCardName temp = (eRobotCardName) obj;

			if(robotCardName != temp)
            {
				cardInfo = GameProgressionController.Instance.GetOwnedRobotCardInfo(temp);
				// A name the player doesn't own becomes none. Passing the current name again skips
				// the lookup.
				robotCardName = cardInfo == null ? eRobotCardName.none : temp;
			}
		}
	}

	public object GetParam()
    {
		return robotCardName;
	}

	public void DeviceBackKeyPressed()
    {
		m_MainMenuController.PopScreen();
	}
}
