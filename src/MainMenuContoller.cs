using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the menu scene's screens. Every IScreen under this object is registered under its
/// GameObject's name ("deck_screen", "shop_screen", ...). PushScreen shows a screen by name and
/// can keep the one it covers on a back stack; PopScreen goes back to it with the index and
/// sub-index it reported. The device back key goes to the screen on top.
/// </summary>
public class MainMenuContoller : MonoBehaviour
{
	public const string FirstScreenName = "landing_screen";
	public const string EditBuffScreenName = "edit_buff_screen";
	public const string EditTeamScreenName = "edit_team_screen";
	public const string TierSelectScreenName = "tier_selection_screen";
	public const string PrefightScreenName = "prefight_screen";
	public const string UpgradeCardScreenName = "upgrade_card_screen";
	public const string RechargeScreenName = "recharge_robot_screen";

	class ScreenEntry
	{
		public string m_Name;
		public object m_Param;
		public int m_Index;
		public int m_SubIndex;

		public ScreenEntry(string name, object param, int index, int subIndex)
		{
			m_Name = name;
			m_Param = param;
			m_Index = index;
			m_SubIndex = subIndex;
		}
	}

	public static MainMenuContoller Instance;

	public InboxRewardScreen obj_InboxRewardScreen;
	public TierTauntScreen m_TierTauntScreen;
	public GameObject m_VFXCamera;
	public GameObject m_UserDataBar;
	public GameObject[] m_MenuBgs;

	[HideInInspector]
	public bool bShowFightBtnOnRechargeScreen = true;

	/// <summary>
	/// Names that links use for a tab of a registered screen: the screen and the tab it shows when
	/// pushed without a param.
	/// </summary>
	static readonly Dictionary<string, KeyValuePair<string, object>> s_ScreenAliases = new Dictionary<string, KeyValuePair<string, object>>
	{
		{ "synergy_screen", new KeyValuePair<string, object>("deck_screen", DeckScreen.DeckType.deckSynergyTeam) },
	};

	Dictionary<string, IScreen> m_Screens = new Dictionary<string, IScreen>();
	Stack<ScreenEntry> m_BackStack = new Stack<ScreenEntry>();
	IScreen m_CurrentScreen;
	object m_CurrentParam;
	string m_CurrentScreenName = string.Empty;
	ScreenAppear m_ScreenAppearedThrough = ScreenAppear.THROUGH_PUSH;
	bool m_bReady;

	public string CurrentScreenName
	{
		get { return m_CurrentScreenName; }
	}

	public ScreenAppear ScreenAppearedThrough
	{
		get { return m_ScreenAppearedThrough; }
	}

	public static string GetPopScreen()
	{
		if (Instance == null)
		{
			return string.Empty;
		}
		return Instance.GetPreviousScreen();
	}

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Registers the screens under this object. Their own Start runs on the first frame while they
	/// are all active; after that they and the overlays are hidden and the first screen is shown:
	/// the tutorial's step while it is on, else the screen the fight asked for
	/// (Globals.MenuScreenToShow), after the won fight's own rewards when it has some, else the
	/// landing screen.
	/// </summary>
	IEnumerator Start()
	{
		RegisterScreens();
		FtueController.Instance.SetMenuController(this);
		yield return null;
		foreach (IScreen screen in m_Screens.Values)
		{
			((MonoBehaviour)screen).gameObject.SetActive(false);
		}
		if (m_TierTauntScreen != null)
		{
			m_TierTauntScreen.gameObject.SetActive(false);
		}
		if (obj_InboxRewardScreen != null)
		{
			obj_InboxRewardScreen.gameObject.SetActive(false);
		}
		m_bReady = true;
		if (Globals.IsFTUEActive)
		{
			FtueController.Instance.ProcessCheckPoint();
		}
		else
		{
			string first = string.IsNullOrEmpty(Globals.MenuScreenToShow) ? FirstScreenName : Globals.MenuScreenToShow;
			Globals.MenuScreenToShow = string.Empty;
			if (FightRewardSystem.Instance.m_eCurrentRewardType == eFightRewardCatagery.FightReward && FightRewardSystem.Instance.isThereAnyRewardForThisCatagery(eFightRewardCatagery.FightReward))
			{
				PushScreen(FightRewardScreen.ScreenName, first, false);
			}
			else
			{
				ShowFightEndScreen(first);
			}
		}
	}

