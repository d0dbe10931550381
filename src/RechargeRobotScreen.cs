/*
 * Shows the current player's three robots in card slots, each with its battery level, wait time
 * and a recharge button that spends one wallet energy unit to fill that robot's battery. Start
 * resolves the UI children by path and wires the click handlers. ShowScreen then prepares the
 * fight's robot info, creates a card in each slot and chooses whether the fight button area
 * appears. Update refreshes the labels every frame and enables the fight button only while every
 * robot has at least the ladder energy cost. HideScreen destroys the created cards so the next
 * ShowScreen starts with empty holders.
 */
using UnityEngine;
using SecureData;
using I2.Loc;
using CodeStage.AntiCheat.ObscuredTypes;

public class RechargeRobotScreen : BaseScreen, IScreen {

    private UIButton 				m_EnergyStoreBtn;
    private UILabel 				m_PlayerEnergyUnits;
    private UILabel		    		m_BtnEnergyLabel;
    private UILabel		    		m_BtnEnergySymbolLabel;
    private UIButton                FightButton;
    private UILabel                 m_RechargeInfo;
    private int                     FightButtonCounter;
    private UILabel                 FightText;
    private Transform               m_TouchBlockPanel;

    /// <summary>
    /// Per-slot references, indexed 0 to 2. Each index matches the Slot{i} child path and the same
    /// position in the current player's robot card list.
    /// </summary>
    private Transform[]				m_PlayerCardHolder = new Transform[3];
    private UILabel[]				m_RechargeLabel = new UILabel[3];
	private UIButton[] 				m_RechargeButton = new UIButton[3];
	/// <summary>
	/// Filled by LoadCards, not GetAllHandler. Recharge and PlayEnergyAnimation use these, so they
	/// rely on the cards having been created.
	/// </summary>
	private RobotCardHandler[] 		m_CardGameObject = new RobotCardHandler[3];
    private	UILabel[]				m_battery_units = new UILabel[3];
    /// <summary>
    /// fadeColor dims the fight button's energy labels while energy is insufficient; normalColor
    /// (white) restores them.
    /// </summary>
    private Color                   fadeColor = new Color( 0.152f, 0.152f,0.152f);
    private Color                   normalColor = new Color(01f,01f,01f);
    private Transform[]             slotBg = new Transform[3];
    /// <summary>
    /// Each "battery_empty" object is shown in place of SlotBg while that slot's battery is at or
    /// below zero.
    /// </summary>
    private Transform[]             slotBgLowEnergyAnim = new Transform[3];


	public RechargeRobotScreen() {}

    /// <summary>
    /// Handle lookup happens only here, and every later method assumes these fields are populated.
    /// </summary>
    private void Start() {
        base.Start();
        GetAllHandler();
    }

    private void OnEnable()
    {
        // The handler is subscribed only while the object is active, so a hidden screen does not
        // react. The matching removal in OnDisable keeps repeated enable cycles from stacking
        // duplicate handlers.
        RobotBattery.EnergyChanged += BatteryLevelChanged;
    }

    private void OnDisable()
    {
        RobotBattery.EnergyChanged -= BatteryLevelChanged;
    }

    /// <summary>
    /// Both arguments are ignored, so a change to any robot refreshes the empty indicator of every
    /// slot.
    /// </summary>
    private void BatteryLevelChanged(eRobotCardName name, int level)
    {
        ShowEmptyEnergyIndication();
    }

    /// <summary>
    /// The fight button state is recomputed every frame, so it follows recharges and timed
    /// regeneration without explicit calls. When energy suffices, the description is replaced with
    /// the recharge text. Otherwise the text set by ShowScreen stays.
    /// </summary>
    private void Update()
    {
        if (m_MainMenuController.bShowFightBtnOnRechargeScreen)
        {
            if (IsEnergySufficientForFight())
            {   
                FightButton.isEnabled = true;
                m_BtnEnergyLabel.color = normalColor;
                m_BtnEnergySymbolLabel.color = normalColor;
                m_RechargeInfo.text = I2.Loc.ScriptLocalization.Get("recharge_screen_text_on_recharge_press");
                FightText.alpha = 1f;
                FightButton.transform.Find("fight_button_anim").gameObject.SetActive(true);
            }
            else
            {
                FightText.alpha=0.15f;
                FightButton.isEnabled = false;
                m_BtnEnergyLabel.color = fadeColor;
                m_BtnEnergySymbolLabel.color = fadeColor;
                FightButton.transform.Find("fight_button_anim").gameObject.SetActive(false);

            }

        }
        UpdateScreen();
    }

