/*
 * Plays whole fights through the engine host by swiping, tapping and running frames, then reads
 * the HUD labels, the opponent's health and the game's singletons. StartFight boots the menu,
 * makes sure the player owns the robots it needs and loads the current ladder's arena. Swipe
 * returns the log of the frames after a swipe, so a test can check which move played. HitWhile
 * repeats upward swipes until a condition ends, and WinFight, built on it, is shared with the
 * tutorial tests. Each test starts its own fight on the shared singletons, and Dispose clears the
 * reward a won fight leaves behind.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection one at a time, so two fights never run at once on the
/// same engine and singletons.
/// </summary>
[Collection("Engine")]
public class FightTests : System.IDisposable
{
	/// <summary>
	/// A won fight leaves its reward for the menu's start; the next test's menu starts without it.
	/// </summary>
	public void Dispose()
	{
		FightRewardSystem.Instance.m_eCurrentRewardType = eFightRewardCatagery.None;
	}

	/// <summary>
	/// Boots the menu with a team of three led by the given robot, then, as the pre-fight screen's
	/// Fight button does, activates the tier's quests and loads the current ladder's arena through
	/// the "Loading" scene.
	/// </summary>
	internal static void StartFight(eRobotCardName leader = eRobotCardName.bubbles)
	{
		MenuTests.Boot();
		// Both tutorial flags are cleared after booting, so the fight that follows is not played
		// as the tutorial's first fight.
		Globals.IsFTUEActive = false;
		Globals.m_IsFirstFight = false;
		// A card is added only when none is owned, so repeated calls don't pile up cards. The
		// default leader, bubbles, is listed twice, and the second check finds it already owned.
		foreach (eRobotCardName robot in new[] { leader, eRobotCardName.bubbles, eRobotCardName.kawaii, eRobotCardName.hazmat })
		{
			if (SecureData.PlayerGameData.Instance.GetRobotCardQuantity(robot) == 0)
			{
				SecureData.PlayerGameData.Instance.IncreaseRobotCardByValue(robot);
			}
		}
		// The list holds only the leader before the setup call, and Power reads index 0 of it, so
		// the leader must be there.
		GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Clear();
		GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Add(GameProgressionController.Instance.GetOwnedRobotCardInfo(leader));
		GameProgressionController.Instance.SetupPlayerAndOppontRobotcardInfo(GameProgressionController.Instance.CurrentFightNumber);
		QuestSystem.Instance.ActivateSection((int)SecureData.PlayerGameData.Instance.m_PlayingTier, true);
		Globals.CurrentQuestListInfo.Clear();
		// The arena named here is what the Loading scene loads, and one second of frames lets it
		// reach the fight state checked below.
		Globals.NextLeveltoLoad = GameProgressionController.Instance.GetCurrentLaddetData().m_eArena.ToString();
		Application.LoadLevel("Loading");
		EngineHost.RunSeconds(1f);
		Assert.Equal(GameState.Fight_With_AI, GameStateMachine.GetState());
	}

	static float OpponentArmour
	{
		// This follows whichever opponent is current, so after a tag it reads the new opponent's
		// health.
		get { return TagTeamController.GetInstance().GetCurrentOpponent().m_acRobot.HealthSystemReference.m_fCurrentHealth; }
	}

	static float Power
	{
		// The tests count this as the damage of one plain hit: LP1 then LP2 take 2 * Power off the
		// opponent.
		get { return GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[0].CurrentAPS.Power; }
	}

	/// <summary>Swipes and returns the log of the frames after it, where each move played is logged.</summary>
	static string Swipe(string direction)
	{
		// The four frames run inside the capture, so the log of the move the swipe starts is part
		// of the returned text.
		return SettingsSdkTests.CaptureLog(() =>
		{
			EngineHost.Swipe(direction);
			EngineHost.RunFrames(4);
		});
	}

	static bool Shown(string path)
	{
		// A null path lookup means the object is hidden or absent; both count as not shown.
		return EngineHost.FindPath(path) != null;
	}

	[Fact]
	public void SwipesPlayTheMovesOfTheRobotsTree()
	{
		StartFight();
		float armour = OpponentArmour;
		// The HUD label must match the float's default string form exactly.
		Assert.Equal(armour.ToString(), MenuTests.Label("nguiHUD/opponent_armour"));

		Assert.Contains(" plays LP1", Swipe("left"));
		Assert.Contains(" plays LP2", Swipe("right"));
		Assert.Equal(armour - 2 * Power, OpponentArmour);

		// After the combo window the tree starts again at its root; Up then Down is not in it.
		EngineHost.RunSeconds(1f);
		Assert.Contains(" plays HP1", Swipe("up"));
		// The Down swipe's log is joined with half a second more of log, so a move that starts
		// late would still be caught.
		Assert.DoesNotContain(" plays ", Swipe("down") + SettingsSdkTests.CaptureLog(() => EngineHost.RunSeconds(0.5f)));
		// HP1 takes one Power like the light punches, and Down takes nothing: 2 + 1 = 3 hits.
		Assert.Equal(armour - 3 * Power, OpponentArmour);
		Assert.Equal((armour - 3 * Power).ToString(), MenuTests.Label("nguiHUD/opponent_armour"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	/// <summary>
	/// The one-second wait lets the combo tree reset to its root, so three Left swipes play LP1,
	/// LP2 and LP3. The third opens the quick-time event and locks the swipe buffer. The returned
	/// key is the name of the prompt's object under nguiHUD/QTE.
	/// </summary>
	static string StartQTEByCombo()
	{
		EngineHost.RunSeconds(1f);
		Swipe("left");
		Swipe("left");
		Assert.Contains(" plays LP3", Swipe("left"));
		Assert.True(QTEventManager.Instance.IsActive);
		Assert.True(SwipeInputBuffer.Instance.ShouldLockBuffer);
		string key = QTEventManager.Instance.QTEStructure.QTEKey;
		Assert.True(Shown("nguiHUD/QTE/" + key));
		return key;
	}

	[Fact]
	public void QuickTimeEventAnsweredPlaysItsMoveAndMissedStopsIt()
	{
		StartFight();
		float armour = OpponentArmour;

		string key = StartQTEByCombo();
		string direction = QTEventManager.Instance.QTEStructure.SwipeDirection.ToString().ToLower();
		// The first matching swipe leaves the event open; only the second plays LP4 and closes it.
		Swipe(direction);
		Assert.True(QTEventManager.Instance.IsActive);
		Assert.Contains(" plays LP4", Swipe(direction));
		Assert.False(QTEventManager.Instance.IsActive);
		// LP1 through LP4 each take one Power: 4 hits.
		Assert.Equal(armour - 4 * Power, OpponentArmour);
		Assert.False(Shown("nguiHUD/QTE/" + key));
		Assert.Equal("light_attack_combo_text", MenuTests.Label("nguiHUD/QTE/m_strSucessText"));
		Assert.False(SwipeInputBuffer.Instance.ShouldLockBuffer);

		key = StartQTEByCombo();
		// The wrong direction is taken as the opposite of the side the key names.
		string wrong = key == "QTELeft" ? "right" : "left";
		Swipe(wrong);
		Assert.False(QTEventManager.Instance.IsActive);
		Assert.False(QTEventManager.Instance.Result);
		// The second combo's LP1 to LP3 add three more hits to the first four, and the missed
		// event adds nothing: 4 + 3 = 7.
		Assert.Equal(armour - 7 * Power, OpponentArmour);
		Assert.Equal("combo_missed_text", MenuTests.Label("nguiHUD/QTE/m_strMissText"));
		Assert.False(Shown("nguiHUD/QTE/" + key));
		Assert.False(SwipeInputBuffer.Instance.ShouldLockBuffer);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	/// <summary>
	/// Down, Down is the special move; the special power meter announces its event, the HUD shows
	/// the damage bonus of each matching input, and when the event stops the special power's
	/// damage at the robot's damage level, scaled by that bonus, is taken off the opponent.
	/// </summary>
	[Fact]
	public void SpecialMoveDealsItsSpecialPowersDamageScaledByItsQuickTimeEvent()
	{
		StartFight();
		// The same damage level 5 is passed to GetSP_MinMaxDamage below, so the expected range
		// matches what the game uses.
		GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[0].m_objSpecialPower.SpecialPowerInfoList[0].DamageLevel = 5;
		float armour = OpponentArmour;
		Swipe("down");
		Assert.Contains(" plays SP1", Swipe("down"));
		Assert.StartsWith("QTESpecial", QTEventManager.Instance.QTEStructure.QTEKey);
		string direction = QTEventManager.Instance.QTEStructure.SwipeDirection.ToString().ToLower();
		Swipe(direction);
		// A single matching input shows a 134 % bonus, but no damage is dealt until the event
		// stops.
		Assert.Equal("134 % Damage", MenuTests.Label("nguiHUD/QTE/m_strQTEText"));
		Assert.Equal(armour, OpponentArmour);

		EngineHost.RunSeconds(2.5f);
		Assert.False(QTEventManager.Instance.IsActive);
		float[] damage = GameCalculation.Instance.GetSP_MinMaxDamage(Power, eSpecialPowerType.SP_1, 5);
		// The range is the special's min and max damage times 1.34, with 0.01 of slack for float
		// rounding. For example, a min of 100 and a max of 120 accept 133.99 to 160.81.
		Assert.InRange(armour - OpponentArmour, damage[0] * 1.34f - 0.01f, damage[1] * 1.34f + 0.01f);

		// Answered in full, the event plays its own special (SP2): the tree's SP1 still deals its damage.
		GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[0].m_objSpecialPower.SpecialPowerInfoList[1].DamageLevel = 9;
		armour = OpponentArmour;
		Swipe("down");
		Swipe("down");
		direction = QTEventManager.Instance.QTEStructure.SwipeDirection.ToString().ToLower();
		Swipe(direction);
		// Three matching swipes answer the event in full, for a 200% bonus on SP1's level-5
		// damage.
		Swipe(direction);
		Swipe(direction);
		EngineHost.RunSeconds(2.5f);
		Assert.InRange(armour - OpponentArmour, damage[0] * 2f - 0.01f, damage[1] * 2f + 0.01f);
		// The damage must beat one plain hit's Power, so the special really landed.
		Assert.True(armour - OpponentArmour > Power);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void PauseResumesSavesSettingsAndQuitsToTheMenu()
	{
		StartFight();
		// Set after the fight starts, this makes the resumed fight show the in-game tutorial layer
		// checked below.
		Globals.m_IsFirstFight = true;
		int time = int.Parse(MenuTests.Label("nguiHUD/timer"));
		MenuTests.PressBack();
		Assert.Equal(GameState.GamePaused, GameStateMachine.GetState());
		Assert.True(Shown("pause_screen/m_Center/button_root/1_Resume"));
		Assert.False(Shown("nguiHUD"));
		EngineHost.RunSeconds(3f);
		EngineHost.Tap("pause_screen/m_Center/button_root/1_Resume");
		Assert.Equal(GameState.Fight_With_AI, GameStateMachine.GetState());
		Assert.True(Shown("nguiHUD"));
		Assert.True(Shown("FtueIngame"));
		EngineHost.RunFrames(1);
		// After three paused seconds and one frame, the timer may have dropped by at most one. For
		// example, 60 must read 59 or 60, so paused time did not count.
		Assert.InRange(int.Parse(MenuTests.Label("nguiHUD/timer")), time - 1, time);

		MenuTests.PressBack();
		EngineHost.Tap("pause_screen/m_Center/button_root/2_Quest");
		Assert.False(Shown("pause_screen/m_Center/quest_root/no_quest_text"));
		// The first quest row's label is the numbering prefix followed by the first active quest's
		// text id.
		Assert.Equal("[ffc441]1.[-] " + QuestSystem.ActiveSet.QuestList[0].TextId, MenuTests.Label("pause_screen/m_Center/quest_root/QuestGrid/0/discription"));
		MenuTests.PressBack();
		EngineHost.Tap("pause_screen/m_Center/button_root/4_Help");
		Assert.True(Shown("pause_screen/m_Center/Help_root/rootHelp"));
		EngineHost.Tap("pause_screen/m_Center/Help_root/BackButton2");
		EngineHost.Tap("pause_screen/m_Center/button_root/3_Setting");
		bool damage = Globals.bIsDamageButtonTick;
		EngineHost.Tap("pause_screen/m_Center/setting_root/Damage");
		EngineHost.Tap("pause_screen/m_Center/setting_root/Close");
		Assert.Equal(GameState.Fight_With_AI, GameStateMachine.GetState());
		Assert.Equal(!damage, Globals.bIsDamageButtonTick);
		// Settings are saved as one '|'-separated string, and its third field holds the damage
		// flag: "1" when ticked, "0" when not. If damage was true, the toggle clears it and the
		// field reads "0".
		Assert.Equal(damage ? "0" : "1", CodeStage.AntiCheat.Storage.ObscuredPrefs.GetString("SETTING_DATA", string.Empty).Split('|')[2]);

		MenuTests.PressBack();
		EngineHost.Tap("pause_screen/m_Center/button_root/5_Quit");
		EngineHost.RunSeconds(2f);
		Assert.Equal(eFightEndStatus.FIGHT_QUIT, Globals.m_eFightEndStatus);
		// Two seconds let the quit leave the arena and return to the pre-fight screen.
		Assert.Equal("prefight_screen", MainMenuContoller.Instance.CurrentScreenName);
	}

	internal static void WinFight()
	{
		// The loop stops on any state other than Fight_With_AI, whether won, lost or paused, so
		// callers check for GameWon themselves.
		HitWhile(() => GameStateMachine.GetState() == GameState.Fight_With_AI);
	}

	static void HitWhile(System.Func<bool> fighting)
	{
		// One Up swipe, then up to 15 frames before the next, so each move can play. The condition
		// is checked every frame, so hitting stops on the frame it turns false. If it never turns
		// false, the loop never ends.
		while (fighting())
		{
			EngineHost.Swipe("up");
			for (int i = 0; i < 15 && fighting(); i++)
			{
				EngineHost.RunFrames(1);
			}
		}
	}

	/// <summary>
	/// A team led by a robot of the shop plays its moves; each opponent down brings the next of its
	/// team in, and the fight is won when the last one is down.
	/// </summary>
	[Fact]
	public void OpponentsComeInTurnAndTheLastOneDownWinsTheFight()
	{
		StartFight(eRobotCardName.ghostface);
		TagTeamController tagTeam = TagTeamController.GetInstance();
		Assert.Equal("player_ghostface", tagTeam.GetCurrentPlayer().m_acRobot.name);
		int opponents = GameProgressionController.Instance.m_objCurrentOpponentRobotCardInfiList.Count;
		Assert.True(opponents > 1);
		RobotData first = tagTeam.GetCurrentOpponent();
		// Hitting stops once the first opponent is replaced or the fight ends, so the next robot
		// in is not hit.
		HitWhile(() => tagTeam.GetCurrentOpponent() == first && GameStateMachine.GetState() == GameState.Fight_With_AI);
		Assert.True(first.m_acRobot.HealthSystemReference.IsZeroHealth);
		// Index 1 means exactly one tag happened: the second opponent is now fighting.
		Assert.Equal(1, tagTeam.GetCurrentOpponentIndex());
		Assert.Equal(GameState.Fight_With_AI, GameStateMachine.GetState());
		Assert.Equal(OpponentArmour.ToString(), MenuTests.Label("nguiHUD/opponent_armour"));

		WinFight();
		Assert.Equal(GameState.GameWon, GameStateMachine.GetState());
		// The last opponent, at index count - 1, is current when the fight is won, with no health
		// left.
		Assert.Equal(opponents - 1, tagTeam.GetCurrentOpponentIndex());
		Assert.Equal(0f, OpponentArmour);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	/// <summary>
	/// The daily exhibition card's Fight loads the exhibition's arena with its two robots.
	/// </summary>
	[Fact]
	public void ExhibitionFightsTheExhibitionsRobots()
	{
		using (SettingsSdkTests.ReplyServer server = new SettingsSdkTests.ReplyServer())
		{
			// The server-time request is answered with the current Unix time in seconds before the
			// menu boots, so the daily exhibition has a current time.
			server.Replies["/gameapi/getGameVariable/servertime/TAGTEAM3_ANDROID_GAME_ID"] = "{\"server_time\": " + System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() + "}";
			MenuTests.Boot();
			EngineHost.RunSeconds(1f);
			Exhibition exhibition = DailyExhibitionSystem.Instance.CurrentExhibition;
			// The ladder's team, as a pre-fight screen seen before leaves it, does not fight here.
			SecureData.PlayerGameData.Instance.IncreaseRobotCardByValue(eRobotCardName.bubbles);
			GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Add(GameProgressionController.Instance.GetOwnedRobotCardInfo(eRobotCardName.bubbles));
			EngineHost.Tap("landing_screen/m_Center/mode_3/mode_3(Clone)/MainButton");
			EngineHost.RunSeconds(1f);
			Assert.Equal(GameState.Fight_With_AI, GameStateMachine.GetState());
			TagTeamController tagTeam = TagTeamController.GetInstance();
			// Only the exhibition's robot fights, though bubbles was added to the ladder team.
			Assert.Single(tagTeam.GetPlayerList());
			Assert.Equal("player_" + exhibition.PlayerCardInfo.RobotName, tagTeam.GetCurrentPlayer().m_acRobot.name);
			Assert.Equal("opponent_" + exhibition.OpponentCardInfo.RobotName, tagTeam.GetCurrentOpponent().m_acRobot.name);
			Assert.Equal(exhibition.OpponentCardInfo.CurrentAPS.Armor, OpponentArmour);
			Assert.Contains(" plays LP1", Swipe("left"));
			// One LP1 takes the exhibition player's Power off the opponent's starting Armor.
			Assert.Equal(exhibition.OpponentCardInfo.CurrentAPS.Armor - exhibition.PlayerCardInfo.CurrentAPS.Power, OpponentArmour);
			List<int> batteries = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.ConvertAll(card => card.Energy.Level);
			Assert.NotEmpty(batteries);
			// With no input for 100 seconds, the exhibition ends in a loss.
			EngineHost.RunSeconds(100f);
			Assert.Equal(GameState.GameLost, GameStateMachine.GetState());
			// The exhibition loss leaves every energy level in the ladder team unchanged.
			Assert.Equal(batteries, GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.ConvertAll(card => card.Energy.Level));
		}
	}

	[Fact]
	public void WinPaysRecordsAndAdvancesTheFightThenNextGoesToTheMenu()
	{
		StartFight();
		SecureData.PlayerGameData data = SecureData.PlayerGameData.Instance;
		int coins = data.m_Wallet.DigiPoint;
		int fight = (int)data.m_CurrentFight;
		int battery = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[0].Energy.Level;
		// These values are taken before the fight so the win's effects can be checked as
		// differences.
		int reward = GameProgressionController.Instance.GetCurrentFightData().m_iCoinsGain;

		WinFight();
		Assert.Equal(GameState.GameWon, GameStateMachine.GetState());
		Assert.True(Shown("win_screen/m_Center/result_title"));
		Assert.Contains("YOU_WIN_TEXT", MenuTests.Label("win_screen/m_Center/result_title"));
		Assert.Equal(coins + reward, (int)data.m_Wallet.DigiPoint);
		Assert.Equal(fight + 1, (int)data.m_CurrentFight);
		Assert.Equal("prefight_screen", Globals.MenuScreenToShow);
		// A win takes the ladder's energy cost off the leader's battery.
		Assert.Equal(battery - GameProgressionController.Instance.GetCurrentLaddetData().m_iEnergyCost, GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[0].Energy.Level);
		Assert.True(FightAnalysisData.Instance.IsPlayerWon());
		Assert.True(StatsData.Instance.FightTime > 0f);
		// With a single player robot, its fight time equals the whole fight time.
		Assert.Equal(StatsData.Instance.FightTime, StatsData.Instance.GetPlayerFightTime(0));
		Assert.Equal(0, EngineHost.ExceptionCount);

		// Eight seconds let the win screen's reveal finish before Next is tapped.
		EngineHost.RunSeconds(8f);
		EngineHost.Tap("win_screen/m_BottomRight/forwardbtn");
		EngineHost.RunSeconds(2f);
		Assert.Equal("prefight_screen", MainMenuContoller.Instance.CurrentScreenName);
	}

	[Fact]
	public void TimeOutLosesWithoutAdvancingTheFightAndATouchSkipsTheResultReveal()
	{
		StartFight();
		SecureData.PlayerGameData data = SecureData.PlayerGameData.Instance;
		int coins = data.m_Wallet.DigiPoint;
		int fight = (int)data.m_CurrentFight;
		int losses = Globals.consecutive_loss_count;

		// Running to two seconds before the fight time and then frame by frame catches the loss on
		// the frame it happens.
		EngineHost.RunSeconds(InGameController.DefaultFightTime - 2f);
		while (GameStateMachine.GetState() == GameState.Fight_With_AI)
		{
			EngineHost.RunFrames(1);
		}
		Assert.Equal(GameState.GameLost, GameStateMachine.GetState());
		Assert.Contains("YOU_LOSE_TEXT", MenuTests.Label("win_screen/m_Center/result_title"));
		Assert.Equal(coins, (int)data.m_Wallet.DigiPoint);
		Assert.Equal(fight, (int)data.m_CurrentFight);
		// Each loss adds one to the consecutive loss count.
		Assert.Equal(losses + 1, Globals.consecutive_loss_count);
		Assert.Equal(eFightEndStatus.FIGHT_LOSE, Globals.m_eFightEndStatus);
		Assert.False(FightAnalysisData.Instance.IsPlayerWon());

		// A touch once the result has slammed in skips the reveal to its end: the AI text and Next.
		EngineHost.RunSeconds(1.5f);
		// A swipe serves as the touch that skips the result reveal.
		EngineHost.Swipe("up");
		EngineHost.RunFrames(2);
		Assert.False(Shown("win_screen/m_Center/result_title"));
		Assert.True(Shown("win_screen/m_BottomRight/forwardbtn"));
		Assert.Equal(I2.Loc.ScriptLocalization.Get("ftue_win_description"), MenuTests.Label("win_screen/m_BottomLeft/ai_text"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}
}
