using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

[Collection("Engine")]
public class MenuTests
{
	internal static void Boot()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "menutests-" + Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		ForgetSavedGame();
		Globals.FTUEThirdFightOver = 1;
		Globals.MenuScreenToShow = string.Empty;
		Globals.NextLeveltoLoad = eArena.GameMenu.ToString();
		Program.RegisterScenes();
		EngineHost.LoadScene("Menu3DLoading");
		EngineHost.RunSeconds(3f);
	}

	/// <summary>
	/// The player's save, progression and quests, as the last test left them, are dropped: they
	/// are built again from this test's fresh prefs, as on a new start of the program (the save
	/// and progression in place, so a test may hold them across a boot).
	/// </summary>
	static void ForgetSavedGame()
	{
		foreach (Type type in new[] { typeof(SecureData.PlayerGameData), typeof(GameProgressionController) })
		{
			object instance = type.GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			if (instance != null)
			{
				// Fields the constructor leaves alone (progress with no saved progress) start blank too.
				object blank = RuntimeHelpers.GetUninitializedObject(type);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
				{
					field.SetValue(instance, field.GetValue(blank));
				}
				type.GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(instance, null);
			}
		}
		ForgetQuests();
	}

	/// <summary>
	/// A new quest system, as at the program's start, reading the data and the saved states.
	/// </summary>
	internal static void ForgetQuests()
	{
		typeof(QuestSystem).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		QuestSystem.ActiveSection = null;
		QuestSystem.ActiveSet = null;
	}

	/// <summary>
	/// The save and wallet read again from the prefs the test has set, as a new start reads them.
	/// </summary>
	internal static void LoadSavedGame()
	{
		typeof(SecureData.PlayerGameData).GetMethod("LoadFromPrefs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(SecureData.PlayerGameData.Instance, null);
		SecureData.PlayerGameData.Instance.m_Wallet.LoadFromPrefs();
	}

	/// <summary>
	/// Drops the robots loaded so far, so their next use reads them from the save again.
	/// </summary>
	internal static void ForgetOwnedRobots()
	{
		((IDictionary)typeof(GameProgressionController).GetField("m_OwnedRobotCardInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameProgressionController.Instance)).Clear();
	}

	internal static void TapAndWait(string path)
	{
		EngineHost.Tap(path);
		EngineHost.RunSeconds(0.5f);
	}

	/// <summary>
	/// EngineHost.Back runs the frame of the key press; the release is queued for the next frame.
	/// Then the popup's scale tween has time to open or close.
	/// </summary>
	internal static void PressBack()
	{
		EngineHost.Back();
		EngineHost.RunSeconds(0.5f);
	}

	internal static string Label(string path)
	{
		GameObject go = EngineHost.FindPath(path);
		Assert.NotNull(go);
		return go.GetComponent<UILabel>().text;
	}

	[Fact]
	public void BootShowsLandingScreenAndLoadingComesBackToTheAskedScreen()
	{
		Boot();
		Assert.Equal(0, EngineHost.ExceptionCount);
		Assert.True(PlayerPrefs.HasKey(BaseScreen.LangaugePrefsKey));
		Assert.Equal("landing_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.NotNull(EngineHost.FindPath("MainMenu/landing_screen/m_Center/mode_1"));
		Assert.NotNull(EngineHost.FindPath("landing_screen/m_Center/mode_3/mode_3(Clone)"));
		Assert.Null(EngineHost.FindPath("MainMenu/tier_selection_screen"));
		Assert.Null(EngineHost.FindPath("MainMenu/shop_screen"));
		Assert.Null(GameObject.Find("FtueMenu"));

		Globals.NextLeveltoLoad = eArena.GameMenu.ToString();
		Globals.MenuScreenToShow = "tier_selection_screen";
		Application.LoadLevel("Loading");
		EngineHost.RunSeconds(3f);
		Assert.Equal(0, EngineHost.ExceptionCount);
		Assert.Equal("tier_selection_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.NotNull(EngineHost.FindPath("MainMenu/tier_selection_screen"));
		Assert.Equal(string.Empty, Globals.MenuScreenToShow);
	}

	[Fact]
	public void PushPopAndBackKey()
	{
		Boot();
		EngineHost.Tap("landing_screen/m_Center/mode_1");
		EngineHost.RunSeconds(2f);
		Assert.Equal("tier_selection_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal("landing_screen", MainMenuContoller.GetPopScreen());
		Assert.Null(EngineHost.FindPath("MainMenu/landing_screen"));

		// The back key on the tier select screen first closes an open taunt.
		MainMenuContoller.Instance.ShowTierTaunt("title", "taunt");
		Assert.True(MainMenuContoller.Instance.IsTierTauntActive());
		PressBack();
		Assert.False(MainMenuContoller.Instance.IsTierTauntActive());
		Assert.Equal("tier_selection_screen", MainMenuContoller.Instance.CurrentScreenName);

		EngineHost.Tap("tier_selection_screen/m_Topleft/button_back");
		Assert.Equal("landing_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal(ScreenAppear.THROUGH_POP, MainMenuContoller.Instance.ScreenAppearedThrough);
		Assert.NotNull(EngineHost.FindPath("MainMenu/landing_screen"));
		Assert.Null(EngineHost.FindPath("MainMenu/tier_selection_screen"));
		Assert.False(MainMenuContoller.Instance.PopScreen());

		// On the landing screen the back key asks to quit; the back key again answers "no".
		PressBack();
		Assert.True(PopUpController.Instance.m_IsPopUpActive);
		Assert.Equal("EXIT_TITLE", Label("PopUp_1/Center/popupbg/header_text"));
		PressBack();
		Assert.False(PopUpController.Instance.m_IsPopUpActive);
		Assert.False(EngineHost.QuitRequested);
		Assert.Equal("landing_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void PopUpShowsItsTextsAndReportsTheButton()
	{
		Boot();
		List<string> pressed = new List<string>();
		Action<PopUpController.ButtonType, int> onEvent = (b, t) => pressed.Add("event " + b);
		PopUpController.PopUpButtonPressed += onEvent;
		try
		{
			PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_LEFT_RIGHT_BUTTON, "Title", "Message", false,
				new string[] { "Yes", "No" }, new PopUpController.ButtonStates[2], (b, t) => pressed.Add("delegate " + b));
			EngineHost.RunSeconds(0.5f);
			Assert.Equal("TITLE", Label("PopUp_1/Center/popupbg/header_text"));
			Assert.Equal("Message", Label("PopUp_1/Center/MsgPopUp/Pop1TopMsg"));
			Assert.Equal("Yes", Label("PopUp_1/Center/Buttons/Left_Btn"));
			Assert.Equal("No", Label("PopUp_1/Center/Buttons/Right_Btn"));
			Assert.Null(EngineHost.FindPath("PopUp_1/Center/Buttons/Center_Btn"));

			EngineHost.Tap("PopUp_1/Center/Buttons/Right_Btn");
			Assert.Equal(new[] { "delegate RIGHT", "event RIGHT" }, pressed);
			Assert.False(PopUpController.Instance.m_IsPopUpActive);
			Assert.Null(EngineHost.FindPath("PopUp_1/Center/MsgPopUp"));
			Assert.Null(EngineHost.FindPath("PopUp_1/Center/popupbg"));
			EngineHost.RunSeconds(0.5f);
			Assert.Null(EngineHost.FindPath("PopUp_1/Center/Buttons/Right_Btn"));

			// With a close button, the back key presses CLOSE.
			pressed.Clear();
			PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, "Other", "Text", true,
				new string[] { "Ok" }, new PopUpController.ButtonStates[1], (b, t) => pressed.Add("delegate " + b));
			EngineHost.RunSeconds(0.5f);
			Assert.NotNull(EngineHost.FindPath("PopUp_1/Center/Buttons/Close_Btn"));
			PressBack();
			Assert.Equal(new[] { "delegate CLOSE", "event CLOSE" }, pressed);
			Assert.Equal("landing_screen", MainMenuContoller.Instance.CurrentScreenName);
		}
		finally
		{
			PopUpController.PopUpButtonPressed -= onEvent;
		}
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	static List<string> ShownTexts(string labelPath, float seconds)
	{
		List<string> shown = new List<string>();
		int frames = (int)(seconds / EngineHost.FrameTime);
		for (int i = 0; i < frames; i++)
		{
			EngineHost.RunFrames(1);
			string text = Label(labelPath);
			if (!string.IsNullOrEmpty(text) && (shown.Count == 0 || shown[shown.Count - 1] != text))
			{
				shown.Add(text);
			}
		}
		return shown;
	}

	[Fact]
	public void QueuedBannersPlayInOrder()
	{
		Boot();
		DropDownNotificationConroller.Instance.Play("first", 0.5f, 1f);
		DropDownNotificationConroller.Instance.Play("second", 0.5f, 1f);
		Assert.Equal(new[] { "first", "second" }, ShownTexts("DropDownNotification/Top/panel/label", 8f));

		QuestNotificationConroller.Instance.Play("quest one");
		QuestNotificationConroller.Instance.Play("quest two");
		Assert.Equal(new[] { "quest one", "quest two" }, ShownTexts("QuestNotification/notification_panel/notificationtxt", 8f));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}
}
