/*
 * Runs the menu's hub screen. The first Start or ShowScreen wires the mode cards' clicks, and each
 * click pushes its screen onto MainMenuContoller's stack; the ladder card pushes the tier select
 * screen. Every show clears the game mode and brings the daily exhibition card up to date. That
 * card is built once and kept in its slot. The back button pops the stack, while the device back
 * key asks before quitting the application.
 */
using UnityEngine;
using I2.Loc;

/// <summary>
/// The menu's hub ("landing_screen"): the ladder mode card (mode_1) goes on to the tier select
/// screen, and the daily exhibition card (mode_3, the quest menu's DailyExhibitionQuestItem) sits
/// in its slot. The back key asks to quit.
/// </summary>
public class LandingScreen : BaseScreen, IScreen
{
	public const string LadderModeName = "mode_1";
	public const string ExhibitionModeName = "mode_3";
	public const string SettingModeName = "mode_setting";
	public const string ShopModeName = "mode_shop";
	public const string DeckModeName = "mode_deck";

	Transform m_LadderMode;
	Transform m_ExhibitionSlot;
	DailyExhibitionQuestItem m_ExhibitionItem;

	protected void Start()
	{
		base.Start();
		GetAllHandler();
	}

	void GetAllHandler()
	{
		// Start and ShowScreen both call this. The null check stops the += handlers from being
		// added a second time, which would push a screen twice per tap.
		if (m_LadderMode != null)
		{
			return;
		}
		m_LadderMode = m_Center.Find(LadderModeName);
		m_LadderMode.Find("label").GetComponent<UILabel>().text = ScriptLocalization.Get("tier_select_title");
		UIEventListener.Get(m_LadderMode.gameObject).onClick += LadderModePressed;
		m_ExhibitionSlot = m_Center.Find(ExhibitionModeName);
		AddModeButton(SettingModeName, "setting_screen");
		AddModeButton(ShopModeName, "shop_screen");
		m_Center.Find(DeckModeName).Find("label").GetComponent<UILabel>().text = ScriptLocalization.Get("deck_text");
		AddModeButton(DeckModeName, "deck_screen");
		AddModeButton("mode_news_feed", "news_feed_screen");
	}

	void AddModeButton(string modeName, string screenName)
	{
		// Each lambda keeps its own screenName, so this one helper wires all four remaining mode
		// buttons.
		UIEventListener.Get(m_Center.Find(modeName).gameObject).onClick += obj =>
		{
			Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
			m_MainMenuController.PushScreen(screenName);
		};
	}

	void LadderModePressed(GameObject obj)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		m_MainMenuController.PushScreen(MainMenuContoller.TierSelectScreenName);
	}

	/// <summary>
	/// Puts the exhibition card in its slot, once, and brings it up to date.
	/// </summary>
	void PlaceExhibitionCard()
	{
		// The card comes from the quest menu only on the first call, and later calls reuse it.
		// Resetting its local position and scale puts it at the slot's origin at unit size.
		if (m_ExhibitionItem == null)
		{
			m_ExhibitionItem = QuestMenuController.Instance.NewGetQuestDailyExhibition();
			m_ExhibitionItem.transform.parent = m_ExhibitionSlot;
			m_ExhibitionItem.transform.localPosition = Vector3.zero;
			m_ExhibitionItem.transform.localScale = Vector3.one;
		}
		m_ExhibitionItem.gameObject.SetActive(true);
		m_ExhibitionItem.UpdateDailyExhibitionQuest();
	}

	public void InitScreen()
	{
	}

	public void ShowScreen(object obj, int index, int subIndex)
	{
		GetAllHandler();
		// The hub belongs to no mode; the ladder screen's fight tap sets LADDER again.
		Globals.CurrentGameMode = eGameModes.NONE;
		gameObject.SetActive(true);
		PlaceExhibitionCard();
	}

	public void HideScreen()
	{
		gameObject.SetActive(false);
	}

	public void UpdateScreen()
	{
		PlaceExhibitionCard();
	}

	public void ShowPanel(string strPanelName)
	{
	}

	public void HidePanel()
	{
	}

	public string GetBackScreenName()
	{
		// An empty name: the hub gives no screen to return to.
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
		string[] buttonText = new string[] { ScriptLocalization.Get("yes_text"), ScriptLocalization.Get("no_text") };
		// Both button states keep their default values.
		PopUpController.ButtonStates[] buttonStates = new PopUpController.ButtonStates[2];
		PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_LEFT_RIGHT_BUTTON, ScriptLocalization.Get("exit_title"), ScriptLocalization.Get("exit_message"), false, buttonText, buttonStates, ExitConfirmation);
	}

	void ExitConfirmation(PopUpController.ButtonType buttonPressed, int btnType)
	{
		// LEFT is the first button, labelled with yes_text; any other answer does nothing here.
		if (buttonPressed == PopUpController.ButtonType.LEFT)
		{
			Application.Quit();
		}
	}
}
