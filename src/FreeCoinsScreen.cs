/*
 * Shows the player's gold balance and lets them watch a rewarded video for free gold. ShowScreen
 * wires the buttons once, activates the object and fills the balance label. While the object is
 * enabled, the wallet's goldPointsCredited event refreshes that label, so the credit made in the
 * ad callback shows up without a direct UpdateScreen call. Gold is credited only when the ad
 * request succeeded, the reward is released and IsValidReward accepts the quantity.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

/// <summary>
/// Free gold ("free_coins_screen", a news feed link): watching a rewarded video credits the gold
/// coins the ad reports.
/// </summary>
public class FreeCoinsScreen : BaseScreen, IScreen
{
	private UILabel m_CoinsValue;

	void Start()
	{
		base.Start();
		GetAllHandler();
	}

	/// <summary>
	/// Subscribed on enable and removed on disable, so a hidden screen does not refresh its label.
	/// </summary>
	void OnEnable()
	{
		SecureData.Wallet.goldPointsCredited += GoldChanged;
	}

	void OnDisable()
	{
		SecureData.Wallet.goldPointsCredited -= GoldChanged;
	}

	void GoldChanged(int value)
	{
		UpdateScreen();
	}

	/// <summary>
	/// Both Start and ShowScreen call this. A filled label means the handlers are already wired, so
	/// the click handlers are added only once and one tap shows one ad.
	/// </summary>
	void GetAllHandler()
	{
		if (m_CoinsValue != null)
		{
			return;
		}
		m_CoinsValue = Utility.FindTransform(m_Bottom, "coins_value").GetComponent<UILabel>();
		UIEventListener.Get(m_Center.Find(eFreeCoins.free_coin_video_play.ToString()).gameObject).onClick += WatchVideoPressed;
		UIEventListener.Get(m_Topleft.Find("button_back").gameObject).onClick += obj => BackButtonPressed();
	}

	private void WatchVideoPressed(GameObject obj)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		if (!Utility.CheckInternetConnection())
		{
			PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITHOUT_BUTTONS, ScriptLocalization.Get("error_text").ToUpper(), ScriptLocalization.Get("no_network_msg"), true);
			return;
		}
		// Audio resumes at the end of the callback whether or not gold was credited.
		RGAdSupportManager.ShowVideoRewardAd("Coins", callBackObj =>
		{
			if (callBackObj.IsRequestSuccessfull && callBackObj.ShouldReleaseReward && SecureData.PlayerGameData.IsValidReward(eRewardTypes.GoldPoint, callBackObj.Quantity))
			{
				if (RGGameOfWhalesManager.IsGameOfWhalesEnable)
				{
					Dictionary<string, long> quantity = new Dictionary<string, long>();
					quantity.Add("GOLD_POINTS", callBackObj.Quantity);
					RGGameOfWhalesManager.Converting("FREE_COINS_SCREEN", quantity);
				}
				SecureData.PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue(callBackObj.Quantity, ePurchaseType.GOLD_POINTS, eProcessType.FREE);
				PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITHOUT_BUTTONS, ScriptLocalization.Get("congratulations_text").ToUpper(), ScriptLocalization.Get("you_received_text") + " " + Globals.sym_gold_coin + callBackObj.Quantity, true);
				ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Free_Coins", MainMenuContoller.GetPopScreen() + ";" + eFreeCoins.free_coin_video_play + ";" + callBackObj.Quantity);
			}
			Globals.ResumeAudio();
		});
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
		// The trailing [-] closes the colour that gold_color opens in the NGUI label text.
		m_CoinsValue.text = Globals.sym_gold_coin + Globals.gold_color + SecureData.PlayerGameData.Instance.m_Wallet.GoldPoint + "[-]";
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

	/// <summary>
	/// Pops back to whichever screen pushed this one; GetBackScreenName stays empty.
	/// </summary>
	public void BackButtonPressed()
	{
		m_MainMenuController.PopScreen();
	}

	public void DeviceBackKeyPressed()
	{
		BackButtonPressed();
	}
}
