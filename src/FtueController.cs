/*
 * Runs a first-time tutorial made of numbered checkpoints, each split into sub-states, by showing
 * menu and in-game overlays, pushing menu screens and setting the player's tier, ladder and fight.
 * ProcessCheckPoint picks one handler per checkpoint, and that handler switches on the current
 * sub-state. Timed follow-ups are scheduled by method name with Invoke and cancelled by name with
 * CancelInvoke. The menu and in-game controllers must be handed in before handlers that use them
 * run. When dialog typing finishes, a static event adds extra steps.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;

public class FtueController : MonoBehaviour
{
    /// <summary>
    /// Backing store for m_FtueCheckPoint; ObscuredInt keeps the value encoded in memory, and it
    /// should be written through the property so the copy in ObscuredPrefs stays in step.
    /// </summary>
    private ObscuredInt ftueCheckPoint;
    /// <summary>
    /// Current sub-step inside the checkpoint, read by every handler. Unlike the checkpoint it is
    /// not written to prefs on change; it is persisted only when SaveToPrefs runs.
    /// </summary>
    public FTUE_CHECKPOINT_STATES m_FtueCheckPointStates;
    public FTUE_CHECKPOINT_ANIM_STATES m_FtueCheckPointAnimStates;
	public MainMenuContoller m_MainMenuController;
    /// <summary>
    /// Set by SetInGameController; IntroduceExtraPlayers and IntroduceSPBar reach the HUD through
    /// it.
    /// </summary>
    private InGameController m_InGameController;
    public FtueIngame m_FtueIngame;
    public FtueMenu m_FtueMenu;
    /// <summary>
    /// Cleared by ProcessIngameNextState; nothing in this class sets it back to true.
    /// </summary>
    public bool bInGameStateReady;
    public bool IsReadyToAct = true;
    public float MessageWaitTime = 1.75f;
    /// <summary>
    /// Delay in seconds before DelayChangeState or CloseIngameFtueDialog fires after an
    /// introduction or a completed task.
    /// </summary>
    public float IntroductionTime = 1.0f;
    /// <summary>
    /// Filled only by the Instance getter; a FtueController created any other way is not recorded
    /// here.
    /// </summary>
    static FtueController instance = null;

    public FtueController()
    {
        
    }

    ~FtueController()
    {
        
    }

    /// <summary>
    /// Returns the shared instance, creating its GameObject on first use.
    /// </summary>
    public static FtueController Init() {
        return Instance;
    }

    /// <summary>
    /// Listening only while enabled keeps the static typing event from calling into a disabled or
    /// destroyed component; OnDisable removes the same handler.
    /// </summary>
    private void OnEnable()
    {
        PlayTypeEffect.TextFinished += TypingFinished;
    }

    private void OnDisable()
    {
        PlayTypeEffect.TextFinished -= TypingFinished;
    }

    /// <summary>
    /// Restores only the checkpoint from ObscuredPrefs and restarts its sub-state at
    /// CHECKPOINT_STATES_1. If Start runs afterwards and finds saved "FtueData", LoadFromPrefs
    /// replaces both values.
    /// </summary>
    public void LoadOnLaunch()
    {
        // A missing key yields the default int, which is then cast to whichever checkpoint has
        // that value.
        ftueCheckPoint = (ObscuredInt)ObscuredPrefs.GetInt("FTUECheckPoint");

        m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_1;
    }
    
    /// <summary>
    /// Every assignment is written to ObscuredPrefs at once, so a restart resumes at the last
    /// checkpoint set here, even when the sub-state was never saved.
    /// </summary>
    public FTUE_CHECKPOINT m_FtueCheckPoint
    {
        get
        {
            return (FTUE_CHECKPOINT)((int) ftueCheckPoint);
        }
        set
        {
            ftueCheckPoint = (ObscuredInt)(int)value;
            ObscuredPrefs.SetInt("FTUECheckPoint", (int)ftueCheckPoint);
        }
    }

    /// <summary>
    /// Lazily creates a new GameObject named "FtueController" carrying this component. The getter
    /// does not search the scene for an existing one.
    /// </summary>
    public static FtueController Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject managers = null;
                if (managers == null)
                {
                    managers = new GameObject();
                    managers.name = "FtueController";
                    instance = managers.AddComponent<FtueController>();
                }
            }

            return instance;
        }
    }

	/// <summary>
	/// GameObject.Find only returns active objects, so the "FtueMenu" object must be active in the
	/// scene when this runs. Its anchors are reset first; it is then switched off when the tutorial
	/// is not active.
	/// </summary>
	public void SetMenuController(MainMenuContoller ptr)
	{
		m_MainMenuController = ptr;

        m_FtueMenu = GameObject.Find("FtueMenu").GetComponent<FtueMenu>();

        m_FtueMenu.gameObject.transform.GetComponent<FtueAnchorReset>().ResetAnchors();

        if(!Globals.IsFTUEActive)
        {
            m_FtueMenu.gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// Same lookup rule as SetMenuController. The in-game overlay stays on if either the tutorial
    /// is active or this is the first fight, and is hidden only when both are false.
    /// </summary>
    public void SetInGameController(InGameController ptr)
    {
        m_InGameController = ptr;
        m_FtueIngame = GameObject.Find("FtueIngame").GetComponent<FtueIngame>();

        if (!Globals.IsFTUEActive)
            if(!Globals.m_IsFirstFight)
                m_FtueIngame.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs IntroductionTime seconds after a HUD introduction and moves 4 to 4A or 6 to 6A. It only
    /// changes the sub-state and closes the dialog; the 4A or 6A content appears the next time
    /// ProcessCheckPoint runs.
    /// </summary>
    void DelayChangeState()
    {
        if (m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4)
        {
            m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4A;
        }
        else if (m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_6)
        {
            m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_6A;
        }

        CloseIngameFtueDialog();
    }

    public void CloseIngameFtueDialog()
    {
        m_FtueIngame.CloseDialog();
    }

    /// <summary>
    /// Entry point for showing the current step. Cancelling ProcessMenuCTAEvent first stops a
    /// highlight scheduled for the previous step by TypingFinished from firing on the new one.
    /// Checkpoints outside 0–5 fall through and do nothing.
    /// </summary>
    public void ProcessCheckPoint()
    {
        IsReadyToAct = true;

        CancelInvoke("ProcessMenuCTAEvent");

        switch (m_FtueCheckPoint)
        {
            case FTUE_CHECKPOINT.CHECKPOINT_0:
                ProcessCheckPointStates0();
                break;
            case FTUE_CHECKPOINT.CHECKPOINT_1:
                ProcessCheckPointStates1();
                break;
            case FTUE_CHECKPOINT.CHECKPOINT_2:
                ProcessCheckPointStates2();
                break;
            case FTUE_CHECKPOINT.CHECKPOINT_3:
                ProcessCheckPointStates3();
                break;
            case FTUE_CHECKPOINT.CHECKPOINT_4:
                ProcessCheckPointStates4();
                break;
            case FTUE_CHECKPOINT.CHECKPOINT_5:
                ProcessCheckPointStates5();
                break;
        }
    }

    /// <summary>
    /// Indexes AnimTransCTA by the integer value of the sub-state read when the call fires, not
    /// when it was scheduled. The array needs an entry at every sub-state value that schedules it.
    /// </summary>
    void ProcessInGameCTAEvent()
    {
        m_FtueIngame.AnimTransCTA[(int)m_FtueCheckPointStates].gameObject.SetActive(true);
    }

    /// <summary>
    /// Menu counterpart of the in-game highlight. FtueMenu chooses what to show from the checkpoint
    /// and sub-state current at firing time.
    /// </summary>
    void ProcessMenuCTAEvent()
    {
        m_FtueMenu.MakeStateCTAActive(m_FtueCheckPoint, m_FtueCheckPointStates);
    }

    /// <summary>
    /// Checkpoint 0 covers the first fight. Cancelling the in-game highlight and hiding every
    /// animation and the skip button clears what the previous sub-state left. Only state 1 and
    /// CHECKPOINT_MAX work without m_FtueIngame; the other cases use it directly and require
    /// SetInGameController to have run.
    /// </summary>
    void ProcessCheckPointStates0()
    {
        CancelInvoke("ProcessInGameCTAEvent");
        if (m_FtueIngame != null)
        {
            m_FtueIngame.HideAllAnimTransform();
            m_FtueIngame.HideSkipButton();
        }

        switch (m_FtueCheckPointStates)
        {
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_1:
                {
                    // Puts the player at tier 0, ladder 0, fight 0 before loading Tier1 data, so
                    // the tier selection screen opens on the first fight.
                    SecureData.PlayerGameData.Instance.m_PlayingTier = 0;
                    SecureData.PlayerGameData.Instance.m_PlayingLadder = 0;
                    SecureData.PlayerGameData.Instance.m_CurrentFight = 0;
                    GameProgressionController.Instance.LoadTierData(eTiers.Tier1);
                    GameProgressionController.Instance.UpdateCurrentLadderData(0);

                    m_MainMenuController.PushScreen("tier_selection_screen", null, false);
                    m_MainMenuController.PlayTierIntroAnim();
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2:
                {
                    m_FtueIngame.ShowFtueTaskDialog(ScriptLocalization.Get("CHECKPOINT_0_2"), 1);
                    m_FtueIngame.AnimTrans[1].gameObject.SetActive(true);
                    Invoke("ProcessInGameCTAEvent", 2.0f);
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2A:
                {
                    m_FtueIngame.ShowSkipButton();
                    m_FtueIngame.ShowFtueTaskDialog(ScriptLocalization.Get("CHECKPOINT_0_2A"), 4);
                    m_FtueIngame.AnimTrans[2].gameObject.SetActive(true);
                    Invoke("ProcessInGameCTAEvent", 1.0f);
                }
                break;

            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3:
                {
                    m_FtueIngame.ShowFtueTaskDialog(ScriptLocalization.Get("CHECKPOINT_0_3"), 1);
                    m_FtueIngame.AnimTrans[3].gameObject.SetActive(true);
                    Invoke("ProcessInGameCTAEvent", 1.0f);
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3A:
                {
                    m_FtueIngame.ShowSkipButton();
                    m_FtueIngame.ShowFtueTaskDialog(ScriptLocalization.Get("CHECKPOINT_0_3A"), 3);
                    m_FtueIngame.AnimTrans[4].gameObject.SetActive(true);
                    Invoke("ProcessInGameCTAEvent", 1.0f);
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4:
                {
                    m_FtueIngame.ShowFtueTaskDialog(ScriptLocalization.Get("CHECKPOINT_0_4"), 0);
                    Invoke("IntroduceExtraPlayers", 1.0f);
                    Invoke("ProcessInGameCTAEvent", 1.0f);
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4A:
                {
                    m_FtueIngame.ShowFtueTaskDialog(ScriptLocalization.Get("CHECKPOINT_0_4A"), 1);
                    m_FtueIngame.AnimTrans[6].gameObject.SetActive(true);
                    Invoke("ProcessInGameCTAEvent", 1.0f);
                }
                break;

            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_5:
                {
                    m_FtueIngame.ShowSkipButton();
                    m_FtueIngame.ShowFtueTaskDialog(ScriptLocalization.Get("CHECKPOINT_0_5"), 1);
                    m_FtueIngame.AnimTrans[7].gameObject.SetActive(true);
                    Invoke("ProcessInGameCTAEvent", 1.0f);
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_6:
                {
                    m_FtueIngame.ShowFtueTaskDialog(ScriptLocalization.Get("CHECKPOINT_0_6"), 0);
                    Invoke("IntroduceSPBar", 1.0f);
                    Invoke("ProcessInGameCTAEvent", 1.0f);
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_6A:
                {
                    m_FtueIngame.ShowFtueTaskDialog(ScriptLocalization.Get("CHECKPOINT_0_6A"), 1);
                    m_FtueIngame.AnimTrans[8].gameObject.SetActive(true);
                    Invoke("ProcessInGameCTAEvent", 1.0f);
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_7:
                {
                    m_FtueIngame.ShowFtueTaskDialog(ScriptLocalization.Get("CHECKPOINT_0_7"), 1);
                    m_FtueIngame.AnimTrans[10].gameObject.SetActive(true);
                    Invoke("ProcessInGameCTAEvent", 0.1f);
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_8:
                {
                    m_FtueIngame.ShowFtueTaskDialog(ScriptLocalization.Get("CHECKPOINT_0_8"), 1);
                    m_FtueIngame.AnimTrans[11].gameObject.SetActive(true);
                    Invoke("ProcessInGameCTAEvent", 1.0f);
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_9:
                {
                    m_FtueIngame.ShowFtueTaskDialog(ScriptLocalization.Get("CHECKPOINT_0_9"), 1);
                    m_FtueIngame.AnimTrans[12].gameObject.SetActive(true);
                    Invoke("ProcessInGameCTAEvent", 0.1f);
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_10:
                {
                    m_FtueIngame.ShowFtueTaskDialog(ScriptLocalization.Get("CHECKPOINT_0_10"), 1);
                    m_FtueIngame.AnimTrans[13].gameObject.SetActive(true);
                    Invoke("ProcessInGameCTAEvent", 1.0f);
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_11:
                {
                    m_FtueIngame.ShowFtueTaskDialog(ScriptLocalization.Get("CHECKPOINT_0_11"), 1);
                    m_FtueIngame.AnimTrans[14].gameObject.SetActive(true);
                    Invoke("ProcessInGameCTAEvent", 0.1f);
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_MAX:
                {
                    if (m_FtueMenu != null)
                    {
                        m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_0, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_0_1_3, true);
                        m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_0, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_0_1_4, false);
                        m_FtueMenu.HideBG();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Scheduled from sub-state 4. It needs m_InGameController from SetInGameController.
    /// </summary>
    void IntroduceExtraPlayers()
    {
        m_InGameController.m_objHUDScreen.IntroducePlayers();
        Invoke("DelayChangeState", IntroductionTime);
    }

    void IntroduceSPBar()
    {
        m_InGameController.m_objHUDScreen.IntroduceSpBar();
        Invoke("DelayChangeState", IntroductionTime);
    }

    /// <summary>
    /// Checkpoint 1 sets up fight 1 in state 1 and otherwise drives menu overlays. Sub-states
    /// without a case here do nothing.
    /// </summary>
    void ProcessCheckPointStates1()
    {
        

        if (m_FtueIngame != null)
        {
            m_FtueIngame.HideAllAnimTransform();
        }

        switch (m_FtueCheckPointStates)
        {
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_1:
                {
                    // Same tier and ladder reset as checkpoint 0, but at fight 1, and it goes
                    // straight to the prefight screen.
                    SecureData.PlayerGameData.Instance.m_PlayingTier = 0;
                    SecureData.PlayerGameData.Instance.m_PlayingLadder = 0;
                    SecureData.PlayerGameData.Instance.m_CurrentFight = 1;
                    GameProgressionController.Instance.LoadTierData(eTiers.Tier1);
                    GameProgressionController.Instance.UpdateCurrentLadderData(0);

                    m_MainMenuController.PushScreen("prefight_screen", null, false);
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2:
                {
                    m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_1, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_1_2_1, true);
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3:
                {
                    m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_1, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_1_3_1, true);
                    m_MainMenuController.PushScreen("shop_screen", null, false);
                    m_FtueMenu.HideBG();
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4:
                {
                    m_FtueMenu.MakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_1, FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4);
                    m_FtueMenu.HideBG();
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4A:
                {
                    m_FtueMenu.MakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_1, FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4A);
                    m_FtueMenu.HideBG();
                }
                break;
        }
    }

    /// <summary>
    /// Checkpoint 2 walks the prefight and edit team screens. Sub-states without a case do nothing.
    /// </summary>
    void ProcessCheckPointStates2()
    {
        
        if (m_FtueIngame != null)
        {
            m_FtueIngame.HideAllAnimTransform();
        }

        switch (m_FtueCheckPointStates)
        {
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_1:
                {
                    SecureData.PlayerGameData.Instance.m_PlayingTier = 0;
                    SecureData.PlayerGameData.Instance.m_PlayingLadder = 0;
                    SecureData.PlayerGameData.Instance.m_CurrentFight = 1;
                    GameProgressionController.Instance.LoadTierData(eTiers.Tier1);
                    GameProgressionController.Instance.UpdateCurrentLadderData(0);

                    m_MainMenuController.PushScreen("prefight_screen", null, false);
                    m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_2, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_2_1_1, true);
                    m_FtueMenu.HideBG();
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2:
                {
                    m_MainMenuController.PushScreen("edit_team_screen", null, false);
                    m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_2, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_2_2_1, true);
                    m_FtueMenu.HideBG();
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3:
                {
                    // The 0.5 s delay lets the edit team screen, pushed in the previous sub-state,
                    // respond before its touch input is blocked.
                    Invoke("BlockInputOnEditScreen", 0.5f);
                    m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_2,FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_2_3_1, true);
                    m_FtueMenu.HideBG();
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4A:
                {
                    m_FtueMenu.MakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_2, FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4A);
                    m_MainMenuController.PushScreen("prefight_screen", null, false);
                    m_FtueMenu.HideBG();
                }
                break;
        }
    }

    /// <summary>
    /// Checkpoint 3 has a single step that returns to the prefight screen at fight 1.
    /// </summary>
    void ProcessCheckPointStates3()
    {
        
        if (m_FtueIngame != null)
        {
            m_FtueIngame.HideAllAnimTransform();
        }

        switch (m_FtueCheckPointStates)
        {
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_1:
                {
                    SecureData.PlayerGameData.Instance.m_PlayingTier = 0;
                    SecureData.PlayerGameData.Instance.m_PlayingLadder = 0;
                    SecureData.PlayerGameData.Instance.m_CurrentFight = 1;
                    GameProgressionController.Instance.LoadTierData(eTiers.Tier1);
                    GameProgressionController.Instance.UpdateCurrentLadderData(0);

                    m_MainMenuController.PushScreen("prefight_screen", null, false);
                    m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_3, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_3_1_1, true);
                    m_FtueMenu.HideBG();
                }
                break;
        }
    }

    /// <summary>
    /// Checkpoint 4 moves the player to fight 2. The menu overlays for states 2 and 3 assume the
    /// menu scene is loaded.
    /// </summary>
    void ProcessCheckPointStates4()
    {
        
        if (m_FtueIngame != null)
        {
            m_FtueIngame.HideAllAnimTransform();
        }

        switch (m_FtueCheckPointStates)
        {
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_1:
                {
                    SecureData.PlayerGameData.Instance.m_PlayingTier = 0;
                    SecureData.PlayerGameData.Instance.m_PlayingLadder = 0;
                    SecureData.PlayerGameData.Instance.m_CurrentFight = 2;
                    GameProgressionController.Instance.LoadTierData(eTiers.Tier1);
                    GameProgressionController.Instance.UpdateCurrentLadderData(0);

                    m_MainMenuController.PushScreen("prefight_screen", null, false);
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2:
                {
                    // The first call passes true and the second false for two animation states of
                    // the same step. What the flag does is decided inside FtueMenu.
                    m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_4, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_4_2_1 , true);
                    m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_4, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_4_2_2, false);
                }
                break;
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3:
                {
                    m_FtueMenu.MakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_4, FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3);
                }
                break;
        }
    }

    /// <summary>
    /// Here the overlay state is set before the prefight screen is pushed, the reverse of
    /// checkpoints 2 and 3.
    /// </summary>
    void ProcessCheckPointStates5()
    {
        
        if (m_FtueIngame != null)
        {
            m_FtueIngame.HideAllAnimTransform();
        }

        switch (m_FtueCheckPointStates)
        {
            case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_1:
                {
                    SecureData.PlayerGameData.Instance.m_PlayingTier = 0;
                    SecureData.PlayerGameData.Instance.m_PlayingLadder = 0;
                    SecureData.PlayerGameData.Instance.m_CurrentFight = 2;
                    GameProgressionController.Instance.LoadTierData(eTiers.Tier1);
                    GameProgressionController.Instance.UpdateCurrentLadderData(0);

                    m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_5, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_5_1_1, true);
                    m_MainMenuController.PushScreen("prefight_screen", null, false);
                }
                break;
        }
    }

    public void ShowIndicatingImage()
    {

    }

    /// <summary>
    /// Scheduled from checkpoint 2 state 3; it needs m_MainMenuController.
    /// </summary>
    void BlockInputOnEditScreen()
    {
        m_MainMenuController.BlockTouchInEditTeamInFtue();
    }

    /// <summary>
    /// Marks an in-game task as done: it shows the completion dialog and clears the animations at
    /// once, then closes the dialog after IntroductionTime.
    /// </summary>
    public void ProcessIngameNextState(float time = 2.0f)
    {
        // Written through Instance, so it sets the field on the shared object even when this
        // method is called on another one.
        Instance.bInGameStateReady = false;
        m_FtueIngame.ShowCompletedFtueTaskDialog();

        m_FtueIngame.HideAllAnimTransform();

        Invoke("CloseIngameFtueDialog", IntroductionTime);
    }

    /// <summary>
    /// Keeping the object across scene loads lets one controller keep the checkpoint state between
    /// menu and fight scenes.
    /// </summary>
    void Start()
    {
        DontDestroyOnLoad(gameObject);

        // Restores both checkpoint and sub-state from the combined "FtueData" string when present;
        // otherwise the values from LoadOnLaunch or the field defaults stay.
        LoadFromPrefs();

        GameObject UI_ROOT = GameObject.FindGameObjectWithTag("UI_ROOT");

        transform.localPosition = Vector3.zero;
        // Zero scale collapses this object and anything parented under it to nothing on screen.
        transform.localScale = new Vector3(0, 0, 0);
        transform.rotation = Quaternion.identity;
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        
    }

    public void Print()
    {
        
    }

    /// <summary>
    /// Reads the "checkpoint|||state" string written by SaveToPrefs. For example, "1|||2" sets the
    /// checkpoint with value 1 and the sub-state with value 2. It returns true only when at least
    /// two parts exist, and any extra parts are ignored.
    /// </summary>
    public bool LoadFromPrefs()
    {
        string FtueDataPrefsKey = "FtueData";
        if (PlayerPrefs.HasKey(FtueDataPrefsKey))
        {
            var data = PlayerPrefs.GetString(FtueDataPrefsKey);
            
            var parseArray = new[] { "|||" };
            var splitStrings = data.Split(parseArray, StringSplitOptions.None);
            if (splitStrings != null && splitStrings.Length > 1)
            {
                // Assigning through the property also rewrites "FTUECheckPoint" in ObscuredPrefs,
                // keeping the two stores in step. A part that is not an integer makes
                // Convert.ToInt32 throw, and the exception goes to the caller.
                m_FtueCheckPoint = (FTUE_CHECKPOINT)Convert.ToInt32(splitStrings[0].Trim());
                m_FtueCheckPointStates = (FTUE_CHECKPOINT_STATES)Convert.ToInt32(splitStrings[1].Trim());

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Writes the enum values as integers joined by "|||", for example checkpoint 3 and state 1
    /// become "3|||1". This is the format LoadFromPrefs splits.
    /// </summary>
    public override string ToString()
    {
        var psString = string.Format("{0}|||{1}", (int)m_FtueCheckPoint, (int)m_FtueCheckPointStates);
        if (psString != null && psString.Length > 1)
        {
            return psString;
        }

        return string.Empty;
    }

    /// <summary>
    /// Saves checkpoint and sub-state together under "FtueData", so they can be restored as a pair
    /// on the next Start.
    /// </summary>
    public void SaveToPrefs()
    {
        var FtueDataPrefsKey = "FtueData";
        string ftuetToString = ToString();
        if(ftuetToString != null)
            PlayerPrefs.SetString(FtueDataPrefsKey, ftuetToString);
    }

    /// <summary>
    /// Handler for the static typing event. It needs both menu references and does nothing in the
    /// in-game scene before they are set. Pairs are tested in order and the first match wins;
    /// unlisted pairs do nothing. Any ProcessMenuCTAEvent it schedules is cancelled if
    /// ProcessCheckPoint runs first.
    /// </summary>
    public void TypingFinished()
    {
        if(m_FtueMenu == null)
            return;

        if(m_MainMenuController == null)
            return;

        if (m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_0 && m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_0)
        {
            m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_0, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_0_1_2, false);
        }
        else if(m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_1 && m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_0)
        {
            // For checkpoint 1 state 0, the highlight appears 1.0 s after the text finishes.
            Invoke("ProcessMenuCTAEvent", 1.0f);
            m_FtueMenu.HideBG();
        }
        else if(m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_1 && m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2)
        {
            m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_1, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_1_2_2, false);
            Invoke("ProcessMenuCTAEvent", 1.0f);
            m_FtueMenu.HideBG();
        }
        else if(m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_2 && m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_0)
        {
            m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_2, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_2_1_2, false);
            Invoke("ProcessMenuCTAEvent", 1.0f);
            m_FtueMenu.HideBG();
        }
        else if (m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_2 && m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2)
        {
            m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_2, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_2_2_2, false);
            m_FtueMenu.HideBG();
        }
        else if (m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_3 && m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_0)
        {
            m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_3, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_3_1_2, false);
            m_FtueMenu.HideBG();
        }
        else if (m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_2 && m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3)
        {
            m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_2, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_2_3_2, false);
            // A 0.1 s delay here, against 1.0 s in the other menu cases, brings the edit screen
            // highlight up almost at once.
            Invoke("ProcessMenuCTAEvent", 0.1f);
            m_FtueMenu.HideBG();
        }
        else if (m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_4 && m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_0)
        {
            m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_4, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_4_1_2, false);
            m_MainMenuController.AnimateCardFtueRankUpinPrefight();
        }
        else if (m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_4 && m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2)
        {
            m_MainMenuController.AnimateFtueUpgradeBtnInUpgradeScreen();
        }
        else if (m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_5 && m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_0)
        {
            m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_5, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_5_1_2, false);
        }
        
    }

    /// <summary>
    /// Acts only while the tutorial is active at checkpoint 0, sub-state 0. Calls in any other
    /// state are ignored.
    /// </summary>
    public void checkpoint_0_1a()
    {
        if (Globals.IsFTUEActive && m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_0 && m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_0)
        {
            m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_0, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_0_1_1, false);
        }
    }

    /// <summary>
    /// Has no checkpoint or null checks, so it needs m_FtueMenu set by SetMenuController.
    /// </summary>
    public void checkpoint_1_1()
    {
        m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_1, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_1_1_1, true);
    }

    /// <summary>
    /// Has no checkpoint or null checks, so it needs m_FtueMenu set by SetMenuController.
    /// </summary>
    public void checkpoint_4_1()
    {
        m_FtueMenu.NewMakeStateActive(FTUE_CHECKPOINT.CHECKPOINT_4, FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_4_1_1, false);
    }
}
