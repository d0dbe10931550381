/*
 * Drives the screen shown before a ladder fight. GetAllHandler caches its widgets once, and each
 * ShowScreen call rebuilds the view from GameProgressionController and the saved player data, then
 * routes button presses to other screens through m_MainMenuController. ShowScreen fills the
 * labels, starts the opponent and player grids and checks both teams' synergies. It then either
 * waits for the opponent defeat animation or runs the tutorial and secondary alert flow straight
 * away. The secondary alerts are a chain of popups and timed Invoke calls coordinated through
 * Globals.m_eSecondaryFtue and bEnableSwipeInSecFtue. Update animates the flip between robot and
 * support card faces, and the Equalize path ranks both teams so weaker player robots can be topped
 * up for gold before the fight.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZalreLia;
using ZalreLia.Utilities;
using I2.Loc;

/// <summary>
/// Implements IScreen so the menu controller can show it, hide it and forward back-key presses to
/// it. The anchor roots m_Center, m_Topleft and m_BottomRight and the field m_MainMenuController
/// are not declared in this class and come from BaseScreen.
/// </summary>
public class PreFightScreen : BaseScreen, IScreen
{
    UIButton EditButton;
    UIButton RechargeButton;
    private UIButton m_OverClockButton;
    private UIButton FightButton;		// Fight Now button.
    private UIButton SkipFightBtn;		// To be used for Rewarded Fight Skip.
	private UIButton WatchVideoBtn;		// To be used for Rewarded Video game modifier.
	private UIButton EqualizeBtn;

	private UIButton FlipCardBtn;

	// Golden Fight Animation.
	private Transform fight_button_anim;
	// Fight No. Circuit Reward Region.
	private TweenRotation DifficultyPointer;
	private GameObject m_Meter;

	private UILabel Circuit_name;
    private UILabel Circuit_info;
    private UILabel FightNoText;
    private UILabel FightEnegySymbol;
    private UILabel Circuit_Reward;
	private UILabel EqualizeBtnText;

    private OpponentGridManager m_OpponentGridManager;
    private PlayerGridManager m_PlayerGridManager;
    private UIButton m_PlayerSynergyButton;
    private UIButton m_OpponentSynergyButton;

	//game related etc
	private Transform m_TouchBlockPanel;
	private Transform m_ButtonBlockPanel;
	private Transform m_AlphaBg;
	/// <summary>
	/// Set true at the end of DefeatAnimationOver. While it is false, ShowScreen may start the
	/// opponent defeat animation after a completed fight. No code in this class sets it back to
	/// false, so after the first animation that branch is skipped for the life of this component.
	/// </summary>
	private bool IsDefeatAnimOver = false;
    private UISprite m_OppSynergyBg;
    /// <summary>
    /// Per-robot link indicators for the opponent synergy panel. The Validate methods hide all
    /// three and, on a full synergy, show only the combined OppPipeall object.
    /// </summary>
    private GameObject[] m_OppPipe = new GameObject[3];
    private GameObject OppPipeall;
    private UILabel m_OppSynergyActiveText;
    private UILabel m_OppSynergyName;
    private UILabel m_OppSynergyDiscription;

    private UISprite m_PlayerSynergyBg;
    private GameObject[] m_PlayerPipe = new GameObject[3];
    private GameObject PlayerPipeall;
    private UILabel m_PlayerSynergyActiveText;
    private UILabel m_PlayerSynergyName;
    private UILabel m_PlayerSynergyDiscription;
    
    /// <summary>
    /// True while the support card faces are showing. Both flip methods toggle this single flag,
    /// and HideScreen sets it back to false.
    /// </summary>
    private bool isShowingSupportCard = false;
    /// <summary>
    /// Flip progress values in the range 0 to 1, used directly as X scale. decreaseCnt first
    /// shrinks the outgoing face from 1 to 0, then increaseCnt grows the incoming face from 0 to 1.
    /// </summary>
    private  float increaseCnt = 0;
    private  float decreaseCnt = 1;
    /// <summary>
    /// Set by the flip methods; Update clears it once increaseCnt has reached 1.
    /// </summary>
    private bool m_bShowAnimation = false;
    /// <summary>
    /// The transforms that shrink and grow during a flip. The flip methods point these at the grid
    /// managers' robot or support card arrays, depending on the direction of the flip.
    /// </summary>
    private Transform[] m_decreasePlayerScale;
    private Transform[] m_IncreasePlayerScale;
    private Transform[] m_decreaseOppScale;
    private Transform[] m_IncreaseOppScale;
    private UISprite m_VsTextBg;
    private UILabel m_ladderCompletedText;
    private UILabel m_BtnEnergyLabel;
    private UISprite m_AIBossLogo;
    private int FightButtonCounter=0;

    private Color m_WhiteColor = new Color(1f, 1f, 1f, 1f);
    private Color m_GreyColor = new Color(99f / 255f,99f / 255f,99f/255f, 1f);
    private Color m_YellowColor = new Color(1f, 168f / 255f, 0, 1f);
    private UISprite ai_sentient;

    /// <summary>
    /// Scale change per second during a flip. At 16, one face takes about a sixteenth of a second
    /// to go from 1 to 0, so a whole flip lasts a little over an eighth of a second.
    /// </summary>
    private float m_animSpeed = 16;
    private Transform m_SynergyPlayerSystem;
    private Transform m_SynergyPlayerSystemBg;
    private Transform m_SynergyOpponentSystem;
    private Transform m_SynergyOpponentSystemBg;
    private UIPanel m_OppGridPanel1;
    private UIPanel m_OppGridPanel2;
    private UIPanel m_OppGridPanel3;
    private UIPanel m_PlayerGridPanel1;
    private UIPanel m_PlayerSynergyPanel2;
    private UIPanel m_OppSynergyPanel3;
    private UIPanel m_TransparentPanel;
    private UIPanel m_SentientPanel;
    private Transform m_HandSwipeAnimation;
    private Transform m_OverClockBlinking;
    /// <summary>
    /// Gate for OpponentSupportCardButtonPressed: while it is false, every flip request is ignored.
    /// ShowScreen and DefeatAnimationOver open it, and GoToFight and the alert branches close it
    /// until their popup or swipe step reopens it.
    /// </summary>
    private bool bEnableSwipeInSecFtue=false;
    /// <summary>
    /// Set back to true on each ShowScreen. Any secondary alert branch clears it, and while it is
    /// false neither ShowScreen nor DefeatAnimationOver reports the fight to SmartSystem.
    /// </summary>
    private bool bCheckSmartSystem = true;
    private Transform PlayerGrid;
    private UILabel m_SecFtueMsg;
    private Transform m_PlayerSynergyBtnCTA;
    private TweenScale m_PlayerSynergyBtnScaleCTA;
    private UIPanel m_SecFTUETransparentPanel_2;
    private UILabel m_SecFtueOppPlayerAlertMsg;
    private Transform m_SecFTUETransparentBgBtn;
    private UILabel m_TapToContinue;

    /// <summary>
    /// Gold price read in ShowScreen from the EqualizeCost table, by tier and by number of weaker
    /// player robots. EqualizePopup only charges it when it is above zero.
    /// </summary>
    private int m_EqualizeCost;
    /// <summary>
    /// Parallel arrays filled by ProcessEqualize. The APS arrays hold health plus damage per card
    /// and the index arrays hold each card's original slot. After sorting, both are in descending
    /// strength, so entry k pairs the k-th strongest player robot with the k-th strongest opponent.
    /// </summary>
    private int[] m_EqualizePlayerIndex=new int[3];
    private int[] m_EqualizeOpponentIndex=new int[3];
    private int[] m_EqualizePlayerAPS = new int[3];
    private int[] m_EqualizeOpponentAPS= new int[3];
    /// <summary>
    /// Number of ranks where the player robot is weaker. ProcessEqualize resets it to zero, so the
    /// starting value of 3 only matters before its first call.
    /// </summary>
    private int m_NoOfEqualizeRobot = 3;
    private bool m_GoToFight = false;
    /// <summary>
    /// Target needle angle in degrees, computed by CalculatePointerValue; with the clamps applied
    /// it stays between about 38.7 and -40.5.
    /// </summary>
    private float m_pointerValue;
	/// <summary>
	/// Subscribes to the static card-press event only while the screen is enabled. OnDisable
	/// removes the handler, so a disabled screen does not react to card taps and re-enabling does
	/// not add the handler twice.
	/// </summary>
	void OnEnable()
    {
        RobotCardHandler.OnRobotCardPressed += OnRobotCardPressed;        
    }

    void OnDisable()
    {
        RobotCardHandler.OnRobotCardPressed -= OnRobotCardPressed;        
    }

    private void RewardedVideoAdOpenedEvent()
    {
        MasterAudio.PausePlaylist();
    }

    private void RewardedVideoAdClosedEvent()
    {
        MasterAudio.ResumePlaylist();
    }

    /// <summary>
    /// Opens the upgrade screen for a tapped player robot card. Taps are dropped while any
    /// secondary alert is up and for opponent cards. During the tutorial a tap counts only at
    /// checkpoint 4 with no sub-state and anim state 4_1_2.
    /// </summary>
    void OnRobotCardPressed(eRobotCardName cardName, eCardType cardType)
    {
        if (Globals.m_eSecondaryFtue != eSecondaryFtue.NONE)
            return;

        if (cardType == eCardType.Opponent)
        {
            return;
        }
        else
        {
            if (Globals.IsFTUEActive)
            {
                if ((FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_4) && FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_NONE)
                {
                    if (FtueController.Instance.m_FtueCheckPointAnimStates == FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_4_1_2)
                    {
                        //ANALYTICS :: CALLING THIS ANALYTICS EVENT FOR FTUE RANK UP ROBOT CARDS
                        ZalreLiaManager.SendAnalyticsEvent("FTUE", "Rank_Up_Robot;" + cardName);

                        // The checkpoint state is advanced and processed before the push, so the
                        // tutorial has moved on by the time the upgrade screen opens.
                        FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2;
                        FtueController.Instance.ProcessCheckPoint();
                        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
                        m_MainMenuController.PushScreen("upgrade_card_screen", cardName, true, true);
                    }
                }
            }
            else
            {
                Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
                m_MainMenuController.PushScreen("upgrade_card_screen", cardName, true, true);
            }
        }
    }

    /// <summary>
    /// base.Start runs before the lookups. Every other method here assumes GetAllHandler has
    /// already cached its references, so calling ShowScreen before Start would hit null fields.
    /// </summary>
    void Start()
    {
    	base.Start();
    	GetAllHandler();
    }

    /// <summary>
    /// Runs the card flip one frame at a time. For example, with a deltaTime of 1/60 each step is
    /// about 0.267: decreaseCnt goes 0.733, 0.467, 0.2, then clamps to 0; increaseCnt goes 0.267,
    /// 0.533, 0.8, then clamps to 1; one more frame ends the animation, nine frames in all.
    /// </summary>
    void Update()
    {
        if (m_bShowAnimation)
        {
            // Only the player arrays are null-checked; the opponent arrays are assigned in the
            // same flip call, so they are set whenever these are.
            if (m_IncreasePlayerScale != null && m_decreasePlayerScale != null)
            {
                if (decreaseCnt > 0)
                {
                    float assumeValue = Time.deltaTime * m_animSpeed;
                    // Clamps at zero instead of overshooting, so a long frame never produces a
                    // negative scale.
                    if ((decreaseCnt - assumeValue) > 0)
                    {
                        decreaseCnt -= Time.deltaTime * m_animSpeed;
                    }
                    else
                    {
                        decreaseCnt = 0;
                    }
                }
                else
                {
                    // This branch first runs on the frame after decreaseCnt reaches 0, so both
                    // faces sit at zero width for one frame before the incoming face starts to
                    // grow.
                    decreaseCnt = 0;
                    if (increaseCnt < 1)
                    {
                        float assumeValue =Time.deltaTime * m_animSpeed;
                        if ((increaseCnt+ assumeValue) < 1)
                        {
                            increaseCnt += Time.deltaTime * m_animSpeed;
                        }
                        else
                        {
                            increaseCnt = 1;
                        }
                    }
                    else
                    {
                        // The extra frame at exactly 1 ends the animation, so the last scale
                        // applied is always 1.
                        increaseCnt = 1;                        
                        m_bShowAnimation = false;
                    }
                }

                // Both teams flip together and use the same progress values.
                for (int i = 0; i < m_decreasePlayerScale.Length; i++)
                {
                    m_decreasePlayerScale[i].localScale = new Vector3(decreaseCnt, 1, 1);
                }

                for (int i = 0; i < m_IncreasePlayerScale.Length; i++)
                {
                    m_IncreasePlayerScale[i].localScale = new Vector3(increaseCnt, 1, 1);
                }

                for (int i = 0; i < m_decreaseOppScale.Length; i++)
                {
                    m_decreaseOppScale[i].localScale = new Vector3(decreaseCnt, 1, 1);
                }

                for (int i = 0; i < m_IncreaseOppScale.Length; i++)
                {
                    m_IncreaseOppScale[i].localScale = new Vector3(increaseCnt, 1, 1);
                }
            }
        }
    }

    /// <summary>
    /// Caches every widget by its path under the anchor roots and hooks up all click handlers.
    /// Transform.Find returns null for a missing path, so renaming or moving any of these objects
    /// in the prefab makes the GetComponent call after it throw. Handlers are added with +=, so
    /// running this method twice would register each one twice.
    /// </summary>
    public void GetAllHandler()
    {
    	EditButton = m_Center.transform.Find("Buttons/EditButton").GetComponent<UIButton>();
        RechargeButton = m_Center.transform.Find("Buttons/Recharge").GetComponent<UIButton>();
        m_OverClockButton = m_Center.transform.Find("Buttons/OverClock").GetComponent<UIButton>();
        SkipFightBtn = m_BottomRight.transform.Find("skipfight").GetComponent<UIButton>();
        WatchVideoBtn = m_BottomRight.transform.Find("VideoButton").GetComponent<UIButton>();
        EqualizeBtn = m_BottomRight.transform.Find("EqualizeButton").GetComponent<UIButton>();
        FlipCardBtn = m_Center.transform.Find("flipButton").GetComponent<UIButton>();

        EqualizeBtnText = EqualizeBtn.transform.Find("Label").GetComponent<UILabel>();

        FightButton = m_BottomRight.transform.Find("Fightbutton").GetComponent<UIButton>();

        UIEventListener.Get(EqualizeBtn.gameObject).onClick += EqualizeBtnClicked;

        fight_button_anim = FightButton.transform.Find("fight_button_anim");
        DifficultyPointer = m_Center.transform.Find("pointer").GetComponent<TweenRotation>();
        // Kept disabled until CalculatePointerValue sets its angles and plays it.
        DifficultyPointer.enabled = false;
        m_Meter = m_Center.transform.Find("meter").gameObject;
        m_OpponentGridManager = m_Center.transform.Find("Opponent").GetComponent<OpponentGridManager>();
        m_PlayerGridManager = m_Center.transform.Find("Player").GetComponent<PlayerGridManager>();
        PlayerGrid = m_PlayerGridManager.transform.Find("PlayerGrid");

        Circuit_name = m_Topleft.transform.Find("Fight").GetComponent<UILabel>();
        Circuit_info = m_Topleft.transform.Find("FightDescription").GetComponent<UILabel>();
        Circuit_Reward = m_Topleft.transform.Find("FightReward").GetComponent<UILabel>();
        ai_sentient = m_Center.transform.Find("sentientPanel/sentient_ai").GetComponent<UISprite>();
        m_OppSynergyBg = m_OpponentGridManager.transform.Find("OppSynergySystem/SynergyBg").GetComponent<UISprite>();

        // The children are named pipe1 to pipe3, so index i finds pipe(i+1).
        for (int i = 0; i < 3; i++)
        {
            m_OppPipe[i] = m_OppSynergyBg.transform.Find("pipe" + (i + 1)).gameObject;
        }

        OppPipeall = m_OppSynergyBg.transform.Find("pipeall").gameObject;

        m_OppSynergyActiveText = m_OppSynergyBg.transform.Find("SynergyActiveText").GetComponent<UILabel>();
        m_OppSynergyName = m_OppSynergyBg.transform.Find("SynergyName").GetComponent<UILabel>();
        m_OppSynergyDiscription = m_OppSynergyBg.transform.Find("SynergyDiscription").GetComponent<UILabel>();

        //player synergy
        m_PlayerSynergyBg = m_PlayerGridManager.transform.Find("PlayerSynergySystem/SynergyBg").GetComponent<UISprite>();
        // The player synergy screen opens from both this background and SynergyBg; both clicks go
        // to PlayerSynergyCheckPressed.
        UIEventListener.Get(m_PlayerGridManager.transform.Find("PlayerSynergySystem/PlayerSynBg").gameObject).onClick += PlayerSynergyCheckPressed; 

        for (int i = 0; i < 3; i++)
        {
            m_PlayerPipe[i] = m_PlayerSynergyBg.transform.Find("pipe" + (i + 1)).gameObject;
        }

        PlayerPipeall = m_PlayerSynergyBg.transform.Find("pipeall").gameObject;

        m_PlayerSynergyActiveText = m_PlayerSynergyBg.transform.Find("SynergyActiveText").GetComponent<UILabel>();
        m_PlayerSynergyName = m_PlayerSynergyBg.transform.Find("SynergyName").GetComponent<UILabel>();
        m_PlayerSynergyDiscription = m_PlayerSynergyBg.transform.Find("SynergyDiscription").GetComponent<UILabel>();

        m_TouchBlockPanel = m_Center.transform.Find("TouchBlockPanel");
        m_TouchBlockPanel.gameObject.SetActive(false);

        m_ButtonBlockPanel = m_Center.transform.Find("Buttons");
        m_ButtonBlockPanel.gameObject.SetActive(true);

        m_AlphaBg = m_OpponentGridManager.transform.Find("AlphaPanel/AlphaBg");
        m_AlphaBg.gameObject.SetActive(false);
        //Adding on click listener
        UIEventListener.Get(EditButton.gameObject).onClick += EditButtonPressed;
        UIEventListener.Get(RechargeButton.gameObject).onClick += RechargeButtonPressed;
        UIEventListener.Get(m_OverClockButton.gameObject).onClick += OverClockButtonPressed;
        UIEventListener.Get(FightButton.gameObject).onClick += FightButtonButtonPressed;

        UIEventListener.Get(SkipFightBtn.gameObject).onClick += SkipFightBtnClicked;
        UIEventListener.Get(WatchVideoBtn.gameObject).onClick += WatchVideoBtnClicked;
        UIEventListener.Get(FlipCardBtn.gameObject).onClick += FlipCardBtnClicked;
        SkipFightBtn.gameObject.SetActive(false);

        WatchVideoBtn.gameObject.SetActive(false);

        UIEventListener.Get(m_PlayerSynergyBg.gameObject).onClick += PlayerSynergyCheckPressed;
        UIEventListener.Get(m_OppSynergyBg.gameObject).onClick += OpponentSynergyCheckPressed;

        m_VsTextBg = m_Center.transform.Find("VSbg").GetComponent<UISprite>();
        m_ladderCompletedText = m_Center.transform.Find("ladder_completed_txt").GetComponent<UILabel>();
        m_ladderCompletedText.gameObject.SetActive(false);

        m_BtnEnergyLabel = m_BottomRight.transform.Find("Fightbutton/EnergyLabel/Sprite/FightNoLabel").GetComponent<UILabel>();

        m_AIBossLogo = m_Center.transform.Find("AI_name").GetComponent<UISprite>();

        m_SynergyPlayerSystem = m_PlayerGridManager.transform.Find("PlayerSynergySystem");
        m_SynergyPlayerSystemBg = m_PlayerGridManager.transform.Find("PlayerSynergySystem/PlayerSynBg");
        m_SynergyOpponentSystem = m_OpponentGridManager.transform.Find("OppSynergySystem");
        m_SynergyOpponentSystemBg = m_OpponentGridManager.transform.Find("OppSynergySystem/OppSynBg");

        m_OppGridPanel1 = m_OpponentGridManager.transform.Find("OpponentGrid_1").GetComponent<UIPanel>();
        m_OppGridPanel2 = m_OpponentGridManager.transform.Find("OpponentGrid_2").GetComponent<UIPanel>();
        m_OppGridPanel3 = m_OpponentGridManager.transform.Find("OpponentGrid_3").GetComponent<UIPanel>();

        m_PlayerGridPanel1 = m_PlayerGridManager.transform.Find("PlayerGrid").GetComponent<UIPanel>();
        m_PlayerSynergyPanel2 = m_PlayerGridManager.transform.Find("PlayerSynergySystem").GetComponent<UIPanel>();

        m_OppSynergyPanel3 = m_OpponentGridManager.transform.Find("OppSynergySystem").GetComponent<UIPanel>();
        m_SentientPanel = m_Center.transform.Find("sentientPanel").GetComponent<UIPanel>();

        m_TransparentPanel = m_Center.transform.Find("TransparentPanel").GetComponent<UIPanel>();
        m_HandSwipeAnimation = m_OpponentGridManager.transform.Find("HandSwipe");
        m_HandSwipeAnimation.gameObject.SetActive(false);
        m_OverClockBlinking = m_OverClockButton.transform.Find("OverClockBtnAnim");
        m_OverClockBlinking.gameObject.SetActive(false);

        m_SecFtueMsg = m_TransparentPanel.transform.Find("secftue_msg").GetComponent<UILabel>();
        m_SecFtueMsg.gameObject.SetActive(false);

        // Call-to-action highlight on the player synergy button. Only the opponent-synergy alert
        // in ProcessSecondaryFtue turns it on, and ShowScreen turns it off again.
        m_PlayerSynergyBtnCTA = m_PlayerGridManager.transform.Find("PlayerSynergySystem/PlayerSynBg/synergybtnCTA");
        m_PlayerSynergyBtnScaleCTA = m_PlayerGridManager.transform.Find("PlayerSynergySystem/PlayerSynBg").GetComponent<TweenScale>();
        m_PlayerSynergyBtnCTA.gameObject.SetActive(false);
        m_PlayerSynergyBtnScaleCTA.enabled=false;

        m_SecFTUETransparentPanel_2 = m_Center.transform.Find("SecFTUETransPanel").GetComponent<UIPanel>();
        m_SecFtueOppPlayerAlertMsg = m_SecFTUETransparentPanel_2.transform.Find("opp_player_synergy_msg").GetComponent<UILabel>();
        m_SecFTUETransparentBgBtn = m_SecFTUETransparentPanel_2.transform.Find("SecFtueTransBgBtn");
        m_TapToContinue = m_SecFTUETransparentPanel_2.transform.Find("tap_to_continue_txt").GetComponent<UILabel>();

        // A tap on the full-screen transparent button behind the combined synergy alert dismisses
        // that alert.
        UIEventListener.Get(m_SecFTUETransparentBgBtn.gameObject).onClick += TapToContinue;
    }

    /// <summary>
    /// Closes the combined player and opponent synergy alert. Panel depths return to normal and the
    /// secondary state goes back to NONE, which lets card taps through OnRobotCardPressed again.
    /// </summary>
    private void TapToContinue(GameObject obj)
    {
        UpdatePanelforSecondaryFtue(true);
        Globals.m_eSecondaryFtue = eSecondaryFtue.NONE;
        m_TransparentPanel.gameObject.SetActive(false);

        m_SecFTUETransparentPanel_2.gameObject.SetActive(false);
        m_SecFTUETransparentBgBtn.gameObject.SetActive(false);
        m_SecFtueOppPlayerAlertMsg.gameObject.SetActive(false);
        m_TapToContinue.gameObject.SetActive(false);
    }

    void PlayerSynergyCheckPressed(GameObject obj)
    {
        string[] btnText = new string[1];
        btnText[0] = ScriptLocalization.Get("SynergyStore_button").ToUpper();
        PopUpController.ButtonStates[] btnStates = new PopUpController.ButtonStates[1];

        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        m_MainMenuController.PushScreen("synergy_edit_team", null, true, true);
        // The fight key puts the tier as its integer value, while the ladder and fight enums are
        // concatenated by name, so the key reads like T<n>CBUILD_0FFIGHT_1.
        string fightIndexForAnalytics = "T" + (int)GameProgressionController.Instance.CurrentTierNumber + "C" + GameProgressionController.Instance.CurrentLadderNumber + "F" + GameProgressionController.Instance.CurrentFightNumber;
        //ANALYTICS :: CALLING THIS ANALYTICS EVENT FOR PREFIGHT SCREEN'S SYNERGY EDIT TEAM SCREEN
        ZalreLiaManager.SendAnalyticsEvent("Fight_Screen", fightIndexForAnalytics + ";Synergy_Edit_Team");
    }

    /// <summary>
    /// Popup callback: only the centre button does anything, opening the shop on the synergy packs
    /// tab.
    /// </summary>
    public void GoToSynergyStore(PopUpController.ButtonType buttonPressed, int btnType)
    {
        switch (buttonPressed)
        {
            case PopUpController.ButtonType.CENTER:
                {
                    MainMenuContoller.Instance.PushScreen("shop_screen", ShopScreen.ShopType.synergyPacks, true, true);
                    break;
                }
        }
    }

    /// <summary>
    /// ValidateOpponentSynergy also redraws the opponent synergy panel. The popup appears only when
    /// the synergy is inactive, and it is shown with no callback.
    /// </summary>
    void OpponentSynergyCheckPressed(GameObject obj)
    { 
        string[] btnText = new string[1];
        PopUpController.ButtonStates[] btnStates = new PopUpController.ButtonStates[1];

        if (!ValidateOpponentSynergy())
        {
            btnText[0] = ScriptLocalization.Get("SynergyStore_button").ToUpper();
            PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, ScriptLocalization.Get("synergy_inactive"), ScriptLocalization.Get("synergy_deactive_text"), false, btnText, btnStates, null);
        }
    }
    /// <summary>
    /// Flips both teams between robot and support faces, with none of the tutorial guards. It
    /// shares isShowingSupportCard with OpponentSupportCardButtonPressed, so either method flips
    /// from whatever state the other left. Setting the counters back to 1 and 0 restarts the
    /// animation even in the middle of a flip.
    /// </summary>
    public void PlayerSupportCardButtonPressed()
    {
        Debug.Log("$$ PlayerSupportCardButtonPressed");
        // After the toggle, false means the support faces are being hidden, so support cards
        // shrink and robot cards grow; true does the reverse.
        isShowingSupportCard = !isShowingSupportCard;
        if (!isShowingSupportCard)
        {
            decreaseCnt = 1;
            increaseCnt = 0;

            m_decreasePlayerScale = m_PlayerGridManager.m_playerSupportCardTransform;
            m_IncreasePlayerScale = m_PlayerGridManager.m_playerRobotCardTransform;

            m_decreaseOppScale = m_OpponentGridManager.m_opponentSupportCardTransform;
            m_IncreaseOppScale = m_OpponentGridManager.m_opponentRobotCardTransform;

            m_bShowAnimation = true;
            Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_power_card_unflip_button);
        }
        else
        {
            decreaseCnt = 1;
            increaseCnt = 0;

            m_decreasePlayerScale = m_PlayerGridManager.m_playerRobotCardTransform;
            m_IncreasePlayerScale = m_PlayerGridManager.m_playerSupportCardTransform;

            m_decreaseOppScale = m_OpponentGridManager.m_opponentRobotCardTransform;
            m_IncreaseOppScale = m_OpponentGridManager.m_opponentSupportCardTransform;

            m_bShowAnimation = true;
            Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_power_card_flip_button);
        }
    }


    /// <summary>
    /// Flip entry used by the flip button, with guards. Nothing happens while swipes are locked,
    /// while the main tutorial is active, while the quest panel is open, or while the opponent
    /// synergy alert is up.
    /// </summary>
    public void OpponentSupportCardButtonPressed()
    {
        if (!bEnableSwipeInSecFtue)
            return;

        if (Globals.IsFTUEActive)
            return;

        if (QuestMenuController.Instance.isPanelOpened())
            return;


        if (Globals.m_eSecondaryFtue == eSecondaryFtue.OPP_SYNERGY_ALERT)
            return;

        if (Globals.m_eSecondaryFtue == eSecondaryFtue.OPP_POWER_CARD_ALERT && !bEnableSwipeInSecFtue)
            return;

        if (Globals.m_eSecondaryFtue == eSecondaryFtue.OPP_BOOST_ALERT && !bEnableSwipeInSecFtue)
            return;

        // During the power-card alert, the first allowed flip is the tutorial swipe. It locks
        // swipes again, animates the opponent's power-card icon, hides the hand hint and schedules
        // the second power-card popup three seconds later, then falls through and performs the
        // flip.
        if (Globals.m_eSecondaryFtue == eSecondaryFtue.OPP_POWER_CARD_ALERT && bEnableSwipeInSecFtue)
        {
            bEnableSwipeInSecFtue = false;
            m_OpponentGridManager.AnimatePowedCardIcon();
            m_HandSwipeAnimation.gameObject.SetActive(false);

            //ANALYTICS :: CALLING THIS ANALYTICS EVENT FOR FTUE 2
            ZalreLiaManager.SendAnalyticsEvent("FTUE_2", "Powercard_Swipe");

            Invoke("ShowOppPowerCardAlertMessage2", 3);
        }

        // Same pattern for the boost alert: the boost icon is animated and
        // ShowOppBoostAlertMessage is queued. The two blocks test different states, so only one of
        // them can run per press.
        if (Globals.m_eSecondaryFtue == eSecondaryFtue.OPP_BOOST_ALERT && bEnableSwipeInSecFtue)
        {
            bEnableSwipeInSecFtue = false;
            m_OpponentGridManager.AnimatePowedCardBoostIcon();
            m_HandSwipeAnimation.gameObject.SetActive(false);

            //ANALYTICS :: CALLING THIS ANALYTICS EVENT FOR FTUE 2
            ZalreLiaManager.SendAnalyticsEvent("FTUE_2", "Boost_Swipe");

            Invoke("ShowOppBoostAlertMessage", 3);           
        }

        isShowingSupportCard = !isShowingSupportCard;
        if (!isShowingSupportCard)
        {
            decreaseCnt = 1;
            increaseCnt = 0;

            m_decreasePlayerScale = m_PlayerGridManager.m_playerSupportCardTransform;
            m_IncreasePlayerScale = m_PlayerGridManager.m_playerRobotCardTransform;

            m_decreaseOppScale = m_OpponentGridManager.m_opponentSupportCardTransform;
            m_IncreaseOppScale = m_OpponentGridManager.m_opponentRobotCardTransform;

            m_bShowAnimation = true;
            Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_power_card_unflip_button);
        }
        else
        {
            decreaseCnt = 1;
            increaseCnt = 0;

            m_decreasePlayerScale = m_PlayerGridManager.m_playerRobotCardTransform;
            m_IncreasePlayerScale = m_PlayerGridManager.m_playerSupportCardTransform;

            m_decreaseOppScale = m_OpponentGridManager.m_opponentRobotCardTransform;
            m_IncreaseOppScale = m_OpponentGridManager.m_opponentSupportCardTransform;

            m_bShowAnimation = true;
            Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_power_card_flip_button);
        }
    }

    /// <summary>
    /// Starts the fight when every robot has enough energy; otherwise it sends the player to the
    /// recharge screen.
    /// </summary>
    private void FightButtonButtonPressed(GameObject obj )
	{
        if (IsEnergySufficientForFight())
        {
            GoToFight();
        }
        else
        {
            m_MainMenuController.PushScreen("recharge_robot_screen", null, true, true);
        }
	}

    /// <summary>
    /// Shared way into a fight, used by the fight button and by the ad and equalize popups. It
    /// marks the very first fight (tier 0, build 0, fight 1) and, if the tutorial is not running,
    /// places the tutorial at checkpoint 0, state 2.
    /// </summary>
    private void GoToFight()
    {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        if (GameProgressionController.Instance.CurrentTierNumber == eTier.TIER_0 && GameProgressionController.Instance.CurrentLadderNumber == eBuild.BUILD_0 && GameProgressionController.Instance.CurrentFightNumber == eFight.FIGHT_1)
        {
            Globals.m_IsFirstFight = true;
            if (!Globals.IsFTUEActive)
            {
                FtueController.Instance.m_FtueCheckPoint = FTUE_CHECKPOINT.CHECKPOINT_0;
                FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2;
            }
        }
        else
            Globals.m_IsFirstFight = false;

        // The quest section is keyed by the playing tier's integer value, and the current quest
        // info list is cleared before the fight.
        QuestSystem.Instance.ActivateSection((int) SecureData.PlayerGameData.Instance.m_PlayingTier, true);
        Globals.CurrentQuestListInfo.Clear();
        QuestMenuController.Instance.HideQuestMenuButtion();

        // Locking swipes and raising the touch blocker keep the cards and buttons inert while the
        // navigation to the buff screen runs.
        bEnableSwipeInSecFtue = false;
        StartFightButtonAnimation();
        m_TouchBlockPanel.gameObject.SetActive(true);
        Globals.CurrentGameMode = eGameModes.LADDER;
        m_MainMenuController.NavigateToEditBuffScreen();
        // Counts an attempt only when this is the newest unlocked fight, so replays of older
        // fights do not add to it.
        if (SecureData.PlayerGameData.Instance.IsPlayingLatestUnlockFight())
            Globals.NoOfAttemptsForSameFight++;
    }

    /// <summary>
    /// Hides the idle glow and replays the fight button's scale and alpha tweens from the start.
    /// Both tweens must be on the FightButton object, or GetComponent returns null and the call
    /// throws.
    /// </summary>
    private void StartFightButtonAnimation()
    {
        fight_button_anim.gameObject.SetActive(false);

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
    /// Each player robot card animates its energy bar using the current ladder's m_iEnergyCost.
    /// </summary>
    public void PlayEnergyAnimation()
    {
        List<RobotCardHandler> robotList = m_PlayerGridManager.PlayerRobotHandlers;
        for (int i = 0; i < robotList.Count; i++)
        {
            robotList[i].AnimateEnergyBar(GameProgressionController.Instance.GetCurrentLaddetData().m_iEnergyCost);
        }
    }

    /// <summary>
    /// Returns true when every robot in the current player team has an Energy.Level of at least the
    /// ladder's energy cost, and false at the first robot below it. For example, a cost of 10 with
    /// levels 12, 10 and 9 returns false on the third robot. An empty team returns true.
    /// </summary>
    private bool IsEnergySufficientForFight()
    {
        bool isYes = true;
        for (int i = 0; i < GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count; i++)
        {
            if (GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].Energy.Level < GameProgressionController.Instance.GetCurrentLaddetData().m_iEnergyCost)
            {
                return false;
            }
        }
        return isYes;
    }
    /// <summary>
    /// Opens the team editor and logs the visit under the same T/C/F fight key used by the other
    /// buttons.
    /// </summary>
    private void EditButtonPressed(GameObject obj )
	{
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        m_MainMenuController.PushScreen("edit_team_screen", null, true, true);

        //ANALYTICS :: CALLING THIS ANALYTICS EVENT FOR PREFIGHT SCREEN'S EDIT TEAM SCREEN
        string fightIndexForAnalytics = "T" + (int)GameProgressionController.Instance.CurrentTierNumber + "C" + GameProgressionController.Instance.CurrentLadderNumber + "F" + GameProgressionController.Instance.CurrentFightNumber;
        ZalreLiaManager.SendAnalyticsEvent("Fight_Screen", fightIndexForAnalytics + ";Edit_Team");
    }

    private void RechargeButtonPressed(GameObject obj )
	{
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        m_MainMenuController.PushScreen("recharge_robot_screen", null, true, true);

        //ANALYTICS :: CALLING THIS ANALYTICS EVENT FOR PREFIGHT SCREEN'S RECHARGE ROBOT SCREEN
        string fightIndexForAnalytics = "T" + (int)GameProgressionController.Instance.CurrentTierNumber + "C" + GameProgressionController.Instance.CurrentLadderNumber + "F" + GameProgressionController.Instance.CurrentFightNumber;
        ZalreLiaManager.SendAnalyticsEvent("Fight_Screen", fightIndexForAnalytics + ";Recharge");
    }

    /// <summary>
    /// Opens the boost support card screen. The button itself is visible only once
    /// Globals.BoostAlertShown is 1.
    /// </summary>
    private void OverClockButtonPressed(GameObject obj )
	{
        Debug.Log("$$ OverClockButtonPressed");
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        m_MainMenuController.PushScreen("boost_support_card_screen", null, true, true);

        //ANALYTICS :: CALLING THIS ANALYTICS EVENT FOR PREFIGHT SCREEN'S OVER CLOCK/BOOST ROBOT SCREEN
        string fightIndexForAnalytics = "T" + (int)GameProgressionController.Instance.CurrentTierNumber + "C" + GameProgressionController.Instance.CurrentLadderNumber + "F" + GameProgressionController.Instance.CurrentFightNumber;
        ZalreLiaManager.SendAnalyticsEvent("Fight_Screen", fightIndexForAnalytics + ";Overclock");
    }

    public void InitScreen()
    {
    }

    /// <summary>
    /// Popup callback for the pre-fight reward ad offer. Left or close skips the ad: the fight
    /// starts first, and the skip is logged only if AdmonetizationRewardSystem has an active reward
    /// to describe.
    /// </summary>
    void WatchVideo(PopUpController.ButtonType buttonPressed, int btnType)
    {
        switch (buttonPressed)
        {
            case PopUpController.ButtonType.LEFT:
				case PopUpController.ButtonType.CLOSE:
				m_GoToFight = false;
				GoToFight();

                if (AdmonetizationRewardSystem.Instance.m_activeReward == null)
                    return;

                //ANALYTICS : ANALYTICS FOR SKIP ADS
                AdmonetizationRewardStructure _reward = AdmonetizationRewardSystem.Instance.m_activeReward;
                // The skip record is separated by semicolons: the action fields, the source popup,
                // then tier, ladder and fight as integers, the reward type name and quantity, two
                // empty fields and a source tag.
                string _analyticsDetailsForSkip = "Skip;Skip;Prefight_PopUp;" + ((int)SecureData.PlayerGameData.Instance.m_PlayingTier).ToString() + ";" +
                        ((int)SecureData.PlayerGameData.Instance.m_PlayingLadder).ToString() + ";" + ((int)SecureData.PlayerGameData.Instance.m_CurrentFight).ToString() + ";" +
                        _reward.m_eRewardType.ToString() + ";" + _reward.m_iQuantity.ToString() + ";" +
                        ";" + ";" + "Source";
                ZalreLiaManager.SendAnalyticsEvent("Watch_Ad", _analyticsDetailsForSkip);
                break;

            // Right plays the reward ad. Its callback only resumes audio, and only when the
            // request succeeded and the reward should be released; it does not start the fight.
            case PopUpController.ButtonType.RIGHT:
                m_GoToFight = true;
                RGAdSupportManager.ShowVideoRewardAd("Prefight_reward", (result) =>
                {
                    if (result.IsRequestSuccessfull && result.ShouldReleaseReward)
                    {
                        ZalreLiaLogs.Log(">> PopUpController.ButtonType.RIGHT Ad Monetization ResumeAudio");
                        Globals.ResumeAudio();
                    }
                });
                break; 
        }
    }

    void RewardedVideoSuccess(PopUpController.ButtonType buttonPressed, int btnType)
    {
        switch (buttonPressed)
        {
            case PopUpController.ButtonType.CENTER:
			case PopUpController.ButtonType.CLOSE:
				m_GoToFight = true;
                if(m_GoToFight)
				{
					GoToFight();
				}
                break;
        }
    }
    //TO CONTROL VISIBILITY OF SCREEN ALONG WITH   POPUPS active on such screen
    //THIS  SCREEN IS ALSO ACCESSED OUTSIDE METHOD AND NAVIGATED TO SCREEN FROM OTHER SCREEN SO NEED TO SET ALL ACTIVE PANELS 
    public void ShowScreen(object obj, int index, int subIndex)
    {
		// EqualizeRobot is the only place in this class that sets this flag to true, and only
		// after gold has been spent.
		GameProgressionController.Instance.IsEqualizeActive = false;
		m_GoToFight = false;

        // The needle is computed first; it reads player and opponent stats from
        // GameProgressionController, not from the card widgets.
        CalculatePointerValue();
        m_SecFtueMsg.gameObject.SetActive(false);
        m_PlayerSynergyBtnCTA.gameObject.SetActive(false);
        m_PlayerSynergyBtnScaleCTA.enabled = false;
             
        Globals.m_eSecondaryFtue = eSecondaryFtue.NONE;
        m_TransparentPanel.gameObject.SetActive(false);
        m_HandSwipeAnimation.gameObject.SetActive(false);
        m_OverClockBlinking.gameObject.SetActive(false);

        m_SecFTUETransparentPanel_2.gameObject.SetActive(false);
        m_SecFTUETransparentBgBtn.gameObject.SetActive(false);
        m_SecFtueOppPlayerAlertMsg.gameObject.SetActive(false);
        m_TapToContinue.gameObject.SetActive(false);
        // Swipes start unlocked; the defeat-animation branch and the alert branches below may lock
        // them again.
        bEnableSwipeInSecFtue = true;

        m_MainMenuController.bShowFightBtnOnRechargeScreen = false;       

        transform.gameObject.SetActive(true);
        m_TouchBlockPanel.gameObject.SetActive(false);
        m_AlphaBg.gameObject.SetActive(false);
        m_ButtonBlockPanel.gameObject.SetActive(true);

        m_OpponentGridManager.gameObject.SetActive(true);
        Utility.FindTransform(m_OpponentGridManager.transform, "OpponentGrid_1").gameObject.SetActive(true);
        Utility.FindTransform(m_OpponentGridManager.transform, "OpponentGrid_2").gameObject.SetActive(true);
        Utility.FindTransform(m_OpponentGridManager.transform, "OpponentGrid_3").gameObject.SetActive(true);
        Utility.FindTransform(m_OpponentGridManager.transform, "OppSynergySystem").gameObject.SetActive(true);
        Utility.FindTransform(m_OpponentGridManager.transform, "OppSynBg").gameObject.SetActive(true);
        Utility.FindTransform(m_OpponentGridManager.transform, "AlphaPanel").gameObject.SetActive(true);
        Utility.FindTransform(m_OpponentGridManager.transform, "DefeatedOppGrid").gameObject.SetActive(true);
        m_BottomRight.gameObject.SetActive(true);
        m_VsTextBg.gameObject.SetActive(true);
        m_Meter.SetActive(true);
        FlipCardBtn.gameObject.SetActive(true);
        DifficultyPointer.gameObject.SetActive(true);
        m_ladderCompletedText.gameObject.SetActive(false);

		m_MainMenuController.UpdateMenuBg((int)SecureData.PlayerGameData.Instance.m_PlayingTier);

        // The portrait uses m_TempSelectedTier, while the logo and texts use the saved
        // m_PlayingTier. The logo name is ai_logo_0 followed by tier+1, so a tier whose integer
        // value is 0 gives ai_logo_01.
        ai_sentient.spriteName = "ai_portrait_" + ((int)GameProgressionController.Instance.m_TempSelectedTier).ToString();

        m_AIBossLogo.spriteName = "ai_logo_0" + ((int)SecureData.PlayerGameData.Instance.m_PlayingTier + 1);
        // Fight numbers are zero-based in the saved data, so an m_CurrentFight of 2 in a ladder of
        // 5 fights shows 3/5.
        Circuit_name.text = ScriptLocalization.Get("fight_text").ToUpper() + " [FBC441]" + ((int)SecureData.PlayerGameData.Instance.m_CurrentFight + 1) + "/" + GameProgressionController.Instance.GetCurrentLaddetData().m_iNoOfFights + "[-]";
        // The intro text key uses one-based tier and ladder numbers, for example
        // circuit_intro_text_1_1 for the first ladder of the tier whose value is 0.
        Circuit_info.text = ScriptLocalization.Get("circuit_intro_text_" + ((int)SecureData.PlayerGameData.Instance.m_PlayingTier + 1) + "_" +
                                                   ((int)SecureData.PlayerGameData.Instance.m_PlayingLadder + 1));
        // The reward amount is the coin gain of the current fight, indexed by the same zero-based
        // fight number.
        Circuit_Reward.text = "[00E3FF]" + ScriptLocalization.Get("reward_text").ToUpper() + "[-]" + "   < " +
                                          GameProgressionController.Instance.GetCurrentLaddetData().m_ListFightInfo[(int)SecureData.PlayerGameData.Instance.m_CurrentFight].m_iCoinsGain;

        // The typing effect plays only on a ladder's first fight, and only when game modifiers are
        // present.
        if ((int)SecureData.PlayerGameData.Instance.m_CurrentFight == 0 && GameProgressionController.Instance.AreGameModifiersPresent())
            Circuit_info.GetComponent<TypeEffect>().enabled=true;
        else
            Circuit_info.GetComponent<TypeEffect>().enabled = false;

        if(Globals.BoostAlertShown ==1)
            m_OverClockButton.gameObject.SetActive(true);
        else
            m_OverClockButton.gameObject.SetActive(false);

        // Shows again the controls that HideItemsinFTUE may have hidden; ProcessFtue hides them
        // again below if the tutorial is active.
        ShowScreenItems();

        // The defeat animation plays outside exhibition mode when the last fight ended as
        // completed, ladder completed or tier completed. It blocks touches, shows the dark
        // backdrop, locks swipes and hides the quest button until DefeatAnimationOver runs.
        bool bShowDefeatAnimOpp = false;
        if (!IsDefeatAnimOver)
        {
            if (Globals.CurrentGameMode != eGameModes.EXHIBITION)
            {
                if (Globals.m_eFightEndStatus == eFightEndStatus.FIGHT_COMPLETED || Globals.m_eFightEndStatus == eFightEndStatus.LADDER_COMPLETED || Globals.m_eFightEndStatus == eFightEndStatus.TIER_COMPLETED)
                {
                    bShowDefeatAnimOpp = true;
                    m_TouchBlockPanel.gameObject.SetActive(true);
                    m_AlphaBg.gameObject.SetActive(true);
                    bEnableSwipeInSecFtue = false;
                    QuestMenuController.Instance.HideQuestMenuButtion();
                }
            }
        }

        // The daily exhibition notice shows at most once while
        // Globals.m_DailyExhibitionFightAvailNotificationShown stays true. It never shows during
        // the defeat animation or the tutorial, and it needs no server timer error, an active
        // exhibition and an existing notification widget.
        if (!bShowDefeatAnimOpp && !Globals.m_DailyExhibitionFightAvailNotificationShown && DailyExhibitionSystem.Instance.CurrentExhibition != null && !Globals.IsFTUEActive && 
            !ServerTimer.Instance.IsErrorOccured && DailyExhibitionSystem.Instance.CurrentExhibition.IsActive && QuestNotificationConroller.Instance.m_QuestNotification != null)
		{
			QuestNotificationConroller.Instance.Play(ScriptLocalization.Get("exhibition_notification"),1, 1, false);
			Globals.m_DailyExhibitionFightAvailNotificationShown = true;
		}

        // After a ladder or tier is finished, the intro text is hidden, because
        // DefeatAnimationOver replaces the centre with the completed text.
        if (bShowDefeatAnimOpp && (Globals.m_eFightEndStatus == eFightEndStatus.LADDER_COMPLETED || Globals.m_eFightEndStatus == eFightEndStatus.TIER_COMPLETED))
        {
            Circuit_info.gameObject.SetActive(false);
        }
        else
        {
            Circuit_info.gameObject.SetActive(true);
        }

        // The opponent grid receives DefeatAnimationOver as its completion callback; in the defeat
        // case the rest of the tutorial flow continues from there.
        m_OpponentGridManager.InitData(bShowDefeatAnimOpp, DefeatAnimationOver);
        m_PlayerGridManager.InitData();
        // These two labels are looked up on every showing, not in GetAllHandler.
        FightNoText = m_BottomRight.Find("Fightbutton/Label").GetComponent<UILabel>();
        FightEnegySymbol = m_BottomRight.Find("Fightbutton/EnergyLabel/Sprite/Label").GetComponent<UILabel>();

        m_BtnEnergyLabel.text = GameProgressionController.Instance.GetCurrentLaddetData().m_iEnergyCost.ToString();
        FightEnegySymbol.text = Globals.sym_energy;
        bCheckSmartSystem = true;


        // Both validations also redraw the synergy panels. Their results go into StatsData, which
        // ProcessSecondaryFtue reads below, so these calls must stay ahead of it.
        StatsData.Instance.IsOppTeamSynergised = ValidateOpponentSynergy();
        StatsData.Instance.IsPlayerTeamSynergised = ValidatePlayerSynergy();

        // With the defeat animation, the opponent synergy panel stays hidden and the tutorial
        // steps wait for DefeatAnimationOver. Otherwise they run now and the quest panel check is
        // deferred by 0.1 s.
        if (bShowDefeatAnimOpp)
        {
            Utility.FindTransform(m_OpponentGridManager.transform, "OppSynergySystem").gameObject.SetActive(false);
            if (Globals.IsFTUEActive)
                HideItemsinFTUE();
        }
        else
        {
            ProcessFtue();
            ProcessSecondaryFtue();
            Invoke("QuestAutoOpen", .1f);
        }            

        UpdateBoostList();

        // The idle glow on the fight button runs only when the team can afford the fight.
        fight_button_anim.GetComponent<TweenScale>().ResetToBeginning();
        fight_button_anim.GetComponent<TweenScale>().enabled = IsEnergySufficientForFight();
        fight_button_anim.GetComponent<TweenAlpha>().ResetToBeginning();
        fight_button_anim.GetComponent<TweenAlpha>().enabled = IsEnergySufficientForFight();

        List<RobotCardHandler> PlayerRobotHandlers = m_PlayerGridManager.PlayerRobotHandlers;
        List<RobotCardHandler> OPponentRobotHandlers = m_OpponentGridManager.OpponentRobotHandlers;
        // Applies each team's active synergy to the card stat displays. A skill needs more than
        // one robot in its robotList. If its attribute name contains Opponent_Team, the first card
        // of the owning team reflects it onto the other team's cards; otherwise every card of the
        // owning team reflects it on itself.
        if (PlayerRobotHandlers!=null && OPponentRobotHandlers !=null)
        {
            ePassiveSkills appliedSkill = GameProgressionController.Instance.GetCurrentPlayerSynergy();
            if (appliedSkill != ePassiveSkills.None)
            {
                SkillInfo skill = PassiveSkills.Instance.GetSkillInfo(appliedSkill);
                if (skill != null && skill.robotList != null && skill.robotList.Count > 1)
                { 
                    if(skill.attribute.ToString().Contains("Opponent_Team"))
                    {
                        PlayerRobotHandlers[0].ReflectAPS(OPponentRobotHandlers, appliedSkill);
                    }
					else
					{
						foreach (RobotCardHandler rchCurrent in PlayerRobotHandlers)
						{
							rchCurrent.ReflectAPS(null, appliedSkill);
						}
					}
                }
            }


            // Same rule for the opponent synergy, with the two team lists swapped.
            appliedSkill = GameProgressionController.Instance.GetCurrentOpponentSynergy();
            if (appliedSkill != ePassiveSkills.None)
            {
                SkillInfo skill = PassiveSkills.Instance.GetSkillInfo(appliedSkill);
                if (skill != null && skill.robotList != null && skill.robotList.Count > 1)
                {                    
                    if (skill.attribute.ToString().Contains("Opponent_Team"))
                    {
                        OPponentRobotHandlers[0].ReflectAPS(PlayerRobotHandlers, appliedSkill);
                    }
                    else
                    {
                        foreach (RobotCardHandler rchCurrent in OPponentRobotHandlers)
                        {
                            rchCurrent.ReflectAPS(null, appliedSkill);
                        }
                    }                   
                }
            }
                  
        }

        // A lost fight never takes the defeat-animation path, so its SmartSystem report is
        // scheduled here, while completed fights are reported from DefeatAnimationOver. The flag
        // is already false if a secondary alert fired above.
        if (bCheckSmartSystem && Globals.m_eFightEndStatus == eFightEndStatus.FIGHT_LOSE && Globals.CurrentGameMode!=eGameModes.EXHIBITION)
        {
            Invoke("CheckSmartSystem", 0);
        }
        // Equalize is offered only when at least one player rank is weaker than the matching
        // opponent rank, the team can afford the fight and the tier is not TIER_0. The cost table
        // row is the tier and the column is the number of weaker ranks minus one, so two weaker
        // robots read equalize_cost[1].
        if(ProcessEqualize() > 0 && IsEnergySufficientForFight() && SecureData.PlayerGameData.Instance.m_PlayingTier != eTier.TIER_0)
        {
			m_EqualizeCost = EqualizeCost.Instance.m_EqualizeCostData[(int)SecureData.PlayerGameData.Instance.m_PlayingTier].equalize_cost[m_NoOfEqualizeRobot-1];
            EqualizeBtn.gameObject.SetActive(true);
            EqualizeBtnText.text = ScriptLocalization.Get("equalize_text") +" $" +m_EqualizeCost;
        }
        else
            EqualizeBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the quest panel on its own when the active quest set for the playing tier is ready to
    /// claim; it is reached through Invoke after a 0.1 s delay.
    /// </summary>
    private void QuestAutoOpen()
    {
        if (QuestMenuController.Instance.isThisSetReadyToClaimed(QuestSystem.ActiveSet, (int)SecureData.PlayerGameData.Instance.m_PlayingTier))
            QuestMenuController.Instance.AutoOpenQuestPanel();
    }

    /// <summary>
    /// Starts at most one secondary alert per call, in priority order: both teams synergised, only
    /// the opponent synergised, opponent has a power card, opponent is boosted. Each alert is shown
    /// once, tracked by its Globals flag. Firing one dims the screen, raises the relevant panels
    /// and stops the SmartSystem report for this showing.
    /// </summary>
    private void ProcessSecondaryFtue()
    {
        if (Globals.IsFTUEActive)
            return;

        if (StatsData.Instance.IsPlayerTeamSynergised && StatsData.Instance.IsOppTeamSynergised   && !Globals.IsFTUEActive && Globals.SynergyOPP_Player_AlertShown == 0)
        {
            m_TransparentPanel.gameObject.SetActive(true);
            Globals.m_eSecondaryFtue = eSecondaryFtue.OPP_PLAYER_SYNERGY_ALERT;

            bCheckSmartSystem = false;
            Globals.SynergyOPP_Player_AlertShown = 1;
            UpdatePanelforSecondaryFtue(false);

            m_SecFTUETransparentPanel_2.gameObject.SetActive(true);
            m_SecFTUETransparentBgBtn.gameObject.SetActive(true);
            m_SecFtueOppPlayerAlertMsg.gameObject.SetActive(true);
            m_TapToContinue.gameObject.SetActive(true);
            // The combined alert waits for a tap on the transparent button, which TapToContinue
            // handles.
            m_SecFtueOppPlayerAlertMsg.transform.GetComponent<PlayTypeEffect>().PlayEffect();
        }
        else if (!StatsData.Instance.IsPlayerTeamSynergised && StatsData.Instance.IsOppTeamSynergised    
               && !Globals.IsFTUEActive && Globals.SynergyAlertShown == 0)
        {
            m_TransparentPanel.gameObject.SetActive(true);
            Globals.m_eSecondaryFtue = eSecondaryFtue.OPP_SYNERGY_ALERT;

            bCheckSmartSystem = false;
            Globals.SynergyAlertShown = 1;
            // This branch also marks the combined alert as shown, so a later fight where both
            // teams are synergised does not show it.
            Globals.SynergyOPP_Player_AlertShown = 1;
            UpdatePanelforSecondaryFtue(false);
            Debug.Log("m_SecFtueMsg   = "+ ScriptLocalization.Get("synergy_ftue_01"));
            m_SecFtueMsg.gameObject.SetActive(true);
            m_SecFtueMsg.transform.GetComponent<PlayTypeEffect>().PlayEffect();
            m_PlayerSynergyBtnCTA.gameObject.SetActive(true);
            m_PlayerSynergyBtnScaleCTA.enabled = true;
        }
        else if (IsOpponentHavingSupportCard()
           && !Globals.IsFTUEActive && Globals.SupportAlertShown == 0)
        {
            // The power-card alert locks swipes and opens its first popup after 2 s; that popup's
            // OK button then unlocks the swipe step.
            m_TransparentPanel.gameObject.SetActive(true);
            Globals.m_eSecondaryFtue = eSecondaryFtue.OPP_POWER_CARD_ALERT;

            bCheckSmartSystem = false;
            Globals.SupportAlertShown = 1;
            UpdatePanelforSecondaryFtue(false);
            bEnableSwipeInSecFtue = false;

            Invoke("ShowOppPowerCardAlertMessage1",2f);
        }

        else if (IsOpponentBoosted()
            && !Globals.IsFTUEActive && Globals.BoostAlertShown == 0)
        {
            // The boost alert starts without a popup: after 2 s ShowBoostFTueSwipe unlocks the
            // swipe and shows the hand hint, and its popup only comes after the swipe.
            m_TransparentPanel.gameObject.SetActive(true);
            Globals.m_eSecondaryFtue = eSecondaryFtue.OPP_BOOST_ALERT;

            bCheckSmartSystem = false;
            Globals.BoostAlertShown = 1;
            UpdatePanelforSecondaryFtue(false);
            bEnableSwipeInSecFtue = false;
            Invoke("ShowBoostFTueSwipe", 2f);
        }

        // The quest menu button stays hidden while any alert flow is in progress.
        if (Globals.m_eSecondaryFtue != eSecondaryFtue.NONE)
            QuestMenuController.Instance.HideQuestMenuButtion();
    }

    private void ShowBoostFTueSwipe()
    {
        bEnableSwipeInSecFtue = true;
        m_HandSwipeAnimation.gameObject.SetActive(true);
    }

    /// <summary>
    /// Popup with a highlighted store button; its result goes to SynergyAlertMessageShown.
    /// </summary>
    private void ShowSynergyAlertMessage()
    {
        
        string[] btnText = new string[1];
        btnText[0] =ScriptLocalization.Get("SynergyStore_button");
        PopUpController.ButtonStates[] btnStates = new PopUpController.ButtonStates[1];
        btnStates[0] =PopUpController.ButtonStates.HIGHLIGHTED;

        PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON
                                                  , ScriptLocalization.Get("SynergyAlert_heading")
                                                  , ScriptLocalization.Get("SynergyAlert")
                                                   ,true
                                                  , btnText
                                                  , btnStates
                                                  , SynergyAlertMessageShown);
    }

    /// <summary>
    /// Both outcomes unlock swipes, restore the panel depths and clear the alert state; the centre
    /// button also opens the synergy packs shop.
    /// </summary>
    void SynergyAlertMessageShown(PopUpController.ButtonType buttonPressed, int btnType)
    {
        this.bEnableSwipeInSecFtue = true;
        switch (buttonPressed)
        {
            case PopUpController.ButtonType.CENTER: { UpdatePanelforSecondaryFtue(true); Globals.m_eSecondaryFtue = eSecondaryFtue.NONE; m_TransparentPanel.gameObject.SetActive(false); m_MainMenuController.PushScreen("shop_screen", ShopScreen.ShopType.synergyPacks, true, true);
                    ZalreLiaManager.SendAnalyticsEvent("FTUE_2", "Synergy_Alert;Synergy_Store"); break; }
            case PopUpController.ButtonType.CLOSE: { UpdatePanelforSecondaryFtue(true); Globals.m_eSecondaryFtue = eSecondaryFtue.NONE; m_TransparentPanel.gameObject.SetActive(false); ZalreLiaManager.SendAnalyticsEvent("FTUE_2", "Synergy_Alert;Close"); break; }
        }
    }

    private void ShowOppPowerCardAlertMessage1()
    {
        string[] btnText = new string[1];
        btnText[0] = ScriptLocalization.Get("ok_text").ToUpper();
        PopUpController.ButtonStates[] btnStates = new PopUpController.ButtonStates[1];       

        PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, ScriptLocalization.Get("PowerCardAlert_heading"),
                                               ScriptLocalization.Get("PowerCardAlert"),false, btnText, btnStates, OppPowerCardAlertMessageShown1);
    }

    /// <summary>
    /// Only the centre button continues the power-card lesson, by unlocking the swipe and showing
    /// the hand hint; any other result leaves swipes locked.
    /// </summary>
    private void OppPowerCardAlertMessageShown1(PopUpController.ButtonType buttonPressed, int btnType)
    {
        switch (buttonPressed)
        {
            case PopUpController.ButtonType.CENTER:
                {
                    this.bEnableSwipeInSecFtue = true;
                    m_HandSwipeAnimation.gameObject.SetActive(true);
                    ZalreLiaManager.SendAnalyticsEvent("FTUE_2", "Powercard_Alert_1;Ok");
                    break;
                }
                
        }
    }

    /// <summary>
    /// The second power-card popup uses PowerCardAlert2A when the player already owns a health,
    /// damage or battery regeneration card, and PowerCardAlert2 otherwise. Both versions route to
    /// OppPowerCardAlertMessageShown2.
    /// </summary>
    private void ShowOppPowerCardAlertMessage2()
    {
        string[] btnText = new string[1];
        btnText[0] = ScriptLocalization.Get("PowerCardStore_button");
        PopUpController.ButtonStates[] btnStates = new PopUpController.ButtonStates[1];

        if (IsPlayerHavingSupportCard())
        {
            PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, ScriptLocalization.Get("PowerCardAlert_heading2"),
                                                ScriptLocalization.Get("PowerCardAlert2A"), true, btnText, btnStates, OppPowerCardAlertMessageShown2);
        }
        else
        {
            PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, ScriptLocalization.Get("PowerCardAlert_heading2"),
                                            ScriptLocalization.Get("PowerCardAlert2"), true, btnText, btnStates, OppPowerCardAlertMessageShown2);
        }
    }

    /// <summary>
    /// Both buttons end the power-card lesson; the centre button also opens the support card shop.
    /// </summary>
    private void OppPowerCardAlertMessageShown2(PopUpController.ButtonType buttonPressed, int btnType)
    {
        this.bEnableSwipeInSecFtue = true;
        switch (buttonPressed)
        {
            case PopUpController.ButtonType.CENTER:
                {
                    UpdatePanelforSecondaryFtue(true);
                    Globals.m_eSecondaryFtue = eSecondaryFtue.NONE;
                    m_TransparentPanel.gameObject.SetActive(false);
                    m_MainMenuController.PushScreen("shop_screen", ShopScreen.ShopType.shopSupportCard, true, true);
                    ZalreLiaManager.SendAnalyticsEvent("FTUE_2", "Powercard_Alert_2;Powercard_Store");
                    break;
                }
            case PopUpController.ButtonType.CLOSE: { UpdatePanelforSecondaryFtue(true); Globals.m_eSecondaryFtue = eSecondaryFtue.NONE; m_TransparentPanel.gameObject.SetActive(false); ZalreLiaManager.SendAnalyticsEvent("FTUE_2", "Powercard_Alert_2;Close"); break; }

        }
    }

    /// <summary>
    /// Swipes stay locked while this popup is up; OppBoostAlertMessageShown unlocks them.
    /// </summary>
    private void ShowOppBoostAlertMessage()
    {
        this.bEnableSwipeInSecFtue = false; 

        string[] btnText = new string[1];
        btnText[0] = ScriptLocalization.Get("ok_text").ToUpper();
        PopUpController.ButtonStates[] btnStates = new PopUpController.ButtonStates[1];

        PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, ScriptLocalization.Get("OverClockedPowerCardAlert_heading"),
                                                ScriptLocalization.Get("OverClockedPowerCardAlert"), true, btnText, btnStates, OppBoostAlertMessageShown);
    }

    /// <summary>
    /// Whatever the button, swipes unlock and the overclock button appears. OK and close both end
    /// the alert, mark the power-card alert as shown as well, and start the overclock button
    /// blinking.
    /// </summary>
    private void OppBoostAlertMessageShown(PopUpController.ButtonType buttonPressed, int btnType)
    {
        this.bEnableSwipeInSecFtue = true;
        m_OverClockButton.gameObject.SetActive(true);

        switch (buttonPressed)
        {
            case PopUpController.ButtonType.CENTER:
                {
                    UpdatePanelforSecondaryFtue(true);
                    Globals.SupportAlertShown = 1;
                    Globals.m_eSecondaryFtue = eSecondaryFtue.NONE;
                    m_TransparentPanel.gameObject.SetActive(false);
                    m_OverClockBlinking.gameObject.SetActive(true);
                    ZalreLiaManager.SendAnalyticsEvent("FTUE_2", "Boost_Alert;Ok");
                    break;
                }
            case PopUpController.ButtonType.CLOSE:
                {
                    UpdatePanelforSecondaryFtue(true);
                    Globals.SupportAlertShown = 1;
                    Globals.m_eSecondaryFtue = eSecondaryFtue.NONE;
                    m_TransparentPanel.gameObject.SetActive(false);
                    m_OverClockBlinking.gameObject.SetActive(true);
                    ZalreLiaManager.SendAnalyticsEvent("FTUE_2", "Boost_Alert;Close");
                    break;
                }

        }
    }

    /// <summary>
    /// Moves panels above the dimming TransparentPanel (depth 100) or back below it; NGUI draws
    /// higher depths on top. With reset false, the grids go to 176–179, keeping the same order as
    /// their normal 76–79, and the sentient and synergy panels are lifted only for the two synergy
    /// alerts. With reset true, every value is restored.
    /// </summary>
    private void UpdatePanelforSecondaryFtue(bool reset)
    {
        if (reset)
        {
            m_OppGridPanel1.depth = 79;
            m_OppGridPanel2.depth = 77;
            m_OppGridPanel3.depth = 76;
            m_PlayerGridPanel1.depth = 77;
            m_PlayerSynergyPanel2.depth = 76;
            m_OppSynergyPanel3.depth = 78;
            m_TransparentPanel.depth = 100;
            m_SentientPanel.depth = 76;
        }
        else
        {
            m_OppGridPanel1.depth = 179;
            m_OppGridPanel2.depth = 177;
            m_OppGridPanel3.depth = 176;
            m_PlayerGridPanel1.depth = 177;
            m_TransparentPanel.depth = 100;

            if (Globals.m_eSecondaryFtue == eSecondaryFtue.OPP_SYNERGY_ALERT || Globals.m_eSecondaryFtue == eSecondaryFtue.OPP_PLAYER_SYNERGY_ALERT)
            {
                m_SentientPanel.depth = 176;
                m_PlayerSynergyPanel2.depth = 176;
                m_OppSynergyPanel3.depth = 178;
            }
        }
    }

	/// <summary>
	/// Completion callback from the opponent grid. After a ladder or tier completion, it swaps the
	/// centre for the completed text and closes the screen 1.5 s later. Otherwise it restores
	/// touches, the opponent synergy panel and swipes, then runs the tutorial steps that ShowScreen
	/// postponed.
	/// </summary>
	public void DefeatAnimationOver()
	{        
        if (Globals.m_eFightEndStatus == eFightEndStatus.LADDER_COMPLETED || Globals.m_eFightEndStatus == eFightEndStatus.TIER_COMPLETED)
        {
            m_VsTextBg.gameObject.SetActive(false);            
            DifficultyPointer.gameObject.SetActive(false);
            m_Meter.SetActive(false);
            FlipCardBtn.gameObject.SetActive(false);
            m_ladderCompletedText.gameObject.SetActive(true);
            Invoke("CloseScreen", 1.5f);
        }        
		else
        {
            bEnableSwipeInSecFtue = true;
            Utility.FindTransform(m_OpponentGridManager.transform, "OppSynergySystem").gameObject.SetActive(true);
            m_TouchBlockPanel.gameObject.SetActive(false);
            m_AlphaBg.gameObject.SetActive(false);

            ProcessFtue();
            ProcessSecondaryFtue();

            // Quest auto-open waits while any alert or the tutorial is running, and the quest
            // button stays hidden while an alert is up.
            if (Globals.m_eSecondaryFtue == eSecondaryFtue.NONE)
            {
                if (!Globals.IsFTUEActive)
                    Invoke("QuestAutoOpen", .1f);
            }

            if (Globals.m_eSecondaryFtue == eSecondaryFtue.NONE)
            {
                QuestMenuController.Instance.ShowQuestMenuButton();
            }
        }
        IsDefeatAnimOver = true;

        // Completed fights reach SmartSystem here, unless a secondary alert has cleared the flag.
        if (bCheckSmartSystem)
        {
            CheckSmartSystem();
        }
    }

    /// <summary>
    /// Reports a finished ladder fight (lost, completed, ladder completed or tier completed) to
    /// SmartSystem, passing true only for a loss. Other end states and exhibition fights are
    /// ignored.
    /// </summary>
    private void CheckSmartSystem()
    {
        if (Globals.CurrentGameMode == eGameModes.EXHIBITION)
            return;
        
		if (Globals.m_eFightEndStatus == eFightEndStatus.FIGHT_LOSE || Globals.m_eFightEndStatus == eFightEndStatus.FIGHT_COMPLETED || Globals.m_eFightEndStatus == eFightEndStatus.LADDER_COMPLETED
			|| Globals.m_eFightEndStatus == eFightEndStatus.TIER_COMPLETED)
		{       
        	SmartSystem.Instance.IncrementFight(Globals.m_eFightEndStatus == eFightEndStatus.FIGHT_LOSE);
		}
    }
    //INVOKED BY PARENT SCREEN TO APPEAR THIS SCREEN WHEN FIGHT COMPLETES
    public void ShowScreenAnimation()
    {
        GameProgressionController.Instance.UpdateCurrentLadderData((int)SecureData.PlayerGameData.Instance.m_PlayingLadder);
        m_MainMenuController.PushScreen("prefight_screen", null, false, true);
        m_TouchBlockPanel.gameObject.SetActive(true);
        m_ButtonBlockPanel.gameObject.SetActive(false);
        QuestMenuController.Instance.HideQuestMenuButtion();

        m_OpponentGridManager.gameObject.SetActive(true);
        Utility.FindTransform(m_OpponentGridManager.transform, "OpponentGrid_1").gameObject.SetActive(false);
        Utility.FindTransform(m_OpponentGridManager.transform, "OpponentGrid_2").gameObject.SetActive(false);
        Utility.FindTransform(m_OpponentGridManager.transform, "OpponentGrid_3").gameObject.SetActive(false);
        Utility.FindTransform(m_OpponentGridManager.transform, "OppSynergySystem").gameObject.SetActive(false);
        Utility.FindTransform(m_OpponentGridManager.transform, "OppSynBg").gameObject.SetActive(false);
        Utility.FindTransform(m_OpponentGridManager.transform, "AlphaPanel").gameObject.SetActive(false);
        Utility.FindTransform(m_OpponentGridManager.transform, "DefeatedOppGrid").gameObject.SetActive(true);
        m_BottomRight.gameObject.SetActive(false);
        Circuit_name.text = string.Format(ScriptLocalization.Get("circuit_no"), Globals.m_LastLadderCompleted + 1);
        Circuit_info.text = ScriptLocalization.Get("circuit_intro_text_" + (Globals.m_LastTierCompleted + 1) + "_" + (Globals.m_LastLadderCompleted + 1));
    }

    /// <summary>
    /// Reached 1.5 s after a ladder or tier completion. A pending ladder reward takes priority and
    /// opens the reward screen. Otherwise a finished ladder returns to the ladder screen, and any
    /// other status plays the ladder animation.
    /// </summary>
    public void CloseScreen()
    {
        if (FightRewardSystem.Instance.isThereAnyRewardForThisCatagery(eFightRewardCatagery.LadderReward))
        {
            FightRewardSystem.Instance.m_eCurrentRewardType = eFightRewardCatagery.LadderReward;
            Globals.MenuScreenToShow = "FightRewardScreen";
            m_MainMenuController.PushScreen(Globals.MenuScreenToShow, null, false, true);
        }
        else
        {
            if (Globals.m_eFightEndStatus == eFightEndStatus.LADDER_COMPLETED)
            {
                m_MainMenuController.PushScreen("ladder_screen", null, false, true);
            }
            else
            {
                m_MainMenuController.ShowLadderAnimation();
            }
        }
    }

	/// <summary>
	/// Resets both grids and the flip flag before hiding. If the screen is hidden mid-flip,
	/// m_bShowAnimation stays set and Update finishes the flip the next time the object is active.
	/// </summary>
	public void HideScreen ()
    {
        m_OpponentGridManager.ResetScreen();
        m_PlayerGridManager.ResetScreen();
        isShowingSupportCard = false;
        transform.gameObject.SetActive(false);
    }

    public void UpdateScreen()
    {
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
        return (int)eScreenIndex.Ladder;
    }

    public int GetSubIndex()
    {
        return (int)eNoSubIndex.No_Sub_Index;
    }

    /// <summary>
    /// Pops the screen stack; when nothing can be popped, it falls back to the ladder screen.
    /// </summary>
    public void BackButtonPressed()
    {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        if (!m_MainMenuController.PopScreen())
        {
            m_MainMenuController.PushScreen("ladder_screen", null, false, true);
        }
    }

    /// <summary>
    /// Redraws the opponent synergy panel and returns whether the current fight's opponent team is
    /// fully synergised. Names are gathered only for a team of exactly three, so any other size
    /// leaves the list empty and the panel inactive. The synergy counts only when all three names
    /// are not none and appear in the matching robots list.
    /// </summary>
    public bool ValidateOpponentSynergy()
    {
        bool bcheck = false;
        m_OppPipe[0].SetActive(false);
        m_OppPipe[1].SetActive(false);
        m_OppPipe[2].SetActive(false);
        OppPipeall.SetActive(false);
        m_OppSynergyActiveText.gameObject.SetActive(true);
        m_OppSynergyName.gameObject.SetActive(false);
        m_OppSynergyDiscription.gameObject.SetActive(false);
        m_OppSynergyActiveText.color = m_WhiteColor;
        m_OppSynergyActiveText.text    = ScriptLocalization.Get("synergy_inactive");
        int count = 0;
        StructOpponentTeam currentEnemyTeam = GameProgressionController.Instance.GetOpponetRobotList(GameProgressionController.Instance.CurrentFightNumber);
        List<eRobotCardName> currentTeam = new List<eRobotCardName> { };
        currentTeam.Clear();
		if (currentEnemyTeam.m_objOpponentRobotTeamList.Count == 3)
		{
			m_OppSynergyBg.gameObject.SetActive(true);
			for (int i = 0; i < currentEnemyTeam.m_objOpponentRobotTeamList.Count; i++)
			{
				currentTeam.Add(currentEnemyTeam.m_objOpponentRobotTeamList[i].m_eRobotName);
			}
		}

		List<eRobotCardName> matchedrobots = PassiveSkills.Instance.GetMatchingSynergyRobots(currentTeam);
		for (int i = 0; i < currentTeam.Count; i ++)
		{
			if (currentTeam[i] != eRobotCardName.none && matchedrobots.Contains(currentTeam[i]))
			{
				count++;
			}
		}
		// On a full match the panel shows the first matching skill's name and description, from
		// the localisation keys <skill>_text and <skill>_disc_text. The OPPONENT_TEAM_HIDDEN
		// modifier masks both, and the method still returns true.
		if (count == 3)
		{
			m_OppPipe[0].SetActive(false);
			m_OppPipe[1].SetActive(false);
			m_OppPipe[2].SetActive(false);
			OppPipeall.SetActive(true);
			List<ePassiveSkills> activeSkills = PassiveSkills.Instance.GetMatchingSkills(PassiveSkills.AppliedOn.Player_Team, matchedrobots);
			m_OppSynergyActiveText.gameObject.SetActive(false);
			m_OppSynergyName.gameObject.SetActive(true);
			m_OppSynergyDiscription.gameObject.SetActive(true);
			m_OppSynergyName.text = ScriptLocalization.Get(activeSkills[0].ToString() + "_text").ToUpper();
			m_OppSynergyDiscription.text = ScriptLocalization.Get(activeSkills[0].ToString() + "_disc_text");

			GameModifier activegm = GameProgressionController.Instance.GetGameModifier(eGameModifiers.OPPONENT_TEAM_HIDDEN);
			bool blur = activegm != null;
			if (blur)
			{
				//synergy value also blurried
				m_OppSynergyName.text = "?????";
				m_OppSynergyDiscription.text = "?????";
			}
			bcheck = true;
		}
		currentTeam.Clear();
		currentTeam = null;

		return bcheck;
    }

	/// <summary>
	/// Same check for the player team, without the size test: the whole team list is used, and the
	/// synergy is active when exactly three of its entries match.
	/// </summary>
	public bool ValidatePlayerSynergy()
	{
		bool bcheck = false;
		m_PlayerPipe[0].SetActive(false);
		m_PlayerPipe[1].SetActive(false);
		m_PlayerPipe[2].SetActive(false);
		PlayerPipeall.SetActive(false);

		m_PlayerSynergyActiveText.gameObject.SetActive(true);
		m_PlayerSynergyName.gameObject.SetActive(false);
		m_PlayerSynergyDiscription.gameObject.SetActive(false);
		m_PlayerSynergyActiveText.color = m_WhiteColor;
		m_PlayerSynergyActiveText.text = ScriptLocalization.Get("synergy_inactive");
		int count = 0;
		List<PlayerRobotCardInfo> currentPlayerTeam = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList;
		List<eRobotCardName> currentTeam = new List<eRobotCardName> { };
		currentTeam.Clear();
		for (int i = 0; i < currentPlayerTeam.Count; i++)
		{
			currentTeam.Add(currentPlayerTeam[i].m_eRobotName);
		}

		List<eRobotCardName> matchedrobots = PassiveSkills.Instance.GetMatchingSynergyRobots(currentTeam);
		for (int i = 0; i < currentTeam.Count; i++)
		{
			if (currentTeam[i] != eRobotCardName.none && matchedrobots.Contains(currentTeam[i]))
			{
				count++;
			}
		}
		if (count == 3)
		{
			m_PlayerPipe[0].SetActive(false);
			m_PlayerPipe[1].SetActive(false);
			m_PlayerPipe[2].SetActive(false);
			PlayerPipeall.SetActive(true);

			List<ePassiveSkills> activeSkills = PassiveSkills.Instance.GetMatchingSkills(PassiveSkills.AppliedOn.Player_Team, currentTeam);
			m_PlayerSynergyActiveText.gameObject.SetActive(false);

			m_PlayerSynergyName.gameObject.SetActive(true);
			m_PlayerSynergyDiscription.gameObject.SetActive(true);
			m_PlayerSynergyName.text = ScriptLocalization.Get(activeSkills[0].ToString() + "_text").ToUpper();
			m_PlayerSynergyDiscription.text = ScriptLocalization.Get(activeSkills[0].ToString() + "_disc_text");
			bcheck = true;
		}
		currentTeam.Clear();
		currentTeam = null;
		return bcheck;
	}

    //UPDATING THE LIST AS NEW SUPPORT CARD IS ACTIVATED
    private void UpdateBoostList()
    {
        if (GameProgressionController.Instance.BoostSupportCardNameList.Count <= 0)
            return;

        List<eSupportCardID> boostCardList = new List<eSupportCardID>(GameProgressionController.Instance.BoostSupportCardNameList);

        GameProgressionController.Instance.BoostSupportCardNameList.Clear();

        for (int i = 0; i < boostCardList.Count; i++)
        {
            StructSupportCard structSupportCard = SupportCardInfo.Instance.GetSupportCardDetail(boostCardList[i]);

            if (structSupportCard.SupportCardInfluenceType == eSupportCardSystem.COMMON)
            {
                GameProgressionController.Instance.BoostSupportCardNameList.Add(boostCardList[i]);
            }
            else
            {
                List<PlayerRobotCardInfo> currentPlayerInfo = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList;

                for (int j = 0; j < currentPlayerInfo.Count; j++)
                {
                    for (int k = 0; k < structSupportCard.RobotNameList.Count; k++)
                    {
                        if (structSupportCard.RobotNameList[k].Equals(currentPlayerInfo[j].m_eRobotName))
                        {
                            GameProgressionController.Instance.BoostSupportCardNameList.Add(boostCardList[i]);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// True if any opponent robot in the current fight has DamageCard or NOT_ASSIGNED in either
    /// support slot; this triggers the power-card alert.
    /// </summary>
    private bool IsOpponentHavingSupportCard()
    {
        //checking if any one has support card 1 or 2 as damage card
        for (int i = 0; i < GameProgressionController.Instance.GetCurrentFightData().m_ListOpponenetRobotInfo.Count; i++)
        {
            StructOpponenetRobotInfo opponentInfo = GameProgressionController.Instance.GetCurrentFightData().m_ListOpponenetRobotInfo[i];
            if (opponentInfo.m_eSupportCard_1 == eOpponentSupportCard.DamageCard || opponentInfo.m_eSupportCard_1 == eOpponentSupportCard.NOT_ASSIGNED || opponentInfo.m_eSupportCard_2 == eOpponentSupportCard.DamageCard || opponentInfo.m_eSupportCard_2 == eOpponentSupportCard.NOT_ASSIGNED)
                return true;
        }
        return false;
    }

    /// <summary>
    /// True if any current player robot holds a health, damage or battery regeneration card; it
    /// chooses the text of the second power-card popup.
    /// </summary>
    private bool IsPlayerHavingSupportCard()
    {
        for (int i = 0; i < GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count; i++)
        {
            if (GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].isPlayerHaveThisTypeOfCard(eSupportCardType.Health) ||
                GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].isPlayerHaveThisTypeOfCard(eSupportCardType.Damage) ||
                GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].isPlayerHaveThisTypeOfCard(eSupportCardType.Battery_Regeneration))
                return true;
        }
        return false;
    }

    /// <summary>
    /// True if either support slot of any opponent robot holds a damage or health boost card; this
    /// triggers the boost alert.
    /// </summary>
    private bool IsOpponentBoosted()
    {
        for (int i = 0; i < GameProgressionController.Instance.GetCurrentFightData().m_ListOpponenetRobotInfo.Count; i++)
        {
            StructOpponenetRobotInfo opponentInfo = GameProgressionController.Instance.GetCurrentFightData().m_ListOpponenetRobotInfo[i];
            if (opponentInfo.m_eSupportCard_1 == eOpponentSupportCard.DamageBoostCard || opponentInfo.m_eSupportCard_1 == eOpponentSupportCard.HealthBoostCard 
                || opponentInfo.m_eSupportCard_2 == eOpponentSupportCard.DamageBoostCard || opponentInfo.m_eSupportCard_2 == eOpponentSupportCard.HealthBoostCard)
                return true;
        }
        return false;
    }

    //NEW METHOD CALLED BY MAIN MENU CONTROLLER WHEN DEVICE BACK BUTTON IS PRESSED
    public void DeviceBackKeyPressed()
    {
        // Ignored while the touch blocker is up, as it is during fight start and the defeat
        // animation. During a secondary alert the pending timed steps are cancelled first, and
        // back does nothing while the main tutorial runs.
        if (m_TouchBlockPanel.gameObject.activeSelf)
            return;

        if (Globals.m_eSecondaryFtue != eSecondaryFtue.NONE)
        {
            CancelInvoke("ShowOppPowerCardAlertMessage2");
            CancelInvoke("ShowOppBoostAlertMessage");
            CancelInvoke("ShowSynergyAlertMessage");
            CancelInvoke("ShowOppPowerCardAlertMessage1");
            CancelInvoke("ShowBoostFTueSwipe");
        }

        if (!Globals.IsFTUEActive)
            BackButtonPressed();
    }

    /// <summary>
    /// Hides the controls the tutorial must keep out of reach. ShowScreenItems is the inverse,
    /// except that it leaves the overclock blinking to ShowScreen.
    /// </summary>
    private void HideItemsinFTUE()
    {
        EditButton.gameObject.SetActive(false);
        RechargeButton.gameObject.SetActive(false);
        m_OverClockButton.gameObject.SetActive(false);
        FightButton.gameObject.SetActive(false);
        m_Topleft.gameObject.SetActive(false);
        m_SynergyPlayerSystem.gameObject.SetActive(false);
        m_SynergyPlayerSystemBg.gameObject.SetActive(false);
        m_SynergyOpponentSystem.gameObject.SetActive(false);
        m_SynergyOpponentSystemBg.gameObject.SetActive(false);
        m_OverClockBlinking.gameObject.SetActive(false);
    }

    private void ShowScreenItems()
    {
        EditButton.gameObject.SetActive(true);
        RechargeButton.gameObject.SetActive(true);
        if (Globals.BoostAlertShown == 1)
            m_OverClockButton.gameObject.SetActive(true);
        else
            m_OverClockButton.gameObject.SetActive(false);
        FightButton.gameObject.SetActive(true);
        m_Topleft.gameObject.SetActive(true);
        m_SynergyPlayerSystem.gameObject.SetActive(true);
        m_SynergyPlayerSystemBg.gameObject.SetActive(true);
        m_SynergyOpponentSystem.gameObject.SetActive(true);
        m_SynergyOpponentSystemBg.gameObject.SetActive(true);
    }

    /// <summary>
    /// During the main tutorial, hides the normal controls and, when the current checkpoint has no
    /// sub-state yet, calls checkpoint_1_1 or checkpoint_4_1. At checkpoint 5 it removes every
    /// TweenScale from the player grid cards and fixes the cards at 0.9 scale.
    /// </summary>
    private void ProcessFtue()
    {
        if (Globals.IsFTUEActive)
        {            
            HideItemsinFTUE();
            if (FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_1)
            {
                if (FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_NONE)
                    FtueController.Instance.checkpoint_1_1();
            }
            else if (FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_4)
            {
                if (FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_NONE)
                    FtueController.Instance.checkpoint_4_1();
            }
            else if (FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_5)
            {
                if (FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_NONE && PlayerGrid != null)
                {
                    for (int i = 0; i < PlayerGrid.childCount; i++)
                    {
                        TweenScale ts = PlayerGrid.GetChild(i).GetComponent<TweenScale>();
                        if (ts != null)
                        {
                            // Resetting and disabling first stops the tween from moving the card
                            // in the frame before Unity carries out the deferred Destroy.
                            ts.ResetToBeginning();
                            ts.enabled = false;
                            ts.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                            Destroy(ts);
                        }
                    }
                }
            }
        }
    }

    public void AnimateCardFtueRankUp()
    {
        m_PlayerGridManager.AnimateCardFtueRankUp();
    }

    /// <summary>
    /// Builds a preview object for an ad reward at 0.7 scale; the caller owns the new object.
    /// Reward types not listed return null.
    /// </summary>
    public GameObject GetRewardGO(AdmonetizationRewardStructure reward)
    {
        switch (reward.m_eRewardType)
        {
            case eRewardTypes.RobotCard:
                {                    
                    RobotCardHandler card = Globals.InstantiateBasicRobotCard(reward.m_eRobotCardName, null,eCardType.Basic ,false);
                    // A zero-sized collider keeps the preview card from taking touches.
                    card.gameObject.GetComponent<BoxCollider>().size = Vector3.zero;
                    card.transform.localScale = new Vector3(0.7f, 0.7f, 1);
                    return card.gameObject;
                }
            case eRewardTypes.SupportCard:
                {
                    GameObject card = Globals.InstantiateSuportCard(reward.m_eSupportCardName, null, eCardType.FIGHT_REWARD).gameObject;
                    card.transform.localScale = new Vector3(0.7f, 0.7f, 1);
                    
                    return card.gameObject;
                }
            case eRewardTypes.EnergyCard:
                {
                    // Energy, gold, digi and multiplier rewards share one prefab and change only
                    // its icon sprite and value label.
                    GameObject card = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/EnegyCardPopUp", typeof(GameObject)));
                    card.transform.Find("enengy_icon").GetComponent<UISprite>().spriteName = "batterydailyreward";
                    card.transform.Find("enegy_value").GetComponent<UILabel>().text = Globals.sym_energy + Globals.energy_color + reward.m_iQuantity.ToString()+"[-]";
                    card.transform.localPosition = Vector3.zero;
                    card.transform.localScale = new Vector3(0.7f, 0.7f, 1);
                    card.transform.rotation = Quaternion.identity;
                    return card;
                }
            case eRewardTypes.GoldPoint:
                {
                    GameObject card = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/EnegyCardPopUp", typeof(GameObject)));
                    card.transform.Find("enengy_icon").GetComponent<UISprite>().spriteName = "goldpoints_reward_01";
                    card.transform.Find("enegy_value").GetComponent<UILabel>().text = Globals.sym_gold_coin +Globals.gold_color +reward.m_iQuantity.ToString() + "[-]";
                    card.transform.localPosition = Vector3.zero;
                    card.transform.localScale = new Vector3(0.7f, 0.7f, 1);
                    card.transform.rotation = Quaternion.identity;
                    return card;
                }
            case eRewardTypes.DigiPoint:
                {
                    GameObject card = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/EnegyCardPopUp", typeof(GameObject)));
                    card.transform.Find("enengy_icon").GetComponent<UISprite>().spriteName = "digipoints_reward";
                    card.transform.Find("enegy_value").GetComponent<UILabel>().text = Globals.sym_silver_coin +Globals.silver_color + reward.m_iQuantity.ToString() + "[-]";
                    card.transform.localPosition = Vector3.zero;
                    card.transform.localScale = new Vector3(0.7f, 0.7f, 1);
                    card.transform.rotation = Quaternion.identity;
                    return card;
                }
            case eRewardTypes.Buff:
                {
                    BuffCardHandler buffcard = Globals.InstantiateBuffCard(reward.m_eBuffType, null, eCardType.POPUP);
					buffcard.transform.localScale = new Vector3(0.7f, 0.8f, 1);
                    return buffcard.gameObject;
                }
            case eRewardTypes.CoinMultiplier:
                {
                    GameObject card = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/EnegyCardPopUp", typeof(GameObject)));
                    card.transform.Find("enengy_icon").GetComponent<UISprite>().spriteName = "digipoints_reward";
                    // The percentage is (multiplier - 1) × 100, rounded by Convert.ToInt32, so 1.5
                    // shows 50% and 1.25 shows 25%.
                    card.transform.Find("enegy_value").GetComponent<UILabel>().text = Globals.silver_color +
                    System.Convert.ToInt32((reward.m_fCoinMultiplier - 1) * 100).ToString() + "% " + ScriptLocalization.Get("bonus_rw") + "[-]";
                    card.transform.localPosition = Vector3.zero;
                    card.transform.localScale = new Vector3(0.7f, 0.7f, 1); 
                    card.transform.rotation = Quaternion.identity;
                    return card;
                }
            case eRewardTypes.DamageMultiplier:
                {
                    GameObject card = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/EnegyCardPopUp", typeof(GameObject)));
                    card.transform.Find("enengy_icon").GetComponent<UISprite>().spriteName = "doubledamage";
                    card.transform.Find("enegy_value").GetComponent<UILabel>().text = Globals.silver_color +
                    System.Convert.ToInt32((reward.m_fDamageMultiplier - 1) * 100).ToString() + "% " + ScriptLocalization.Get("extra_dmg") + "[-]";
                    card.transform.localPosition = Vector3.zero;
                    card.transform.localScale = new Vector3(0.7f, 0.7f, 1);
                    card.transform.rotation = Quaternion.identity;
                    return card;
                }
            default: return null;
        }
    }

    /// <summary>
    /// Localised one-line description of an ad reward; unknown types give an empty string.
    /// </summary>
    public string GetRewardText(AdmonetizationRewardStructure reward)
    {
        string rewardStr = string.Empty;
        switch (reward.m_eRewardType)
        {
            case eRewardTypes.RobotCard:
                {
                    rewardStr = ScriptLocalization.Get(reward.m_eRobotCardName + "_name").ToUpper() + " " + ScriptLocalization.Get("robotcard_text");
                    break;
                }
            case eRewardTypes.SupportCard:
                {
                    rewardStr = GetSupportCardText(reward.m_eSupportCardName.ToString()) + " " + ScriptLocalization.Get("support_card_text");
                    break;
                }
            case eRewardTypes.EnergyCard:
                {
                    rewardStr = ScriptLocalization.Get("energycard_text");
                    break;
                }
            case eRewardTypes.GoldPoint:
                {
                    rewardStr = ScriptLocalization.Get("goldpoint_text");
                    break;
                }
            case eRewardTypes.DigiPoint:
                {
                    rewardStr = ScriptLocalization.Get("digipoint_text");
                    break;
                }
            case eRewardTypes.Buff:
                {
                    rewardStr = ScriptLocalization.Get(reward.m_eBuffType + "_title");
                    break;
                }
            case eRewardTypes.CoinMultiplier:
                {
                    rewardStr = string.Format(ScriptLocalization.Get("CoinsCard1_text"), (System.Convert.ToInt32((reward.m_fCoinMultiplier - 1) * 100).ToString() + "%"));
                    break;
                }
            case eRewardTypes.DamageMultiplier:
                {
                    rewardStr = string.Format(ScriptLocalization.Get("DamageCard_text"), (System.Convert.ToInt32((reward.m_fDamageMultiplier - 1) * 100).ToString() + "%"));
                    break;
                }
        }
        return rewardStr;
    }

    /// <summary>
    /// Names containing common map both variants 1 and 2 of a card type to one generic text filled
    /// with all_text. Other names must have the form &lt;robot&gt;_&lt;type&gt;: the part before
    /// the first underscore gives the &lt;robot&gt;_name key and the second part picks the text. A
    /// name without an underscore throws, and unknown types give an empty string.
    /// </summary>
    private string GetSupportCardText(string card_name)
    {
        string outCardText = string.Empty;

        if (card_name.Contains("common"))
        {
            switch (card_name)
            {
                case "common_HealthCard1":
                case "common_HealthCard2":
                    {
                        outCardText = string.Format(ScriptLocalization.Get("HealthCard_text"), ScriptLocalization.Get("all_text"));
                        break;
                    }
                case "common_DamageCard1":
                case "common_DamageCard2":
                    {
                        outCardText = string.Format(ScriptLocalization.Get("DamageCard_text"), ScriptLocalization.Get("all_text"));
                        break;
                    }
                case "common_XPCard1":
                case "common_XPCard2":
                    {
                        outCardText = string.Format(ScriptLocalization.Get("XPCard_text"), ScriptLocalization.Get("all_text"));
                        break;
                    }
                case "common_CoinsCard1":
                case "common_CoinsCard2":
                    {
                       outCardText = string.Format(ScriptLocalization.Get("CoinsCard1_text"), ScriptLocalization.Get("all_text"));
                        break;
                    }
               
            }
         }
        else
        {
            string[] split = card_name.Split('_');
            switch (split[1])
            {
                case "HealthCard":
                   {
                        outCardText = string.Format(ScriptLocalization.Get("HealthCard_text"), ScriptLocalization.Get(split[0] + "_name"));
                        break;
                   }
                case "DamageCard":
                   {
                        outCardText = string.Format(ScriptLocalization.Get("DamageCard_text"), ScriptLocalization.Get(split[0] + "_name"));
                        break;
                   }
                case "BatteryRegenCard":
                   {
                        outCardText = string.Format(ScriptLocalization.Get("BatteryRegenCard_text"), ScriptLocalization.Get(split[0] + "_name"));
                        break;
                   }
            }
        }
        return outCardText;
    }

	#region meter
	private void CalculatePointerValue()
	{
		//pointer rotation level
		//0 - 90 set to the points x = 50% it comaes to middle line, 
		//greater than 50%X side its fight , lesser than 50% its equal or easy

		float currentAPS = 0;
		float missionRank = 0;


		// The opponent side sums base Armor and Power, while the player side below sums current
		// values, so upgrades on the player robots move the needle.
		StructOpponentTeam currentEnemyTeam = GameProgressionController.Instance.GetOpponetRobotList(GameProgressionController.Instance.CurrentFightNumber);
		for (int i = 0; i < currentEnemyTeam.m_objOpponentRobotTeamList.Count; i++)
		{
			missionRank += currentEnemyTeam.m_objOpponentRobotTeamList[i].BaseAPS.Armor;
			missionRank += currentEnemyTeam.m_objOpponentRobotTeamList[i].BaseAPS.Power;
		}

		//player
		List<PlayerRobotCardInfo> currentPlayerInfo = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList;
		for (int i = 0; i < currentPlayerInfo.Count; i++)
		{
			currentAPS += currentPlayerInfo[i].CurrentAPS.Armor;
			currentAPS += currentPlayerInfo[i].CurrentAPS.Power;
		}

		float value;
		if (currentAPS > missionRank)
		{
			// Stronger player: the relative lead is halved and taken away from 0.5, so 1200
			// against 1000 gives 0.2, then 0.4. The floor of 0.07 also catches an opponent total
			// of zero, where the float division gives infinity.
			value = (currentAPS - missionRank) / missionRank;
			value = 0.5f - (value / 2f);
			if (value < 0.07f)
				value = 0.07f;
		}
		else if (currentAPS < missionRank)
		{
			// Weaker player: 800 against 1000 gives 0.25, then 0.625. The cap of 0.95 also covers
			// a player total of zero.
			value = (missionRank - currentAPS) / currentAPS;
			value = 0.5f + (value/2f);

			if (value > 0.95f)
				value = 0.95f;
		}
		else
		{
			value = 0.5f;
		}

		// A value between 0.07 and 0.95 maps to 45 - value × 90 degrees: 0.4 gives 9, equal totals
		// give 0 and 0.625 gives -11.25.
		m_pointerValue = value * 90;
		m_pointerValue = 45f-m_pointerValue;

        // The tween restarts from 45 degrees on every showing.
        DifficultyPointer.enabled = true; 
        DifficultyPointer.ResetToBeginning();
        DifficultyPointer.from = new Vector3(0, 0, 45f);
        DifficultyPointer.to = new Vector3(0, 0, m_pointerValue);
        DifficultyPointer.PlayForward();

	}
	#endregion
    #region Skip/ WatchVideo button
    void SkipFightBtnClicked(GameObject obj)
    {
    }

    void WatchVideoBtnClicked(GameObject obj)
    {
    }

    #endregion

    void FlipCardBtnClicked(GameObject obj)
    {
        // The flip button goes through the guarded opponent path, so the tutorial locks apply to
        // it.
        OpponentSupportCardButtonPressed();
    }


	#region Equalize
	/// <summary>
	/// Ranks both teams by health plus damage as read from the robot card handlers, converted to
	/// int with rounding. Example: player totals 300, 500 and 200 sort to 500, 300, 200, and
	/// opponent totals 450, 100 and 400 sort to 450, 400, 100. Only rank 1 is weaker (300 &lt;
	/// 400), so the method returns 1.
	/// </summary>
	private int ProcessEqualize()
	{
		m_NoOfEqualizeRobot = 0;
		for (int i = 0; i < GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count; i++)
		{
			m_EqualizePlayerIndex[i] = i;
			float playerhealth =  m_PlayerGridManager.m_playerRobotCardTransform[i].GetComponent<RobotCardHandler>().m_HealthTxt;
			float playerdamage = m_PlayerGridManager.m_playerRobotCardTransform[i].GetComponent<RobotCardHandler>().m_DamageTxt;
			float playertotal = playerhealth + playerdamage;
			m_EqualizePlayerAPS[i] = System.Convert.ToInt32(playertotal);
		}

		for (int i = 0; i < GameProgressionController.Instance.m_objCurrentOpponentRobotCardInfiList.Count; i++)
		{
			m_EqualizeOpponentIndex[i] = i;
			float opphealth = m_OpponentGridManager.m_opponentRobotCardTransform[i].GetComponent<RobotCardHandler>().m_HealthTxt;
			float oppdamage = m_OpponentGridManager.m_opponentRobotCardTransform[i].GetComponent<RobotCardHandler>().m_DamageTxt;
			float opptotal = opphealth + oppdamage;
			m_EqualizeOpponentAPS[i] = System.Convert.ToInt32(opptotal);
		}
        // Array.Sort with a second array moves each original slot index along with its total, in
        // ascending order; the reversals then put both arrays in descending order.
        Array.Sort(m_EqualizePlayerAPS, m_EqualizePlayerIndex);
        Array.Sort(m_EqualizeOpponentAPS, m_EqualizeOpponentIndex);
        Array.Reverse(m_EqualizePlayerAPS);
        Array.Reverse(m_EqualizePlayerIndex);
        Array.Reverse(m_EqualizeOpponentAPS);
        Array.Reverse(m_EqualizeOpponentIndex);

        if (m_EqualizePlayerAPS [0] < m_EqualizeOpponentAPS[0] )
            m_NoOfEqualizeRobot++;
		if (m_EqualizePlayerAPS[1] < m_EqualizeOpponentAPS[1])
			m_NoOfEqualizeRobot++;
		if (m_EqualizePlayerAPS[2] < m_EqualizeOpponentAPS[2])
			m_NoOfEqualizeRobot++;


        return m_NoOfEqualizeRobot;
    }

	/// <summary>
	/// For each weaker rank, passes the gap to the opponent robot at the same rank to the matched
	/// player robot, by its original slot, through EqualizedAPS.UpdateHealthAndDamage. For example,
	/// opponent 250/150 against player 180/120 passes 70 and 30. It relies on the order
	/// ProcessEqualize left in the arrays when the screen was shown.
	/// </summary>
	private void EqualizeRobot()
	{
		if (m_EqualizePlayerAPS[0] < m_EqualizeOpponentAPS[0])
		{
			float opphealth = m_OpponentGridManager.m_opponentRobotCardTransform[m_EqualizeOpponentIndex[0]].GetComponent<RobotCardHandler>().m_HealthTxt;
			float oppdamage = m_OpponentGridManager.m_opponentRobotCardTransform[m_EqualizeOpponentIndex[0]].GetComponent<RobotCardHandler>().m_DamageTxt;

			float playerhealth = m_PlayerGridManager.m_playerRobotCardTransform[m_EqualizePlayerIndex[0]].GetComponent<RobotCardHandler>().m_HealthTxt;
			float playerdamage = m_PlayerGridManager.m_playerRobotCardTransform[m_EqualizePlayerIndex[0]].GetComponent<RobotCardHandler>().m_DamageTxt;
            
			GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[m_EqualizePlayerIndex[0]].EqualizedAPS.UpdateHealthAndDamage(opphealth - playerhealth, oppdamage - playerdamage);
		}
		if (m_EqualizePlayerAPS[1] < m_EqualizeOpponentAPS[1])
		{
			float opphealth = m_OpponentGridManager.m_opponentRobotCardTransform[m_EqualizeOpponentIndex[1]].GetComponent<RobotCardHandler>().m_HealthTxt;
			float oppdamage = m_OpponentGridManager.m_opponentRobotCardTransform[m_EqualizeOpponentIndex[1]].GetComponent<RobotCardHandler>().m_DamageTxt;

			float playerhealth = m_PlayerGridManager.m_playerRobotCardTransform[m_EqualizePlayerIndex[1]].GetComponent<RobotCardHandler>().m_HealthTxt;
			float playerdamage = m_PlayerGridManager.m_playerRobotCardTransform[m_EqualizePlayerIndex[1]].GetComponent<RobotCardHandler>().m_DamageTxt;

			float tempHealth = opphealth - playerhealth;
			float tempDamage = oppdamage - playerdamage;

			GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[m_EqualizePlayerIndex[1]].EqualizedAPS.UpdateHealthAndDamage(tempHealth, tempDamage);
		}
		if (m_EqualizePlayerAPS[2] < m_EqualizeOpponentAPS[2])
		{
			float opphealth = m_OpponentGridManager.m_opponentRobotCardTransform[m_EqualizeOpponentIndex[2]].GetComponent<RobotCardHandler>().m_HealthTxt;
			float oppdamage = m_OpponentGridManager.m_opponentRobotCardTransform[m_EqualizeOpponentIndex[2]].GetComponent<RobotCardHandler>().m_DamageTxt;

			float playerhealth = m_PlayerGridManager.m_playerRobotCardTransform[m_EqualizePlayerIndex[2]].GetComponent<RobotCardHandler>().m_HealthTxt;
			float playerdamage = m_PlayerGridManager.m_playerRobotCardTransform[m_EqualizePlayerIndex[2]].GetComponent<RobotCardHandler>().m_DamageTxt;

			float tempHealth = opphealth - playerhealth;
			float tempDamage = oppdamage - playerdamage;
			GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[m_EqualizePlayerIndex[2]].EqualizedAPS.UpdateHealthAndDamage(tempHealth, tempDamage);
		}
		GameProgressionController.Instance.IsEqualizeActive = true; 
	}

	/// <summary>
	/// Offers two choices in an image popup, fighting as is (left) or equalizing for gold (right),
	/// and logs the offer with its cost and the player's current gold.
	/// </summary>
	private void EqualizeBtnClicked(GameObject obj)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        
		string[] btnText = new string[2];
        
		btnText[0] = ScriptLocalization.Get("fight_text") + "   " + Globals.sym_energy + GameProgressionController.Instance.GetCurrentLaddetData().m_iEnergyCost.ToString();        
		btnText[1] = ScriptLocalization.Get("equalize_text") + " $" + m_EqualizeCost;
        
		PopUpController.ButtonStates[] btnStates = new PopUpController.ButtonStates[2];
		

		// The portrait prefab is instantiated here and handed to the popup as its image.
		GameObject lauren_img = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/LaurenImage", typeof(GameObject)));

		string msg1 = ScriptLocalization.Get("equalize_popup_msg");
		string msg2 = string.Empty;

		PopUpController.Instance.ShowImgMsgPopUp(PopUpController.ButtonMode.WITH_LEFT_RIGHT_BUTTON, ScriptLocalization.Get("equalize_popup_header")
                                                     ,
		                                         msg1
		                                         ,msg2
		                                         , null, true, btnText, btnStates, lauren_img.transform, 1, EqualizePopup);

		string fightIndexForAnalytics = "T" + (int)GameProgressionController.Instance.CurrentTierNumber + "C" + GameProgressionController.Instance.CurrentLadderNumber + "F" + GameProgressionController.Instance.CurrentFightNumber;
        ZalreLiaManager.SendAnalyticsEvent("Equalize_Fight", fightIndexForAnalytics + ";;;;;;;;;;Sink" , "2", m_EqualizeCost.ToString(),SecureData.PlayerGameData.Instance.m_Wallet.GoldPoint.ToString());
    }

	/// <summary>
	/// Left fights without changes. Right needs a positive cost and enough gold: it spends the gold
	/// and applies EqualizeRobot before calling GoToFight, so the new values are in place before
	/// the screen is left.
	/// </summary>
	private void EqualizePopup(PopUpController.ButtonType buttonPressed, int btnType)
	{
        switch (buttonPressed)
        {
            //fight
            case PopUpController.ButtonType.LEFT:
                {
                    GoToFight();
                    break;
                }
            case PopUpController.ButtonType.RIGHT:
                {
                    if (m_EqualizeCost>0 && (int)SecureData.PlayerGameData.Instance.m_Wallet.GoldPoint >= m_EqualizeCost)
                    {
                        // The extra conversion report is sent only when that analytics service is
                        // enabled.
                        if (RGGameOfWhalesManager.IsGameOfWhalesEnable)
                        {
                            Dictionary<string, long> analyticsParam = new Dictionary<string, long>();
                            analyticsParam.Add("GOLD_POINTS", m_EqualizeCost);
                            analyticsParam.Add("EQUALIZE", -1);
                            RGGameOfWhalesManager.Converting("EQUALIZE_SCREEN", analyticsParam);
                        }

                        SecureData.PlayerGameData.Instance.m_Wallet.DecreaseCoinsByValue(m_EqualizeCost, ePurchaseType.GOLD_POINTS, eProcessType.SPENDED);
                        EqualizeRobot();
                        GoToFight();
                    }
                    else
                    {
				    	// Without enough gold, nothing is spent and the fight does not start; this
				    	// flag is set and the not-enough-gold popup is shown instead.
				    	Globals.SecretToBoostShown = 1;
                        string[] btnText = new string[1];
                        btnText[0] = ScriptLocalization.Get("ok_text").ToUpper();
                        PopUpController.ButtonStates[] btnStates = new PopUpController.ButtonStates[1];

                        PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, ScriptLocalization.Get("insufficient_gold_warning"),
                                               ScriptLocalization.Get("no_gold_msg"), false, btnText, btnStates, null);
                    }
                    break;
                }
        }
	}
	#endregion
}
