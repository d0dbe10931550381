/*
 * Tests of robot stats, card promotion, fight-ladder progression, coin rewards and the wallet,
 * checked against the singletons that hold game data and the save. Each test gets a fresh data
 * folder, a reset engine and a reloaded save before it starts. Screens are driven by calling their
 * methods through reflection, not by taps. Results that must persist are checked by reloading the
 * save and building new objects from it.
 */
using System;
using System.IO;
using System.Reflection;
using SecureData;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in the same xUnit collection never run in parallel, which these need because they share
/// PlayerGameData.Instance, GameProgressionController.Instance and the engine host.
/// </summary>
[Collection("Engine")]
public class GameDataTests
{
	/// <summary>
	/// Private instance members reached by reflection; Call adds Public so a method is found
	/// whatever its visibility.
	/// </summary>
	const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

	public GameDataTests()
	{
		// A new GUID-named temp folder per test instance keeps one test's saves apart from the
		// next. It is set before the reset and the load so both run with it in place.
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "gamedata-" + Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		MenuTests.LoadSavedGame();
	}

	static void Call(MonoBehaviour screen, string method, params object[] args)
	{
		// If no method of that name exists, GetMethod returns null and Invoke throws
		// NullReferenceException. An exception raised inside the method arrives wrapped in
		// TargetInvocationException.
		screen.GetType().GetMethod(method, Private | BindingFlags.Public).Invoke(screen, args);
	}

	[Fact]
	public void RobotReportsTheStatsOfItsDataFile()
	{
		// Stats are read from the robot's data file by name, and the last assertion requires the
		// progression controller's basic info for the same robot to report the same card type.
		RobotCardInfo duhh = new RobotCardInfo("duhh", true);

		Assert.Equal(eRobotCardTypes.silver, duhh.RobotCardType);
		Assert.Equal(RobotHitReachType.MEDIUM, duhh.HitReach);
		Assert.Equal(15, duhh.MaxlevelUp);
		Assert.Equal(1400f, duhh.CurrentAPS.Armor);
		Assert.Equal(130f, duhh.CurrentAPS.Power);
		Assert.Equal(3, duhh.m_SPMoveUpgradeCost.Count);
		Assert.True(duhh.MaxAPs.Armor > 1400f);
		Assert.Equal(eRobotCardTypes.silver, GameProgressionController.Instance.GetRobotCardBasicInfo(eRobotCardName.duhh).cardType);
	}

