/*
 * Tests the quest panel, quest skipping and claiming, achievements, the daily exhibition card and
 * the news feed through the headless engine. Each test boots the menu with MenuTests.Boot or a
 * helper of another test class. It then drives the game with taps, back presses and direct calls,
 * and checks wallet amounts, quest and exhibition states, label texts and the records kept in
 * PlayerPrefs. Tests that need the server time or the news feed start a
 * SettingsSdkTests.ReplyServer before booting; its Replies map request paths to the JSON bodies
 * served. Dispose drops the quest system after each test, so the next one builds it again from its
 * own prefs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>
/// Sharing the "Engine" collection with the other engine tests keeps these tests from running
/// alongside them, since all of them work on the same static engine and game singletons.
/// </summary>
[Collection("Engine")]
public class QuestTests : IDisposable
{
	/// <summary>
	/// Path prefix of the quest table's rows: a row index and a child path are appended, so Row +
	/// "0/quest_item/m_MainDescription" is the first row's description.
	/// </summary>
	const string Row = "QuestPanel/Panel/QuestLog/SubPanel/Table/";
	/// <summary>
	/// The daily exhibition card cloned under the landing screen's mode_3, with its description,
	/// timer, claim, paid fight, watch and retry buttons.
	/// </summary>
	const string Card = "landing_screen/m_Center/mode_3/mode_3(Clone)/";
	/// <summary>
	/// Parent of the news feed screen's preview and its thumbnail scroll.
	/// </summary>
	const string News = "news_feed_screen/Center/";

	/// <summary>
	/// Read through the instance on every use, so it always reaches the wallet of the current save
	/// object.
	/// </summary>
	static SecureData.Wallet Wallet
	{
		get { return SecureData.PlayerGameData.Instance.m_Wallet; }
	}

	/// <summary>
	/// Nulls the quest singleton and the active section and set, so quest state from this test
	/// cannot be seen by the next one.
	/// </summary>
	public void Dispose()
	{
		MenuTests.ForgetQuests();
	}

	/// <summary>
	/// Taps the button image, since tapping QuestButton itself leaves the panel closed (see the
	/// first test); the 3 seconds let the panel open and fill its rows.
	/// </summary>
	static void OpenQuestPanel()
	{
		EngineHost.Tap("QuestMenu/QuestButton/QuestButtonImage");
		EngineHost.RunSeconds(3f);
	}

	[Fact]
	public void QuestPanelListsTierQuestsSkipsWithGoldAndClaimPays()
	{
		// Boot resets the save, so the wallet starts from a fresh player's amounts.
		MenuTests.Boot();
		// 30 gold: the skip of quest 1 below costs 20, which leaves the 10 asserted after it.
		Wallet.IncreaseCoinsByValue(30, ePurchaseType.GOLD_POINTS, eProcessType.FREE);
		// The click is the button image's; the button's own panel tween is the controller's to play.
		EngineHost.Tap("QuestMenu/QuestButton");
		// The panel stays closed after a tap on the button object, as the next assert checks.
		EngineHost.RunSeconds(1f);
		Assert.False(QuestMenuController.Instance.isPanelOpened());
		OpenQuestPanel();
		Assert.Equal(0, EngineHost.ExceptionCount);
		// Rows 0 and 2 hold quests 1 and 3 of tier 0, set 1, each prefixed by its number in colour
		// markup; the label shows the term as it stands.
		Assert.Equal("[FFC441]1.[-] quest_0_1_1", MenuTests.Label(Row + "0/quest_item/m_MainDescription"));
		Assert.Equal("[FFC441]3.[-] quest_0_1_3", MenuTests.Label(Row + "2/quest_item/m_MainDescription"));
		Assert.Equal("0/3", MenuTests.Label(Row + "0/quest_item/m_ProgressText"));

		// A skip takes two taps: the skip button opens the row's confirm background, and its yes
		// button confirms.
		EngineHost.Tap(Row + "0/quest_item/quest_bg/m_SkipButton");
		EngineHost.Tap(Row + "0/quest_item/quest_bg/quest_skip_bg/yes_btn");
		EngineHost.RunSeconds(2f);
		// 30 - 20 = 10 gold left; the quest is marked skipped, not completed.
		Assert.Equal(10, (int)Wallet.GoldPoint);
		Assert.Equal(Quest.QuestState.QuestSkipped, QuestSystem.ActiveSet.GetQuest(1).State);

		// A rank-up event does quest 2, and the badge counts one reward waiting to be claimed.
		QuestTarget.FireOnRobotRankUpEvent(eRobotCardName.kawaii, eRobotRanks.Normal);
		EngineHost.RunFrames(2);
		Assert.Equal("1", MenuTests.Label("QuestMenu/QuestButton/quest_badge/quest_badge_count"));
		OpenQuestPanel();
		int energy = Wallet.EnergyUnits;
		// Row 1 is quest 2; claiming it pays 2 energy units and writes that quest's record to
		// PlayerPrefs at once.
		EngineHost.Tap(Row + "1/quest_item/quest_bg/m_ClaimButton");
		EngineHost.RunSeconds(3f);
		Assert.Equal(0, EngineHost.ExceptionCount);
		Assert.Equal(energy + 2, (int)Wallet.EnergyUnits);
		Assert.Equal(Quest.QuestState.QuestCompleted, QuestSystem.ActiveSet.GetQuest(2).State);
		Assert.Equal("3|1", PlayerPrefs.GetString("QUEST_0_1_2"));

		// The back key closes the open quest panel first, so no quit popup appears.
		Assert.True(QuestMenuController.Instance.isPanelOpened());
		MenuTests.PressBack();
		EngineHost.RunSeconds(1f);
		Assert.False(QuestMenuController.Instance.isPanelOpened());
		Assert.False(PopUpController.Instance.m_IsPopUpActive);
	}

	[Fact]
	public void QuestSkipCostsByTypeAndTheSetMovesOnWhenDone()
	{
		MenuTests.Boot();
		// Activates tier 0 directly, without opening the panel, so Skip and ClaimReward run on the
		// quest system alone.
		QuestSystem.Instance.ActivateSection(0);
		Wallet.IncreaseCoinsByValue(4, ePurchaseType.DIGI_POINTS, eProcessType.FREE);

		// With no gold the gold-cost skip of quest 1 fails and the quest stays active.
		Assert.False(QuestSystem.Skip(1));
		Assert.Equal(Quest.QuestState.QuestActive, QuestSystem.ActiveSet.GetQuest(1).State);
		// Digi points stay at 4 after quest 2's skip; quest 3's skip then costs 3, so 4 - 3 = 1.
		Assert.True(QuestSystem.Skip(2));
		Assert.Equal(4, (int)Wallet.DigiPoint);
		Assert.True(QuestSystem.Skip(3));
		Assert.Equal(1, (int)Wallet.DigiPoint);
		// A skipped quest has no reward to claim.
		Assert.False(QuestSystem.ClaimReward(3));

		// 20 gold pays quest 1's skip exactly (20 - 20 = 0); with all three quests of set 1 done,
		// the active set moves on to set 2.
		Wallet.IncreaseCoinsByValue(20, ePurchaseType.GOLD_POINTS, eProcessType.FREE);
		Assert.True(QuestSystem.Skip(1));
		Assert.Equal(0, (int)Wallet.GoldPoint);
		Assert.Equal(2f, QuestSystem.ActiveSet.Id);
		Assert.Equal(Quest.QuestState.QuestActive, QuestSystem.ActiveSet.GetQuest(1).State);

		// Rebuilt from the prefs, the quest system resumes at set 2 with set 1 completed, so both
		// the progress and the move were saved.
		MenuTests.ForgetQuests();
		QuestSystem.Instance.ActivateSection(0);
		Assert.Equal(2f, QuestSystem.ActiveSet.Id);
		Assert.True(QuestSystem.Instance.GetQuestSet(0, 1f).IsCompleted);
	}

	[Fact]
	public void FinishedSetsOpenTheNextSetAndAFinishedTierShowsItsPanel()
	{
		// The server time reply is the current time, so the exhibition for today can be built.
		using (SettingsSdkTests.ReplyServer server = new SettingsSdkTests.ReplyServer())
		{
			server.Replies["/gameapi/getGameVariable/servertime/TAGTEAM3_ANDROID_GAME_ID"] = "{\"server_time\": " + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + "}";
			// Called before the boot, so the shop lists these robots by name when the game starts.
			AddRobotsForSale();
			MenuTests.Boot();
			// A completed exhibition is the one the completed panel shows later as its own row.
			DailyExhibitionSystem.Instance.CurrentExhibition.State = Exhibition.ExhibitionState.Completed;
			// 60 gold and 8 digi points are spent exactly by the five skips below: both end at 0.
			Wallet.IncreaseCoinsByValue(60, ePurchaseType.GOLD_POINTS, eProcessType.FREE);
			Wallet.IncreaseCoinsByValue(8, ePurchaseType.DIGI_POINTS, eProcessType.FREE);
			OpenQuestPanel();
			// Rows 0, 1 and 2 skip set 1; set 2 then fills rows 0 and 1 again, so the last two
			// skips finish it.
			foreach (int row in new int[] { 0, 1, 2, 0, 1 })
			{
				EngineHost.Tap(Row + row + "/quest_item/quest_bg/m_SkipButton");
				EngineHost.Tap(Row + row + "/quest_item/quest_bg/quest_skip_bg/yes_btn");
				// After the third skip set 1 is done, and the longer wait lets set 2's rows and
				// its intro dialogue appear.
				EngineHost.RunSeconds(row == 2 ? 10f : 3f);
				if (row == 2)
				{
					Assert.Equal("[FFC441]1.[-] quest_0_2_1", MenuTests.Label(Row + "0/quest_item/m_MainDescription"));
					Assert.Equal("Quest_0_2_intro", MenuTests.Label("QuestMenu/NPC_CharacterPanel/npc/textbox/dailogue"));
				}
			}
			EngineHost.RunSeconds(8f);
			Assert.Equal(0, EngineHost.ExceptionCount);
			Assert.True(QuestSystem.Instance.GetQuestSection(0).IsCompleted);
			// The completed panel reports both sets of the tier done.
			Assert.Equal("quest_text 2/2", MenuTests.Label("SectionCompletedPanel/Panel/section_completed_quest_info/setInfo"));
			Assert.Equal(0, (int)Wallet.GoldPoint);
			Assert.Equal(0, (int)Wallet.DigiPoint);
			// A claimed exhibition is shown in the panel as one row with its reward, however often it opens.
			MenuTests.PressBack();
			OpenQuestPanel();
			string completed = "SectionCompletedPanel/Panel/QuestLog/SubPanel/Table";
			// Two rows after reopening: the exhibition row, index 1, is not added again each time
			// the panel opens.
			Assert.Equal(2, EngineHost.FindPath(completed).transform.childCount);
			Assert.EndsWith(DailyExhibitionSystem.Instance.CurrentExhibition.Reward + "[-]", MenuTests.Label(completed + "/1/quest_exhibition_reward(Clone)/m_QuestRewardHeading"));
		}
	}

	[Fact]
	public void APromotionBeforeTheQuestPanelOpensCounts()
	{
		// Boots with the collection test's own save, so the bubbles robot can be promoted from the
		// deck.
		CollectionTests.BootWith("bubbles:2");
		CollectionTests.OpenDeck();
		EngineHost.Tap("grid_robot/0_bubbles");
		EngineHost.Tap("upgrade_card_screen/promote_button");
		EngineHost.RunSeconds(4f);
		// The rank-up quest's record is saved even though the quest panel was never opened, so
		// progress does not wait for the panel.
		Assert.Equal("2|1", PlayerPrefs.GetString("QUEST_0_1_2"));
	}

	[Fact]
	public void ProgressCountsForThePlayingTierWhicheverTabIsShown()
	{
		MenuTests.Boot();
		OpenQuestPanel();
		// Shows tier 1's tab; its toggle turning on turns tier 0's off, as the next assert checks.
		EngineHost.Tap("QuestMenu/QuestPanel/ButtonPanel/Scroll View/TierGrid/tierbtn_1");
		EngineHost.RunSeconds(3f);
		Assert.False(EngineHost.FindPath("QuestMenu/QuestPanel/ButtonPanel/Scroll View/TierGrid/tierbtn_0").GetComponent<UIToggle>().value);
		QuestTarget.FireOnRobotRankUpEvent(eRobotCardName.kawaii, eRobotRanks.Normal);
		// The event changes tier 0's record, the tier being played, while tier 1's record keeps
		// the value of a quest not yet moved.
		Assert.Equal("2|1", PlayerPrefs.GetString("QUEST_0_1_2"));
		Assert.Equal("1|0", PlayerPrefs.GetString("QUEST_1_1_2"));
	}

	[Fact]
	public void AQuitFightDoesNotMoveTheFightQuest()
	{
		// Starts a fight through the fight tests' helper; the back key opens the pause screen,
		// whose quit button ends the fight.
		FightTests.StartFight();
		MenuTests.PressBack();
		EngineHost.Tap("pause_screen/m_Center/button_root/5_Quit");
		EngineHost.RunSeconds(2f);
		Assert.Equal("prefight_screen", MainMenuContoller.Instance.CurrentScreenName);
		// The fight quest's record keeps its starting value after a quit.
		Assert.Equal("1|0", PlayerPrefs.GetString("QUEST_0_1_1"));
	}

	[Fact]
	public void AchievementScreenShowsProgressAndClaimPays()
	{
		MenuTests.Boot();
		// Level 2 is reported before level 1; both end up pending.
		StatsData.Instance.AchievementWithLevelID(ACHIEVEMENTS.Neural_Linking, 1, null, LEVEL.LEVEL_2);
		StatsData.Instance.AchievementWithLevelID(ACHIEVEMENTS.Neural_Linking, 1, null, LEVEL.LEVEL_1);
		MainMenuContoller.Instance.PushScreen("achievement_screen");
		EngineHost.RunSeconds(1f);
		string row = "achievement_screen/m_Center/AchievementList/";
		Assert.Equal("You opened the synergy bible.", MenuTests.Label(row + "Neural_Linking/achievement_description"));
		Assert.Equal("0/1", MenuTests.Label(row + "Cutting_it_Close/progressbar/progress"));

		// Collecting pays level 1's 20 gold, saves the record and moves the row's text to the next
		// level.
		EngineHost.Tap(row + "Neural_Linking/collect_button");
		EngineHost.RunFrames(2);
		Assert.Equal(0, EngineHost.ExceptionCount);
		Assert.Equal(20, (int)Wallet.GoldPoint);
		Assert.Equal(LEVEL.LEVEL_2, AchievementsController.GetAchievementInfo(ACHIEVEMENTS.Neural_Linking).curlevel);
		Assert.Equal("0|1|2|1", PlayerPrefs.GetString("ACHIEVEMENT_Neural_Linking"));
		Assert.Equal("You opened the synergy tab.", MenuTests.Label(row + "Neural_Linking/achievement_description"));
	}

	[Fact]
	public void AchievementRowsAreBroughtUpToDateWhenTheScreenShowsAgain()
	{
		MenuTests.Boot();
		string row = "achievement_screen/m_Center/AchievementList/Neural_Linking/";
		// PushScreen without waiting: the row is filled at once.
		MainMenuContoller.Instance.PushScreen("achievement_screen");
		Assert.Equal("0/1", MenuTests.Label(row + "progressbar/progress"));
		MenuTests.PressBack();
		// Progress made while the screen is away shows once it is pushed again, with the collect
		// button ready.
		StatsData.Instance.AchievementWithLevelID(ACHIEVEMENTS.Neural_Linking, 1, null, LEVEL.LEVEL_2);
		MainMenuContoller.Instance.PushScreen("achievement_screen");
		Assert.Equal("You opened the synergy bible.", MenuTests.Label(row + "achievement_description"));
		Assert.NotNull(EngineHost.FindPath(row + "collect_button"));
	}

	[Fact]
	public void AchievementRowsShowThePendingRewardElseThatOfTheLevelWorkedTowards()
	{
		MenuTests.Boot();
		string row = "achievement_screen/m_Center/AchievementList/";
		StatsData.Instance.AchievementWithLevelID(ACHIEVEMENTS.Neural_Linking, 1, null, LEVEL.LEVEL_2);
		MainMenuContoller.Instance.PushScreen("achievement_screen");
		// A row with no pending reward shows the reward of the level being worked towards;
		// Neural_Linking shows its pending 20 gold.
		Assert.Equal("Reward: 5 digi points", MenuTests.Label(row + "Being_Social/Reward_text"));
		Assert.Equal("Reward: 20 gold", MenuTests.Label(row + "Neural_Linking/Reward_text"));
		// Two collects pay 20 + 40 = 60 gold, and the row then shows 10 gold, the reward of the
		// next level.
		MenuTests.TapAndWait(row + "Neural_Linking/collect_button");
		MenuTests.TapAndWait(row + "Neural_Linking/collect_button");
		Assert.Equal("Reward: 10 gold", MenuTests.Label(row + "Neural_Linking/Reward_text"));
		Assert.Equal(60, (int)Wallet.GoldPoint);
	}

	[Fact]
	public void AchievementLevelsClaimInTurnAndExtraTargetsFilterProgress()
	{
		MenuTests.Boot();
		Achievement feather = AchievementsController.GetAchievementInfo(ACHIEVEMENTS.Robots_of_a_Feather);
		// Extra targets are "$"-separated; the first set does not count and the second moves the
		// achievement to level 1.
		StatsData.Instance.AchievementWithLevelID(ACHIEVEMENTS.Robots_of_a_Feather, 1, "tyrant$duhh$hazmat");
		Assert.Equal(LEVEL.NONE, feather.curlevel);
		StatsData.Instance.AchievementWithLevelID(ACHIEVEMENTS.Robots_of_a_Feather, 1, "duhh$bubbles$hazmat");
		Assert.Equal(LEVEL.LEVEL_1, feather.curlevel);
		Assert.Equal(30, feather.GetPendingReward());

		Achievement close = AchievementsController.GetAchievementInfo(ACHIEVEMENTS.Cutting_it_Close);
		// The same goes for Cutting_it_Close: "0.5$0.1$0" leaves it at no level, "0.2$0.1$0"
		// reaches level 1.
		StatsData.Instance.AchievementWithLevelID(ACHIEVEMENTS.Cutting_it_Close, 1, "0.5$0.1$0");
		Assert.Equal(LEVEL.NONE, close.curlevel);
		StatsData.Instance.AchievementWithLevelID(ACHIEVEMENTS.Cutting_it_Close, 1, "0.2$0.1$0");
		Assert.Equal(LEVEL.LEVEL_1, close.curlevel);

		Achievement social = AchievementsController.GetAchievementInfo(ACHIEVEMENTS.Being_Social);
		// Three saves of the image, the last with 2, leave Being_Social at level 1 with a progress
		// of 1.
		StatsData.Instance.AcheivementFacebookImageSaved(ACHIEVEMENTS.Being_Social, 1);
		StatsData.Instance.AcheivementFacebookImageSaved(ACHIEVEMENTS.Being_Social, 1);
		StatsData.Instance.AcheivementFacebookImageSaved(ACHIEVEMENTS.Being_Social, 2);
		Assert.Equal(LEVEL.LEVEL_1, social.curlevel);
		Assert.Equal(1, social.curPrgress);

		Achievement linking = AchievementsController.GetAchievementInfo(ACHIEVEMENTS.Neural_Linking);
		StatsData.Instance.AchievementWithLevelID(ACHIEVEMENTS.Neural_Linking, 1, null, LEVEL.LEVEL_1);
		StatsData.Instance.AchievementWithLevelID(ACHIEVEMENTS.Neural_Linking, 1, null, LEVEL.LEVEL_2);
		// 5 unclaimed: one level each for Robots_of_a_Feather, Cutting_it_Close and Being_Social,
		// and two for Neural_Linking.
		Assert.Equal(5, AchievementsController.GetNoOfUnclaimedReward());
		AchievementsController.ClaimReward(ACHIEVEMENTS.Neural_Linking);
		// After one claim pendingReward still holds a level, worth 40; after the second it is -1,
		// meaning none is left.
		Assert.Equal(1, linking.pendingReward);
		Assert.Equal(40, linking.GetPendingReward());
		AchievementsController.ClaimReward(ACHIEVEMENTS.Neural_Linking);
		Assert.Equal(-1, linking.pendingReward);
		// 20 + 40 = 60 gold; a third claim with nothing pending pays nothing.
		Assert.Equal(60, (int)Wallet.GoldPoint);
		AchievementsController.ClaimReward(ACHIEVEMENTS.Neural_Linking);
		Assert.Equal(60, (int)Wallet.GoldPoint);
	}

	[Fact]
	public void ExhibitionGoesFromOfferToClaimToPreponeAndFight()
	{
		using (SettingsSdkTests.ReplyServer server = new SettingsSdkTests.ReplyServer())
		{
			server.Replies["/gameapi/getGameVariable/servertime/TAGTEAM3_ANDROID_GAME_ID"] = "{\"server_time\": " + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + "}";
			AddRobotsForSale();
			MenuTests.Boot();
			EngineHost.RunSeconds(1f);
			Exhibition exhibition = DailyExhibitionSystem.Instance.CurrentExhibition;
			Assert.NotNull(exhibition);
			Assert.Equal(Exhibition.ExhibitionState.Fight, exhibition.State);
			// TimerId is the number of whole days from the Unix epoch to today in UTC.
			Assert.Equal((long)(DateTime.UtcNow.Date - DateTime.UnixEpoch).TotalDays, exhibition.TimerId);
			Assert.Equal("Fight with " + exhibition.PlayerCardInfo.RobotName + "_name against " + exhibition.OpponentCardInfo.RobotName + "_name", MenuTests.Label(Card + "m_MainDescription"));
			Assert.NotEqual(string.Empty, MenuTests.Label(Card + "m_TimerText"));
			// The quest panel opens on the first quest left, not on the last row.
			OpenQuestPanel();
			Assert.NotNull(EngineHost.FindPath(Row + "0/quest_reward/quest_reward_bg"));
			Assert.Null(EngineHost.FindPath(Row + "2/quest_reward/quest_reward_bg"));
			MenuTests.PressBack();

			// The exhibition goes to in transit first and only then under claim, before the card
			// is refreshed to show the claim.
			Exhibition.SetExhibitionInTransist(exhibition);
			Exhibition.SetExhibitionUnderClaim(exhibition);
			QuestMenuController.Instance.NewGetQuestDailyExhibition().UpdateDailyExhibitionQuest();
			EngineHost.RunFrames(2);
			Assert.Equal("claim_reward_exhibition", MenuTests.Label(Card + "m_MainDescription"));
			int reward = exhibition.Reward;
			// Loads a second copy of today's record, left for the garbage collector below.
			LoadACopy(exhibition.TimerId);
			EngineHost.Tap(Card + "m_ClaimButton");
			Assert.Equal(reward, (int)Wallet.DigiPoint);
			Assert.Equal(Exhibition.ExhibitionState.ReadyForPrepone, DailyExhibitionSystem.Instance.CurrentExhibition.State);
			// A copy loaded before the claim and collected after it leaves the new record as it is.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			Assert.Equal(Exhibition.ExhibitionState.ReadyForPrepone, Exhibition.GetExhibition(exhibition.TimerId).State);
			Assert.Equal("prepone_fight_text", MenuTests.Label(Card + "m_MainDescription"));

			// The first paid fight tap does nothing with no gold; with 7 gold the next costs 5 (7
			// - 5 = 2) and starts the exhibition fight.
			EngineHost.Tap(Card + "m_PaidFightButton");
			Assert.Equal(Exhibition.ExhibitionState.ReadyForPrepone, DailyExhibitionSystem.Instance.CurrentExhibition.State);
			Wallet.IncreaseCoinsByValue(7, ePurchaseType.GOLD_POINTS, eProcessType.FREE);
			Assert.Equal(0, EngineHost.ExceptionCount);
			EngineHost.Tap(Card + "m_PaidFightButton");
			Assert.Equal(2, (int)Wallet.GoldPoint);
			Assert.Equal(Exhibition.ExhibitionState.Intransit, DailyExhibitionSystem.Instance.CurrentExhibition.State);
			Assert.Equal(eGameModes.EXHIBITION, Globals.CurrentGameMode);
		}
	}

	[Fact]
	public void ExhibitionPreponeIsFreeAfterTheRewardedVideo()
	{
		using (SettingsSdkTests.ReplyServer server = new SettingsSdkTests.ReplyServer())
		{
			server.Replies["/gameapi/getGameVariable/servertime/TAGTEAM3_ANDROID_GAME_ID"] = "{\"server_time\": " + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + "}";
			AddRobotsForSale();
			MenuTests.Boot();
			EngineHost.RunSeconds(1f);
			Exhibition.SetExhibitionInTransist(DailyExhibitionSystem.Instance.CurrentExhibition);
			Exhibition.SetExhibitionUnderClaim(DailyExhibitionSystem.Instance.CurrentExhibition);
			Assert.True(DailyExhibitionSystem.Instance.ClaimReward());
			// The game variables read by the card are set directly in GameVariableAPI's static
			// dictionary; the finally block empties it so no other test sees them.
			Dictionary<string, string> variables = (Dictionary<string, string>)typeof(ZalreLia.GameVariables.GameVariableAPI)
				.GetField("m_Variables", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
			variables["daily_exhibition_free_button"] = "1";
			variables["watch_counter"] = "1";
			try
			{
				QuestMenuController.Instance.NewGetQuestDailyExhibition().UpdateDailyExhibitionQuest();
				EngineHost.RunFrames(2);
				// Two videos are needed; the first only counts, and the second makes the prepone
				// free: the state moves to in transit, no gold is spent, and the counter and free
				// flag are cleared.
				Assert.Equal("Watch videos: [FFC441]0/2[FFFFFF]", MenuTests.Label(Card + "m_WatchDescription"));
				EngineHost.Tap(Card + "m_WatchAdButton");
				Assert.Equal(1, Globals.WatchCounter);
				Assert.Equal(Exhibition.ExhibitionState.ReadyForPrepone, DailyExhibitionSystem.Instance.CurrentExhibition.State);
				EngineHost.Tap(Card + "m_WatchAdButton");
				Assert.Equal(0, Globals.WatchCounter);
				Assert.False(Globals.bIsFreeToPlay);
				Assert.Equal(0, (int)Wallet.GoldPoint);
				Assert.Equal(Exhibition.ExhibitionState.Intransit, DailyExhibitionSystem.Instance.CurrentExhibition.State);
			}
			finally
			{
				variables.Clear();
			}
		}
	}

	[Fact]
	public void ExhibitionOfflineShowsTheErrorLayoutAndRetryRecovers()
	{
		// No ReplyServer yet: the server time request cannot connect, so the boot ends with the
		// timer in error and no exhibition.
		AddRobotsForSale();
		MenuTests.Boot();
		Assert.True(ServerTimer.Instance.IsErrorOccured);
		Assert.Null(DailyExhibitionSystem.Instance.CurrentExhibition);
		Assert.Equal("no_internet_daily_exhibition", MenuTests.Label(Card + "m_MainDescription"));

		using (SettingsSdkTests.ReplyServer server = new SettingsSdkTests.ReplyServer())
		{
			// 86399 seconds is just under one day (86400 seconds), so the day index and
			// CurrentTimerId become 0.
			server.Replies["/gameapi/getGameVariable/servertime/TAGTEAM3_ANDROID_GAME_ID"] = "{\"server_time\": 86399}";
			// Retry asks the time again, and a few frames later the card shows today's fight.
			EngineHost.Tap(Card + "m_RetryButton");
			EngineHost.RunFrames(3);
			Assert.False(ServerTimer.Instance.IsErrorOccured);
			Assert.Equal(0, ServerTimer.Instance.CurrentTimerId);
			Exhibition exhibition = DailyExhibitionSystem.Instance.CurrentExhibition;
			Assert.Equal(Exhibition.ExhibitionState.Fight, exhibition.State);
			Assert.Equal("Fight with " + exhibition.PlayerCardInfo.RobotName + "_name against " + exhibition.OpponentCardInfo.RobotName + "_name", MenuTests.Label(Card + "m_MainDescription"));
		}
	}

	[Fact]
	public void NewsFeedScreenShowsServedFeedsAndEachCallToActionActs()
	{
		using (SettingsSdkTests.ReplyServer server = new SettingsSdkTests.ReplyServer())
		{
			// Six feeds are served: a reward, an unlock, a navigation, an external page, a close
			// and one with an empty call to action.
			server.Replies["/gameapi/getGameVariable/newsfeed/TAGTEAM3_ANDROID_GAME_ID"] = "{\"newsfeeds\":["
				+ "{\"name\":\"gift\",\"cta\":\"{\\\"REWARD\\\":{\\\"rwd\\\":\\\"GoldPoint\\\",\\\"qty\\\":\\\"100\\\"}}\",\"new\":true},"
				+ "{\"name\":\"charge\",\"cta\":\"{\\\"UNLOCK\\\":{\\\"purchase_id\\\":\\\"com.seldetro.urf.energy1\\\"}}\",\"new\":true},"
				+ "{\"name\":\"goals\",\"cta\":\"{\\\"NAV\\\":{\\\"screen\\\":\\\"achievement_screen\\\"}}\",\"new\":false},"
				+ "{\"name\":\"site\",\"cta\":\"http://news.example/page\",\"external\":true,\"new\":false},"
				+ "{\"name\":\"bye\",\"cta\":\"{\\\"CLOSE\\\":{}}\",\"new\":false},"
				+ "{\"name\":\"MR_hidden\",\"cta\":\"\"}]}";
			MenuTests.Boot();
			EngineHost.Tap("landing_screen/m_Center/mode_news_feed");
			EngineHost.RunSeconds(1f);
			Assert.Equal("news_feed_screen", MainMenuContoller.Instance.CurrentScreenName);
			// The title counts 5 of the six; each feed acted on drops out, so 1/5 becomes 1/4,
			// then 1/3.
			Assert.Equal("news_feeds_title[FBC441] 1/5[-]", MenuTests.Label("news_feed_screen/title_text"));

			EngineHost.Tap(News + "preview/call_to_action_button");
			EngineHost.RunSeconds(1f);
			Assert.Equal(100, (int)Wallet.GoldPoint);
			Assert.Equal("landing_screen", MainMenuContoller.Instance.CurrentScreenName);
			// Acting on the reward pays 100 gold, returns to the landing screen and saves that the
			// gift may not show again.
			Assert.False(PlayerPrefs.GetInt("rg_newsfeed_gift_canShow", 1) == 1);

			int energyUnits = Wallet.EnergyUnits;
			EngineHost.Tap("landing_screen/m_Center/mode_news_feed");
			EngineHost.RunSeconds(1f);
			Assert.Equal("news_feeds_title[FBC441] 1/4[-]", MenuTests.Label("news_feed_screen/title_text"));
			EngineHost.Tap(News + "preview/call_to_action_button");
			EngineHost.RunSeconds(1f);
			// The unlock feed adds 5 energy units.
			Assert.Equal(energyUnits + 5, (int)Wallet.EnergyUnits);
			Assert.Equal("landing_screen", MainMenuContoller.Instance.CurrentScreenName);

			EngineHost.Tap("landing_screen/m_Center/mode_news_feed");
			EngineHost.RunSeconds(1f);
			Assert.Equal("news_feeds_title[FBC441] 1/3[-]", MenuTests.Label("news_feed_screen/title_text"));
			// Thumbnails 1 and 2 are the external page and the close feed, since the first two
			// feeds are gone.
			EngineHost.Tap(News + "thumbnails_scroll/thumbnails_grid/thumbnail_1");
			EngineHost.Tap(News + "preview/call_to_action_button");
			Assert.Contains("http://news.example/page", EngineHost.OpenedUrls);
			EngineHost.Tap(News + "thumbnails_scroll/thumbnails_grid/thumbnail_2");
			EngineHost.Tap(News + "preview/call_to_action_button");
			EngineHost.RunSeconds(1f);
			Assert.Equal("landing_screen", MainMenuContoller.Instance.CurrentScreenName);

			EngineHost.Tap("landing_screen/m_Center/mode_news_feed");
			EngineHost.RunSeconds(1f);
			// The navigation feed opens the achievement screen; gold is still 100, so the gift was
			// not paid again.
			EngineHost.Tap(News + "preview/call_to_action_button");
			EngineHost.RunSeconds(1f);
			Assert.Equal("achievement_screen", MainMenuContoller.Instance.CurrentScreenName);
			Assert.Equal(100, (int)Wallet.GoldPoint);
			Assert.Equal(0, EngineHost.ExceptionCount);
		}
	}

	/// <summary>
	/// Kept out of line, so no reference to the loaded copy stays in the calling test's frame and
	/// GC.Collect can reclaim it.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	static void LoadACopy(long timerId)
	{
		Assert.NotNull(Exhibition.GetExhibition(timerId));
	}

	/// <summary>
	/// Adds a shop entry marked on sale for each of four robot names, only when that name is not
	/// listed yet, so calling it in several tests of one process adds no duplicates.
	/// </summary>
	static void AddRobotsForSale()
	{
		List<SecureData.ShopData.ShopItemData> robots = SecureData.ShopData.Instance.m_RobotsDataList;
		foreach (string name in new string[] { "tyrant", "myrmillo", "hazmat", "duhh" })
		{
			if (SecureData.ShopData.Instance.GetItemDataFromItemName(name) == null)
			{
				SecureData.ShopData.ShopItemData item = new SecureData.ShopData.ShopItemData();
				item.m_ItemName = name;
				item.m_eProductStatus = true;
				robots.Add(item);
			}
		}
	}
}
