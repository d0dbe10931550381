/*
 * Wires its pack buttons and back button once, on Start or on the first showing. It shows the
 * wallet's gold, refreshed on each showing and whenever Wallet reports gold credited while the
 * screen is enabled. A pack's button is shown only if the shop has the item and its product status
 * is set. Hidden buttons get no labels and no handler.
 */
using System;
using UnityEngine;
using SecureData;

/// <summary>
/// Gold coin packs ("coins_buy_screen", a news feed link): one button per coin pack of the shop
/// data on sale (COINS_1 .. COINS_6) with its gold and store price; a tap opens the pack's
/// purchase popup.
/// </summary>
public class CoinsBuyScreen : BaseScreen, IScreen
{
	/// <summary>
	/// Found on the first wiring. Non-null marks the screen as wired, so the += handlers are not
	/// added twice.
	/// </summary>
	private UILabel m_CoinsValue;

	void Start()
	{
		base.Start();
		GetAllHandler();
	}

	/// <summary>
	/// Subscribed only while enabled, so a hidden screen ignores credited gold.
	/// </summary>
	void OnEnable()
	{
		Wallet.goldPointsCredited += GoldChanged;
	}

	void OnDisable()
	{
		Wallet.goldPointsCredited -= GoldChanged;
	}

	void GoldChanged(int value)
	{
		UpdateScreen();
	}

	void GetAllHandler()
	{
		if (m_CoinsValue != null)
		{
			return;
		}
		m_CoinsValue = Utility.FindTransform(m_Bottom, "coins_value").GetComponent<UILabel>();
		// Each button under the centre anchor must carry its eCoinsData value's name.
		foreach (eCoinsData coins in Enum.GetValues(typeof(eCoinsData)))
		{
			ShopData.ShopItemData item = ShopData.Instance.GetItemDataFromItemName(coins.ToString());
			GameObject button = m_Center.Find(coins.ToString()).gameObject;
			button.SetActive(item != null && item.m_eProductStatus);
			if (!button.activeSelf)
			{
				continue;
			}
			string price;
			// A product with no listed store price leaves price null, and that null is what the
			// price label gets.
			ShopData.Instance.m_InappProductList.TryGetValue(item.m_ProductID, out price);
			button.transform.Find("value").GetComponent<UILabel>().text = Globals.sym_gold_coin + Globals.gold_color + item.m_iQuantity + "[-]";
			button.transform.Find("price").GetComponent<UILabel>().text = price;
			// item is declared inside the loop, so each handler opens its own pack's product.
			UIEventListener.Get(button).onClick += obj =>
			{
				Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
				InAppPurchase.Instance.ShowProductPurchasePopup(item.m_ProductID);
			};
		}
		UIEventListener.Get(m_Topleft.Find("button_back").gameObject).onClick += obj => BackButtonPressed();
	}

	public void InitScreen()
	{
	}

	public void ShowScreen(object obj, int index, int subIndex)
	{
		GetAllHandler();
		gameObject.SetActive(true);
		UpdateScreen();
	}

	public void HideScreen()
	{
		gameObject.SetActive(false);
	}

	public void UpdateScreen()
	{
		// Reads the gold straight from the wallet each time rather than from the credited amount.
		m_CoinsValue.text = Globals.sym_gold_coin + Globals.gold_color + PlayerGameData.Instance.m_Wallet.GoldPoint + "[-]";
	}

	public void ShowPanel(string strPanelName)
	{
	}

	public void HidePanel()
	{
	}

	public string GetBackScreenName()
	{
		return string.Empty;
	}

	public int GetIndex()
	{
		return 0;
	}

	public int GetSubIndex()
	{
		return 0;
	}

	public void BackButtonPressed()
	{
		// Unlike the other screens, back here pops without the tap sound.
		m_MainMenuController.PopScreen();
	}

	public void DeviceBackKeyPressed()
	{
		BackButtonPressed();
	}
}