	/// <summary>
	/// Shows the screen a fight's end asked for. After a tier's last fight the pre-fight screen
	/// first plays the defeated team out, as the ladder screen has it do after a ladder's.
	/// </summary>
	public void ShowFightEndScreen(string screenName)
	{
		if (screenName == TierSelectScreenName && Globals.m_eFightEndStatus == eFightEndStatus.TIER_COMPLETED)
		{
			((PreFightScreen)GetScreen(PrefightScreenName)).ShowScreenAnimation();
		}
		else
		{
			PushScreen(screenName, null, false);
		}
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// The device back key goes to the popup while one is up, else to the screen on top.
	/// </summary>
	void Update()
	{
		if (!m_bReady || !Input.GetKeyDown(KeyCode.Escape))
		{
			return;
		}
		if (PopUpController.Instance.m_IsPopUpActive)
		{
			PopUpController.Instance.DeviceBackKeyPressed();
		}
		else if (QuestMenuController.Instance != null && QuestMenuController.Instance.AnyPanelOpened())
		{
			QuestMenuController.Instance.ClosePanelOnBackKey();
		}
		else if (m_CurrentScreen != null)
		{
			m_CurrentScreen.DeviceBackKeyPressed();
		}
	}

	void RegisterScreens()
	{
		foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>(true))
		{
			IScreen screen = behaviour as IScreen;
			if (screen == null)
			{
				continue;
			}
			BaseScreen baseScreen = behaviour as BaseScreen;
			if (baseScreen != null)
			{
				baseScreen.m_MainMenuController = this;
			}
			if (behaviour is TierTauntScreen)
			{
				if (m_TierTauntScreen == null)
				{
					m_TierTauntScreen = (TierTauntScreen)behaviour;
				}
				continue;
			}
			m_Screens[behaviour.gameObject.name] = screen;
		}
		if (obj_InboxRewardScreen == null)
		{
			InboxRewardScreen[] inbox = GetComponentsInChildren<InboxRewardScreen>(true);
			if (inbox.Length > 0)
			{
				obj_InboxRewardScreen = inbox[0];
			}
		}
	}

	IScreen GetScreen(string screenName)
	{
		IScreen screen;
		if (screenName != null && m_Screens.TryGetValue(screenName, out screen))
		{
			return screen;
		}
		return null;
	}

	/// <summary>
	/// Shows the named screen with param. With bAddToBackStack the covered screen is kept so
	/// PopScreen returns to it; without, the covered screen is left behind. With bHideCurrent the
	/// covered screen is hidden, else it stays shown under the new one; the screen on show pushed
	/// again is hidden first, so it is shown afresh. An alias name shows its screen's tab.
	/// </summary>
	public void PushScreen(string screenName, object param = null, bool bAddToBackStack = true, bool bHideCurrent = true)
	{
		KeyValuePair<string, object> alias;
		if (screenName != null && s_ScreenAliases.TryGetValue(screenName, out alias))
		{
			screenName = alias.Key;
			param = param ?? alias.Value;
		}
		IScreen next = GetScreen(screenName);
		if (next == null)
		{
			Debug.LogError("MainMenuContoller: no screen named " + screenName);
			return;
		}
		if (m_CurrentScreen != null)
		{
			if (bAddToBackStack)
			{
				m_BackStack.Push(new ScreenEntry(m_CurrentScreenName, m_CurrentParam, m_CurrentScreen.GetIndex(), m_CurrentScreen.GetSubIndex()));
			}
			if (bHideCurrent)
			{
				LeaveCurrentScreen();
			}
		}
		m_CurrentScreen = next;
		m_CurrentScreenName = screenName;
		m_CurrentParam = param;
		m_ScreenAppearedThrough = ScreenAppear.THROUGH_PUSH;
		next.ShowScreen(param, 0, 0);
	}

	/// <summary>
	/// Goes back to the screen under the current one; false when there is none.
	/// </summary>
	public bool PopScreen()
	{
		if (m_BackStack.Count == 0)
		{
			return false;
		}
		ScreenEntry entry = m_BackStack.Pop();
		IScreen previous = GetScreen(entry.m_Name);
		if (previous == null)
		{
			return false;
		}
		if (m_CurrentScreen != null && m_CurrentScreen != previous)
		{
			LeaveCurrentScreen();
		}
		m_CurrentScreen = previous;
		m_CurrentScreenName = entry.m_Name;
		m_CurrentParam = entry.m_Param;
		m_ScreenAppearedThrough = ScreenAppear.THROUGH_POP;
		previous.ShowScreen(entry.m_Param, entry.m_Index, entry.m_SubIndex);
		return true;
	}

	void LeaveCurrentScreen()
	{
		m_CurrentScreen.HideScreen();
		if (m_CurrentScreenName == RechargeScreenName)
		{
			bShowFightBtnOnRechargeScreen = true;
		}
	}

	/// <summary>
	/// The name of the screen a pop would return to, or an empty string.
	/// </summary>
	public string GetPreviousScreen()
	{
		if (m_BackStack.Count == 0)
		{
			return string.Empty;
		}
		return m_BackStack.Peek().m_Name;
	}

	public IScreen GetEditTeamObj()
	{
		return GetScreen(EditTeamScreenName);
	}

	public void NavigateToEditBuffScreen()
	{
		PushScreen(EditBuffScreenName, null, true, true);
	}

