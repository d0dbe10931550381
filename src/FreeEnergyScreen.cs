/*
 * Shows the player's energy units and lets them watch a rewarded video for free energy. ShowScreen
 * wires the buttons once, activates the object and fills the energy label. This screen subscribes
 * to no wallet event, so the ad callback itself saves the player data and refreshes the label
 * after crediting. Energy is credited only when the request succeeded, the reward is released and
 * IsValidReward accepts the quantity.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

/// <summary>
/// Free energy ("free_energy_screen", pushed by the energy shop's free recharge button): watching a
/// rewarded video credits the energy units the ad reports.
/// </summary>
public class FreeEnergyScreen : BaseScreen, IScreen
{
	private UILabel m_EnergyValue;

	void Start()
	{
		base.Start();
		GetAllHandler();
	}

	/// <summary>
	/// Called from both Start and ShowScreen. A found label means the handlers were already added,
	/// which keeps one tap from requesting two ads.
	/// </summary>
	void GetAllHandler()
	{
		if (m_EnergyValue != null)
		{
			return;
		}
		m_EnergyValue = Utility.FindTransform(m_Bottom, "energy_value").GetComponent<UILabel>();
		UIEventListener.Get(m_Center.Find(eFreeEnergy.free_energy_video_play.ToString()).gameObject).onClick += WatchVideoPressed;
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
		RGAdSupportManager.ShowVideoRewardAd("Energy", callBackObj =>
		{
			// A failed request or an unreleased reward returns here, before the ResumeAudio call
			// at the end of the callback.
			if (!callBackObj.IsRequestSuccessfull || !callBackObj.ShouldReleaseReward)
			{
				return;
			}
			// When IsValidReward rejects the quantity, the credit is skipped but audio still
			// resumes.
			if (SecureData.PlayerGameData.IsValidReward(eRewardTypes.EnergyCard, callBackObj.Quantity))
			{
				if (RGGameOfWhalesManager.IsGameOfWhalesEnable)
				{
					Dictionary<string, long> quantity = new Dictionary<string, long>();
					quantity.Add("ENERGY", callBackObj.Quantity);
					RGGameOfWhalesManager.Converting("FREE_ENERGY_SCREEN", quantity);
				}
				SecureData.PlayerGameData.Instance.m_Wallet.IncreaseEnergyUnitsByValue(callBackObj.Quantity, eProcessType.FREE);
				SecureData.PlayerGameData.Instance.SaveToPrefs();
				UpdateScreen();
				// The term's '*' is replaced by the quantity, so a reward of 5 shows 5 in its
				// place.
				PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITHOUT_BUTTONS, ScriptLocalization.Get("congratulations_text").ToUpper(), ScriptLocalization.Get("received_battery_text").Replace("*", callBackObj.Quantity.ToString()), true);
				ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Free_Recharge", MainMenuContoller.GetPopScreen() + ";" + eFreeEnergy.free_energy_video_play + ";" + callBackObj.Quantity);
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
		// The trailing [-] closes the colour that energy_color opens in the NGUI label text.
		m_EnergyValue.text = Globals.sym_energy + Globals.energy_color + SecureData.PlayerGameData.Instance.m_Wallet.EnergyUnits + "[-]";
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
		m_MainMenuController.PopScreen();
	}

	public void DeviceBackKeyPressed()
	{
		BackButtonPressed();
	}
}
