using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

/// <summary>
/// The rewards for a won fight, ladder or tier ("FightRewardScreen"), of the catagery in
/// FightRewardSystem.m_eCurrentRewardType: a row per reward under m_Center/RewardGrid. The claim
/// button hands them over and goes on: after a tier's rewards to the tier select screen, after a
/// ladder's to the ladder screen (or, when the tier is done too, its closing animation), else to
/// the screen the fight's end asked for (the screen's param), else the next fight.
/// </summary>
public class FightRewardScreen : BaseScreen, IScreen
{
	public const string ScreenName = "FightRewardScreen";

	UIGrid m_RewardGrid;
	eFightRewardCatagery m_Catagery = eFightRewardCatagery.None;
	string m_NextScreen;

	protected void Start()
	{
		base.Start();
		GetAllHandler();
	}

	void GetAllHandler()
	{
		if (m_RewardGrid != null)
		{
			return;
		}
		m_RewardGrid = m_Center.Find("RewardGrid").GetComponent<UIGrid>();
		UIEventListener.Get(m_BottomRight.Find("button_claim").gameObject).onClick = ClaimPressed;
	}

	static string GetRewardName(StructFightReward reward)
	{
		switch (reward.m_eRewardType)
		{
			case eRewardTypes.RobotCard:
				return ScriptLocalization.Get(reward.m_eRobotCardName + "_name");
			case eRewardTypes.SupportCard:
				return ScriptLocalization.Get(reward.m_eSupportCardName.ToString());
			case eRewardTypes.Buff:
				return ScriptLocalization.Get(reward.m_eBuffType + "_title");
		}
		return ScriptLocalization.Get(reward.m_eRewardType.ToString());
	}

	void FillRewards()
	{
		for (int i = m_RewardGrid.transform.childCount - 1; i >= 0; i--)
		{
			GameObject row = m_RewardGrid.transform.GetChild(i).gameObject;
			row.transform.parent = null;
			Destroy(row);
		}
		List<StructFightReward> rewards = FightRewardSystem.Instance.GetRewardList(m_Catagery);
		for (int i = 0; i < rewards.Count; i++)
		{
			GameObject row = new GameObject("reward_" + (i + 1));
			row.transform.parent = m_RewardGrid.transform;
			row.transform.Find("title").GetComponent<UILabel>().text = GetRewardName(rewards[i]);
			row.transform.Find("quantity").GetComponent<UILabel>().text = "x" + (int)rewards[i].m_iQuantity;
		}
		m_RewardGrid.Reposition();
	}

	void ClaimPressed(GameObject obj)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		FightRewardSystem.Instance.ClaimRewards(m_Catagery);
		FightRewardSystem.Instance.m_eCurrentRewardType = eFightRewardCatagery.None;
		if (m_Catagery == eFightRewardCatagery.TierReward)
		{
			m_MainMenuController.PushScreen(MainMenuContoller.TierSelectScreenName, null, false);
		}
		else if (m_Catagery == eFightRewardCatagery.LadderReward && Globals.m_eFightEndStatus == eFightEndStatus.TIER_COMPLETED)
		{
			m_MainMenuController.ShowLadderAnimation();
		}
		else if (m_Catagery == eFightRewardCatagery.LadderReward)
		{
			m_MainMenuController.PushScreen(LadderScreen.ScreenName, null, false);
		}
		else
		{
			m_MainMenuController.ShowFightEndScreen(string.IsNullOrEmpty(m_NextScreen) ? MainMenuContoller.PrefightScreenName : m_NextScreen);
		}
	}

	public void InitScreen()
	{
	}

	public void ShowScreen(object obj, int index, int subIndex)
	{
		GetAllHandler();
		gameObject.SetActive(true);
		m_Catagery = FightRewardSystem.Instance.m_eCurrentRewardType;
		m_NextScreen = obj as string;
		FillRewards();
	}

	public void HideScreen()
	{
		gameObject.SetActive(false);
	}

	public void UpdateScreen()
	{
		FillRewards();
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
		ClaimPressed(null);
	}

	public void DeviceBackKeyPressed()
	{
		BackButtonPressed();
	}
}
