/*
 * The card rows are rebuilt from scratch on each showing, each card tap and each UpdateScreen
 * call. The team is read from GameProgressionController after the current fight's robot info is
 * set up, and the owned cards from SupportCardInfo and PlayerGameData. The boost list it edits
 * belongs to GameProgressionController and stays there when the screen is left. Back pops the
 * screen, or pushes the pre-fight screen when PopScreen returns false.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The overclock screen ("boost_support_card_screen"), from the pre-fight screen: a row per team
/// robot under m_Center/RobotList with the power cards it owns, and a "common" row with the owned
/// cards for all robots. Tapping a card assigns it to the fight's boost list, or takes it off
/// again; the pre-fight cards show the boosted ones.
/// </summary>
public class BoostSupportCardScreen : BaseScreen, IScreen
{
	public const string ScreenName = "boost_support_card_screen";
	public const string CommonRowName = "common";

	/// <summary>
	/// Set once by GetAllHandler; non-null means the handlers are wired.
	/// </summary>
	Transform m_RobotList;

	protected void Start()
	{
		base.Start();
		GetAllHandler();
	}

	void GetAllHandler()
	{
		if (m_RobotList != null)
		{
			return;
		}
		m_RobotList = m_Center.Find("RobotList");
		// Plain assignment replaces any earlier click handler instead of adding another.
		UIEventListener.Get(m_Topleft.Find("button_back").gameObject).onClick = (obj) => BackButtonPressed();
	}

	void FillCards()
	{
		// Rows are detached before Destroy, because Unity destroys objects only at frame end.
		// Without detaching, the old rows would still count as children and sit beside the new
		// ones until then.
		for (int i = m_RobotList.childCount - 1; i >= 0; i--)
		{
			GameObject row = m_RobotList.GetChild(i).gameObject;
			row.transform.parent = null;
			Destroy(row);
		}
		// One row per team robot, named by its robot name, holding that robot's owned cards.
		foreach (PlayerRobotCardInfo member in GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList)
		{
			AddRow(member.m_eRobotName.ToString(), SupportCardInfo.Instance.GetOwnedSupportCardListForRobot(member.m_eRobotName));
		}
		List<StructSupportCard> common = new List<StructSupportCard>();
		// The common row takes only owned cards whose influence type is All_Robots. An id with no
		// card detail is skipped.
		foreach (eSupportCardID id in SecureData.PlayerGameData.Instance.OwnSupportCardNameList)
		{
			StructSupportCard card = SupportCardInfo.Instance.GetSupportCardDetail(id);
			if (card != null && card.SupportCardInfluenceType == eSupportCardInfluenceType.All_Robots)
			{
				common.Add(card);
			}
		}
		AddRow(CommonRowName, common);
	}

	void AddRow(string name, List<StructSupportCard> cards)
	{
		GameObject row = new GameObject(name);
		row.transform.parent = m_RobotList;
		foreach (StructSupportCard card in cards)
		{
			// CardPressed reads the card id back from the tapped icon's object name.
			SupportCardHandler handler = Globals.InstantiateSuportCardIcon(card.SupportCardId, row.transform, eCardType.Basic);
			// The boosted marker shows whether the card is already in the fight's boost list.
			handler.transform.Find("boosted").gameObject.SetActive(GameProgressionController.Instance.BoostSupportCardNameList.Contains(card.SupportCardId));
			UIEventListener.Get(handler.gameObject).onClick = CardPressed;
		}
	}

	void CardPressed(GameObject obj)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		eSupportCardID id = (eSupportCardID)System.Enum.Parse(typeof(eSupportCardID), obj.name);
		List<eSupportCardID> boosted = GameProgressionController.Instance.BoostSupportCardNameList;
		// Remove returns false when the id was absent, so a tap toggles. With list {A}, tapping A
		// empties it, while tapping B instead gives {A, B}.
		if (!boosted.Remove(id))
		{
			boosted.Add(id);
		}
		// Rebuilding the rows brings every boosted marker up to date.
		FillCards();
	}

	public void InitScreen()
	{
	}

	public void ShowScreen(object obj, int index, int subIndex)
	{
		GetAllHandler();
		gameObject.SetActive(true);
		// The current fight's player and opponent robot info is set up before FillCards reads the
		// team list.
		GameProgressionController.Instance.SetupPlayerAndOppontRobotcardInfo(GameProgressionController.Instance.CurrentFightNumber);
		FillCards();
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
		if (!m_MainMenuController.PopScreen())
		{
			m_MainMenuController.PushScreen(MainMenuContoller.PrefightScreenName, null, false);
		}
	}

	public void DeviceBackKeyPressed()
	{
		BackButtonPressed();
	}
}
