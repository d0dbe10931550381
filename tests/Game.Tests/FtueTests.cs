using System;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class FtueTests
{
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

	static void FreshStart()
	{
		MenuTests.Boot();
		PlayerPrefs.DeleteKey("FTUEThirdFightOver");
		Restart();
	}

	static bool Shown(string path)
	{
		return EngineHost.FindPath(path) != null;
	}

	[Fact]
	public void J25_FreshStartTypesTheFirstStepAndItsFightButtonStartsTheTutorialFight()
	{
		FreshStart();
		Assert.True(Globals.IsFTUEActive);
		Assert.Equal(FTUE_CHECKPOINT.CHECKPOINT_0, FtueController.Instance.m_FtueCheckPoint);
		Assert.Equal("tier_selection_screen", MainMenuContoller.Instance.CurrentScreenName);
		EngineHost.RunSeconds(3f);
		Assert.Equal("CHECKPOINT_ANIM_STATES_0_1_1", MenuTests.Label("FtueMenu/CHECKPOINT_0/Bottom/CHECKPOINT_ANIM_STATES_0_1_1/Text"));
		Assert.True(Shown("FtueMenu/Center/transparentBg"));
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
	}

	[Fact]
	public void J25_UpgradeBackButtonReachesCheckpointFiveWhichIsResumedAfterARestart()
	{
		FreshStart();
		FtueController.Instance.m_FtueCheckPoint = FTUE_CHECKPOINT.CHECKPOINT_4;
		FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3;
		FtueController.Instance.ProcessCheckPoint();
		EngineHost.RunSeconds(0.5f);
		Assert.False(Shown("FtueMenu/CHECKPOINT_0"));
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
}