    /// <summary>
    /// Expects children at "SlotContainer/Slot{i}/...", with buttons named "recharge_btn{i}", which
    /// RobotRechargeButton uses to recover the slot index. Click handlers are added with +=, so
    /// this must run once; another call would make each click fire twice.
    /// </summary>
    public void GetAllHandler(){
        for (int i = 0; i < m_PlayerCardHolder.Length; i++)
        {
            m_PlayerCardHolder[i] = m_Center.Find("SlotContainer/Slot"+i+"/cardholder");
            m_RechargeLabel[i] = m_Center.Find("SlotContainer/Slot"+i+"/recharge_time").GetComponent<UILabel>();
            m_battery_units[i] = m_Center.Find("SlotContainer/Slot"+i+"/battery_units").GetComponent<UILabel>();
            m_RechargeButton[i] = m_Center.Find("SlotContainer/Slot"+i+"/recharge_btn"+i).GetComponent<UIButton>();
            slotBg[i] = m_Center.Find("SlotContainer/Slot"+i+"/SlotBg");
            slotBgLowEnergyAnim[i] = m_Center.Find("SlotContainer/Slot"+i+"/battery_empty");
            // Kept hidden until ShowEmptyEnergyIndication decides each slot's state.
            slotBgLowEnergyAnim[i].gameObject.SetActive(false);
            UIEventListener.Get(m_RechargeButton[i].gameObject).onClick += RobotRechargeButton;
        }
        m_PlayerEnergyUnits = m_Bottom.Find("recharge_panel/rechargeunit").GetComponent<UILabel>();
        FightButton = m_BottomRight.Find("Fightbutton").GetComponent<UIButton>();
        UIEventListener.Get(FightButton.gameObject).onClick += FightButtonButtonPressed;
        m_EnergyStoreBtn = m_Bottom.Find("recharge_panel/button_plus").GetComponent<UIButton>();
        UIEventListener.Get(m_EnergyStoreBtn.gameObject).onClick += OpenEnergyStore;

		m_BtnEnergyLabel = m_BottomRight.Find("Fightbutton/EnergyLabel/Sprite/FightNoLabel").GetComponent<UILabel>();
        m_BtnEnergySymbolLabel = m_BottomRight.Find("Fightbutton/EnergyLabel/Sprite/Label").GetComponent<UILabel>();
        m_RechargeInfo = m_Topleft.Find("scr_description").GetComponent<UILabel>();
        FightText = FightButton.transform.Find("Label").GetComponent<UILabel>();
        m_TouchBlockPanel = m_Center.Find("TouchBlockPanel");
        m_TouchBlockPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns false at the first robot whose level is below the current ladder entry's
    /// m_iEnergyCost; an empty list gives true. Example: cost 2 and levels 3, 2, 1 pass the first
    /// two and fail the third, so the result is false.
    /// </summary>
    private bool IsEnergySufficientForFight()
    {
        bool result = true;
        for (int i = 0; i < GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count; i++)
        {
            if (GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].Energy.Level < GameProgressionController.Instance.GetCurrentLaddetData().m_iEnergyCost)
            {

                return false;

            }
        }
        return result;
    }