	[Fact]
	public void PromotingUsesASpareCardAndSurvivesANewStart()
	{
		// Adds two kawaii cards as spares for the promotion to spend; afterwards the test expects
		// one card and no extras left.
		PlayerGameData.Instance.IncreaseRobotCardByValue(eRobotCardName.kawaii, 2);
		UpgradeCardScreen screen = new GameObject("upgrade_card_screen").AddComponent<UpgradeCardScreen>();
		// The screen needs a menu controller set; one frame then runs so the new components start
		// before ShowScreen.
		screen.m_MainMenuController = screen.gameObject.AddComponent<MainMenuContoller>();
		EngineHost.RunFrames(1);
		screen.ShowScreen(eRobotCardName.kawaii, 0, 0);
		// Each of the three rank-up widgets, read through its private field, gets a child object
		// under its transform before PromotePressed runs.
		foreach (string label in new[] { "rank_up_upgrade_rank", "rank_up_upgrade_damage", "rank_up_upgrade_health" })
		{
			new GameObject("highlight").transform.parent = ((Component)typeof(UpgradeCardScreen).GetField(label, Private).GetValue(screen)).transform;
		}
		// The cast matters: a typed null makes args a one-element array holding null, whereas a
		// bare null would make args itself null and call the method with no arguments.
		Call(screen, "PromotePressed", (GameObject)null);

		// Reloading makes the assertions read what promotion saved, not what is still in memory.
		MenuTests.LoadSavedGame();
		PlayerRobotCardInfo kawaii = new PlayerRobotCardInfo("kawaii");
		Assert.Equal(eRobotRanks.Elite1, kawaii.RobotRank);
		// Elite1 multiplies base stats by 1.1: armor 1100 becomes 1210 and power 90 becomes 99,
		// compared to 2 decimal places to absorb float rounding.
		Assert.Equal(1100f * 1.1f, kawaii.CurrentAPS.Armor, 2);
		Assert.Equal(90f * 1.1f, kawaii.CurrentAPS.Power, 2);
		Assert.Equal(1, PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.kawaii));
		Assert.Equal(0, kawaii.ExtraCards);
	}

	[Fact]
	public void ProgressionGivesOpponentsAndAdvancesFightLadderTier()
	{
		PlayerGameData data = PlayerGameData.Instance;
		GameProgressionController progression = GameProgressionController.Instance;
		foreach (eRobotCardName robot in new[] { eRobotCardName.bubbles, eRobotCardName.duhh, eRobotCardName.hazmat })
		{
			data.IncreaseRobotCardByValue(robot, 1);
		}
		// The chained assignment puts tier, ladder, current fight and unlocked tier back to 0.
		data.m_PlayingTier = data.m_PlayingLadder = data.m_CurrentFight = data.m_UnlockedTier = 0;
		progression.LoadTierData(eTiers.Tier1);
		progression.UpdateCurrentLadderData(0);

		// The opponent team for fight 1 is kawaii then bubbles. Kawaii's armor of 1210 is the same
		// 1100 × 1.1 as an Elite1 kawaii.
		StructOpponentTeam team = progression.GetOpponetRobotList(1);
		Assert.Equal(new[] { eRobotCardName.kawaii, eRobotCardName.bubbles }, team.m_objOpponentRobotTeamList.ConvertAll(r => r.m_eRobotName));
		Assert.Equal(1210f, team.m_objOpponentRobotTeamList[0].CurrentAPS.Armor);

		WinScreenFtue win = new GameObject("win_screen").AddComponent<WinScreenFtue>();
		string[] steps = new string[6];
		// Each pass reloads the current ladder, sets up the robots for the current fight, then
		// runs the win screen's progression step and records tier.ladder.fight. The expected trace
		// shows three fights per ladder and two ladders in Tier1: after 0.1.2 the next win moves
		// to 1.0.0 and unlocks tier 1.
		for (int i = 0; i < 6; i++)
		{
			progression.UpdateCurrentLadderData(data.m_PlayingLadder);
			progression.SetupPlayerAndOppontRobotcardInfo(progression.CurrentFightNumber);
			Call(win, "UpdateGameProgression");
			steps[i] = (int)data.m_PlayingTier + "." + (int)data.m_PlayingLadder + "." + (int)data.m_CurrentFight;
		}
		Assert.Equal("0.0.1 0.0.2 0.1.0 0.1.1 0.1.2 1.0.0", string.Join(" ", steps));
		Assert.Equal(1, (int)data.m_UnlockedTier);
	}

	[Fact]
	public void WinScreenCoinsComeFromTheFightAndTheLadderBonus()
	{
		// Fight index 1 pays 40 coins and no ladder bonus. Index 2, the ladder's last fight, pays
		// 50 plus a 50 bonus, and the bonus is 0 when false is passed.
		PlayerGameData.Instance.m_CurrentFight = 1;
		GameProgressionController.Instance.LoadTierData(eTiers.Tier1);
		GameProgressionController.Instance.UpdateCurrentLadderData(0);
		Assert.Equal(40, GameCalculation.Instance.GetCoinsEarnedForFight(true));
		Assert.Equal(0, GameCalculation.Instance.GetBonousCoinsEarnedForLadder(true));

		PlayerGameData.Instance.m_CurrentFight = 2;
		Assert.Equal(50, GameCalculation.Instance.GetCoinsEarnedForFight(true));
		Assert.Equal(50, GameCalculation.Instance.GetBonousCoinsEarnedForLadder(true));
		Assert.Equal(0, GameCalculation.Instance.GetBonousCoinsEarnedForLadder(false));
	}

	[Fact]
	public void WalletCreditsDebitsRefusesAndAnnounces()
	{
		Wallet wallet = PlayerGameData.Instance.m_Wallet;
		string events = "";
		// The handlers append to events, so the final string lists, in order, every event raised
		// while subscribed.
		Action<int> credited = v => events += "+" + v;
		Action<int> debited = v => events += "-" + v;
		Wallet.goldPointsCredited += credited;
		Wallet.goldPointsDebited += debited;
		Wallet.energyDebited += debited;
		// The handlers are static events, so they are removed in finally to keep them from firing
		// in later tests even if an assertion fails.
		try
		{
			// Trace: +100 gives 100 and −30 gives 70. A debit of 71 exceeds the balance, so it
			// returns false and raises nothing. The energy debit also fails. The debit event
			// carries 70, the balance after spending, not the 30 spent.
			Assert.True(wallet.IncreaseCoinsByValue(100, ePurchaseType.GOLD_POINTS, eProcessType.GRINDED));
			Assert.True(wallet.DecreaseCoinsByValue(30, ePurchaseType.GOLD_POINTS, eProcessType.SPENDED));
			Assert.False(wallet.DecreaseCoinsByValue(71, ePurchaseType.GOLD_POINTS, eProcessType.SPENDED));
			Assert.False(wallet.DecreaseEnergyUnitsByValue(1, eProcessType.SPENDED));
		}
		finally
		{
			Wallet.goldPointsCredited -= credited;
			Wallet.goldPointsDebited -= debited;
			Wallet.energyDebited -= debited;
		}
		Assert.Equal("+100-70", events);
		// A new Wallet reads 70 gold, so the test requires the balance to be stored rather than
		// only held in this instance.
		Assert.Equal(70, (int)new Wallet().GoldPoint);
		Assert.Equal(0, (int)wallet.DigiPoint);
	}
}
