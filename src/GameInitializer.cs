using System;
using UnityEngine;
using ZalreLia.NewsFeedPlugin;

/// <summary>
/// The menu scene's start-up object: brings up the game systems the menu relies on, knows whether
/// the screen has a notch, and fetches the news feeds. CreateMenuScene builds the "GameMenu" scene.
/// </summary>
public class GameInitializer : MonoBehaviour
{
	public const float NotchAspectRatio = 2f;
	public const string PopUpRootName = "UI Root (2D)";
	public const string MenuRootName = "UI Root (Menu)";

	public static GameInitializer Instance;

	public static bool HasNotch;

	/// <summary>
	/// The screens the menu pushes by name, each an IScreen on a child of the menu controller named
	/// after it.
	/// </summary>
	static readonly string[] s_ScreenNames =
	{
		MainMenuContoller.FirstScreenName,
		MainMenuContoller.TierSelectScreenName,
		MainMenuContoller.PrefightScreenName,
		"shop_screen",
		"deck_screen",
		MainMenuContoller.UpgradeCardScreenName,
		"showcase_screen",
		"own_robot_synergy_screen",
		"energy_buy_screen",
		MainMenuContoller.RechargeScreenName,
		"news_feed_screen",
		"setting_screen",
		MainMenuContoller.EditBuffScreenName,
		"tier_unlock_screen",
		LadderScreen.ScreenName,
		MainMenuContoller.EditTeamScreenName,
		SynergyEditTeamScreen.ScreenName,
		BoostSupportCardScreen.ScreenName,
		FightRewardScreen.ScreenName,
		"free_energy_screen",
		"smart_system_screen",
		"achievement_screen",
		"coins_buy_screen",
		"free_coins_screen",
	};

	static readonly Type[] s_ScreenTypes =
	{
		typeof(LandingScreen),
		typeof(TierSelectScreen),
		typeof(PreFightScreen),
		typeof(ShopScreen),
		typeof(DeckScreen),
		typeof(UpgradeCardScreen),
		typeof(ShowCaseScreen),
		typeof(OwnRobotSynergyScreen),
		typeof(EnergyBuyScreen),
		typeof(RechargeRobotScreen),
		typeof(NewsFeedScreen),
		typeof(SettingScreen),
		typeof(EditBuffScreen),
		typeof(TierUnlockScreen),
		typeof(LadderScreen),
		typeof(EditTeamScreen),
		typeof(SynergyEditTeamScreen),
		typeof(BoostSupportCardScreen),
		typeof(FightRewardScreen),
		typeof(FreeEnergyScreen),
		typeof(SmartSystemScreen),
		typeof(AchievementScreen),
		typeof(CoinsBuyScreen),
		typeof(FreeCoinsScreen),
	};

	void Awake()
	{
		Instance = this;
		HasNotch = (float)Screen.width / Screen.height >= NotchAspectRatio;
		if (GameProgressionController.Instance.m_controller == null)
		{
			GameProgressionController.Instance.m_controller = PlaylistController.InstanceByName("PlaylistController");
		}
		FtueController.Instance.LoadOnLaunch();
		FtueSetup.OnMenuLaunch();
		SmartSystem.Init();
		SmartSystem.Instance.ResetRecentlyChecked();
	}

