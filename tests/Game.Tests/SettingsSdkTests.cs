using System;
using I2.Loc;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class SettingsSdkTests
{
	static void WithServer(string server, Action body)
	{
		string old = Environment.GetEnvironmentVariable("GAME_SERVER");
		Environment.SetEnvironmentVariable("GAME_SERVER", server);
		try
		{
			body();
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SERVER", old);
		}
	}

	static void TapAndWait(string path)
	{
		EngineHost.Tap(path);
		EngineHost.RunSeconds(0.5f);
	}

	[Fact]
	public void J05_SettingsTabsLanguageFacebookRewardAndSavedValues()
	{
		MenuTests.Boot();
		SecureData.PlayerGameData.Instance.m_SettingData.DoneFB_Login = false;
		EngineHost.Tap("landing_screen/m_Center/mode_setting");
		Assert.Equal("setting_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, MenuTests.Label("setting_root/DeviceId/DeviceId_Value"));

		// Offline the Facebook button only tells that there is no network.
		TapAndWait("setting_root/FaceBookButton");
		Assert.Equal("no_network_msg", MenuTests.Label("PopUp_1/Center/MsgPopUp/Pop1TopMsg"));
		MenuTests.PressBack();
		Assert.False(FacebookLogin.Instance.IsSessionValid);

		// Logging in grants one duhh card, once.
		int duhh = SecureData.PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.duhh);
		WithServer("http://127.0.0.1:9", () =>
		{
			TapAndWait("setting_root/FaceBookButton");
			Assert.Equal("fb_login_success\nfb_duhh_unlocked", MenuTests.Label("PopUp_1/Center/MsgPopUp/Pop1TopMsg"));
			MenuTests.PressBack();
			Assert.Equal("LOGOUT_TEXT", MenuTests.Label("setting_root/FaceBookButton/LabelLogin"));
			TapAndWait("setting_root/FaceBookButton");
			Assert.Equal("LOGIN_TEXT", MenuTests.Label("setting_root/FaceBookButton/LabelLogin"));
			TapAndWait("setting_root/FaceBookButton");
			Assert.Equal("fb_login_success", MenuTests.Label("PopUp_1/Center/MsgPopUp/Pop1TopMsg"));
			MenuTests.PressBack();
		});
		Assert.Equal(duhh + 1, SecureData.PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.duhh));
		Assert.True(SecureData.PlayerGameData.Instance.m_SettingData.DoneFB_Login);

		// The language tab: one tab shown at a time; a language button changes the language and the labels.
		EngineHost.Tap("setting_screen/m_Center/2_language_button");
		Assert.Null(EngineHost.FindPath("setting_screen/m_Center/setting_root"));
		EngineHost.Tap("Language_root/2");
		Assert.Equal((int)eLangauges.Spanish, PlayerPrefs.GetInt(BaseScreen.LangaugePrefsKey));
		Assert.Equal("Spanish", LocalizationManager.CurrentLanguage);
		EngineHost.Tap("setting_screen/m_Center/1_setting_button");
		Assert.Null(EngineHost.FindPath("setting_screen/m_Center/Language_root"));
		Assert.Equal("CERRAR SESIÓN", MenuTests.Label("setting_root/FaceBookButton/LabelLogin"));

		// Links open their pages.
		EngineHost.Tap("setting_screen/m_Center/4_social_button");
		EngineHost.Tap("Social_root/News");
		Assert.Contains("https://www.gamestudio.example/#latestnews", EngineHost.OpenedUrls);
		EngineHost.Tap("setting_screen/m_Center/1_setting_button");

		// Sliders and the damage toggle apply at once and are saved on Close only.
		bool damage = Globals.bIsDamageButtonTick;
		EngineHost.SetSlider("setting_root/SliderMusic", 0.3f);
		EngineHost.SetSlider("setting_root/SliderSfx", 0.6f);
		EngineHost.Tap("setting_root/Damage");
		Assert.Equal(0.3f, Globals.TheamSound);
		Assert.Equal(!damage, Globals.bIsDamageButtonTick);
		Assert.Equal(1f, new SecureData.SettingData().m_TheamSound);
		EngineHost.Tap("setting_screen/m_Center/Close");
		Assert.Equal("landing_screen", MainMenuContoller.Instance.CurrentScreenName);
		SecureData.SettingData saved = new SecureData.SettingData();
		Assert.Equal(0.3f, saved.m_TheamSound);
		Assert.Equal(0.6f, saved.m_EventSound);
		Assert.Equal(!damage, Globals.bIsDamageButtonTick);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}
}
