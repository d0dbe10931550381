using System;
using System.Reflection;
using SecureData;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class CollectionTests
{
	const string ProductPrefix = "com.example.robotgame.";

	/// <summary>
	/// A saved game with the given cards, then the menu start; the shop lists the robot cards.
	/// </summary>
	static void BootWith(string robots, string buffs = "")
	{
		MenuTests.Boot();
		PlayerPrefs.SetString("PGD_ROBOT_CARDS", robots);
		PlayerPrefs.SetString("PGD_BUFF_CARDS", buffs);
		typeof(PlayerGameData).GetMethod("LoadFromPrefs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(PlayerGameData.Instance, null);
		PlayerGameData.Instance.m_Wallet.LoadFromPrefs();
		ShopData.Instance.m_RobotsDataList.Clear();
		foreach (eRobotCardName robot in new[] { eRobotCardName.bubbles, eRobotCardName.kawaii, eRobotCardName.duhh })
		{
			ShopData.ShopItemData item = new ShopData.ShopItemData();
			item.m_ItemName = robot.ToString();
			item.m_ProductID = ProductPrefix + robot;
			item.m_ProductCategory = eProductCategory.ROBOT_CARD;
			item.m_PriceInCoins = 300;
			item.m_PriceInGrindCoins = 20;
			item.m_SellPriceInCoins = 75;
			ShopData.Instance.m_RobotsDataList.Add(item);
		}
	}

	/// <summary>
	/// Nothing shown pushes the synergy screen (the upgrade screen keeps its synergy button
	/// hidden), so it is pushed by name as that button would.
	/// </summary>
	[Fact]
	public void J09_SynergyScreenListsTheRobotsSynergiesAndAnUnownedRobotOpensItsShowcase()
	{
		BootWith("bubbles:3;kawaii:1");
		StatsData.Instance.ExporeSynergy = 0;
		MainMenuContoller.Instance.PushScreen("own_robot_synergy_screen", eRobotCardName.bubbles);
		EngineHost.RunSeconds(1f);
		Assert.Equal(1, StatsData.Instance.ExporeSynergy);
		Assert.Equal("PASSIVESKILL_1_TEXT", MenuTests.Label("synergy_grid/0_PassiveSkill_1/synergy_name"));
		Assert.NotNull(EngineHost.FindPath("synergy_grid/0_PassiveSkill_3/robot_2/tyrant"));
		Assert.Null(EngineHost.FindPath("synergy_grid/0_PassiveSkill_2"));

		EngineHost.Tap("synergy_grid/0_PassiveSkill_1/robot_1/kawaii");
		Assert.Equal("own_robot_synergy_screen", MainMenuContoller.Instance.CurrentScreenName);
		EngineHost.Tap("synergy_grid/0_PassiveSkill_1/robot_2/duhh");
		EngineHost.RunSeconds(1f);
		Assert.Equal("showcase_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal("DUHH_NAME", MenuTests.Label("showcase_screen/m_BottomLeft/robot_name"));
		Assert.Equal("^[FF6A4D]130[-]", MenuTests.Label("BL/Stats/damage_base_value"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}
}
