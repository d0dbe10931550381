using System;
using UnityEngine;
using I2.Loc;

/// <summary>
/// The circuits of the picked tier ("ladder_screen"): a row per ladder under m_Center/LadderList,
/// named after its eLadders value, with a child per fight ("Fight_1", ...) whose sprite tells won,
/// current or locked. Tapping a ladder's current fight makes it the fight being played and pushes
/// the pre-fight screen. Shown after a ladder's last fight, it first lets the pre-fight screen
/// play the defeated team out; after a tier's last fight the rows play out and the tier unlock
/// screen follows.
/// </summary>
public class LadderScreen : BaseScreen, IScreen
{
	public const string ScreenName = "ladder_screen";
	public const string FightWonSprite = "fight_won";
	public const string FightCurrentSprite = "fight_current";
	public const string FightLockedSprite = "fight_locked";

	Transform m_LadderList;
	Transform m_QuestInfo;
	UILabel m_QuestInfoLabel;
	UILabel m_TierTitle;
	eTiers m_Tier;
	bool m_bLadderEndShown;

	protected void Start()
	{
		base.Start();
		GetAllHandler();
	}

	void GetAllHandler()
	{
		if (m_LadderList != null)
		{
			return;
		}
		m_LadderList = m_Center.Find("LadderList");
		m_TierTitle = m_Topleft.Find("tier_title").GetComponent<UILabel>();
		m_QuestInfo = m_TopRight.Find("QuestInfo");
		m_QuestInfoLabel = m_QuestInfo.Find("label").GetComponent<UILabel>();
		UIEventListener.Get(m_Topleft.Find("button_back").gameObject).onClick = (obj) => BackButtonPressed();
	}

	/// <summary>
	/// The fight a ladder is played from: where play stands in it, else the furthest fight of the
	/// unlocked ladder, else the first fight of a won ladder; -1 while the ladder is locked.
	/// </summary>
	public static int GetPlayableFight(eTiers tier, int ladder)
	{
		SecureData.PlayerGameData data = SecureData.PlayerGameData.Instance;
		int t = (int)tier;
		if (t > data.m_UnlockedTier || (t == data.m_UnlockedTier && ladder > data.m_UnlockedLadder))
		{
			return -1;
		}
		if (t == data.m_PlayingTier && ladder == data.m_PlayingLadder)
		{
			return data.m_CurrentFight;
		}
		if (t == data.m_UnlockedTier && ladder == data.m_UnlockedLadder)
		{
			return data.m_LastFightOfLastUnlockedLaddder;
		}
		return 0;
	}

	static bool IsLadderWon(eTiers tier, int ladder)
	{
		SecureData.PlayerGameData data = SecureData.PlayerGameData.Instance;
		return (int)tier < data.m_UnlockedTier || ((int)tier == data.m_UnlockedTier && ladder < data.m_UnlockedLadder);
	}

	void FillLadders()
	{
		for (int i = 0; i < m_LadderList.childCount; i++)
		{
			m_LadderList.GetChild(i).gameObject.SetActive(false);
		}
		StructTierInfo tierInfo = GameProgressionController.Instance.GetCurrentTierData();
		for (int ladder = 0; ladder < tierInfo.m_ListLadderInfo.Count; ladder++)
		{
			Transform row = m_LadderList.Find(((eLadders)ladder).ToString());
			row.gameObject.SetActive(true);
			row.Find("name").GetComponent<UILabel>().text = string.Format(ScriptLocalization.Get("circuit_no"), ladder + 1);
			int playable = GetPlayableFight(m_Tier, ladder);
			bool won = IsLadderWon(m_Tier, ladder);
			StructLadderInfo ladderInfo = tierInfo.m_ListLadderInfo[ladder];
			for (int fight = 0; fight < ladderInfo.m_iNoOfFights; fight++)
			{
				Transform fightObj = row.Find("Fight_" + (fight + 1));
				fightObj.gameObject.SetActive(true);
				string state = FightLockedSprite;
				if (fight == playable)
				{
					state = FightCurrentSprite;
				}
				else if (playable >= 0 && (fight < playable || won))
				{
					state = FightWonSprite;
				}
				fightObj.GetComponent<UISprite>().spriteName = state;
				UIEventListener.Get(fightObj.gameObject).onClick = FightPressed;
			}
		}
	}

