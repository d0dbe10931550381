using System;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class FtueTests : IDisposable
{
	/// <summary>
	/// Tests that start no menu find the tutorial off.
	/// </summary>
	public void Dispose()
	{
		Globals.IsFTUEActive = false;
		Globals.m_IsFirstFight = false;
	}

	/// <summary>
	/// Quits and starts the game again on the same data folder.
	/// </summary>
	static void Restart()
	{
		EngineHost.Reset();
		Globals.MenuScreenToShow = string.Empty;
		Program.RegisterScenes();
		EngineHost.LoadScene("Menu3DLoading");
		EngineHost.RunSeconds(3f);
	}

	/// <summary>
	/// The game's data is one per process: a fresh install starts at the first fight, with no fight
	/// over.
	/// </summary>
	static void FreshStart()
	{
		MenuTests.Boot();
		PlayerPrefs.DeleteKey("FTUEThirdFightOver");
		SecureData.PlayerGameData.Instance.m_CurrentFight = 0;
		Globals.m_eFightEndStatus = eFightEndStatus.NONE;
		Restart();
	}

	static bool Shown(string path)
	{
		return EngineHost.FindPath(path) != null;
	}

	[Fact]
	public void FreshStartTypesTheFirstStepAndItsFightButtonStartsTheTutorialFight()
	{
		// A player who owns no robot starts the tutorial with a team and the gold for its
		// purchases: a silver robot (2000) and a copy of a bronze one (1500).
		SecureData.PlayerGameData data = SecureData.PlayerGameData.Instance;
		foreach (eRobotCardName robot in data.OwnedRobotCardNameList.ToArray())
		{
			data.DecreaseRobotCardByValue(robot, data.GetRobotCardQuantity(robot));
		}
		FreshStart();
		Assert.Equal(new[] { eRobotCardName.bubbles, eRobotCardName.kawaii, eRobotCardName.hazmat }, data.OwnedRobotCardNameList);
		Assert.Equal(3500, (int)data.m_Wallet.GoldPoint);
		Assert.True(Globals.IsFTUEActive);
		Assert.Equal(FTUE_CHECKPOINT.CHECKPOINT_0, FtueController.Instance.m_FtueCheckPoint);
		Assert.Equal("tier_selection_screen", MainMenuContoller.Instance.CurrentScreenName);
		EngineHost.RunSeconds(3f);
		Assert.Equal("CHECKPOINT_ANIM_STATES_0_1_1", MenuTests.Label("FtueMenu/CHECKPOINT_0/Bottom/CHECKPOINT_ANIM_STATES_0_1_1/Text"));
		Assert.True(Shown("FtueMenu/Center/transparentBg"));
		Assert.False(Shown("FtueMenu/CHECKPOINT_0/Center/CHECKPOINT_ANIM_STATES_0_1_3"));
		Assert.False(Shown("FtueMenu/CHECKPOINT_1"));

		EngineHost.Tap("FtueMenu/CHECKPOINT_0/BottomRight/CHECKPOINT_ANIM_STATES_0_1_2/Fightbutton");
		Assert.Equal(FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2, FtueController.Instance.m_FtueCheckPointStates);
		Assert.True(Globals.m_IsFirstFight);
		Assert.Equal(eGameModes.LADDER, Globals.CurrentGameMode);
		Assert.Equal(GameProgressionController.Instance.GetCurrentLaddetData().m_eArena.ToString(), Globals.NextLeveltoLoad);
		Assert.NotEmpty(GameProgressionController.Instance.m_objCurrentOpponentRobotCardInfiList);

		// Quitting in the fight starts checkpoint 0 over at its first step.
		Restart();
		Assert.Equal(FTUE_CHECKPOINT.CHECKPOINT_0, FtueController.Instance.m_FtueCheckPoint);
		Assert.Equal(FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_1, FtueController.Instance.m_FtueCheckPointStates);
		Assert.Equal("tier_selection_screen", MainMenuContoller.Instance.CurrentScreenName);

		// The fight is won: the first win closes the fight's tutorial at checkpoint 1, the win
		// screen moves the playing fight on and its Next goes back to the menu, where the tutorial
		// goes on at checkpoint 1, also after a restart.
		EngineHost.RunSeconds(3f);
		EngineHost.Tap("FtueMenu/CHECKPOINT_0/BottomRight/CHECKPOINT_ANIM_STATES_0_1_2/Fightbutton");
		EngineHost.RunSeconds(1f);
		Assert.Equal("CHECKPOINT_0_2", MenuTests.Label("FtueIngame/Top/Task/Text"));
		FightTests.WinFight();
		Assert.Equal(GameState.GameWon, GameStateMachine.GetState());
		Assert.Equal(FTUE_CHECKPOINT.CHECKPOINT_1, FtueController.Instance.m_FtueCheckPoint);
		Assert.Equal(FTUE_CHECKPOINT_STATES.CHECKPOINT_MAX, FtueController.Instance.m_FtueCheckPointStates);
		Assert.Equal(1, (int)SecureData.PlayerGameData.Instance.m_CurrentFight);
		EngineHost.RunSeconds(8f);
		EngineHost.Tap("win_screen/m_BottomRight/forwardbtn");
		EngineHost.RunSeconds(2f);
		Assert.Equal(FTUE_CHECKPOINT.CHECKPOINT_1, FtueController.Instance.m_FtueCheckPoint);
		Assert.Equal("prefight_screen", MainMenuContoller.Instance.CurrentScreenName);
		// Once the defeated opponent has gone, the quest button opens the quests: the next step.
		EngineHost.RunSeconds(4f);
		Assert.True(Shown("FtueMenu/CHECKPOINT_1/Bottom/CHECKPOINT_ANIM_STATES_1_1_1"));
		EngineHost.Tap("QuestMenu/QuestButton/QuestButtonImage");
		Assert.Equal(FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2, FtueController.Instance.m_FtueCheckPointStates);
		Restart();
		Assert.Equal(FTUE_CHECKPOINT.CHECKPOINT_1, FtueController.Instance.m_FtueCheckPoint);
		Assert.Equal(1, (int)SecureData.PlayerGameData.Instance.m_CurrentFight);
	}

	[Fact]
	public void WonSecondFightLeadsToCheckpointFourWhoseBackButtonReachesCheckpointFive()
	{
		FreshStart();
		// The edit team's back button has moved the tutorial to checkpoint 3, and its fight is won.
		FtueController.Instance.m_FtueCheckPoint = FTUE_CHECKPOINT.CHECKPOINT_3;
		SecureData.PlayerGameData.Instance.m_CurrentFight = 2;
		Restart();
		Assert.Equal(FTUE_CHECKPOINT.CHECKPOINT_4, FtueController.Instance.m_FtueCheckPoint);
		Assert.Equal("prefight_screen", MainMenuContoller.Instance.CurrentScreenName);

		// Back from the showcase, the upgrade step's back button shows.
		FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3;
		FtueController.Instance.ProcessCheckPoint();
		EngineHost.RunSeconds(0.5f);
		EngineHost.Tap("FtueMenu/CHECKPOINT_4/TopLeft/CHECKPOINT_STATES_3/button_back");
		Assert.Equal(FTUE_CHECKPOINT.CHECKPOINT_5, FtueController.Instance.m_FtueCheckPoint);
		Assert.Equal("prefight_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal(2, (int)SecureData.PlayerGameData.Instance.m_CurrentFight);
		EngineHost.RunSeconds(3f);
		Assert.Equal(FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_5_1_2, FtueController.Instance.m_FtueCheckPointAnimStates);
		Assert.True(Shown("FtueMenu/CHECKPOINT_5/BottomRight/CHECKPOINT_ANIM_STATES_5_1_2/Fightbutton"));

		Restart();
		Assert.True(Globals.IsFTUEActive);
		Assert.Equal(FTUE_CHECKPOINT.CHECKPOINT_5, FtueController.Instance.m_FtueCheckPoint);
		Assert.Equal("prefight_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.True(Shown("FtueMenu/CHECKPOINT_5"));

		// Once the third tutorial fight is over, the game starts on the landing screen.
		Globals.FTUEThirdFightOver = 1;
		Restart();
		Assert.False(Globals.IsFTUEActive);
		Assert.Equal("landing_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Null(GameObject.Find("FtueMenu"));
	}

	static bool Ticked(int item)
	{
		return Shown("FtueIngame/Top/Task/TickGrid/tickItems" + item + "/tick");
	}

	/// <summary>
	/// The fight scene's part: the tutorial's Fight button loads the arena, whose start shows the
	/// first task; the player's moves and the skip button move the tasks on.
	/// </summary>
	[Fact]
	public void FightStepsShowTheirTasksAndTheSkipButtonSkipsToTheNextTask()
	{
		FreshStart();
		EngineHost.RunSeconds(3f);
		EngineHost.Tap("FtueMenu/CHECKPOINT_0/BottomRight/CHECKPOINT_ANIM_STATES_0_1_2/Fightbutton");
		EngineHost.RunSeconds(0.5f);
		int menuExceptions = EngineHost.ExceptionCount;
		EngineHost.RunSeconds(2.5f);
		Assert.Equal("CHECKPOINT_0_2", MenuTests.Label("FtueIngame/Top/Task/Text"));
		Assert.True(Shown("FtueIngame/CHECKPOINT_STATES_2/FtueCTA"));
		Assert.True(Shown("FtueIngame/Top/Task/TickGrid/tickItems1"));
		Assert.False(Shown("FtueIngame/Top/Task/TickGrid/tickItems2"));
		Assert.False(Shown("FtueIngame/BottomRight/skip_btn"));
		Assert.False(Shown("ingame_menu/nguiHUD/m_TeamPlayers"));

		// A move does the task: it is ticked, then its dialog closes and the light combo's task
		// shows, whose moves tick its items in order.
		EngineHost.Swipe("right");
		EngineHost.RunFrames(4);
		Assert.Equal(FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2A, FtueController.Instance.m_FtueCheckPointStates);
		Assert.True(Ticked(1));
		EngineHost.RunSeconds(1.5f);
		Assert.Equal("CHECKPOINT_0_2A", MenuTests.Label("FtueIngame/Top/Task/Text"));
		Assert.Equal("SWIPE", MenuTests.Label("FtueIngame/Top/Task/TickGrid/tickItems4/text"));
		Assert.False(Ticked(1));
		Assert.False(Shown("FtueIngame/CHECKPOINT_STATES_2"));
		Assert.True(Shown("FtueIngame/CHECKPOINT_STATES_2A"));
		EngineHost.Swipe("right");
		EngineHost.RunFrames(4);
		EngineHost.Swipe("right");
		EngineHost.RunFrames(4);
		Assert.True(Ticked(1));
		Assert.True(Ticked(2));
		Assert.False(Ticked(3));
		Assert.Equal(FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2A, FtueController.Instance.m_FtueCheckPointStates);

		EngineHost.Tap("FtueIngame/BottomRight/skip_btn");
		Assert.Equal(FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3A, FtueController.Instance.m_FtueCheckPointStates);
		Assert.Equal("CHECKPOINT_0_3A", MenuTests.Label("FtueIngame/Top/Task/Text"));
		Assert.True(Shown("FtueIngame/Top/Task/TickGrid/tickItems3"));
		Assert.False(Shown("FtueIngame/Top/Task/TickGrid/tickItems4"));

		// Skipping the heavy combo leads to the introduction of the team, which moves on by itself.
		EngineHost.Tap("FtueIngame/BottomRight/skip_btn");
		Assert.Equal(FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4, FtueController.Instance.m_FtueCheckPointStates);
		Assert.False(Shown("FtueIngame/BottomRight/skip_btn"));
		EngineHost.RunSeconds(2.5f);
		Assert.True(Shown("ingame_menu/nguiHUD/m_TeamPlayers"));
		Assert.Equal(FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4A, FtueController.Instance.m_FtueCheckPointStates);
		Assert.Equal("CHECKPOINT_0_4A", MenuTests.Label("FtueIngame/Top/Task/Text"));
		Assert.True(Shown("FtueIngame/CHECKPOINT_STATES_4A"));

		// Any move does the team's task; the block's task takes only a block.
		EngineHost.Swipe("right");
		EngineHost.RunFrames(4);
		Assert.Equal(FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_5, FtueController.Instance.m_FtueCheckPointStates);
		EngineHost.RunSeconds(1.5f);
		Assert.Equal("CHECKPOINT_0_5", MenuTests.Label("FtueIngame/Top/Task/Text"));
		EngineHost.Swipe("up");
		EngineHost.RunSeconds(1f);
		Assert.Equal(FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_5, FtueController.Instance.m_FtueCheckPointStates);
		EngineHost.Swipe("down");
		EngineHost.RunFrames(4);
		Assert.Equal(FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_6, FtueController.Instance.m_FtueCheckPointStates);

		// The special bar's introduction moves on by itself; a move does each task after it, and
		// the opponent team, three in turn, is still fighting when the last task is done.
		EngineHost.RunSeconds(3.5f);
		Assert.True(Shown("ingame_menu/nguiHUD/m_SpBar"));
		for (FTUE_CHECKPOINT_STATES task = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_6A; task <= FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_11; task++)
		{
			Assert.Equal(task.ToString().Replace("STATES", "0"), MenuTests.Label("FtueIngame/Top/Task/Text"));
			EngineHost.Swipe("right");
			EngineHost.RunSeconds(1.5f);
		}
		Assert.Equal(FTUE_CHECKPOINT_STATES.CHECKPOINT_MAX, FtueController.Instance.m_FtueCheckPointStates);
		Assert.Equal(GameState.Fight_With_AI, GameStateMachine.GetState());
		Assert.Equal(3, GameProgressionController.Instance.m_objCurrentOpponentRobotCardInfiList.Count);
		FightTests.WinFight();
		Assert.Equal(GameState.GameWon, GameStateMachine.GetState());
		Assert.Equal(menuExceptions, EngineHost.ExceptionCount);
	}
}
