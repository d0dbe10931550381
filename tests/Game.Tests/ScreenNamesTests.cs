/*
 * Checks that screens can be reached by name. Each news feed NAV link, pushed from the first
 * screen, ends on the screen it names, except synergy_screen, which shows the deck screen with its
 * synergy tab selected. The coin screens add gold through a paid billing answer and a free-coin
 * video, and the bottom label shows the new balance.
 */
using System;
using System.Collections;
using Billing;
using SecureData;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ScreenNamesTests
{
	[Fact]
	public void NewsFeedNavLinksReachTheirScreens()
	{
		MenuTests.Boot();
		string[] links = { "news_feed_screen", "shop_screen", "deck_screen", "showcase_screen", "tier_selection_screen", "ladder_screen", "prefight_screen", "edit_team_screen",
			"recharge_robot_screen", "energy_buy_screen", "setting_screen", "achievement_screen", "coins_buy_screen", "synergy_screen", "boost_support_card_screen", "free_coins_screen", "free_energy_screen" };
		foreach (string link in links)
		{
			// Every link starts from the first screen, so one link's result does not carry into
			// the next.
			MainMenuContoller.Instance.PushScreen(MainMenuContoller.FirstScreenName, null, false);
			EngineHost.RunSeconds(0.5f);
			// The data has the shape { NAV: { screen: link } }.
			Hashtable nav = new Hashtable();
			nav["screen"] = link;
			Hashtable data = new Hashtable();
			data["NAV"] = nav;
			Assert.True(NewsFeedScreen.ProcessData(data), link);
			EngineHost.RunSeconds(0.5f);
			string shown = (link == "synergy_screen") ? "deck_screen" : link;
			Assert.Equal(shown, MainMenuContoller.Instance.CurrentScreenName);
			Assert.True(EngineHost.FindPath("MainMenu/" + shown) != null, link);
		}
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void SynergyLinkShowsTheDeckSynergyTabAndCoinScreensCreditGold()
	{
		MenuTests.Boot();
		MainMenuContoller.Instance.PushScreen("synergy_screen");
		EngineHost.RunSeconds(0.5f);
		Assert.True(EngineHost.FindPath("deck_screen/m_Bottom/DeckSynergyTeamButton").GetComponent<UIToggle>().value);

		Wallet wallet = PlayerGameData.Instance.m_Wallet;
		int gold = wallet.GoldPoint;
		MainMenuContoller.Instance.PushScreen("coins_buy_screen");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal("$4.99", MenuTests.Label("coins_buy_screen/m_Center/COINS_3/price"));
		// Billing answers as paid only inside the try; the finally puts it back for later tests.
		StoreBilling.SetAnswerPaid(true);
		try
		{
			EngineHost.Tap("coins_buy_screen/m_Center/COINS_3");
			EngineHost.RunSeconds(0.5f);
			EngineHost.Tap("PopUp_1/Center/Buttons/Center_Btn");
			EngineHost.RunSeconds(0.5f);
		}
		finally
		{
			StoreBilling.SetAnswerPaid(false);
		}
		// The COINS_3 pack adds 6000 gold.
		Assert.Equal(gold + 6000, (int)wallet.GoldPoint);

		MainMenuContoller.Instance.PushScreen("free_coins_screen");
		// The video reward is played with a server address set for the tap only, and it adds one
		// coin.
		SettingsSdkTests.WithServer("http://127.0.0.1:9", () => MenuTests.TapAndWait("free_coins_screen/m_Center/free_coin_video_play"));
		Assert.Equal(gold + 6001, (int)wallet.GoldPoint);
		Assert.Equal(Globals.sym_gold_coin + Globals.gold_color + (gold + 6001) + "[-]", MenuTests.Label("free_coins_screen/m_Bottom/coins_value"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}
}
