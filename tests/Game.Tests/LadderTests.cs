/*
 * UI tests of tier selection, ladders, the pre-fight screen, rewards and challenges, run in the
 * shared Engine collection. Every test first writes a save into ObscuredPrefs through
 * BootWithRobots and reloads it, then taps scene paths through EngineHost and checks screen names,
 * label text, sprites and the data singletons. State in Globals, GameProgressionController and
 * PlayerGameData outlives a test, so BootWithRobots clears the common parts and tests that change
 * others reset them at the end or in finally. Most tests end by requiring
 * EngineHost.ExceptionCount to be zero, so an exception raised during the UI flow fails them even
 * when every other assertion holds.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.Storage;
using SecureData;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class LadderTests
{
	/// <summary>
	/// Scene path prefixes. Ladder and fight objects are named 1-based, as Ladder_N/Fight_M.
	/// </summary>
	const string TierGrid = "tier_selection_screen/m_Center/TierCardsList/Scroll View/Grid/";
	const string Ladders = "ladder_screen/m_Center/LadderList/";

	/// <summary>
	/// A saved game that owns four robots with the given battery and gold, at the given tier,
	/// with the opponents' one-time alerts already seen.
	/// </summary>
	static void BootWithRobots(int tier, int battery = 10, int gold = 100)
	{
		// The prefs are written after Boot and before LoadSavedGame, so the load reads these
		// values.
		MenuTests.Boot();
		string[] robots = { "bubbles", "kawaii", "duhh", "hazmat" };
		foreach (string robot in robots)
		{
			ObscuredPrefs.SetInt("BATTERY_" + robot, battery);
		}
		// Join gives "bubbles;kawaii;duhh;hazmat". Replace turns each ";" into ":1;" and the
		// suffix covers the last robot, giving "bubbles:1;kawaii:1;duhh:1;hazmat:1": one card of
		// each.
		ObscuredPrefs.SetString("PGD_ROBOT_CARDS", string.Join(";", robots).Replace(";", ":1;") + ":1");
		// The tier goes into the first and fourth of seven comma-separated fields, and the rest
		// are 0.
		ObscuredPrefs.SetString("PGD_PROGRESS", tier + ",0,0," + tier + ",0,0,0");
		ObscuredPrefs.SetInt("WALLET_GOLD_POINTS", gold);
		// Tests that want an alert clear its flag after booting, as PrefightShowsOneAlertAtATime
		// does.
		Globals.SupportAlertShown = 1;
		Globals.SynergyAlertShown = 1;
		Globals.SynergyOPP_Player_AlertShown = 1;
		MenuTests.LoadSavedGame();
		// These in-memory choices survive LoadSavedGame, so a previous test's synergy, boost
		// cards, fight-end status, loaded robots or tier pick are cleared here.
		PlayerGameData.Instance.ActivePlayerSynergy = ePassiveSkills.None;
		GameProgressionController.Instance.BoostSupportCardNameList.Clear();
		Globals.m_eFightEndStatus = eFightEndStatus.NONE;
		ForgetRobots();
		GameProgressionController.Instance.m_TempSelectedTier = eTiers.INVALID_INDEX;
	}

	/// <summary>
	/// Drops the robots loaded so far, so the next use reads them from the prefs again.
	/// </summary>
	static void ForgetRobots()
	{
		MenuTests.ForgetOwnedRobots();
		GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Clear();
		// Equalize changes loaded robot stats, so its flag is cleared together with the robots.
		GameProgressionController.Instance.IsEqualizeActive = false;
	}

	/// <summary>
	/// Walks landing, tier select, ladder and fight, with waits for each screen transition. The
	/// stored ladder and fight are 0-based and the names are 1-based, so ladder 0, fight 2 taps
	/// Ladder_1/Fight_3.
	/// </summary>
	static void OpenPrefight(string tier)
	{
		EngineHost.Tap("landing_screen/m_Center/mode_1");
		EngineHost.RunSeconds(2f);
		EngineHost.Tap(TierGrid + tier);
		EngineHost.RunSeconds(2f);
		EngineHost.Tap(Ladders + "Ladder_" + (PlayerGameData.Instance.m_PlayingLadder + 1) + "/Fight_" + (PlayerGameData.Instance.m_CurrentFight + 1));
		EngineHost.RunSeconds(1f);
		Assert.Equal("prefight_screen", MainMenuContoller.Instance.CurrentScreenName);
	}

	static string Sprite(string path)
	{
		// FindPath returns null for a missing path, so a wrong path throws NullReferenceException
		// here instead of failing an assertion.
		return EngineHost.FindPath(path).GetComponent<UISprite>().spriteName;
	}

	static List<eRobotCardName> Team()
	{
		return GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.ConvertAll(info => info.m_eRobotName);
	}

	[Fact]
	public void UnlockedTierOpensItsLaddersLockedTierSaysSoBackAsksToQuit()
	{
		// At tier 0 only Tier1 is open. Tapping Tier2 stays on tier select and shows the locked
		// taunt, which Back closes.
		BootWithRobots(0);
		EngineHost.Tap("landing_screen/m_Center/mode_1");
		EngineHost.RunSeconds(2f);

		EngineHost.Tap(TierGrid + "Tier2");
		EngineHost.RunSeconds(1f);
		Assert.Equal("tier_selection_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.True(MainMenuContoller.Instance.IsTierTauntActive());
		Assert.Equal("tier_locked_text", MenuTests.Label("tier_taunt_screen/m_Center/tauntBg/taunt_title"));
		MenuTests.PressBack();
		Assert.False(MainMenuContoller.Instance.IsTierTauntActive());

		// A second Back on tier select opens the exit pop-up, and a third Back closes it.
		MenuTests.PressBack();
		Assert.True(PopUpController.Instance.m_IsPopUpActive);
		Assert.Equal("EXIT_TITLE", MenuTests.Label("PopUp_1/Center/popupbg/header_text"));
		MenuTests.PressBack();

		EngineHost.Tap(TierGrid + "Tier1");
		EngineHost.RunSeconds(2f);
		Assert.Equal("ladder_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal("tier1_text", MenuTests.Label("ladder_screen/m_Topleft/tier_title"));
		// On a fresh Tier1 only Ladder_1's first fight is current, later fights and Ladder_2 are
		// locked, and there is no Ladder_3.
		Assert.Equal(LadderScreen.FightCurrentSprite, Sprite(Ladders + "Ladder_1/Fight_1"));
		Assert.Equal(LadderScreen.FightLockedSprite, Sprite(Ladders + "Ladder_1/Fight_3"));
		Assert.Equal(LadderScreen.FightLockedSprite, Sprite(Ladders + "Ladder_2/Fight_1"));
		Assert.Null(EngineHost.FindPath(Ladders + "Ladder_3"));

		EngineHost.Tap(Ladders + "Ladder_1/Fight_1");
		Assert.Equal("prefight_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void LadderPlaysOnlyTheCurrentFightOfAnUnlockedLadder()
	{
		// Tier index 1 is Tier2. Ladder 1 is the last unlocked ladder, with fight 2 as its last
		// fight, while play sits at ladder 0, fight 1.
		BootWithRobots(1);
		PlayerGameData data = PlayerGameData.Instance;
		data.m_UnlockedLadder = 1;
		data.m_LastFightOfLastUnlockedLaddder = 2;
		data.m_PlayingLadder = 0;
		data.m_CurrentFight = 1;
		// Expected values: the playing ladder gives its current fight (1), the last unlocked
		// ladder gives its last fight (2), a ladder beyond it gives −1, a ladder of the earlier
		// Tier1 gives 0, and the locked Tier3 gives −1.
		Assert.Equal(1, LadderScreen.GetPlayableFight(eTiers.Tier2, 0));
		Assert.Equal(2, LadderScreen.GetPlayableFight(eTiers.Tier2, 1));
		Assert.Equal(-1, LadderScreen.GetPlayableFight(eTiers.Tier2, 2));
		Assert.Equal(0, LadderScreen.GetPlayableFight(eTiers.Tier1, 1));
		Assert.Equal(-1, LadderScreen.GetPlayableFight(eTiers.Tier3, 0));

		MainMenuContoller.Instance.PushScreen(LadderScreen.ScreenName);
		Assert.Equal(LadderScreen.FightWonSprite, Sprite(Ladders + "Ladder_1/Fight_1"));
		Assert.Equal(LadderScreen.FightCurrentSprite, Sprite(Ladders + "Ladder_1/Fight_2"));
		Assert.Equal(LadderScreen.FightWonSprite, Sprite(Ladders + "Ladder_1/Fight_3"));
		Assert.Equal(LadderScreen.FightCurrentSprite, Sprite(Ladders + "Ladder_2/Fight_3"));

		// Tapping a fight that is not playable leaves the ladder screen up. Tapping the playable
		// one opens the pre-fight and moves play to ladder 1, fight 2, which uses the rooftop
		// arena.
		EngineHost.Tap(Ladders + "Ladder_2/Fight_1");
		Assert.Equal(LadderScreen.ScreenName, MainMenuContoller.Instance.CurrentScreenName);
		EngineHost.Tap(Ladders + "Ladder_2/Fight_3");
		Assert.Equal("prefight_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal(1, (int)data.m_PlayingLadder);
		Assert.Equal(2, (int)data.m_CurrentFight);
		Assert.Equal(eArena.rooftop, GameProgressionController.Instance.GetCurrentLaddetData().m_eArena);
	}

	[Fact]
	public void PrefightShowsTheFightItsOpponentsAndTheTeamThatEditTeamChanges()
	{
		BootWithRobots(0);
		OpenPrefight("Tier1");
		// "1/3" is fight 1 of a three-fight ladder, and the reward line shows 30 coins.
		Assert.Equal("FIGHT_TEXT [FBC441]1/3[-]", MenuTests.Label("prefight_screen/m_Topleft/Fight"));
		Assert.Equal("[00E3FF]REWARD_TEXT[-]   < 30", MenuTests.Label("prefight_screen/m_Topleft/FightReward"));
		// The opponent grids hold the current fight and the ladder's remaining fights, one row
		// each. OpponentRowsStopAtTheLadderEnd shows that at fight 3 only the first row is filled.
		Assert.Equal("&[7CFF6B]1000[-]", MenuTests.Label("Opponent/OpponentGrid_1/slot_1/bubbles/health_value"));
		Assert.Equal("^[FF6A4D]110[-]", MenuTests.Label("Opponent/OpponentGrid_2/slot_2/bubbles/damage_value"));
		Assert.NotNull(EngineHost.FindPath("Opponent/OpponentGrid_3/slot_3/duhh"));
		// The default team is the first three robots in save order.
		Assert.Equal(new[] { eRobotCardName.bubbles, eRobotCardName.kawaii, eRobotCardName.duhh }, Team());
		Assert.NotNull(EngineHost.FindPath("Player/PlayerGrid/slot_2/kawaii"));

		EngineHost.Tap("prefight_screen/m_Center/Buttons/EditButton");
		Assert.Equal("edit_team_screen", MainMenuContoller.Instance.CurrentScreenName);
		// Tapping a team member and then an unused robot swaps them in the same slot. The removed
		// robot returns to the robot grid.
		EngineHost.Tap("edit_team_screen/m_Center/TeamGrid/kawaii");
		EngineHost.Tap("edit_team_screen/m_Bottom/RobotGrid/hazmat");
		Assert.Equal(new[] { eRobotCardName.bubbles, eRobotCardName.hazmat, eRobotCardName.duhh }, Team());
		Assert.NotNull(EngineHost.FindPath("edit_team_screen/m_Bottom/RobotGrid/kawaii"));
		MenuTests.PressBack();
		Assert.Equal("prefight_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.NotNull(EngineHost.FindPath("Player/PlayerGrid/slot_2/hazmat"));
		Assert.Null(EngineHost.FindPath("Player/PlayerGrid/slot_2/kawaii"));

		// The smart system's pick takes the weakest robot's place.
		MainMenuContoller.Instance.PushScreen("edit_team_screen", eRobotCardName.kawaii, false);
		// Kawaii replaces bubbles in the first slot.
		Assert.Equal(new[] { eRobotCardName.kawaii, eRobotCardName.hazmat, eRobotCardName.duhh }, Team());
		// As in the tutorial: its back button shows the pre-fight screen, then the next step pushes it again.
		EngineHost.Tap("edit_team_screen/m_Topleft/button_back");
		MainMenuContoller.Instance.PushScreen("prefight_screen", null, false);
		EngineHost.RunFrames(1);
		// GetComponentsInChildren(true) also counts inactive handlers, so exactly one means
		// showing the pre-fight twice left no duplicate card in the slot.
		Assert.Single(EngineHost.FindPath("Player/PlayerGrid/slot_1").GetComponentsInChildren<RobotCardHandler>(true));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void PrefightShowsOneAlertAtATime()
	{
		BootWithRobots(0);
		// Two alerts are cleared so both could show, and the last fight of the ladder is chosen
		// for them.
		Globals.SynergyOPP_Player_AlertShown = 0;
		Globals.SupportAlertShown = 0;
		PlayerGameData.Instance.m_LastFightOfLastUnlockedLaddder = 2;
		PlayerGameData.Instance.m_CurrentFight = 2;
		OpenPrefight("Tier1");
		EngineHost.RunSeconds(3f);
		// After three seconds only the opponent/player synergy alert is up: no pop-up is active,
		// and the support alert is still unshown.
		Assert.Equal(eSecondaryFtue.OPP_PLAYER_SYNERGY_ALERT, Globals.m_eSecondaryFtue);
		Assert.False(PopUpController.Instance.m_IsPopUpActive);
		Assert.Equal(0, Globals.SupportAlertShown);
		// A swipe skips the alert's typing to its end.
		EngineHost.Swipe("left");
		EngineHost.RunFrames(5);
		Assert.Equal("opp_player_synergy_msg", MenuTests.Label("SecFTUETransPanel/opp_player_synergy_msg"));
		Assert.Equal(0, EngineHost.ExceptionCount);
		// BootWithRobots does not reset the secondary tutorial step, so it is cleared here.
		Globals.m_eSecondaryFtue = eSecondaryFtue.NONE;
	}

	[Fact]
	public void OpponentRowsStopAtTheLadderEnd()
	{
		BootWithRobots(0);
		PlayerGameData.Instance.m_LastFightOfLastUnlockedLaddder = 2;
		PlayerGameData.Instance.m_CurrentFight = 2;
		OpenPrefight("Tier1");
		Assert.Equal("FIGHT_TEXT [FBC441]3/3[-]", MenuTests.Label("prefight_screen/m_Topleft/Fight"));
		Assert.NotNull(EngineHost.FindPath("Opponent/OpponentGrid_1/slot_3/duhh"));
		Assert.Equal(0, EngineHost.FindPath("Opponent/OpponentGrid_2/slot_1").transform.childCount);
		Assert.Equal(0, EngineHost.FindPath("Opponent/OpponentGrid_3/slot_1").transform.childCount);
	}

	[Fact]
	public void FightLoadsTheArenaWithEnergyAndOpensRechargeWithout()
	{
		BootWithRobots(0);
		OpenPrefight("Tier1");
		// With battery 10 the Fight button opens the buff screen, and going in-game loads Tier1
		// ladder 1's garage arena.
		EngineHost.Tap("prefight_screen/m_BottomRight/Fightbutton");
		Assert.Equal(MainMenuContoller.EditBuffScreenName, MainMenuContoller.Instance.CurrentScreenName);
		MainMenuContoller.Instance.NavigateToIngame();
		Assert.Equal("garage_arena", Globals.NextLeveltoLoad);

		// Rebooted with battery 0, the same button opens the recharge screen instead.
		BootWithRobots(0, 0);
		OpenPrefight("Tier1");
		EngineHost.Tap("prefight_screen/m_BottomRight/Fightbutton");
		Assert.Equal(MainMenuContoller.RechargeScreenName, MainMenuContoller.Instance.CurrentScreenName);
	}

	[Fact]
	public void EqualizeDebitsItsCostAndRaisesTheWeakerRobots()
	{
		// Tier2 with 10 gold, while equalize costs 40 according to its label.
		BootWithRobots(1, 10, 10);
		OpenPrefight("Tier2");
		Assert.Equal("equalize_text $40", MenuTests.Label("prefight_screen/m_BottomRight/EqualizeButton/Label"));
		EngineHost.Tap("prefight_screen/m_BottomRight/EqualizeButton");
		EngineHost.RunSeconds(0.5f);
		EngineHost.Tap("PopUp_1/Center/Buttons/Right_Btn");
		EngineHost.RunSeconds(0.5f);
		// The confirmed purchase fails, gold stays 10 and the insufficient-gold pop-up appears,
		// which the centre button closes.
		Assert.Equal(10, (int)PlayerGameData.Instance.m_Wallet.GoldPoint);
		Assert.Equal("prefight_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal("INSUFFICIENT_GOLD_WARNING", MenuTests.Label("PopUp_1/Center/popupbg/header_text"));
		EngineHost.Tap("PopUp_1/Center/Buttons/Center_Btn");
		EngineHost.RunSeconds(0.5f);

		// 10 + 90 = 100 gold, so the second equalize leaves 100 − 40 = 60.
		PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue(90, ePurchaseType.GOLD_POINTS, eProcessType.FREE);
		EngineHost.Tap("prefight_screen/m_BottomRight/EqualizeButton");
		EngineHost.RunSeconds(0.5f);
		EngineHost.Tap("PopUp_1/Center/Buttons/Right_Btn");
		Assert.Equal(60, (int)PlayerGameData.Instance.m_Wallet.GoldPoint);
		Assert.True(GameProgressionController.Instance.IsEqualizeActive);
		PlayerRobotCardInfo duhh = GameProgressionController.Instance.GetOwnedRobotCardInfo(eRobotCardName.duhh);
		PlayerRobotCardInfo kawaii = GameProgressionController.Instance.GetOwnedRobotCardInfo(eRobotCardName.kawaii);
		PlayerRobotCardInfo bubbles = GameProgressionController.Instance.GetOwnedRobotCardInfo(eRobotCardName.bubbles);
		// Duhh and kawaii get new stats, while bubbles keeps its base 1000/100.
		Assert.Equal(new[] { 2100f, 168f }, new[] { duhh.CurrentAPS.Armor, duhh.CurrentAPS.Power });
		Assert.Equal(new[] { 1959f, 182f }, new[] { kawaii.CurrentAPS.Armor, kawaii.CurrentAPS.Power });
		Assert.Equal(new[] { 1000f, 100f }, new[] { bubbles.CurrentAPS.Armor, bubbles.CurrentAPS.Power });
		// Clears the equalized robots and the flag so the raised stats do not carry over.
		ForgetRobots();
	}

	[Fact]
	public void InboxShowsTheWaitingNewsFeedRewardsAndCollectsThem()
	{
		BootWithRobots(0);
		// Only the feed with a REWARD entry counts, so the count is 1 and the NAV feed gets no
		// inbox row.
		NewsFeedScreen.SetNewsFeeds(new List<ZalreLia.NewsFeed>
		{
			new ZalreLia.NewsFeed { feedName = "inbox_gold", callOfAction = "{\"REWARD\":{\"rwd\":\"GoldPoint\",\"qty\":\"25\"}}" },
			new ZalreLia.NewsFeed { feedName = "inbox_nav", callOfAction = "{\"NAV\":\"shop_screen\"}" },
		});
		InboxRewardScreen.CountRewards();
		Assert.Equal(1, InboxRewardScreen.inboxCount);
		EngineHost.Tap("landing_screen/m_Center/mode_1");
		EngineHost.RunSeconds(2f);
		Assert.Equal("1", MenuTests.Label("Tier2DSelect/NPC_CharacterPanel/button_inbox/icon/badge/qty"));

		SettingsSdkTests.WithServer("http://127.0.0.1:1", () => EngineHost.Tap("Tier2DSelect/NPC_CharacterPanel/button_inbox"));
		Assert.Equal("inbox_gold", MenuTests.Label("inbox_reward_screen/Center/RewardGrid/reward_1/title"));
		Assert.Null(EngineHost.FindPath("inbox_reward_screen/Center/RewardGrid/reward_2"));
		EngineHost.Tap("inbox_reward_screen/Center/RewardGrid/reward_1/button_collect");
		// Collecting adds 25 to the save's 100 gold, lowers the count to 0 and removes the row.
		Assert.Equal(125, (int)PlayerGameData.Instance.m_Wallet.GoldPoint);
		Assert.Equal(0, InboxRewardScreen.inboxCount);
		Assert.Null(EngineHost.FindPath("inbox_reward_screen/Center/RewardGrid/reward_1"));

		// A pack reward gives each of its buffs at the pack's quantity, once a pack.
		NewsFeedScreen.SetNewsFeeds(new List<ZalreLia.NewsFeed>
		{
			new ZalreLia.NewsFeed { feedName = "inbox_buffs", callOfAction = "{\"REWARD\":{\"rwd\":\"Pack\",\"qty\":\"2\",\"card\":\"GACHA_PACK_12\",\"type\":\"FREE\"}}" },
		});
		MenuTests.PressBack();
		SettingsSdkTests.WithServer("http://127.0.0.1:1", () => EngineHost.Tap("Tier2DSelect/NPC_CharacterPanel/button_inbox"));
		EngineHost.Tap("inbox_reward_screen/Center/RewardGrid/reward_1/button_collect");
		// A quantity of 2 for each of the three buff types makes 6.
		Assert.Equal(6, new[] { eBuffs.DAMAGE_BUFF, eBuffs.HEALTH_BUFF, eBuffs.COIN_BUFF }.Sum(PlayerGameData.Instance.GetBuffCardQuantity));
		Assert.Equal(0, EngineHost.ExceptionCount);
		// Empties the feeds so later tests see no inbox rewards.
		NewsFeedScreen.SetNewsFeeds(new List<ZalreLia.NewsFeed>());
	}

	[Fact]
	public void SynergyTeamAndBoostedPowerCardsAreChosenForTheFight()
	{
		BootWithRobots(0);
		// Two synergy packs and two support cards are saved, and tyrant is added after the reload.
		ObscuredPrefs.SetString("PGD_SYNERGY_PACKS", "PassiveSkill_2;PassiveSkill_3");
		ObscuredPrefs.SetString("PGD_SUPPORT_CARDS", "bubbles_HealthCard:1;common_DamageCard1:1");
		MenuTests.LoadSavedGame();
		PlayerGameData.Instance.IncreaseRobotCardByValue(eRobotCardName.tyrant);
		OpenPrefight("Tier1");

		EngineHost.Tap("Player/PlayerSynergySystem/PlayerSynBg");
		Assert.Equal(SynergyEditTeamScreen.ScreenName, MainMenuContoller.Instance.CurrentScreenName);
		// PassiveSkill_2 shows as locked, and tapping it keeps the synergy screen up.
		// PassiveSkill_3 is selectable, returns to the pre-fight and rebuilds the team around it,
		// with tyrant in slot 3.
		Assert.NotNull(EngineHost.FindPath("SynergyGrid/PassiveSkill_2/locked"));
		EngineHost.Tap("SynergyGrid/PassiveSkill_2");
		Assert.Equal(SynergyEditTeamScreen.ScreenName, MainMenuContoller.Instance.CurrentScreenName);
		EngineHost.Tap("SynergyGrid/PassiveSkill_3");
		Assert.Equal("prefight_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal(new[] { eRobotCardName.bubbles, eRobotCardName.hazmat, eRobotCardName.tyrant }, Team());
		Assert.NotNull(EngineHost.FindPath("Player/PlayerGrid/slot_3/tyrant"));
		Assert.Equal(ePassiveSkills.PassiveSkill_3, GameProgressionController.Instance.GetCurrentPlayerSynergy());

		MainMenuContoller.Instance.PushScreen(BoostSupportCardScreen.ScreenName);
		// Common cards are listed under a "common" row, apart from robot rows.
		Assert.NotNull(EngineHost.FindPath("RobotList/common/common_DamageCard1"));
		EngineHost.Tap("RobotList/bubbles/bubbles_HealthCard");
		Assert.Equal(new[] { eSupportCardID.bubbles_HealthCard }, GameProgressionController.Instance.BoostSupportCardNameList);
		Assert.True(GameProgressionController.Instance.GetOwnedRobotCardInfo(eRobotCardName.bubbles).isThisCardBoosted(eSupportCardType.Health));
		// A second tap on the same card unboosts it and empties the boost list.
		EngineHost.Tap("RobotList/bubbles/bubbles_HealthCard");
		Assert.Empty(GameProgressionController.Instance.BoostSupportCardNameList);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void BoostedPowerCardRaisesItsStatAndLightsItOnThePrefightCard()
	{
		BootWithRobots(0);
		ObscuredPrefs.SetString("PGD_SUPPORT_CARDS", "bubbles_HealthCard:1;bubbles_DamageCard:1");
		// The boost alert is marked shown so it does not interrupt the overclock flow.
		Globals.BoostAlertShown = 1;
		MenuTests.LoadSavedGame();
		OpenPrefight("Tier1");
		Assert.Equal("&[7CFF6B]1000[-]", MenuTests.Label("PlayerGrid/slot_1/bubbles/health_value"));

		EngineHost.Tap("prefight_screen/m_Center/Buttons/OverClock");
		EngineHost.Tap("RobotList/bubbles/bubbles_HealthCard");
		MenuTests.PressBack();
		// Boosting bubbles' health card raises its shown health from 1000 to 1100, and damage
		// stays at 100.
		Assert.Equal("&[7CFF6B]1100[-]", MenuTests.Label("PlayerGrid/slot_1/bubbles/health_value"));
		Assert.Equal("^[FF6A4D]100[-]", MenuTests.Label("PlayerGrid/slot_1/bubbles/damage_value"));
		EngineHost.Tap("prefight_screen/m_Center/flipButton");
		EngineHost.RunSeconds(2f);
		Assert.Equal(Color.white, EngineHost.FindPath("PlayerGrid/slot_1/prefight_support_card/armour_value").GetComponent<UILabel>().color);
		Assert.NotEqual(Color.white, EngineHost.FindPath("PlayerGrid/slot_1/prefight_support_card/power_value").GetComponent<UILabel>().color);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	/// <summary>
	/// Tier 1's Ladder_2 fight 2 has an opponent holding a boosted power card: its pre-fight alerts
	/// once, and after the flip and the message the OverClock button stays on the pre-fight.
	/// </summary>
	[Fact]
	public void BoostedOpponentsPrefightAlertsAndShowsTheOverClockButton()
	{
		BootWithRobots(0);
		// A save placed at Ladder_2, fight 2, as the summary above describes.
		ObscuredPrefs.SetString("PGD_PROGRESS", "0,1,1,0,1,1,0");
		MenuTests.LoadSavedGame();
		OpenPrefight("Tier1");
		Assert.Null(EngineHost.FindPath("prefight_screen/m_Center/Buttons/OverClock"));
		EngineHost.RunSeconds(2f);
		Assert.NotNull(EngineHost.FindPath("prefight_screen/m_Center/Opponent/HandSwipe"));
		EngineHost.Tap("prefight_screen/m_Center/flipButton");
		EngineHost.RunSeconds(4f);
		EngineHost.Tap("PopUp_1/Center/Buttons/Center_Btn");
		Assert.NotNull(EngineHost.FindPath("prefight_screen/m_Center/Buttons/OverClock"));
		Assert.Equal(1, Globals.BoostAlertShown);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TierCompletionPaysTheTierRewardAndReturnsToTierSelect()
	{
		BootWithRobots(0);
		GameProgressionController.Instance.LoadTierData(eTiers.Tier1);
		GameProgressionController.Instance.UpdateCurrentLadderData(1);
		// Fills the reward lists and sets the globals as if the last fight of the tier had just
		// been won, before loading through the Loading scene.
		FightRewardSystem.Instance.PopulateAllCatageryRewardList(0, 1, 2);
		PlayerGameData.Instance.m_PlayingTier = 1;
		PlayerGameData.Instance.m_UnlockedTier = 1;
		Globals.m_LastLadderCompleted = 1;
		Globals.m_LastFightCompleted = 2;
		Globals.m_eFightEndStatus = eFightEndStatus.TIER_COMPLETED;
		Globals.MenuScreenToShow = MainMenuContoller.TierSelectScreenName;
		Globals.NextLeveltoLoad = eArena.GameMenu.ToString();
		Application.LoadLevel("Loading");
		EngineHost.RunSeconds(1f);
		Assert.Equal("prefight_screen", MainMenuContoller.Instance.CurrentScreenName);
		// After loading, the pre-fight shows the three defeated opponents, and eight seconds later
		// the tier unlock screen appears.
		Assert.Equal(3, EngineHost.FindPath("Opponent/DefeatedOppGrid").transform.childCount);
		EngineHost.RunSeconds(8f);
		Assert.Equal("tier_unlock_screen", MainMenuContoller.Instance.CurrentScreenName);

		EngineHost.Tap("tier_unlock_screen/m_BottomRight/button_back");
		Assert.Equal(FightRewardScreen.ScreenName, MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal("x50", MenuTests.Label("FightRewardScreen/m_Center/RewardGrid/reward_1/quantity"));
		EngineHost.Tap("FightRewardScreen/m_BottomRight/button_claim");
		// Claiming the x50 tier reward adds to the save's 100 gold and returns to tier select with
		// no tier reward left.
		Assert.Equal(150, (int)PlayerGameData.Instance.m_Wallet.GoldPoint);
		Assert.Equal("tier_selection_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.False(FightRewardSystem.Instance.isThereAnyRewardForThisCatagery(eFightRewardCatagery.TierReward));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void ChallengesLoadWithTheirFightsAndApplyTheirEntryTimeAndRewardRules()
	{
		BootWithRobots(0);
		List<CChallenge> challenges = Categories.Instance.m_ListChallenges;
		// Two challenges load, in this order.
		Assert.Equal(new[] { "CH_BRONZE_BRAWL", "CH_SILVER_CUP" }, challenges.ConvertAll(challenge => challenge.m_skey));
		CChallenge brawl = challenges[0];
		CChallenge cup = challenges[1];
		Assert.Equal(1, cup.m_iGroup);
		Assert.Equal(2, brawl.NoOfFights());
		Assert.Equal(3, brawl.GetRewardsCount());
		Assert.Equal(100, brawl.m_ListLevelBasedXpInfo[1].m_iXp);
		// Brawl has no remaining time and is always active, while cup shows a time in seconds and
		// is active and visible.
		Assert.Equal(string.Empty, brawl.GetRemainingTime());
		Assert.Equal(eChallangeState.ALWAYS_ACTIVE, brawl.m_state);
		Assert.EndsWith("s", cup.GetRemainingTime());
		Assert.Equal(eChallangeState.ACTIVE, cup.m_state);
		Assert.True(cup.CheckVisibility());

		GameProgressionController.Instance.SetupPlayerAndOppontRobotcardInfo(0);
		// Brawl's first entry condition reports INFO until the second team robot's level is set to
		// 2, and then VALID. Cup's condition is VALID at once.
		Assert.Equal(ChEntryConditionStatus.INFO, brawl.m_ChEntryConditions[0].CheckEntryCondition());
		Assert.Equal(ChEntryConditionStatus.VALID, cup.m_ChEntryConditions[0].CheckEntryCondition());
		GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[1].CurrentLevel = 2;
		Assert.Equal(ChEntryConditionStatus.VALID, brawl.m_ChEntryConditions[0].CheckEntryCondition());

		Globals.CurrentGameMode = eGameModes.CHALLENGES;
		Categories.Instance.m_ActiveChallenge = brawl;
		Categories.Instance.m_iCurrentSelectedFight = 0;
		FightAnalysisData.Instance.m_bPlayerWon = true;
		FightAnalysisData.Instance.m_fDamageTaken = 10f;
		try
		{
			Assert.Equal(2, GameProgressionController.Instance.GetChallengeOpponentList(0).m_objOpponentRobotTeamList.Count);
			Assert.Equal(40, GameProgressionController.Instance.GetCurrentFightData().m_iCoinsGain);
			CRewardConditions.Instance.ResetReward();
			// A win with 10 damage earns only the first reward, which is then recorded as won for
			// brawl fight 0, reward 0. The second check gives nothing because that reward was
			// already won.
			Assert.Equal(new[] { true, false, false }, CRewardConditions.Instance.checkRewardConditions());
			Assert.True(ChallengePrefs.HasPlayerWonRewardFor("CH_BRONZE_BRAWL", 0, 0));
			CRewardConditions.Instance.ResetReward();
			Assert.Equal(new[] { false, false, false }, CRewardConditions.Instance.checkRewardConditions());

			CReward quick = Categories.Instance.GetChallengeCurrentFightData().m_rewards[1];
			// The second reward is changed to "win within 60 seconds" with a 20-second fight: it
			// is not earned on a loss and is earned on a win.
			quick.m_eCondition = eRewardConditions.WIN_FIGHT_IN_X_SECONDS;
			quick.m_sConditionValue = "60";
			FightAnalysisData.Instance.m_fFightTime = 20f;
			FightAnalysisData.Instance.m_bPlayerWon = false;
			CRewardConditions.Instance.ResetReward();
			Assert.Equal(new[] { false, false, false }, CRewardConditions.Instance.checkRewardConditions());
			FightAnalysisData.Instance.m_bPlayerWon = true;
			CRewardConditions.Instance.ResetReward();
			Assert.Equal(new[] { false, true, false }, CRewardConditions.Instance.checkRewardConditions());
			// The condition is set back on the shared challenge data, which keeps it for later
			// tests.
			quick.m_eCondition = eRewardConditions.NO_DAMAGE;
			quick.m_sConditionValue = "NA";
		}
		finally
		{
			// Resets the mode, the active challenge, the fight analysis and the loaded robots even
			// when an assertion fails.
			Globals.CurrentGameMode = eGameModes.NONE;
			FightAnalysisData.Instance.m_fFightTime = 0f;
			Categories.Instance.m_ActiveChallenge = null;
			FightAnalysisData.Instance.m_bPlayerWon = false;
			FightAnalysisData.Instance.m_fDamageTaken = 0f;
			ForgetRobots();
		}
	}

	[Fact]
	public void LadderEndShowsTheDefeatedTeamPaysTheLadderRewardAndOpensTheNextLadder()
	{
		BootWithRobots(0);
		GameProgressionController.Instance.LoadTierData(eTiers.Tier1);
		GameProgressionController.Instance.UpdateCurrentLadderData(0);
		// The globals describe fight 2 of ladder 0 just won, with ladder 1 unlocked, and the
		// current reward type set to the fight's own reward.
		FightRewardSystem.Instance.PopulateAllCatageryRewardList(0, 0, 2);
		PlayerGameData data = PlayerGameData.Instance;
		data.m_PlayingLadder = 1;
		data.m_UnlockedLadder = 1;
		Globals.m_LastLadderCompleted = 0;
		Globals.m_LastFightCompleted = 2;
		Globals.m_eFightEndStatus = eFightEndStatus.LADDER_COMPLETED;
		Globals.MenuScreenToShow = LadderScreen.ScreenName;
		Globals.NextLeveltoLoad = eArena.GameMenu.ToString();
		FightRewardSystem.Instance.m_eCurrentRewardType = eFightRewardCatagery.FightReward;
		Application.LoadLevel("Loading");
		EngineHost.RunSeconds(1f);
		// The won fight's own reward comes first, then the way the fight's end asked for.
		Assert.Equal(FightRewardScreen.ScreenName, MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal("common_HealthCard1", MenuTests.Label("FightRewardScreen/m_Center/RewardGrid/reward_1/title"));
		EngineHost.Tap("FightRewardScreen/m_BottomRight/button_claim");
		// Claiming gives one common_HealthCard1, then the pre-fight shows the defeated team.
		Assert.Equal(1, data.GetSupportCardQuantity(eSupportCardID.common_HealthCard1));
		Assert.Equal("prefight_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.NotNull(EngineHost.FindPath("Opponent/DefeatedOppGrid/slot_3/duhh"));

		EngineHost.RunSeconds(6f);
		Assert.Equal(FightRewardScreen.ScreenName, MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal("duhh_name", MenuTests.Label("FightRewardScreen/m_Center/RewardGrid/reward_1/title"));
		EngineHost.Tap("FightRewardScreen/m_BottomRight/button_claim");
		// After six seconds the ladder reward, a duhh card, appears. Claiming it brings duhh from
		// the save's 1 to 2.
		Assert.Equal(2, data.GetRobotCardQuantity(eRobotCardName.duhh));
		Assert.Equal(LadderScreen.ScreenName, MainMenuContoller.Instance.CurrentScreenName);
		// On the ladder screen that follows, Ladder_2's first fight is current and Ladder_1's last
		// fight is won.
		Assert.Equal(LadderScreen.FightCurrentSprite, Sprite(Ladders + "Ladder_2/Fight_1"));
		Assert.Equal(LadderScreen.FightWonSprite, Sprite(Ladders + "Ladder_1/Fight_3"));
		Assert.Equal(0, EngineHost.ExceptionCount);
		// BootWithRobots resets this as well, but clearing it here keeps the ladder-end status
		// from reaching a test that skips the boot.
		Globals.m_eFightEndStatus = eFightEndStatus.NONE;
	}
}
