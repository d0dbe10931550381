/*
 * Drives the game's menus headlessly through EngineHost. Each test seeds a save with BootWith or
 * pushes a screen by name, then taps, drags and advances engine time. It checks labels, found by
 * hierarchy path, against the player's card counts and wallet. Helpers here build the common
 * starts (deck, showcase, buff editor), and MenuTests supplies booting, labels and back presses.
 * Most tests end by asserting that the engine logged no exceptions.
 */
using System;
using System.Collections.Generic;
using SecureData;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs the classes of one named collection one after another, never in parallel, and these
/// tests share the engine's singletons and PlayerPrefs.
/// </summary>
[Collection("Engine")]
public class CollectionTests
{
	/// <summary>
	/// A saved game with the given cards, loaded as a new start does; the shop holds its data file.
	/// </summary>
	internal static void BootWith(string robots, string buffs = "", string supportCards = "", string synergies = "")
	{
		// The card strings are written after Boot and before LoadSavedGame so that the load reads
		// them. Each is a semicolon list of name:count pairs, as in "bubbles:3;kawaii:1", while
		// synergy packs are given by name alone.
		MenuTests.Boot();
		PlayerPrefs.SetString("PGD_ROBOT_CARDS", robots);
		PlayerPrefs.SetString("PGD_BUFF_CARDS", buffs);
		PlayerPrefs.SetString("PGD_SUPPORT_CARDS", supportCards);
		PlayerPrefs.SetString("PGD_SYNERGY_PACKS", synergies);
		MenuTests.LoadSavedGame();
		MenuTests.ForgetOwnedRobots();
	}

	internal static void OpenDeck()
	{
		// Taps the deck mode on the landing screen, then gives the engine half a second before the
		// deck's grids are read.
		EngineHost.Tap("landing_screen/m_Center/mode_deck");
		EngineHost.RunSeconds(0.5f);
	}

