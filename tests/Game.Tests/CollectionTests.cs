using System;
using System.Collections;
using System.Reflection;
using SecureData;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class CollectionTests
{
	const string ProductPrefix = "com.example.robotgame.";

	/// <summary>
	/// A saved game with the given cards, loaded as a new start does; the shop lists the robot and
	/// buff cards.
	/// </summary>
	static void BootWith(string robots, string buffs = "")
	{
		MenuTests.Boot();
		PlayerPrefs.SetString("PGD_ROBOT_CARDS", robots);
		PlayerPrefs.SetString("PGD_BUFF_CARDS", buffs);
		typeof(PlayerGameData).GetMethod("LoadFromPrefs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(PlayerGameData.Instance, null);
		PlayerGameData.Instance.m_Wallet.LoadFromPrefs();
		((IDictionary)typeof(GameProgressionController).GetField("m_OwnedRobotCardInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameProgressionController.Instance)).Clear();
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
		ShopData.Instance.m_buffDataList.Clear();
		for (eBuffs buff = eBuffs.THUG_WAYS; buff <= eBuffs.FREE_BUFF; buff++)
		{
			ShopData.ShopItemData item = new ShopData.ShopItemData();
			item.m_ItemName = buff.ToString();
			item.m_ProductID = ProductPrefix + buff.ToString().ToLower();
			item.m_ProductCategory = eProductCategory.BUFF;
			item.m_PriceInCoins = 50;
			ShopData.Instance.m_buffDataList.Add(item);
		}
	}

	static void OpenDeck()
	{
		EngineHost.Tap("landing_screen/m_Center/mode_deck");
		EngineHost.RunSeconds(0.5f);
	}

	[Fact]
	public void J07_DeckShowsOwnedRobotsAndSellingPaysTheListedPrice()
	{
		BootWith("bubbles:3;kawaii:1");
		OpenDeck();
		Assert.Equal("deck_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal("BUBBLES_NAME", MenuTests.Label("grid_robot/0_bubbles/card_title"));
		Assert.Equal("^[FF6A4D]90[-]", MenuTests.Label("grid_robot/0_kawaii/damage_value"));

		// Only a card owned more than once is offered for sale.
		EngineHost.Tap("deck_screen/m_Bottom/DeckSellCardsButton");
		Assert.Null(EngineHost.FindPath("grid_sell/0_kawaii"));
		Assert.Equal("# 75", MenuTests.Label("grid_sell/0_bubbles/price_value"));
		Assert.Equal("X 2", MenuTests.Label("grid_sell/0_bubbles/quantity_value"));
		int gold = PlayerGameData.Instance.m_Wallet.GoldPoint;
		EngineHost.Tap("grid_sell/0_bubbles");
		EngineHost.RunSeconds(0.5f);
		EngineHost.Tap("PopUp_1/Center/Buttons/Center_Btn");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(gold + 75, (int)PlayerGameData.Instance.m_Wallet.GoldPoint);
		Assert.Equal(2, PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.bubbles));
		Assert.Equal("X 1", MenuTests.Label("grid_sell/0_bubbles/quantity_value"));

		EngineHost.Tap("deck_screen/m_Bottom/DeckRobotsButton");
		EngineHost.Tap("grid_robot/0_kawaii");
		Assert.Equal("upgrade_card_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void J08_PromoteUsesASpareCardAndWithoutOneOffersTheCard()
	{
		BootWith("bubbles:2");
		OpenDeck();
		EngineHost.Tap("grid_robot/0_bubbles");
		Assert.Equal("normal_text", MenuTests.Label("upgrade_card_screen/grid_param_value/0_rank_value"));
		Assert.Equal("1", MenuTests.Label("upgrade_card_screen/extra_cards_value"));

		EngineHost.Tap("upgrade_card_screen/promote_button");
		EngineHost.RunSeconds(4f);
		Assert.Equal("elite1_text", MenuTests.Label("upgrade_card_screen/grid_param_value/0_rank_value"));
		Assert.Equal("110", MenuTests.Label("upgrade_card_screen/grid_param_value/1_damage_value"));
		Assert.Equal("1100", MenuTests.Label("upgrade_card_screen/grid_param_value/2_health_value"));
		Assert.Equal("0", MenuTests.Label("upgrade_card_screen/extra_cards_value"));
		Assert.Equal(1, PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.bubbles));

		// No spare card: no promotion, the card's purchase is offered instead.
		EngineHost.Tap("upgrade_card_screen/promote_button");
		EngineHost.RunSeconds(0.5f);
		Assert.True(PopUpController.Instance.m_IsPopUpActive);
		Assert.Equal("PROMOTE_TEXT", MenuTests.Label("PopUp_1/Center/popupbg/header_text"));
		Assert.Equal("elite1_text", MenuTests.Label("upgrade_card_screen/grid_param_value/0_rank_value"));
		Assert.Equal(1, PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.bubbles));
		Assert.Equal(0, EngineHost.ExceptionCount);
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