    /// <summary>
    /// Slot i mirrors robot i in the list. A level of 0 or below swaps SlotBg for the empty-battery
    /// object, and any positive level swaps it back.
    /// </summary>
    private void ShowEmptyEnergyIndication()
    {
        for (int i = 0; i < GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count; i++)
        {
            if (GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].Energy.Level <= 0)
            {
                slotBgLowEnergyAnim[i].gameObject.SetActive(true);
                slotBg[i].gameObject.SetActive(false);
            }
            else
            {
                slotBgLowEnergyAnim[i].gameObject.SetActive(false);
                slotBg[i].gameObject.SetActive(true);

            }
        }
    }

	/// <summary>
	/// The slot comes from the clicked object's name; a name that matches no case leaves index 0. A
	/// full battery only plays a negative sound and shows an OK popup. Otherwise a wallet with
	/// units pays one unit for a full fill, and an empty wallet offers the energy store.
	/// </summary>
	private void RobotRechargeButton(GameObject obj) {
		int RobotIndex = 0;
		switch (obj.name) {
			case "recharge_btn0":
				RobotIndex = 0;
				break;
			case "recharge_btn1":
				RobotIndex = 1;
				break;
			case "recharge_btn2":
				RobotIndex = 2;
				break;
		}
        
        if(GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[RobotIndex].Energy.Level >= GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[RobotIndex].Energy.MaxBatteryLevel)
        {
            // show popup for full charge.
            Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_tap_negative );
            string[] btnTextArray = { ScriptLocalization.Get("ok_text").ToUpper() };
            PopUpController.ButtonStates[] btnStateArray = new PopUpController.ButtonStates[1];
            PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, ScriptLocalization.Get("batteries_full_title"), 
                ScriptLocalization.Get("batteries_full"),true,btnTextArray,btnStateArray,null);
        }
        else
        {
		    if (SecureData.PlayerGameData.Instance.m_Wallet.EnergyUnits>0) {
                Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_energy_recharge);
                // The filled fraction is captured before filling so the amount actually added can
                // be reported afterward.
                float currentBatteryLevel = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[RobotIndex].Energy.LevelFilled;
                GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[RobotIndex].Energy.FillFullBattery();
                // The card's visual is updated after the data fill so it shows the new level.
                m_CardGameObject[RobotIndex].SetEnergyLevel();
                SecureData.PlayerGameData.Instance.m_Wallet.DecreaseEnergyUnitsByValue((ObscuredInt)1, eProcessType.SPENDED);
               
                ShowEmptyEnergyIndication();
                // Example: a fraction of 0.25 before and 1.0 after, with MaxBatteryLevel 8, gives
                // (0.75 × 8) = 6. The int cast truncates any fractional remainder.
                int rechargedBateryValue = (int)((GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[RobotIndex].Energy.LevelFilled - currentBatteryLevel) * GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[RobotIndex].Energy.MaxBatteryLevel);
                // The payload is "robotName;units;recharged". Units are read after the decrement,
                // so they are the remaining balance.
                ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Recharge_Robot", GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[RobotIndex].m_eRobotName+";"+SecureData.PlayerGameData.Instance.m_Wallet.EnergyUnits+";"+ rechargedBateryValue );
            } else {
                // energy message...
                string[] btnTextArray = { ScriptLocalization.Get("add_text").ToUpper() };
                PopUpController.ButtonStates[] btnStateArray = new PopUpController.ButtonStates[1];
                // Only this popup passes a callback, which sends a center-button press to the
                // energy buy screen.
                PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, ScriptLocalization.Get("insufficient_charge_title"), ScriptLocalization.Get("insufficient_charge_text"),true,btnTextArray,btnStateArray,GoToEnergyBuyScreen);
            }

	    }
	}

    private void FightButtonButtonPressed(GameObject obj)
    {
        // Energy is rechecked here so the handler never starts a fight with too little energy,
        // regardless of the button's enabled state.
        if (IsEnergySufficientForFight())
        {
            StartFightButtonAnimation();
            // The touch-block panel swallows further input during the transition. ShowScreen hides
            // it again on the next showing.
            m_TouchBlockPanel.gameObject.SetActive(true);
            Globals.CurrentGameMode = eGameModes.LADDER;
            m_MainMenuController.NavigateToEditBuffScreen();
        }

    }

    /// <summary>
    /// The idle animation is hidden, then the scale and alpha tweens are reset before playing so
    /// each press replays them from the start. The energy bars are animated last.
    /// </summary>
    private void StartFightButtonAnimation()
    {
        FightButton.transform.Find("fight_button_anim").gameObject.SetActive(false);
        TweenScale scale = FightButton.gameObject.GetComponent<TweenScale>();
        scale.enabled = true;
        scale.ResetToBeginning();
        scale.PlayForward();
        TweenAlpha alpha = FightButton.gameObject.GetComponent<TweenAlpha>();
        alpha.enabled = true;
        alpha.ResetToBeginning();
        alpha.PlayForward();
        PlayEnergyAnimation();
    }

    /// <summary>
    /// Loops over all three array entries, so every slot must hold a card created by LoadCards.
    /// Each bar animates by the current ladder energy cost.
    /// </summary>
    public void PlayEnergyAnimation()
    {
        for (int i = 0; i < m_CardGameObject.Length; i++)
        {
            m_CardGameObject[i].AnimateEnergyBar(GameProgressionController.Instance.GetCurrentLaddetData().m_iEnergyCost);
        }
    }

    /// <summary>
    /// Only the center button navigates; any other button just closes the popup, and btnType is
    /// unused.
    /// </summary>
    private void GoToEnergyBuyScreen(PopUpController.ButtonType buttonPressed, int btnType)
    {
        if (buttonPressed != PopUpController.ButtonType.CENTER)
            return;

        m_MainMenuController.PushScreen("energy_buy_screen", null, true, true);
    }

    private void OpenEnergyStore(GameObject obj){
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap );
		m_MainMenuController.PushScreen("energy_buy_screen", null, true, true);
	}

    /// <summary>
    /// Creates one collection-type card per robot inside that slot's holder. The wallet balance is
    /// shown with a "^ " prefix.
    /// </summary>
    private void LoadCards(){
        for (int i = 0; i < GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count; i++)
        {

            m_CardGameObject[i] = Globals.InstantiateOwnRobotCard(GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].m_eRobotName, m_PlayerCardHolder[i], eCardType.Collection);
        }
        m_PlayerEnergyUnits.text = "^ "+ SecureData.PlayerGameData.Instance.m_Wallet.EnergyUnits;
    }

    public void InitScreen() {
            // don't add anything here
    }

    /// <summary>
    /// The fight's robot info is set up first, because LoadCards and ShowEmptyEnergyIndication read
    /// the list it fills. The fight flag decides both the visibility of the bottom-right area and
    /// which description text appears.
    /// </summary>
    public void ShowScreen(object obj, int index, int subIndex)
    {
    		this.gameObject.SetActive(true);
    		GameProgressionController.Instance.SetupPlayerAndOppontRobotcardInfo(GameProgressionController.Instance.CurrentFightNumber);
    		m_BtnEnergySymbolLabel.text = Globals.sym_energy;

            if (m_MainMenuController.bShowFightBtnOnRechargeScreen)
            {
                m_BottomRight.gameObject.SetActive(true);
                m_RechargeInfo.text = ScriptLocalization.Get("recharge_screen_text_on_fight_press");
            }
            else
            {
                m_BottomRight.gameObject.SetActive(false);
                m_RechargeInfo.text = ScriptLocalization.Get("recharge_screen_text_on_recharge_press");
            }
            LoadCards();
            ShowEmptyEnergyIndication();
         
            m_TouchBlockPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes the card LoadCards placed in each holder. Without this, the next ShowScreen would
    /// add a second card beside the old one. Unity's Destroy takes effect at the end of the frame.
    /// </summary>
    private void ResetScreen(){
        for (int i = 0; i < GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count; i++)
        {
            if (m_PlayerCardHolder[i].childCount > 0)
            {
                Destroy(m_PlayerCardHolder[i].GetChild(0).gameObject);
            }
        }
    }

    public void HideScreen() {
            ResetScreen();
            this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called every frame from Update. The wait-time string and level are refreshed per robot. The
    /// wallet label is skipped while it has not been resolved yet.
    /// </summary>
    public void UpdateScreen() {
        for (int i = 0; i < GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count; i++)
        {
             m_RechargeLabel[i].text = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].Energy.WaitTime();
             m_battery_units[i].text = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].Energy.Level.ToString();
        }
        if (m_PlayerEnergyUnits != null)
        {   
            m_PlayerEnergyUnits.text = "^ "+SecureData.PlayerGameData.Instance.m_Wallet.EnergyUnits;
        }
        
    }

  	public void ShowPanel(string strPanelName)
    {
    }

    public void HidePanel()
    {
    }

	/// <summary>
	/// An empty name is returned; back navigation pops the screen stack instead.
	/// </summary>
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
    /// Leaves by popping the stack, and the device back key takes the same path.
    /// </summary>
    public void BackButtonPressed() {
            m_MainMenuController.PopScreen();
    }


    public void DeviceBackKeyPressed() {
            BackButtonPressed();
    }
}
