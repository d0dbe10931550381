using System.Reflection;
using Billing;
using SecureData;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class EconomyTests
{
	const string BuyButton = "PopUp_1/Center/Buttons/Center_Btn";

	// The menu start, with the player data and wallet of this test's fresh prefs.
	static Wallet Boot()
	{
		MenuTests.Boot();
		typeof(PlayerGameData).GetMethod("LoadFromPrefs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(PlayerGameData.Instance, null);
		PlayerGameData.Instance.m_Wallet.LoadFromPrefs();
		return PlayerGameData.Instance.m_Wallet;
	}

	static void Tap(string path)
	{
		EngineHost.Tap(path);
		EngineHost.RunSeconds(0.5f);
	}

	static string Gold(int price)
	{
		return Globals.sym_gold_coin + Globals.gold_color + price + "[-]";
	}

	[Fact]
	public void J13_ShopTabsShowPricesAndGoldBuysTheItem()
	{
		Wallet wallet = Boot();
		wallet.IncreaseCoinsByValue(1200, ePurchaseType.GOLD_POINTS, eProcessType.FREE);
		Tap("landing_screen/m_Center/mode_shop");
		Assert.Equal("shop_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal(Gold(500), MenuTests.Label("grid_pack/000_GACHA_PACK_1/price_value"));
		Tap("shop_screen/m_Bottom/RobotsButton");
		Assert.Equal(Gold(1200), MenuTests.Label("grid_robot/001_kawaii/price_value"));
		Tap("shop_screen/m_Bottom/BuffCardsButton");
		Assert.Equal(Gold(120), MenuTests.Label("grid_buff/003_XP_BUFF/price_0"));

		Tap("grid_buff/003_XP_BUFF");
		Assert.Equal(Gold(120), MenuTests.Label("PopUp_1/Center/PurchasePopUp/Coin1_value"));
		Tap(BuyButton);
		Assert.Equal(1080, (int)wallet.GoldPoint);
		Assert.Equal(1, PlayerGameData.Instance.GetBuffCardQuantity(eBuffs.XP_BUFF));

		// A pack bought with gold is opened: its drawn contents are owned and shown.
		Tap("shop_screen/m_Bottom/PacksButton");
		Tap("grid_pack/000_GACHA_PACK_1");
		Tap(BuyButton);
		Assert.NotNull(EngineHost.FindPath("PopUp_1/Center/packContentPopup"));
		int drawn = PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.bubbles) + PlayerGameData.Instance.GetSupportCardQuantity(eSupportCardID.common_HealthCard1) + ((int)wallet.GoldPoint - 580) / 100;
		Assert.Equal(3, drawn);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void RefusedDebitShowsNotEnoughAndChangesNothing()
	{
		Wallet wallet = Boot();
		wallet.IncreaseCoinsByValue(50, ePurchaseType.GOLD_POINTS, eProcessType.FREE);
		bool failed = false;
		System.Action<string> onFailed = id => failed = true;
		InAppPurchase.purchaseFailed += onFailed;
		try
		{
			InAppPurchase.Instance.ShowProductPurchasePopup(ShopData.Instance.GetItemDataFromItemName("HEALTH_BUFF").m_ProductID);
			EngineHost.RunSeconds(0.5f);
			Tap(BuyButton);
		}
		finally
		{
			InAppPurchase.purchaseFailed -= onFailed;
		}
		Assert.True(failed);
		Assert.Equal(50, (int)wallet.GoldPoint);
		Assert.Equal(0, PlayerGameData.Instance.GetBuffCardQuantity(eBuffs.HEALTH_BUFF));
		Assert.Equal("INSUFFICIENT_GOLD_WARNING", MenuTests.Label("PopUp_1/Center/popupbg/header_text"));
	}

	[Fact]
	public void UnpaidStorePurchaseGrantsNothingAndPaidOneGrants()
	{
		Boot();
		Tap("landing_screen/m_Center/mode_shop");
		Tap("grid_pack/002_GACHA_PACK_12");
		Assert.Equal("$0.99", MenuTests.Label("PopUp_1/Center/PurchasePopUp/iap_value"));
		Tap(BuyButton);
		Assert.Equal("ERROR_TEXT", MenuTests.Label("PopUp_1/Center/popupbg/header_text"));
		Assert.Equal(0, BuffCount());

		StoreBilling.SetAnswerPaid(true);
		try
		{
			Tap("PopUp_1/Center/Buttons/Center_Btn");
			Tap("grid_pack/002_GACHA_PACK_12");
			Tap(BuyButton);
		}
		finally
		{
			StoreBilling.SetAnswerPaid(false);
		}
		Assert.Equal(3, BuffCount());
	}

	static int BuffCount()
	{
		PlayerGameData data = PlayerGameData.Instance;
		return data.GetBuffCardQuantity(eBuffs.DAMAGE_BUFF) + data.GetBuffCardQuantity(eBuffs.HEALTH_BUFF) + data.GetBuffCardQuantity(eBuffs.COIN_BUFF);
	}
}
