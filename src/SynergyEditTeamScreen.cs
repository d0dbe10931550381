/*
 * Shows the owned synergy packs as a grid and lets a pick replace the player's team. Start and
 * ShowScreen both wire the UI through GetAllHandler, which does its lookups only once. ShowScreen
 * and UpdateScreen rebuild the grid from the owned-synergy list. A click on a pack turns the pack
 * object's name back into a skill and ignores packs whose robots are not all owned. Otherwise it
 * refills GameProgressionController's current player team list in place, stores and saves the
 * active synergy, and goes back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The team by synergy ("synergy_edit_team"), from the pre-fight screen's synergy panel: the
/// owned synergy packs in m_Center/SynergyGrid, each marked whether the player owns all of its
/// robots. Picking a complete one makes its robots the team and the synergy the active one, then
/// goes back to the pre-fight screen. Without packs, the store button leads to the synergy shop.
/// </summary>
public class SynergyEditTeamScreen : BaseScreen, IScreen
{
	public const string ScreenName = "synergy_edit_team";

	UIGrid m_SynergyGrid;
	Transform m_NoSynergy;

	protected void Start()
	{
		base.Start();
		GetAllHandler();
	}

	void GetAllHandler()
	{
		// A non-null grid means the lookups and click wiring are already done, so whichever of
		// Start and ShowScreen runs second returns here.
		if (m_SynergyGrid != null)
		{
			return;
		}
		m_SynergyGrid = m_Center.Find("SynergyGrid").GetComponent<UIGrid>();
		m_NoSynergy = m_Center.Find("no_synergy_text");
		UIEventListener.Get(m_Topleft.Find("button_back").gameObject).onClick = (obj) => BackButtonPressed();
		UIEventListener.Get(m_BottomRight.Find("button_store").gameObject).onClick = StorePressed;
	}

	static bool IsTeamOwned(ePassiveSkills skill)
	{
		SkillInfo info = PassiveSkills.Instance.GetSkillInfo(skill);
		// The Count check matters because TrueForAll is true on an empty list, so a skill with no
		// robots would otherwise count as owned.
		return info != null && info.robotList != null && info.robotList.Count > 0 && info.robotList.TrueForAll(robot => GameProgressionController.Instance.OwnedRobotCardNameList.Contains(robot));
	}

	void FillSynergies()
	{
		for (int i = m_SynergyGrid.transform.childCount - 1; i >= 0; i--)
		{
			GameObject pack = m_SynergyGrid.transform.GetChild(i).gameObject;
			// Destroy only takes effect at the end of the frame, so each old pack is detached
			// first; otherwise Reposition below would still lay it out together with the new
			// packs.
			pack.transform.parent = null;
			Destroy(pack);
		}
		List<ePassiveSkills> owned = SecureData.PlayerGameData.Instance.OwnedSynergyList;
		m_NoSynergy.gameObject.SetActive(owned.Count == 0);
		foreach (ePassiveSkills skill in owned)
		{
			SynergyPackHandler pack = Globals.InstantiateSynergyPack(skill, m_SynergyGrid.transform, eCardType.SYNERGY, eRobotCardName.none);
			pack.transform.Find("locked").gameObject.SetActive(!IsTeamOwned(skill));
			pack.transform.Find("active").gameObject.SetActive(SecureData.PlayerGameData.Instance.ActivePlayerSynergy == skill);
			UIEventListener.Get(pack.gameObject).onClick = SynergyPressed;
		}
		m_SynergyGrid.Reposition();
	}

	void SynergyPressed(GameObject obj)
	{
		// The pack object's name must be an ePassiveSkills name, because Enum.Parse throws on any
		// other name.
		ePassiveSkills skill = (ePassiveSkills)System.Enum.Parse(typeof(ePassiveSkills), obj.name);
		if (!IsTeamOwned(skill))
		{
			return;
		}
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		List<PlayerRobotCardInfo> team = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList;
		// The team is rewritten inside GameProgressionController's own list, and
		// TagTeamController.Awake builds the player's fighters from this list in this robot order.
		team.Clear();
		foreach (eRobotCardName robot in PassiveSkills.Instance.GetSkillInfo(skill).robotList)
		{
			team.Add(GameProgressionController.Instance.GetOwnedRobotCardInfo(robot));
		}
		SecureData.PlayerGameData.Instance.ActivePlayerSynergy = skill;
		SecureData.PlayerGameData.Instance.SaveToPrefs();
		BackButtonPressed();
	}

	void StorePressed(GameObject obj)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		m_MainMenuController.PushScreen("shop_screen", ShopScreen.ShopType.synergyPacks, true, true);
	}

	public void InitScreen()
	{
	}

	public void ShowScreen(object obj, int index, int subIndex)
	{
		GetAllHandler();
		gameObject.SetActive(true);
		FillSynergies();
	}

	public void HideScreen()
	{
		gameObject.SetActive(false);
	}

	public void UpdateScreen()
	{
		FillSynergies();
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
		// When there is no screen to pop, the pre-fight screen is pushed instead, so the player
		// lands either on the previous screen or on the pre-fight screen.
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