	/// <summary>
	/// Loads the fight: the exhibition's arena in exhibition mode, else the current ladder's, through
	/// the "Loading" scene.
	/// </summary>
	public void NavigateToIngame()
	{
		eArena arena = GameProgressionController.Instance.GetCurrentLaddetData().m_eArena;
		if (Globals.CurrentGameMode == eGameModes.EXHIBITION && DailyExhibitionSystem.Instance.CurrentExhibition != null)
		{
			arena = DailyExhibitionSystem.Instance.CurrentExhibition.Arena;
			Exhibition.SetExhibitionInTransist(DailyExhibitionSystem.Instance.CurrentExhibition);
		}
		Globals.NextLeveltoLoad = arena.ToString();
		Application.LoadLevel("Loading");
	}

	public void HandleVFXCamera(bool bShow)
	{
		if (m_VFXCamera != null)
		{
			m_VFXCamera.SetActive(bShow);
		}
	}

	public void HideUserDataBar()
	{
		if (m_UserDataBar != null)
		{
			m_UserDataBar.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the background of the given tier (m_MenuBgs[tier]) and hides the others.
	/// </summary>
	public void UpdateMenuBg(int tier)
	{
		for (int i = 0; i < m_MenuBgs.Length; i++)
		{
			if (m_MenuBgs[i] != null)
			{
				m_MenuBgs[i].SetActive(i == tier);
			}
		}
	}

	/// <summary>
	/// The tutorial's tier intro on the tier select screen, when it is the one shown: once the tier
	/// cards have slid in, the unlocked tier's card plays its unlock animation and the tutorial shows
	/// its first message.
	/// </summary>
	public void PlayTierIntroAnim()
	{
		TierSelectScreen tierSelect = GetScreen(TierSelectScreenName) as TierSelectScreen;
		if (tierSelect != null && m_CurrentScreen == (IScreen)tierSelect)
		{
			GetTierCardsTween(tierSelect).AddOnFinished(TierIntroCardsIn);
		}
	}

	TweenPosition GetTierCardsTween(TierSelectScreen tierSelect)
	{
		return tierSelect.m_Center.Find("TierCardsList/Scroll View/Grid").GetComponent<TweenPosition>();
	}

	void TierIntroCardsIn()
	{
		TierSelectScreen tierSelect = (TierSelectScreen)GetScreen(TierSelectScreenName);
		GetTierCardsTween(tierSelect).RemoveOnFinished(new EventDelegate(TierIntroCardsIn));
		tierSelect.animCard.PlayUnlockAnimation();
		FtueController.Instance.checkpoint_0_1a();
	}

	public void ShowTierTaunt(string title, string msg)
	{
		m_TierTauntScreen.ShowTauntMsg(title, msg);
	}

	public void ShowBottomTierTaunt(string title, string msg)
	{
		m_TierTauntScreen.ShowBottomTauntMsg(title, msg);
	}

	public void HideTierTaunt()
	{
		if (m_TierTauntScreen != null)
		{
			m_TierTauntScreen.HideScreen();
		}
	}

	public bool IsTierTauntActive()
	{
		return m_TierTauntScreen != null && m_TierTauntScreen.gameObject.activeSelf && m_TierTauntScreen.bTauntActive;
	}

	public void CloseTierTaunt()
	{
		m_TierTauntScreen.CloseTaunt(null);
	}

	public void ShowInboxRewardScreen()
	{
		obj_InboxRewardScreen.gameObject.SetActive(true);
	}

	public void AnimateCardFtueRankUpinPrefight()
	{
		PreFightScreen prefight = GetScreen(PrefightScreenName) as PreFightScreen;
		if (prefight != null)
		{
			prefight.AnimateCardFtueRankUp();
		}
	}

	public void AnimateFtueUpgradeBtnInUpgradeScreen()
	{
		UpgradeCardScreen upgrade = GetScreen(UpgradeCardScreenName) as UpgradeCardScreen;
		if (upgrade != null)
		{
			upgrade.AnimateFtueUpgradeBtn();
		}
	}

	/// <summary>
	/// While the tutorial waits for its own back button over the edit team screen, the screen takes
	/// no touches: its buttons, drag items and touch colliders are switched off.
	/// </summary>
	public void BlockTouchInEditTeamInFtue()
	{
		GameObject screen = ((MonoBehaviour)GetEditTeamObj()).gameObject;
		foreach (UIButton button in screen.GetComponentsInChildren<UIButton>(true))
		{
			button.isEnabled = false;
		}
		foreach (UIDragDropItem item in screen.GetComponentsInChildren<UIDragDropItem>(true))
		{
			item.enabled = false;
		}
		foreach (Collider touchArea in screen.GetComponentsInChildren<Collider>(true))
		{
			touchArea.enabled = false;
		}
	}

	/// <summary>
	/// After a tier's last fight: the ladder screen plays its rows out, then the tier unlock screen.
	/// </summary>
	public void ShowLadderAnimation()
	{
		PushScreen(LadderScreen.ScreenName, null, false);
		((LadderScreen)GetScreen(LadderScreen.ScreenName)).PlayLadderAnimation();
	}

	public void HideLadderScreenQuestInfo()
	{
		((LadderScreen)GetScreen(LadderScreen.ScreenName)).HideQuestInfo();
	}
}
