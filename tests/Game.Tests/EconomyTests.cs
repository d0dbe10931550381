/*
 * Checks purchases, energy, recharge, the loss-streak helper and ad rewards against the wallet.
 * Each test boots the menu, adds a known amount of currency, acts through popups or direct calls,
 * and asserts exact balances and grants. The purchase events, the store's paid answer and the user
 * spend value are static. They are hooked or switched inside try blocks and restored in finally,
 * so later tests start from the defaults.
 */
using Billing;
using SecureData;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class EconomyTests
{
	/// <summary>
	/// The popup's center button, which confirms a purchase in these tests.
	/// </summary>
	const string BuyButton = "PopUp_1/Center/Buttons/Center_Btn";

	// The menu start, with the player data and wallet of this test's fresh prefs.
	static Wallet Boot()
	{
		MenuTests.Boot();
		return PlayerGameData.Instance.m_Wallet;
	}

	static void PressClose()
	{
		MenuTests.TapAndWait("PopUp_1/Center/Buttons/Close_Btn");
	}

	/// <summary>
	/// Builds a gold price label as the game writes it: symbol, gold colour tag, number and closing
	/// [-]. For example, Gold(120) ends in "120[-]".
	/// </summary>
	static string Gold(int price)
	{
		return Globals.sym_gold_coin + Globals.gold_color + price + "[-]";
	}

	[Fact]
	public void ShopTabsShowPricesAndGoldBuysTheItem()
	{
		Wallet wallet = Boot();
		// 1200 free gold covers the 120 buff and the 500 pack bought below.
		wallet.IncreaseCoinsByValue(1200, ePurchaseType.GOLD_POINTS, eProcessType.FREE);
		MenuTests.TapAndWait("landing_screen/m_Center/mode_shop");
		Assert.Equal("shop_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal(Gold(500), MenuTests.Label("grid_pack/000_GACHA_PACK_1/price_value"));
		MenuTests.TapAndWait("shop_screen/m_Bottom/RobotsButton");
		Assert.Equal(Gold(1200), MenuTests.Label("grid_robot/001_kawaii/price_value"));
		MenuTests.TapAndWait("shop_screen/m_Bottom/BuffCardsButton");
		Assert.Equal(Gold(120), MenuTests.Label("grid_buff/003_XP_BUFF/price_0"));
		// Switching tabs replaces the grid, so the robot grid's entries are gone once the buff tab
		// shows.
		Assert.Null(EngineHost.FindPath("grid_robot/001_kawaii"));
		MenuTests.TapAndWait("shop_screen/m_Bottom/SupportCardsButton");
		Assert.Equal(Gold(200), MenuTests.Label("grid_support/000_common_HealthCard1/price_value"));
		MenuTests.TapAndWait("shop_screen/m_Bottom/SynergyPacksButton");
		Assert.Equal(Globals.sym_silver_coin + Globals.silver_color + "150[-]", MenuTests.Label("grid_synergy/000_PassiveSkill_1/price_value"));
		Assert.Equal("$4.99", MenuTests.Label("grid_synergy/003_PassiveSkill_4/iap_price_value"));
		Assert.Null(EngineHost.FindPath("grid_support/000_common_HealthCard1"));
		MenuTests.TapAndWait("shop_screen/m_Bottom/BuffCardsButton");

		MenuTests.TapAndWait("grid_buff/003_XP_BUFF");
		Assert.Equal(Gold(120), MenuTests.Label("PopUp_1/Center/PurchasePopUp/Coin1_value"));
		MenuTests.TapAndWait(BuyButton);
		// 1200 - 120 = 1080 after the buff.
		Assert.Equal(1080, (int)wallet.GoldPoint);
		Assert.Equal(1, PlayerGameData.Instance.GetBuffCardQuantity(eBuffs.XP_BUFF));

		// A pack bought with gold is opened: its drawn contents are owned and shown.
		MenuTests.TapAndWait("shop_screen/m_Bottom/PacksButton");
		MenuTests.TapAndWait("grid_pack/000_GACHA_PACK_1");
		MenuTests.TapAndWait(BuyButton);
		Assert.NotNull(EngineHost.FindPath("PopUp_1/Center/packContentPopup"));
		// The pack costs 500, leaving 580. The test counts bubbles cards, common health cards and
		// each 100 gold above 580, and expects three in all.
		int drawn = PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.bubbles) + PlayerGameData.Instance.GetSupportCardQuantity(eSupportCardID.common_HealthCard1) + ((int)wallet.GoldPoint - 580) / 100;
		Assert.Equal(3, drawn);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void RefusedDebitShowsNotEnoughAndChangesNothing()
	{
		Wallet wallet = Boot();
		// 50 gold is less than the buff's price, so the debit is refused.
		wallet.IncreaseCoinsByValue(50, ePurchaseType.GOLD_POINTS, eProcessType.FREE);
		bool failed = false;
		// The static failure event is subscribed only for this attempt and removed in finally, so
		// the handler cannot outlive the test.
		System.Action<string> onFailed = id => failed = true;
		InAppPurchase.purchaseFailed += onFailed;
		try
		{
			InAppPurchase.Instance.ShowProductPurchasePopup(ShopData.Instance.GetItemDataFromItemName("HEALTH_BUFF").m_ProductID);
			EngineHost.RunSeconds(0.5f);
			MenuTests.TapAndWait(BuyButton);
		}
		finally
		{
			InAppPurchase.purchaseFailed -= onFailed;
		}
		// The failure raised the event, left the 50 gold and the buff count unchanged, and showed
		// the not-enough-gold header.
		Assert.True(failed);
		Assert.Equal(50, (int)wallet.GoldPoint);
		Assert.Equal(0, PlayerGameData.Instance.GetBuffCardQuantity(eBuffs.HEALTH_BUFF));
		Assert.Equal("INSUFFICIENT_GOLD_WARNING", MenuTests.Label("PopUp_1/Center/popupbg/header_text"));
	}

	[Fact]
	public void UnpaidStorePurchaseGrantsNothingAndPaidOneGrants()
	{
		Boot();
		MenuTests.TapAndWait("landing_screen/m_Center/mode_shop");
		MenuTests.TapAndWait("grid_pack/002_GACHA_PACK_12");
		Assert.Equal("$0.99", MenuTests.Label("PopUp_1/Center/PurchasePopUp/iap_value"));
		// By default the store answers unpaid: the popup shows an error and no buff is granted.
		MenuTests.TapAndWait(BuyButton);
		Assert.Equal("ERROR_TEXT", MenuTests.Label("PopUp_1/Center/popupbg/header_text"));
		Assert.Equal(0, BuffCount());

		// Paid answers are switched on here and off again in finally. Closing the error and buying
		// the same pack then grants three buffs across the kinds BuffCount adds up.
		StoreBilling.SetAnswerPaid(true);
		try
		{
			MenuTests.TapAndWait("PopUp_1/Center/Buttons/Center_Btn");
			MenuTests.TapAndWait("grid_pack/002_GACHA_PACK_12");
			MenuTests.TapAndWait(BuyButton);
		}
		finally
		{
			StoreBilling.SetAnswerPaid(false);
		}
		Assert.Equal(3, BuffCount());
	}

	static int BuffCount()
	{
		PlayerGameData data = PlayerGameData.Instance;
		return data.GetBuffCardQuantity(eBuffs.DAMAGE_BUFF) + data.GetBuffCardQuantity(eBuffs.HEALTH_BUFF) + data.GetBuffCardQuantity(eBuffs.COIN_BUFF);
	}

	[Fact]
	public void EnergyShopListsPacksAndBuysEnergy()
	{
		Wallet wallet = Boot();
		// 100 gold buys ENERGY_1 exactly: gold goes from 100 to 0 and energy reads 5.
		wallet.IncreaseCoinsByValue(100, ePurchaseType.GOLD_POINTS, eProcessType.FREE);
		MainMenuContoller.Instance.PushScreen("energy_buy_screen");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(Gold(100), MenuTests.Label("energy_buy_screen/m_Center/ScrollView/Grid/000_ENERGY_1/Buy"));
		Assert.Equal("$1.99", MenuTests.Label("energy_buy_screen/m_Center/ScrollView/Grid/002_ENERGY_3/iap_buy"));

		MenuTests.TapAndWait("energy_buy_screen/m_Center/ScrollView/Grid/000_ENERGY_1");
		MenuTests.TapAndWait(BuyButton);
		Assert.Equal(0, (int)wallet.GoldPoint);
		Assert.Equal(5, (int)wallet.EnergyUnits);
		Assert.Equal(Globals.sym_energy + Globals.energy_color + "5[-]", MenuTests.Label("energy_buy_screen/m_Bottom/energy_value"));

		// Free energy: offline there is no video; online the rewarded video credits the units the
		// ad reports.
		MainMenuContoller.Instance.PushScreen("free_energy_screen");
		EngineHost.RunSeconds(0.5f);
		// Energy traced through the two taps: 5 after the failed offline tap, 6 after the one run
		// inside WithServer.
		MenuTests.TapAndWait("free_energy_screen/m_Center/free_energy_video_play");
		Assert.Equal("ERROR_TEXT", MenuTests.Label("PopUp_1/Center/popupbg/header_text"));
		Assert.Equal(5, (int)wallet.EnergyUnits);
		PressClose();
		SettingsSdkTests.WithServer("http://127.0.0.1:9", () => MenuTests.TapAndWait("free_energy_screen/m_Center/free_energy_video_play"));
		Assert.Equal(6, (int)wallet.EnergyUnits);
		PressClose();
		MenuTests.TapAndWait("free_energy_screen/m_Topleft/button_back");
		Assert.Equal("energy_buy_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void RechargeRefillsABatteryForOneEnergyUnit()
	{
		Wallet wallet = Boot();
		GameProgressionController progression = GameProgressionController.Instance;
		MenuTests.ForgetOwnedRobots();
		// kawaii's battery is stored at 3 before the team is built, so its slot shows 3.
		CodeStage.AntiCheat.Storage.ObscuredPrefs.SetInt("BATTERY_kawaii", 3);
		// The team is rebuilt from three freshly granted robots, and ladder 0 of tier 1 is loaded
		// for the fight.
		progression.m_objCurrentPlayerRobotCardInfoList.Clear();
		foreach (eRobotCardName robot in new[] { eRobotCardName.bubbles, eRobotCardName.kawaii, eRobotCardName.hazmat })
		{
			PlayerGameData.Instance.IncreaseRobotCardByValue(robot, 1);
			progression.m_objCurrentPlayerRobotCardInfoList.Add(progression.GetOwnedRobotCardInfo(robot));
		}
		progression.LoadTierData(eTiers.Tier1);
		progression.UpdateCurrentLadderData(0);
		// Makes the recharge screen show its fight button, used at the end.
		MainMenuContoller.Instance.bShowFightBtnOnRechargeScreen = true;
		MainMenuContoller.Instance.PushScreen(MainMenuContoller.RechargeScreenName);
		EngineHost.RunSeconds(0.5f);
		Assert.Equal("3", MenuTests.Label("recharge_robot_screen/m_Center/SlotContainer/Slot1/battery_units"));

		// No energy: the popup offers the energy shop.
		MenuTests.TapAndWait("recharge_robot_screen/m_Center/SlotContainer/Slot1/recharge_btn1");
		Assert.Equal("INSUFFICIENT_CHARGE_TITLE", MenuTests.Label("PopUp_1/Center/popupbg/header_text"));
		MenuTests.TapAndWait("PopUp_1/Center/Buttons/Center_Btn");
		Assert.Equal("energy_buy_screen", MainMenuContoller.Instance.CurrentScreenName);
		MenuTests.PressBack();
		Assert.Equal(MainMenuContoller.RechargeScreenName, MainMenuContoller.Instance.CurrentScreenName);

		// With two energy units, one recharge fills the battery from 3 to 10 and costs one unit (2
		// to 1).
		wallet.IncreaseEnergyUnitsByValue(2, eProcessType.FREE);
		MenuTests.TapAndWait("recharge_robot_screen/m_Center/SlotContainer/Slot1/recharge_btn1");
		Assert.Equal("10", MenuTests.Label("recharge_robot_screen/m_Center/SlotContainer/Slot1/battery_units"));
		Assert.Equal(1, (int)wallet.EnergyUnits);
		Assert.Equal(10, progression.GetOwnedRobotCardInfo(eRobotCardName.kawaii).Energy.Level);

		// All charged: the fight goes on to the buffs before the fight.
		MenuTests.TapAndWait("recharge_robot_screen/m_BottomRight/Fightbutton");
		Assert.Equal(MainMenuContoller.EditBuffScreenName, MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void RechargeScreenFromANewsFeedShowsTheTeamAndRecharges()
	{
		const string Slot = "recharge_robot_screen/m_Center/SlotContainer/Slot1/";
		using (SettingsSdkTests.ReplyServer server = new SettingsSdkTests.ReplyServer())
		{
			// The canned newsfeed reply holds one item whose call to action navigates to
			// recharge_robot_screen. The server lives for the using block.
			server.Replies["/gameapi/getGameVariable/newsfeed/TAGTEAM3_ANDROID_GAME_ID"] = "{\"newsfeeds\":["
				+ "{\"name\":\"charge\",\"cta\":\"{\\\"NAV\\\":{\\\"screen\\\":\\\"recharge_robot_screen\\\"}}\",\"new\":true}]}";
			Wallet wallet = Boot();
			// Robot cards are written after Boot and before LoadSavedGame so the load picks them
			// up. One energy unit then pays exactly one recharge (1 to 0).
			CodeStage.AntiCheat.Storage.ObscuredPrefs.SetString("PGD_ROBOT_CARDS", "bubbles:1;kawaii:1;duhh:1");
			CodeStage.AntiCheat.Storage.ObscuredPrefs.SetInt("BATTERY_kawaii", 3);
			MenuTests.LoadSavedGame();
			wallet.IncreaseEnergyUnitsByValue(1, eProcessType.FREE);
			MenuTests.TapAndWait("landing_screen/m_Center/mode_news_feed");
			MenuTests.TapAndWait("news_feed_screen/Center/preview/call_to_action_button");
			Assert.Equal(MainMenuContoller.RechargeScreenName, MainMenuContoller.Instance.CurrentScreenName);
			Assert.Equal("KAWAII_NAME", MenuTests.Label(Slot + "cardholder/kawaii/card_title"));
			Assert.Equal("3", MenuTests.Label(Slot + "battery_units"));

			MenuTests.TapAndWait(Slot + "recharge_btn1");
			Assert.Equal("10", MenuTests.Label(Slot + "battery_units"));
			Assert.Equal(0, (int)wallet.EnergyUnits);
			MenuTests.TapAndWait("recharge_robot_screen/m_BottomRight/Fightbutton");
			Assert.Equal(MainMenuContoller.EditBuffScreenName, MainMenuContoller.Instance.CurrentScreenName);
			Assert.Equal(0, EngineHost.ExceptionCount);
		}
	}

	[Fact]
	public void SmartSystemSuggestsARemedyAfterLostFightsInARow()
	{
		Boot();
		// The loss helper is cleared and re-initialised for a clean count, and cleared again at
		// the end.
		SmartSystem.ClearInstance();
		SmartSystem.Init();
		GameProgressionController progression = GameProgressionController.Instance;
		foreach (eRobotCardName robot in new[] { eRobotCardName.bubbles, eRobotCardName.kawaii, eRobotCardName.hazmat })
		{
			PlayerGameData.Instance.IncreaseRobotCardByValue(robot, 1);
		}
		progression.LoadTierData(eTiers.Tier1);
		progression.UpdateCurrentLadderData(0);
		// Sets up the player and opponent info for index 2; the remedy asserted below depends on
		// those opponents.
		progression.SetupPlayerAndOppontRobotcardInfo(2);

		// One count a fight: a second report before the next menu start is not counted.
		for (int fight = 0; fight < GameCalculation.Instance.GetFightLostInRow; fight++)
		{
			Assert.Equal("landing_screen", MainMenuContoller.Instance.CurrentScreenName);
			SmartSystem.Instance.IncrementFight(true);
			SmartSystem.Instance.IncrementFight(true);
			if (fight < GameCalculation.Instance.GetFightLostInRow - 1)
			{
				Application.LoadLevel("GameMenu");
				EngineHost.RunSeconds(3f);
			}
		}
		EngineHost.RunSeconds(0.5f);
		// The opponents form a synergy that no owned robot can: the remedy is a synergy pack.
		Assert.Equal("smart_system_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal("SS_SYNERGY_UNAVAILABLE_PACK_TITLE", MenuTests.Label("PopUp_1/Center/popupbg/header_text"));
		MenuTests.TapAndWait(BuyButton);
		Assert.Equal("shop_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.True(EngineHost.FindPath("shop_screen/m_Bottom/SynergyPacksButton").GetComponent<UIToggle>().value);
		Assert.NotNull(EngineHost.FindPath("grid_synergy/000_PassiveSkill_1"));
		Assert.Equal(0, EngineHost.ExceptionCount);
		SmartSystem.ClearInstance();
	}

	[Fact]
	public void AdRewardRowsMatchWithWildcardsAndAreGranted()
	{
		Wallet wallet = Boot();
		AdmonetizationRewardSystem ads = AdmonetizationRewardSystem.Instance;
		// A player who has spent nothing gets the Tier1 button appearance.
		Assert.Equal(eTiers.Tier1, ads.GetButtonAppearnce());

		// An exact row; a row with any tier that needs two attempts; a row with any tier, ladder and fight.
		AdmonetizationRewardStructure reward = ads.IsAdmonetisationRewardAvailablity((int)eTiers.Tier1, (int)eLadders.Ladder_1, (int)eFightNumber.Fight1, 1);
		Assert.Equal(eFightRewardID.Reward_0, reward.m_eFightRewardID);
		// A successful lookup also stores the row as the active reward.
		Assert.Same(reward, ads.m_activeReward);
		// The Fight2 row needs two attempts: attempt 1 finds nothing, and attempt 2 finds it (and
		// grants 2 energy below).
		Assert.Null(ads.IsAdmonetisationRewardAvailablity((int)eTiers.Tier1, (int)eLadders.Ladder_1, (int)eFightNumber.Fight2, 1));
		Assert.Equal(eFightRewardID.Reward_1, ads.IsAdmonetisationRewardAvailablity((int)eTiers.Tier2, (int)eLadders.Ladder_1, (int)eFightNumber.Fight2, 2).m_eFightRewardID);
		Assert.Equal(eFightRewardID.Reward_5, ads.IsAdmonetisationRewardAvailablity((int)eTiers.Tier3, (int)eLadders.Ladder_5, (int)eFightNumber.Fight7, 3).m_eFightRewardID);

		// Granting in turn: Reward_0 gives 100 gold, the two-attempt row 2 energy, the ladder-2
		// row one card of bubbles or kawaii, and the wildcard row a coin bonus of 1.5.
		ads.ProcessReward(reward);
		Assert.Equal(100, (int)wallet.GoldPoint);
		ads.ProcessReward(ads.IsAdmonetisationRewardAvailablity((int)eTiers.Tier1, (int)eLadders.Ladder_1, (int)eFightNumber.Fight2, 2));
		Assert.Equal(2, (int)wallet.EnergyUnits);
		ads.ProcessReward(ads.IsAdmonetisationRewardAvailablity((int)eTiers.Tier1, (int)eLadders.Ladder_2, (int)eFightNumber.Fight1, 1));
		Assert.Equal(1, PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.bubbles) + PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.kawaii));
		ads.ProcessReward(ads.IsAdmonetisationRewardAvailablity((int)eTiers.Tier3, (int)eLadders.Ladder_5, (int)eFightNumber.Fight7, 3));
		Assert.Equal(1.5f, GameProgressionController.Instance.m_AdMonetisationCoinBonus);

		// A player who has paid gets the paid table.
		Globals.UserSpentValue = 1f;
		try
		{
			Assert.Equal(eTiers.Tier2, ads.GetButtonAppearnce());
			ads.ProcessReward(ads.IsAdmonetisationRewardAvailablity((int)eTiers.Tier1, (int)eLadders.Ladder_1, (int)eFightNumber.Fight1, 1));
			Assert.Equal(20, (int)wallet.DigiPoint);
		}
		finally
		{
			Globals.UserSpentValue = 0f;
		}
	}

	[Fact]
	public void SpecialPowerUpgradeIsPricedFromTheCardsCosts()
	{
		Wallet wallet = Boot();
		// 100 digi covers the 10 asked on the right, and paying there leaves 90.
		wallet.IncreaseCoinsByValue(100, ePurchaseType.DIGI_POINTS, eProcessType.FREE);
		PlayerGameData.Instance.IncreaseRobotCardByValue(eRobotCardName.bubbles, 1);
		PlayerRobotCardInfo card = GameProgressionController.Instance.GetOwnedRobotCardInfo(eRobotCardName.bubbles);
		ePurchaseType paidWith = ePurchaseType.NONE;
		// The static success event records which currency paid, and it is removed in finally.
		System.Action<string, ePurchaseType> onBought = (id, type) => paidWith = type;
		InAppPurchase.purchaseSuccessfull += onBought;
		try
		{
			InAppPurchase.Instance.ShowProductPurchasePopup(ShopData.Instance.GetItemDataFromItemName("SP_1_BRONZE").m_ProductID, ePurchaseType.NONE, card, 0, null, null, false, "test");
			EngineHost.RunSeconds(0.5f);
			// Left: gold for every level from level 1 up to 10; right: digi points for level 2.
			Assert.Equal(Gold(2700), MenuTests.Label("SpUpgradePurchasePopUp/Coin1_value"));
			Assert.Equal(Globals.sym_silver_coin + Globals.silver_color + "10[-]", MenuTests.Label("SpUpgradePurchasePopUp/Coin2_value"));
			MenuTests.TapAndWait("PopUp_1/Center/Buttons/Right_Btn");
		}
		finally
		{
			InAppPurchase.purchaseSuccessfull -= onBought;
		}
		Assert.Equal(ePurchaseType.DIGI_POINTS, paidWith);
		Assert.Equal(90, (int)wallet.DigiPoint);
	}
}