	void FightPressed(GameObject obj)
	{
		int ladder = (int)(eLadders)Enum.Parse(typeof(eLadders), obj.transform.parent.name);
		int fight = int.Parse(obj.name.Substring("Fight_".Length)) - 1;
		if (fight != GetPlayableFight(m_Tier, ladder))
		{
			return;
		}
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		SecureData.PlayerGameData data = SecureData.PlayerGameData.Instance;
		data.m_PlayingTier = (int)m_Tier;
		data.m_PlayingLadder = ladder;
		data.m_CurrentFight = fight;
		data.SaveToPrefs();
		GameProgressionController.Instance.UpdateCurrentLadderData(ladder);
		Globals.CurrentGameMode = eGameModes.LADDER;
		m_MainMenuController.PushScreen(MainMenuContoller.PrefightScreenName);
	}

	/// <summary>
	/// After the last fight of a tier: the won rows fade and the tier unlock screen follows.
	/// </summary>
	public void PlayLadderAnimation()
	{
		TweenAlpha fade = m_LadderList.GetComponent<TweenAlpha>();
		fade.ResetToBeginning();
		fade.PlayForward();
		if (Globals.m_eFightEndStatus == eFightEndStatus.TIER_COMPLETED)
		{
			Invoke("ShowTierUnlock", fade.duration);
		}
	}

	void ShowTierUnlock()
	{
		m_MainMenuController.PushScreen("tier_unlock_screen", null, false);
	}

	public void HideQuestInfo()
	{
		m_QuestInfo.gameObject.SetActive(false);
	}

	public void InitScreen()
	{
	}

	/// <summary>
	/// Shows the tier picked on the tier select screen (or by a quest), else the one being played.
	/// </summary>
	public void ShowScreen(object obj, int index, int subIndex)
	{
		GetAllHandler();
		gameObject.SetActive(true);
		eTiers picked = GameProgressionController.Instance.m_TempSelectedTier;
		m_Tier = (picked != eTiers.INVALID_INDEX) ? picked : (eTiers)(int)SecureData.PlayerGameData.Instance.m_PlayingTier;
		GameProgressionController.Instance.LoadTierData(m_Tier);
		m_MainMenuController.UpdateMenuBg((int)m_Tier);
		m_TierTitle.text = ScriptLocalization.Get(m_Tier.ToString().ToLower() + "_text");
		QuestSet set = QuestSystem.ActiveSet;
		m_QuestInfo.gameObject.SetActive(set != null);
		if (set != null)
		{
			m_QuestInfoLabel.text = set.NoOfQuestsCompleted + "/" + set.NoOfQuest;
		}
		FillLadders();
		if (Globals.m_eFightEndStatus == eFightEndStatus.LADDER_COMPLETED && !m_bLadderEndShown)
		{
			m_bLadderEndShown = true;
			m_MainMenuController.transform.Find(MainMenuContoller.PrefightScreenName).GetComponent<PreFightScreen>().ShowScreenAnimation();
		}
	}

	public void HideScreen()
	{
		CancelInvoke("ShowTierUnlock");
		gameObject.SetActive(false);
	}

	public void UpdateScreen()
	{
		FillLadders();
	}

	public void ShowPanel(string strPanelName)
	{
	}

	public void HidePanel()
	{
	}

	public string GetBackScreenName()
	{
		return MainMenuContoller.TierSelectScreenName;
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
		if (!m_MainMenuController.PopScreen())
		{
			m_MainMenuController.PushScreen(MainMenuContoller.TierSelectScreenName, null, false);
		}
	}

	public void DeviceBackKeyPressed()
	{
		BackButtonPressed();
	}
}