	void Start()
	{
		AchievementsController.Init();
		QuestSystem.Instance.ActivateSection((int)SecureData.PlayerGameData.Instance.m_PlayingTier);
		AdmonetizationRewardSystem.Init();
		DailyExhibitionSystem.Init();
		GetNewsFeeds();
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void GetNewsFeeds()
	{
		NewsFeedManager.GetUpdatedNewsFeedList(feeds =>
		{
			NewsFeedScreen.SetNewsFeeds(feeds);
			InboxRewardScreen.CountRewards();
		});
	}

	/// <summary>
	/// The "GameMenu" scene: the start-up object, the quest menu, the tutorial overlay, the two
	/// banners, the menu controller with every screen (all active, so their Start runs on the first
	/// frame) and the popup under its own 2D root, which outlives scene loads.
	/// </summary>
	public static void CreateMenuScene()
	{
		Globals.m_ActiveController = eAcitveControllerType.MAIN;
		new GameObject("GameInitializer").AddComponent<GameInitializer>();

		GameObject menuRoot = new GameObject(MenuRootName);
		menuRoot.AddComponent<UIRoot>();
		AddChild(menuRoot, "QuestMenu").AddComponent<QuestMenuController>();
		GameObject ftueMenu = AddChild(menuRoot, "FtueMenu");
		ftueMenu.AddComponent<FtueMenu>();
		ftueMenu.AddComponent<FtueAnchorReset>();
		FtueSetup.BuildMenu(ftueMenu);
		GameObject dropDown = AddChild(menuRoot, "DropDownNotification");
		dropDown.AddComponent<DropDownNotification>();
		dropDown.AddComponent<DropDownNotificationConroller>();
		GameObject questNotification = AddChild(menuRoot, "QuestNotification");
		questNotification.AddComponent<QuestNotification>();
		questNotification.AddComponent<QuestNotificationConroller>();

		GameObject menu = AddChild(menuRoot, "MainMenu");
		menu.AddComponent<MainMenuContoller>();
		for (int i = 0; i < s_ScreenNames.Length; i++)
		{
			GameObject screen = AddChild(menu, s_ScreenNames[i]);
			if (s_ScreenTypes[i] == typeof(TierSelectScreen))
			{
				BuildTierSelectScreen(screen);
			}
			else if (s_ScreenTypes[i] == typeof(ShowCaseScreen))
			{
				BuildShowCaseScreen(screen);
			}
			else if (s_ScreenTypes[i] == typeof(ShopScreen))
			{
				BuildShopScreen(screen);
			}
			else
			{
				screen.AddComponent(s_ScreenTypes[i]);
			}
		}
		AddChild(menu, "inbox_reward_screen").AddComponent<InboxRewardScreen>();
		BuildSettingScreen(menu.transform.Find("setting_screen").GetComponent<SettingScreen>());
		BuildPreFightScreen(menu.transform.Find(MainMenuContoller.PrefightScreenName).GetComponent<PreFightScreen>());
		CollectionScreenLayout.Build(menu);

		if (!HasPopUpRoot())
		{
			GameObject popUpRoot = new GameObject(PopUpRootName);
			popUpRoot.AddComponent<UIRoot>();
			UnityEngine.Object.DontDestroyOnLoad(popUpRoot);
		}
		PopUpController.Init();
		TweenScale popUpTween = PopUpController.Instance.transform.Find("Center").GetComponent<TweenScale>();
		popUpTween.from = Vector3.zero;
		popUpTween.enabled = false;

		GameObject assetBundles = new GameObject("AssetBundles");
		assetBundles.AddComponent<AssetBundleUnload>();
		assetBundles.AddComponent<AssetBundleUpdater>();

		GameObject debugTools = new GameObject("DebugTools");
		AddChild(debugTools, "NavigationController").AddComponent<NavigationController>();
		AddChild(debugTools, "cheatConsole").AddComponent<cheatConsole>();

		URFMoreGamesNew moreGames = AddChild(menu.transform.Find(MainMenuContoller.FirstScreenName).GetComponent<LandingScreen>().m_Center.gameObject, "more_games").AddComponent<URFMoreGamesNew>();
		EventDelegate.Add(moreGames.MoreGameBtn.AddComponent<UIButton>().onClick, moreGames.OnClick);
		QuestMenuPrefabs.Build(menuRoot.transform.Find("QuestMenu").gameObject);
		NewsFeedScreenButtons.Build(menu.transform.Find("news_feed_screen").gameObject);
	}

	/// <summary>
	/// The tier select screen with its 2D overlay, its taunt overlay, one card per tier (each button
	/// named after its eTiers value, calling CardSelected) and the back button.
	/// </summary>
	static void BuildTierSelectScreen(GameObject screen)
	{
		TierSelectScreen tierSelect = screen.AddComponent<TierSelectScreen>();
		tierSelect.tier2DSelObj = AddChild(screen, "Tier2DSelect").AddComponent<Tier2DSelectScreen>();
		AnimateCards_1 cards = tierSelect.mainTierCards.AddComponent<AnimateCards_1>();
		Transform grid = tierSelect.m_Center.Find("TierCardsList/Scroll View/Grid");
		cards.m_Cards = new GameObject[(int)eTiers.MAX_TIERS];
		for (int i = 0; i < cards.m_Cards.Length; i++)
		{
			GameObject card = AddChild(grid.gameObject, ((eTiers)i).ToString());
			card.AddComponent<UIButton>().onClick.Add(new EventDelegate(tierSelect, "CardSelected"));
			cards.m_Cards[i] = card;
		}
		tierSelect.animCard = cards;
		AddChild(screen, "tier_taunt_screen").AddComponent<TierTauntScreen>();
		GameObject back = tierSelect.m_Topleft.Find("button_back").gameObject;
		back.AddComponent<UIButton>().onClick.Add(new EventDelegate(tierSelect, "BackButtonPressed"));
	}

	/// <summary>
	/// The showcase with its three buy buttons, each the first child of its price group and named
	/// after the way it pays.
	/// </summary>
	static void BuildShowCaseScreen(GameObject screen)
	{
		ShowCaseScreen showCase = screen.AddComponent<ShowCaseScreen>();
		foreach (string group in new string[] { "0_iap_buy", "1_digi_buy", "2_gold_buy" })
		{
			AddChild(showCase.m_BottomRight.Find(group).gameObject, group.Substring(2) + "_button");
		}
	}

	/// <summary>
	/// The settings screen's five tab roots under its centre: the setting tab with the sliders (wired
	/// to the screen's volume handlers), the damage and video toggles, the Facebook button and the
	/// device id; the language tab with its ten buttons; the social tab's links; the about and help
	/// scroll lists.
	/// </summary>
	static void BuildSettingScreen(SettingScreen setting)
	{
		Transform center = setting.m_Center;
		foreach (string root in new string[] { "setting_root", "Language_root", "About_root", "Social_root", "Help_root" })
		{
			setting.transform.Find(root).parent = center;
		}
		GameObject settingRoot = center.Find("setting_root").gameObject;
		EventDelegate.Add(AddChild(settingRoot, "SliderMusic").AddComponent<UISlider>().onChange, setting.OnValueChangeForMusicSlider);
		EventDelegate.Add(AddChild(settingRoot, "SliderSfx").AddComponent<UISlider>().onChange, setting.OnValueChangeForSfxSlider);
		foreach (string child in new string[] { "Damage", "EnableVideo", "FaceBookButton", "DeviceId" })
		{
			AddChild(settingRoot, child);
		}
		foreach (string tab in new string[] { "1_setting_button", "2_language_button", "3_about_button", "4_social_button", "5_help_button" })
		{
			AddChild(center.gameObject, tab).AddComponent<UIToggle>().group = 1;
		}
		for (int i = 1; i <= 10; i++)
		{
			AddChild(center.Find("Language_root").gameObject, i.ToString()).AddComponent<UIToggle>().group = 2;
		}
		AddChild(center.Find("Social_root").gameObject, "News");
		AddChild(center.Find("Social_root").gameObject, "VisitForums");
		setting.transform.Find("rootAbout").parent = center.Find("About_root");
		setting.transform.Find("rootHelp").parent = center.Find("Help_root");
	}

	/// <summary>
	/// The pre-fight screen's grids, three card slots each: the opponents of the current fight and
	/// of the next two (OpponentGrid_1..3), the defeated row and the player's team. The rows' tweens
	/// wait until the defeated team's animation plays them. The tutorial alerts' labels hold their
	/// terms. The power card holds its energy icon and value in their own group.
	/// </summary>
	static void BuildPreFightScreen(PreFightScreen prefight)
	{
		OpponentGridManager opponents = AddChild(prefight.m_Center.gameObject, "Opponent").AddComponent<OpponentGridManager>();
		UnityEngine.Object.Destroy(opponents.defeatedgridElements.gameObject);
		UnityEngine.Object.Destroy(opponents.m_AlphaBg.gameObject);
		opponents.OpponentgridElements = new UIGrid[3];
		for (int i = 0; i < opponents.OpponentgridElements.Length; i++)
		{
			opponents.OpponentgridElements[i] = AddGrid(opponents.gameObject, "OpponentGrid_" + (i + 1));
		}
		opponents.defeatedgridElements = AddGrid(opponents.gameObject, "DefeatedOppGrid");
		EventDelegate.Add(opponents.OpponentgridElements[0].GetComponent<TweenPosition>().onFinished, prefight.DefeatAnimationOver);
		opponents.m_AlphaBg = opponents.transform.Find("AlphaPanel/AlphaBg");
		for (int i = 0; i < 3; i++)
		{
			opponents.OpponentgridElements[i].GetComponent<TweenPosition>().enabled = false;
			opponents.defeatedgridElements.transform.GetChild(i).Find("cross").GetComponent<TweenScale>().enabled = false;
		}
		opponents.defeatedgridElements.GetComponent<TweenPosition>().enabled = false;
		opponents.defeatedgridElements.GetComponent<TweenAlpha>().enabled = false;
		opponents.m_AlphaBg.GetComponent<TweenAlpha>().enabled = false;
		prefight.m_Center.Find("TransparentPanel/secftue_msg").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get("synergy_ftue_01");
		prefight.m_Center.Find("SecFTUETransPanel/opp_player_synergy_msg").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get("opp_player_synergy_msg");
		prefight.m_Center.Find("SecFTUETransPanel/tap_to_continue_txt").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get("tap_to_continue_text");
		PlayerGridManager player = AddChild(prefight.m_Center.gameObject, "Player").AddComponent<PlayerGridManager>();
		UnityEngine.Object.Destroy(player.m_gridElement.gameObject);
		player.m_gridElement = AddGrid(player.gameObject, "PlayerGrid");
		Transform powerCard = ((GameObject)AssetBundles.LoadResource("Prefabs/Cards/prefight_support_card", typeof(GameObject))).transform;
		powerCard.Find("energy/energy_icon");
		powerCard.Find("energy/energy_value");
	}

	static UIGrid AddGrid(GameObject parent, string name)
	{
		GameObject grid = AddChild(parent, name);
		for (int i = 0; i < 3; i++)
		{
			AddChild(grid, "slot_" + (i + 1));
		}
		return grid.AddComponent<UIGrid>();
	}

	/// <summary>
	/// The shop with each tab's grid (the screen's *_root reference) inside its scroll view.
	/// </summary>
	static void BuildShopScreen(GameObject screen)
	{
		ShopScreen shop = screen.AddComponent<ShopScreen>();
		string[,] grids =
		{
			{ "pack_root", "pack_scroll_view", "grid_pack" },
			{ "robot_root", "robot_scroll_view", "grid_robot" },
			{ "supportCard_root", "support_scroll_view", "grid_support" },
			{ "buff_root", "buff_scroll_view", "grid_buff" },
			{ "synergy_root", "synergy_scroll_view", "grid_synergy" },
			{ "ftue_robot_root", "ftue_robot_scroll_view", "ftue_grid_robot" },
		};
		for (int i = 0; i < grids.GetLength(0); i++)
		{
			CollectionScreenLayout.MoveRoot(screen.transform, grids[i, 0], shop.m_Center.Find(grids[i, 1]), grids[i, 2]);
		}
		CollectionScreenLayout.JoinTabs(shop.m_Bottom, new string[] { "PacksButton", "RobotsButton", "SupportCardsButton", "BuffCardsButton", "SynergyPacksButton" },
			shop.m_Center, new string[] { "pack_scroll_view", "robot_scroll_view", "support_scroll_view", "buff_scroll_view", "synergy_scroll_view" }, 4);
	}

	static bool HasPopUpRoot()
	{
		foreach (UIRoot root in UIRoot.list)
		{
			if (root != null && root.gameObject.name.Contains("2D"))
			{
				return true;
			}
		}
		return false;
	}

	internal static GameObject AddChild(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