	[Fact]
	public void DeckShowsOwnedRobotsAndSellingPaysTheListedPrice()
	{
		// Three bubbles and one kawaii: bubbles has two spares to sell, kawaii none.
		BootWith("bubbles:3;kawaii:1");
		OpenDeck();
		Assert.Equal("deck_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal("BUBBLES_NAME", MenuTests.Label("grid_robot/0_bubbles/card_title"));
		Assert.Equal("^[FF6A4D]90[-]", MenuTests.Label("grid_robot/0_kawaii/damage_value"));

		// Only a card owned more than once is offered for sale.
		EngineHost.Tap("deck_screen/m_Bottom/DeckSellCardsButton");
		// In sell mode the sell grid replaces the robot grid. kawaii, owned once, is absent, and
		// bubbles lists its two spares at 250 each.
		Assert.Null(EngineHost.FindPath("grid_robot/0_bubbles"));
		Assert.Null(EngineHost.FindPath("grid_sell/0_kawaii"));
		Assert.Equal("# 250", MenuTests.Label("grid_sell/0_bubbles/price_value"));
		Assert.Equal("X 2", MenuTests.Label("grid_sell/0_bubbles/quantity_value"));
		// The balance is read before the sale so the check is relative: whatever the boot granted,
		// selling one bubbles adds exactly 250.
		int digi = PlayerGameData.Instance.m_Wallet.DigiPoint;
		EngineHost.Tap("grid_sell/0_bubbles");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal("#[D8E4EC]250[-]", MenuTests.Label("PopUp_1/Center/SellPopUp/coin_value"));
		Assert.NotNull(EngineHost.FindPath("PopUp_1/Center/CardHolder/bubbles"));
		// Confirming sells one copy: bubbles goes from 3 owned to 2, and the sell grid's quantity
		// drops from X 2 to X 1.
		EngineHost.Tap("PopUp_1/Center/Buttons/Center_Btn");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(digi + 250, (int)PlayerGameData.Instance.m_Wallet.DigiPoint);
		Assert.Equal(2, PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.bubbles));
		Assert.Equal("X 1", MenuTests.Label("grid_sell/0_bubbles/quantity_value"));

		EngineHost.Tap("deck_screen/m_Bottom/DeckRobotsButton");
		// Tapping a card in the robot grid opens its upgrade screen, here for kawaii, which has no
		// spare.
		EngineHost.Tap("grid_robot/0_kawaii");
		Assert.Equal("upgrade_card_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void PromoteUsesASpareCardAndWithoutOneOffersTheCard()
	{
		// Two bubbles leave one extra card, which is what a promotion consumes.
		BootWith("bubbles:2");
		OpenDeck();
		EngineHost.Tap("grid_robot/0_bubbles");
		Assert.Equal("normal_text", MenuTests.Label("upgrade_card_screen/grid_param_value/0_rank_value"));
		Assert.Equal("1", MenuTests.Label("upgrade_card_screen/extra_cards_group/extra_cards_value"));

		// Four engine seconds let the promotion finish. Afterwards the rank is elite1, the stats
		// read 110 damage and 1100 health, the extra count is 0 and one card is owned.
		EngineHost.Tap("upgrade_card_screen/promote_button");
		EngineHost.RunSeconds(4f);
		Assert.Equal("elite1_text", MenuTests.Label("upgrade_card_screen/grid_param_value/0_rank_value"));
		Assert.Equal("110", MenuTests.Label("upgrade_card_screen/grid_param_value/1_damage_value"));
		Assert.Equal("1100", MenuTests.Label("upgrade_card_screen/grid_param_value/2_health_value"));
		Assert.Equal("0", MenuTests.Label("upgrade_card_screen/extra_cards_group/extra_cards_value"));
		Assert.Equal("1", MenuTests.Label("upgrade_card_screen/card_holder/bubbles/promotion_value"));
		Assert.Equal(1, PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.bubbles));

		// No spare card: no promotion, the card's purchase is offered instead.
		EngineHost.Tap("upgrade_card_screen/promote_button");
		EngineHost.RunSeconds(0.5f);
		// The popup opens instead and nothing changes: the rank stays elite1 and one bubbles is
		// still owned.
		Assert.True(PopUpController.Instance.m_IsPopUpActive);
		Assert.Equal("PROMOTE_TEXT", MenuTests.Label("PopUp_1/Center/popupbg/header_text"));
		Assert.Equal("elite1_text", MenuTests.Label("upgrade_card_screen/grid_param_value/0_rank_value"));
		Assert.Equal(1, PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.bubbles));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void PromotedToTheTopRankTheUpgradeScreenShowsTheCardAndMaxRankAchieved()
	{
		BootWith("kawaii:2");
		// A stored record for kawaii, written before the deck opens so the upgrade screen loads
		// it; from it a single promotion reaches elite5.
		PlayerPrefs.SetString("ROBOT_kawaii", "1|0|4|4|1610.51|131.769");
		OpenDeck();
		EngineHost.Tap("grid_robot/0_kawaii");
		EngineHost.Tap("upgrade_card_screen/promote_button");
		EngineHost.RunSeconds(4f);
		Assert.Equal("elite5_text", MenuTests.Label("upgrade_card_screen/grid_param_value/0_rank_value"));
		Assert.NotNull(EngineHost.FindPath("upgrade_card_screen/card_holder/kawaii"));
		// At the top rank the screen shows the max-rank marker and removes the extra-cards group.
		Assert.NotNull(EngineHost.FindPath("upgrade_card_screen/max_rankup_achieved"));
		Assert.Null(EngineHost.FindPath("upgrade_card_screen/extra_cards_group"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void SkillAndPowerCardPurchasesSpendTheWallet()
	{
		BootWith("bubbles:1");
		// 300 gold and 10 digi are added before the balances are read, so both purchases below are
		// checked as exact differences.
		PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue(300, ePurchaseType.GOLD_POINTS, eProcessType.PURCHASED);
		PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue(10, ePurchaseType.DIGI_POINTS, eProcessType.PURCHASED);
		int gold = PlayerGameData.Instance.m_Wallet.GoldPoint;
		int digi = PlayerGameData.Instance.m_Wallet.DigiPoint;
		OpenDeck();
		EngineHost.Tap("grid_robot/0_bubbles");
		// The skill bar starts at a tenth; one bought level moves it to 0.2, compared to three
		// decimal places.
		Assert.Equal(0.1f, EngineHost.FindPath("grid_skills/skill_1/bar").GetComponent<UIProgressBar>().value, 3);

		// Digi points buy one level at the card's cost (a gold purchase, type 0, fills the skill).
		EngineHost.Tap("grid_skills/skill_1");
		EngineHost.RunSeconds(0.5f);
		EngineHost.Tap("PopUp_1/Center/Buttons/Right_Btn");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(digi - 10, (int)PlayerGameData.Instance.m_Wallet.DigiPoint);
		Assert.Equal(0.2f, EngineHost.FindPath("grid_skills/skill_1/bar").GetComponent<UIProgressBar>().value, 3);
		// The next level is offered at once; closing it buys nothing.
		Assert.True(PopUpController.Instance.m_IsPopUpActive);
		MenuTests.PressBack();

		// Buying the health power card costs 300 gold, leaves one owned and updates the active
		// power-card label to 1/3.
		EngineHost.Tap("support_cards_holder/bubbles_HealthCard");
		EngineHost.RunSeconds(0.5f);
		EngineHost.Tap("PopUp_1/Center/Buttons/Center_Btn");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(gold - 300, (int)PlayerGameData.Instance.m_Wallet.GoldPoint);
		Assert.Equal(1, PlayerGameData.Instance.GetSupportCardQuantity(eSupportCardID.bubbles_HealthCard));
		Assert.Equal("ACTIVE_POWERCARD_TEXT [ffc441]1/3[-]", MenuTests.Label("upgrade_card_screen/m_Center/support_cards"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	/// <summary>
	/// Nothing shown pushes the synergy screen (the upgrade screen keeps its synergy button
	/// hidden), so it is pushed by name as that button would.
	/// </summary>
	[Fact]
	public void SynergyScreenListsTheRobotsSynergiesAndAnUnownedRobotOpensItsShowcase()
	{
		BootWith("bubbles:3;kawaii:1");
		// Reset so the single increment from opening the screen reads as 1.
		StatsData.Instance.ExporeSynergy = 0;
		// The robot is passed as the screen's argument. The grid then lists bubbles' synergies:
		// PassiveSkill_2 is absent and PassiveSkill_3 includes tyrant.
		MainMenuContoller.Instance.PushScreen("own_robot_synergy_screen", eRobotCardName.bubbles);
		EngineHost.RunSeconds(1f);
		Assert.Equal(1, StatsData.Instance.ExporeSynergy);
		Assert.Equal("PASSIVESKILL_1_TEXT", MenuTests.Label("synergy_grid/0_PassiveSkill_1/synergy_name"));
		Assert.NotNull(EngineHost.FindPath("synergy_grid/0_PassiveSkill_3/robot_2/tyrant"));
		Assert.Null(EngineHost.FindPath("synergy_grid/0_PassiveSkill_2"));

		// Tapping kawaii, which is owned, keeps the synergy screen. Tapping duhh, which is not
		// owned, opens its showcase with duhh's base damage.
		EngineHost.Tap("synergy_grid/0_PassiveSkill_1/robot_1/kawaii");
		Assert.Equal("own_robot_synergy_screen", MainMenuContoller.Instance.CurrentScreenName);
		EngineHost.Tap("synergy_grid/0_PassiveSkill_1/robot_2/duhh");
		EngineHost.RunSeconds(1f);
		Assert.Equal("showcase_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal("DUHH_NAME", MenuTests.Label("showcase_screen/m_BottomLeft/robot_name"));
		Assert.Equal("^[FF6A4D]130[-]", MenuTests.Label("BL/Stats/damage_base_value"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void CardsAreFilledFromTheirData()
	{
		// One bubbles, no buffs, one bubbles_DamageCard and the PassiveSkill_2 pack, so each deck
		// tab checked has exactly one entry.
		BootWith("bubbles:1", "", "bubbles_DamageCard:1", "PassiveSkill_2");
		OpenDeck();
		EngineHost.Tap("deck_screen/m_Bottom/DeckSupportCardsButton");
		Assert.Equal("bubbles_DamageCard", EngineHost.FindPath("grid_support/0_bubbles_DamageCard/card_icon").GetComponent<UISprite>().spriteName);
		Assert.Equal("+10%", MenuTests.Label("grid_support/0_bubbles_DamageCard/card_value"));
		Assert.Equal("bubbles_name", MenuTests.Label("grid_support/0_bubbles_DamageCard/card_robot"));
		EngineHost.Tap("deck_screen/m_Bottom/DeckSynergyTeamButton");
		Assert.Equal("PASSIVESKILL_2_TEXT", MenuTests.Label("grid_synergy/0_PassiveSkill_2/synergy_name"));
		Assert.Equal("&[7CFF6B]1500[-]", MenuTests.Label("grid_synergy/0_PassiveSkill_2/robot_0/hazmat/health_value"));

		// Cards are built directly with a null parent. The GACHA_PACK_1 card must show the
		// gacha_pack_1 sprite, and the prefight card's frame must follow its gold card type.
		PackCardHandler packCard = Globals.InstantiatePackCard(ePackCardID.GACHA_PACK_1, null, eCardType.Basic);
		Assert.Equal("gacha_pack_1", Utility.FindTransform(packCard.transform, "gacha_card").GetComponent<UISprite>().spriteName);

		StructPrefightSupportCard support = new StructPrefightSupportCard();
		support.cardType = eRobotCardTypes.gold;
		support.isDamageCardAvailable = true;
		PrefightSupportCardHandler prefightCard = Globals.InstantiatePrefightSupportCard(support, null, eCardType.Opponent);
		Assert.Equal("gold", Utility.FindTransform(prefightCard.transform, "frame").GetComponent<UISprite>().spriteName);
		// With isDamageCardAvailable set, the power icon is white while the armour icon is not.
		Assert.Equal(Color.white, Utility.FindTransform(prefightCard.transform, "power_icon").GetComponent<UISprite>().color);
		Assert.NotEqual(Color.white, Utility.FindTransform(prefightCard.transform, "armour_icon").GetComponent<UISprite>().color);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	static void PushShowcase(eRobotCardName robot)
	{
		// Pushes the showcase with its data struct, naming the robot and the synergy screen as the
		// previous screen, then gives it one engine second.
		ShowCaseRobotStruct info = new ShowCaseRobotStruct();
		info.robotName = robot;
		info.prevScreen = "own_robot_synergy_screen";
		MainMenuContoller.Instance.PushScreen("showcase_screen", info);
		EngineHost.RunSeconds(1f);
	}

	[Fact]
	public void ShowcaseSellsTheRobotForGold()
	{
		BootWith("bubbles:1");
		// Exactly the 1200 price is added, and the balance is read afterwards so the spend is
		// checked as a difference.
		PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue(1200, ePurchaseType.GOLD_POINTS, eProcessType.PURCHASED);
		int gold = PlayerGameData.Instance.m_Wallet.GoldPoint;
		// The deck is pushed first so it lies beneath the showcase; the purchase is expected to
		// return there.
		MainMenuContoller.Instance.PushScreen("deck_screen");
		PushShowcase(eRobotCardName.kawaii);
		Assert.Equal("KAWAII_NAME", MenuTests.Label("showcase_screen/m_BottomLeft/robot_name"));
		// 1500 gold at the listed 20% off.
		Assert.Equal("$[FFC441]1200[-]", MenuTests.Label("buy_table/2_gold_buy/gold_point_value"));

		// Confirming the gold buy must grant one kawaii and take 1200 gold.
		EngineHost.Tap("buy_table/2_gold_buy/gold_buy_button");
		EngineHost.RunSeconds(0.5f);
		EngineHost.Tap("PopUp_1/Center/Buttons/Center_Btn");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(1, PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.kawaii));
		Assert.Equal(gold - 1200, (int)PlayerGameData.Instance.m_Wallet.GoldPoint);
		Assert.Equal("deck_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void ShowcaseCameraCutsFadeTheViewThroughTheirAnimationEvents()
	{
		BootWith("bubbles:1");
		PushShowcase(eRobotCardName.kawaii);
		MenuSpCamAnimEvents events = EngineHost.FindPath("showcase_screen/m_showCaseScene/spcam").GetComponent<MenuSpCamAnimEvents>();
		UIWidget fade = events.CameraFadeHandle.m_FadeWidget;
		// A half-second fade out: after 0.25 s the alpha is partway, and after 0.75 s in total it
		// is 1. A zero-length fade in sets it to 0 at once, without running a frame.
		events.FadeOutCurrentCut(0.5f);
		EngineHost.RunSeconds(0.25f);
		Assert.InRange(fade.alpha, 0.2f, 0.8f);
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(1f, fade.alpha);
		events.FadeInCurrentCut(0f);
		Assert.Equal(0f, fade.alpha);
	}

	[Fact]
	public void FacebookLoginOnTheShowcaseUnlocksDuhh()
	{
		// Runs inside SettingsSdkTests.WithServer, the same wrapper EconomyTests uses for its
		// online case.
		SettingsSdkTests.WithServer("http://127.0.0.1:9", () =>
		{
			BootWith("bubbles:1");
			// Cleared first so the login is what sets it. duhh then has no buy table, only the
			// login button, which grants one duhh and returns to the landing screen.
			PlayerGameData.Instance.m_SettingData.DoneFB_Login = false;
			PushShowcase(eRobotCardName.duhh);
			Assert.Null(EngineHost.FindPath("showcase_screen/m_BottomRight/buy_table"));
			EngineHost.Tap("showcase_screen/m_BottomRight/fbloginbtn");
			EngineHost.RunSeconds(0.5f);
			Assert.Equal(1, PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.duhh));
			Assert.True(PlayerGameData.Instance.m_SettingData.DoneFB_Login);
			Assert.Equal("landing_screen", MainMenuContoller.Instance.CurrentScreenName);
			Assert.Equal(0, EngineHost.ExceptionCount);
		});
	}

	static void OpenEditBuffs(string buffs)
	{
		// Fills the player and opponent robot info for index 0 before opening the buff editor,
		// then gives it one engine second to build.
		BootWith("bubbles:1", buffs);
		GameProgressionController.Instance.SetupPlayerAndOppontRobotcardInfo(0);
		MainMenuContoller.Instance.NavigateToEditBuffScreen();
		EngineHost.RunSeconds(1f);
	}

	static string SlotBuff(int slot)
	{
		// The name of the first card in a slot's grid, or "-" when the slot is empty.
		Transform grid = EngineHost.FindPath("SlotTree/slotBg_" + slot + "/SlotGrid").transform;
		return grid.childCount > 0 ? grid.GetChild(0).name : "-";
	}

	[Fact]
	public void DraggingABuffIntoASlotSpendsItAndDraggingItOutRestoresIt()
	{
		// Two damage buffs and one health buff. Placing one in a slot lowers its inventory count
		// from x2 to x1.
		OpenEditBuffs("DAMAGE_BUFF:2;HEALTH_BUFF:1");
		Assert.Equal("x2", MenuTests.Label("ScrollGrid/DAMAGE_BUFF/buff_count"));

		EngineHost.Drag("ScrollGrid/DAMAGE_BUFF", "SlotTree/slotBg_1");
		Assert.Equal("DAMAGE_BUFF", SlotBuff(1));
		Assert.Equal("DAMAGE_BUFF_title", MenuTests.Label("slotBg_1/buff_name"));
		Assert.Equal("x1", MenuTests.Label("ScrollGrid/DAMAGE_BUFF/buff_count"));

		// The same buff on the same slot is not spent twice; another buff replaces it.
		EngineHost.Drag("ScrollGrid/DAMAGE_BUFF", "SlotTree/slotBg_1");
		Assert.Equal("x1", MenuTests.Label("ScrollGrid/DAMAGE_BUFF/buff_count"));
		// Replacing it with health returns the damage buff (x1 to x2) and spends the health buff
		// (x1 to x0). A frame is run before the slot is read.
		EngineHost.Drag("ScrollGrid/HEALTH_BUFF", "SlotTree/slotBg_1");
		EngineHost.RunFrames(1);
		Assert.Equal("HEALTH_BUFF", SlotBuff(1));
		Assert.Equal("x2", MenuTests.Label("ScrollGrid/DAMAGE_BUFF/buff_count"));
		Assert.Equal("x0", MenuTests.Label("ScrollGrid/HEALTH_BUFF/buff_count"));

		// Out of the slot onto the inventory: the slot empties and the count comes back.
		EngineHost.Drag("slotBg_1/SlotGrid/HEALTH_BUFF", "ScrollGrid/XP_BUFF");
		EngineHost.RunFrames(1);
		Assert.Equal("-", SlotBuff(1));
		Assert.Equal("NONE_BUFF_title", MenuTests.Label("slotBg_1/buff_name"));
		Assert.Equal("x1", MenuTests.Label("ScrollGrid/HEALTH_BUFF/buff_count"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void SlotCardsMoveAndSwapWithoutSpendingAndNextSpendsTheEquippedBuffs()
	{
		OpenEditBuffs("DAMAGE_BUFF:2;HEALTH_BUFF:1");
		EngineHost.Drag("ScrollGrid/DAMAGE_BUFF", "SlotTree/slotBg_1");
		EngineHost.Drag("ScrollGrid/HEALTH_BUFF", "SlotTree/slotBg_2");

		// Dragging slot 1's card onto occupied slot 2 swaps the two, titles included, and changes
		// no count.
		EngineHost.Drag("slotBg_1/SlotGrid/DAMAGE_BUFF", "SlotTree/slotBg_2");
		Assert.Equal("HEALTH_BUFF", SlotBuff(1));
		Assert.Equal("DAMAGE_BUFF", SlotBuff(2));
		Assert.Equal("HEALTH_BUFF_title", MenuTests.Label("slotBg_1/buff_name"));
		Assert.Equal("DAMAGE_BUFF_title", MenuTests.Label("slotBg_2/buff_name"));

		// Onto an empty slot the card just moves and slot 1 empties. Counts stay at x1 and x0, so
		// nothing is spent until Next.
		EngineHost.Drag("slotBg_1/SlotGrid/HEALTH_BUFF", "SlotTree/slotBg_3");
		EngineHost.RunFrames(1);
		Assert.Equal("-", SlotBuff(1));
		Assert.Equal("HEALTH_BUFF", SlotBuff(3));
		Assert.Equal("x1", MenuTests.Label("ScrollGrid/DAMAGE_BUFF/buff_count"));
		Assert.Equal("x0", MenuTests.Label("ScrollGrid/HEALTH_BUFF/buff_count"));

		// Next spends the equipped buffs from the saved quantities (damage 2 to 1, health 1 to 0).
		// It also sets the level to load to the current ladder's arena name.
		EngineHost.Tap("edit_buff_screen/m_BottomRight/next_button");
		Assert.Equal(1, PlayerGameData.Instance.GetBuffCardQuantity(eBuffs.DAMAGE_BUFF));
		Assert.Equal(0, PlayerGameData.Instance.GetBuffCardQuantity(eBuffs.HEALTH_BUFF));
		Assert.Equal(GameProgressionController.Instance.GetCurrentLaddetData().m_eArena.ToString(), Globals.NextLeveltoLoad);
	}

	[Fact]
	public void ABuffNoneOwnedIsBoughtInTheSlotAndThugWaysIsRefused()
	{
		// No buffs are owned and 100 gold is added. Dragging the health buff in shows a purchasing
		// placeholder in the slot until the popup's buy turns it into the real card for 100 gold.
		OpenEditBuffs("");
		PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue(100, ePurchaseType.GOLD_POINTS, eProcessType.PURCHASED);
		int gold = PlayerGameData.Instance.m_Wallet.GoldPoint;
		EngineHost.Drag("ScrollGrid/HEALTH_BUFF", "SlotTree/slotBg_1");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal("HEALTH_BUFF_purchasing", SlotBuff(1));
		EngineHost.Tap("PopUp_1/Center/Buttons/Center_Btn");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal("HEALTH_BUFF", SlotBuff(1));
		Assert.Equal(gold - 100, (int)PlayerGameData.Instance.m_Wallet.GoldPoint);

		// THUG_WAYS is refused: the slot stays empty and its own purchase popup opens instead.
		EngineHost.Drag("ScrollGrid/THUG_WAYS", "SlotTree/slotBg_2");
		EngineHost.RunFrames(1);
		Assert.Equal("-", SlotBuff(2));
		Assert.Equal("THUG_WAYS_BUY_POPUP_HEADING", MenuTests.Label("PopUp_1/Center/popupbg/header_text"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}
}
