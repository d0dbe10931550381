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
		"achievement_screen",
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
		typeof(AchievementScreen),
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
		SmartSystem.Init();
	}

	void Start()
	{
		AchievementsController.Init();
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
		NewsFeedManager.GetUpdatedNewsFeedList(NewsFeedScreen.SetNewsFeeds);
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
			else
			{
				screen.AddComponent(s_ScreenTypes[i]);
			}
		}
		AddChild(menu, "inbox_reward_screen").AddComponent<InboxRewardScreen>();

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

	static GameObject AddChild(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
