/*
 * Runs the in-fight pause menu: showing it pauses game state, HUD timer and post-processing, and a
 * row of buttons switches between resume, quest, sound-setting, help and quit panels by toggling
 * their root objects. Start must run GetAllHandler first so every button, slider and grid
 * reference exists before any handler fires. curPauseSubMenuType records which panel is open, and
 * DeviceBackKeyPressed reads it to choose between returning to the button row and resuming play.
 * Resuming goes through ResumeLevel, and quitting goes through GotoMainMenu, which loads the
 * loading scene toward a menu chosen from the game mode.
 */
using UnityEngine;

public class PauseScreen : BaseScreen, IScreen
{
    private InGameController m_objInGameControllerHandle;
    /// <summary>
    /// Set to PAUSE_MENU by ShowScreen, to a sub-panel type by ShowPauseSubScreen, and back to NONE
    /// by ResumeLevel; the device back key does nothing while it is NONE.
    /// </summary>
    public ePauseSubMenuTypes curPauseSubMenuType = ePauseSubMenuTypes.NONE;

    [SerializeField]
    private GameObject button_root;
    [SerializeField]
    private GameObject resume_root;
    [SerializeField]
    private GameObject quest_root;
    [SerializeField]
    private GameObject setting_root;
    [SerializeField]
    private GameObject Help_root;
    [SerializeField]
    private GameObject quit_root;
    [SerializeField]
    private GameObject itemPrefText;
    [SerializeField]
    private GameObject itemPrefSprite;
    [SerializeField]
    private GameObject rootHelp;
    /// <summary>
    /// Holds the last help entry created by ReadInfo; it is overwritten on every entry.
    /// </summary>
    private GameObject _go;

    UIButton buttonResume;
    UIButton buttonQuest;
    UIButton buttonSetting;
    UIButton buttonHelp;
    UIButton buttonQuit;
    UIGrid m_grid;
    UIButton m_SettingBackButton;
    UIButton m_QuestBackButton;
    UIButton m_HelpBackButton;
    UIButton m_CloseButton;
    UISlider m_SoundMusicSetting;
    UISlider m_SoundSfxcSetting;
    UIToggle m_Damage;
    Transform m_BgRect;
    UIGrid quest_grid;
    UILabel no_quest_text;
    private ButtonClickType m_CurrentSubScreen;
    /// <summary>
    /// These values are written into each button's methodIndex, but ShowPauseSubScreen picks its
    /// branch from the clicked object's name rather than from these numbers.
    /// </summary>
    public enum ButtonClickType
    {
        buttons = 1,
        resume = 2,
        quest = 2,
        setting = 3,
        help = 4,
        quit = 5
    }

    void Start()
    {
        // The base start must run before the lookups below, which search under m_Center.
        base.Start();
        // Stores the playlist controller that ResumeLevel, GotoMainMenu and the quit branch use
        // later to resume or change music.
        GameProgressionController.Instance.m_controller = PlaylistController.InstanceByName("PlaylistController");
        // Wires every reference first; the slider and toggle assignments below would otherwise
        // find nothing.
        GetAllHandler();
        if (m_SoundMusicSetting != null)
        {
            // Restores the saved music and effects volumes into the sliders, and applies the
            // effects volume to the in-game SFX bus at once, so the mix matches the saved setting
            // before the menu is first opened.
            m_SoundMusicSetting.value = SecureData.PlayerGameData.Instance.m_SettingData.m_TheamSound;
        }
        if (m_SoundSfxcSetting != null)
        {
            m_SoundSfxcSetting.value = SecureData.PlayerGameData.Instance.m_SettingData.m_EventSound;
            MasterAudio.SetBusVolumeByName("InGameSFX", m_SoundSfxcSetting.value);
        }
        m_Damage.value = Globals.bIsDamageButtonTick;
    }

    /// <summary>
    /// Get all handler for this screen
    /// </summary>
    public void GetAllHandler()
    {
        // Assumes an object named ingame_menu carrying an InGameController exists in the scene;
        // the pause and resume calls for the HUD timer go through this handle.
        m_objInGameControllerHandle = GameObject.Find("ingame_menu").GetComponent<InGameController>();

        buttonResume = Utility.FindTransform(m_Center, "1_Resume").gameObject.GetComponent<UIButton>();
        buttonQuest = Utility.FindTransform(m_Center, "2_Quest").gameObject.GetComponent<UIButton>();
        buttonSetting = Utility.FindTransform(m_Center, "3_Setting").gameObject.GetComponent<UIButton>();
        buttonHelp = Utility.FindTransform(m_Center, "4_Help").gameObject.GetComponent<UIButton>();
        buttonQuit = Utility.FindTransform(m_Center, "5_Quit").gameObject.GetComponent<UIButton>();
        m_SoundMusicSetting = Utility.FindTransform(m_Center, "SliderMusic").gameObject.GetComponent<UISlider>();
        m_SoundSfxcSetting = Utility.FindTransform(m_Center, "SliderSfx").gameObject.GetComponent<UISlider>();
        // The buttons' shared parent grid is kept so hidden buttons can be closed up by
        // repositioning it.
        m_grid = buttonQuit.transform.parent.GetComponent<UIGrid>();

        // For an int-backed enum, GetHashCode returns the underlying value, so methodIndex gets
        // the enum's number.
        buttonResume.methodIndex = PauseScreen.ButtonClickType.resume.GetHashCode();
        UIEventListener.Get(buttonResume.gameObject).onClick += OnClick;

        buttonQuest.methodIndex = PauseScreen.ButtonClickType.quest.GetHashCode();
        UIEventListener.Get(buttonQuest.gameObject).onClick += OnClick;

        buttonSetting.methodIndex = PauseScreen.ButtonClickType.setting.GetHashCode();
        UIEventListener.Get(buttonSetting.gameObject).onClick += OnClick;

        buttonHelp.methodIndex = PauseScreen.ButtonClickType.help.GetHashCode();
        UIEventListener.Get(buttonHelp.gameObject).onClick += OnClick;

        buttonQuit.methodIndex = PauseScreen.ButtonClickType.quit.GetHashCode();
        UIEventListener.Get(buttonQuit.gameObject).onClick += OnClick;

        // All three back buttons share one handler, which always returns to the main button row
        // whichever panel was open.
        m_SettingBackButton = Utility.FindTransform(m_Center, "BackButton1").gameObject.GetComponent<UIButton>();
        UIEventListener.Get(m_SettingBackButton.gameObject).onClick += BackBtnPressed;

        m_HelpBackButton = Utility.FindTransform(m_Center, "BackButton2").gameObject.GetComponent<UIButton>();
        UIEventListener.Get(m_HelpBackButton.gameObject).onClick += BackBtnPressed;

        m_QuestBackButton = Utility.FindTransform(m_Center, "QuestBackButton").gameObject.GetComponent<UIButton>();
        UIEventListener.Get(m_QuestBackButton.gameObject).onClick += BackBtnPressed;

        m_CloseButton = Utility.FindTransform(m_Center, "Close").gameObject.GetComponent<UIButton>();
        UIEventListener.Get(m_CloseButton.gameObject).onClick += CloseBtnPressed;

        m_Damage = Utility.FindTransform(m_Center, "Damage").gameObject.GetComponent<UIToggle>();
        UIEventListener.Get(m_Damage.gameObject).onClick += DamageBtnPressed;

        m_BgRect = Utility.FindTransform(m_Center, "BackRect");

        quest_grid = Utility.FindTransform(quest_root.transform, "QuestGrid").gameObject.GetComponent<UIGrid>();
        no_quest_text = Utility.FindTransform(quest_root.transform, "no_quest_text").gameObject.GetComponent<UILabel>();

        // The quest button is removed only when FTUE is active and this is the first fight.
        if (Globals.IsFTUEActive && Globals.m_IsFirstFight)
        {
            buttonQuest.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Copies the toggle's state into the global damage flag straight away; it is saved to settings
    /// data only when the close button is pressed.
    /// </summary>
    private void DamageBtnPressed(GameObject obj)
    {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        Globals.bIsDamageButtonTick = m_Damage.value;
    }

    /// <summary>
    /// Returns to the button row but, unlike DeviceBackKeyPressed, leaves curPauseSubMenuType
    /// unchanged.
    /// </summary>
    private void BackBtnPressed(GameObject obj)
    {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        NGUITools.SetActive(button_root, true);
        NGUITools.SetActive(resume_root, false);
        NGUITools.SetActive(setting_root, false);
        NGUITools.SetActive(Help_root, false);
        NGUITools.SetActive(quit_root, false);
        NGUITools.SetActive(quest_root, false);
    }

    /// <summary>
    /// The playlist master volume is set from the global value even when the slider is missing, so
    /// it then reapplies the last stored music volume.
    /// </summary>
    public void OnValueChangeForMusicSlider()
    {
        if (m_SoundMusicSetting != null)
        {
            Globals.TheamSound = m_SoundMusicSetting.value;
        }

        MasterAudio.PlaylistMasterVolume = Globals.TheamSound;
    }

    public void OnValueChangeForSfxSlider()
    {
        if (m_SoundSfxcSetting != null)
        {
            Globals.EventSound = m_SoundSfxcSetting.value;
            MasterAudio.SetBusVolumeByName("InGameSFX", Globals.EventSound);
        }
    }

    /// <summary>
    /// Resumes play and then writes both slider values and the damage toggle to settings data, so
    /// changes made in the setting panel are saved only on this path.
    /// </summary>
    private void CloseBtnPressed(GameObject obj)
    {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        ResumeLevel();
        NGUITools.SetActive(resume_root, false);
        NGUITools.SetActive(setting_root, false);
        NGUITools.SetActive(Help_root, false);
        NGUITools.SetActive(quit_root, false);
        NGUITools.SetActive(quest_root, false);
        SecureData.PlayerGameData.Instance.m_SettingData.SetSettingValue(
                    m_SoundMusicSetting.value, 
                    m_SoundSfxcSetting.value,
                    m_Damage.value, Globals.bIsEnableVideoButtonTick);
        Globals.EventSound = m_SoundSfxcSetting.value;
    }

    //Implementation of IScreen methods
    public void OnChange()
    {
    }

    public void InitScreen()
    {
    }

    public void ShowScreen(object obj, int index, int subIndex)
    {
        // The plain background rectangle is shown by default; when the game camera and an enabled
        // post-processing component exist, post-processing is flagged as paused and the rectangle
        // is hidden instead.
        m_BgRect.gameObject.SetActive(true);
        if (TagTeamController.GetInstance().m_objGameCamera.enabled && TagTeamController.GetInstance().m_PostProcessing != null && TagTeamController.GetInstance().m_PostProcessing.enabled)
        {
            TagTeamController.GetInstance().m_PostProcessing.m_bIsPaused = true;
            m_BgRect.gameObject.SetActive(false);
        }
        NGUITools.SetActive(button_root, true);
        NGUITools.SetActive(resume_root, false);
        NGUITools.SetActive(setting_root, false);
        NGUITools.SetActive(Help_root, false);
        NGUITools.SetActive(quit_root, false);
        NGUITools.SetActive(quest_root, false);
        // Opening always starts on the button row, whatever panel was open last time.
        curPauseSubMenuType = ePauseSubMenuTypes.PAUSE_MENU;

        GameStateMachine.SetState(GameState.GamePaused);

        // In FTUE the quit button is hidden and the grid is told to reposition so the remaining
        // buttons close the gap.
        if (Globals.IsFTUEActive)
        {
            buttonQuit.gameObject.SetActive(false);
            m_grid.repositionNow = true;
        }

        transform.gameObject.SetActive(true);
        // Paired with ResumeHUDTimer in ResumeLevel, so the HUD timer stops only while the menu is
        // up.
        m_objInGameControllerHandle.PauseHUDTimer();
    }

    public void HideScreen()
    {
        // Only deactivates the object; game state, timer and audio are restored by ResumeLevel,
        // not here.
        transform.gameObject.SetActive(false);
    }

    public void UpdateScreen()
    {
    }

    public void ShowPanel(string strPanelName)
    {
    }

    /// <summary>
    /// Same effect as HideScreen; the panel name passed to ShowPanel is ignored.
    /// </summary>
    public void HidePanel()
    {
        transform.gameObject.SetActive(false);
    }

    public string GetBackScreenName()
    {
        // This screen names no back screen and reports index and sub-index as 0.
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
    }

    /// <summary>
    /// Shared click handler for the five menu buttons.
    /// </summary>
    public void OnClick(GameObject obj)
    {
        ShowPauseSubScreen(obj);
    }

    void Update()
    {

    }

    private void ShowPauseSubScreen(GameObject obj)
    {
        // show the chosen subscreen
        if (obj.name == "1_Resume")
        {
            // The resume branch unpauses the SFX bus before ResumeLevel; the close button path
            // does not.
            MasterAudio.UnpauseBus("InGameSFX");
            Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
            ResumeLevel();
            NGUITools.SetActive(button_root, false);
            NGUITools.SetActive(setting_root, false);
            NGUITools.SetActive(Help_root, false);
            NGUITools.SetActive(quit_root, false);
            NGUITools.SetActive(quest_root, false);
        }
        else if (obj.name == "2_Quest")
        {
            Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
            curPauseSubMenuType = ePauseSubMenuTypes.QUEST;
            NGUITools.SetActive(button_root, false);
            NGUITools.SetActive(resume_root, false);
            NGUITools.SetActive(setting_root, false);
            NGUITools.SetActive(Help_root, false);
            NGUITools.SetActive(quit_root, false);
            NGUITools.SetActive(quest_root, true);
            // The quest panel is activated before its list is rebuilt, so the grid exists and is
            // active when items are added.
            AddQuestItemsInPauseMenu();
        }
        else if (obj.name == "3_Setting")
        {
            Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
            curPauseSubMenuType = ePauseSubMenuTypes.SOUND_SETTING;
            NGUITools.SetActive(button_root, false);
            NGUITools.SetActive(resume_root, false);
            NGUITools.SetActive(setting_root, true);
            NGUITools.SetActive(Help_root, false);
            NGUITools.SetActive(quit_root, false);
            NGUITools.SetActive(quest_root, false);
        }
        else if (obj.name == "4_Help")
        {
            if (Globals.IsFTUEActive)
            {
                // During FTUE, opening help sends an analytics event whose name joins the current
                // fight number with _PauseHelp, for example 3_PauseHelp for fight 3.
                ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", GameProgressionController.Instance.CurrentFightNumber.ToString() + "_PauseHelp");
            }
            curPauseSubMenuType = ePauseSubMenuTypes.HELP;
            Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
            NGUITools.SetActive(button_root, false);
            NGUITools.SetActive(resume_root, false);
            NGUITools.SetActive(setting_root, false);
            NGUITools.SetActive(Help_root, true);
            NGUITools.SetActive(quit_root, false);
            NGUITools.SetActive(quest_root, false);
           
            // Unity's Destroy takes effect at the end of the frame, so childCount does not shrink
            // inside this loop and indexing by i reaches every old entry.
            for (int i = 0; i < rootHelp.transform.childCount; i++)
            {
                Destroy(rootHelp.transform.GetChild(i).gameObject);
            }
            ReadInfo();
            // The scroll view reset is deferred with Invoke instead of being called here, so it
            // runs after this handler and the new help layout.
            Invoke("RespositionScrollview", 0.0f);
        }
        else if (obj.name == "5_Quit")
        {
            // Quitting clears equalize, cancels a running exhibition and reports the fight as
            // ended with no result to quests before leaving the scene.
            GameProgressionController.Instance.IsEqualizeActive = false;
            // let prefight screen know that fight has ended.
            if (Globals.CurrentGameMode == eGameModes.EXHIBITION)
            {
                Exhibition.SetExhibitionCancel(DailyExhibitionSystem.Instance.CurrentExhibition);
            }

            //check if fight quest is set
            QuestTarget.FireOnFightEndEvent(TagTeamController.GetInstance().GetCurrentPlayerIndex(),
                TagTeamController.GetInstance().GetCurrentOpponentIndex(), QuestTarget.Result.None);

            Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
            GotoMainMenu(obj);
            // Runs after GotoMainMenu has swapped in the DUMMY_MUSIC playlist, so it resumes that
            // playlist.
            GameProgressionController.Instance.m_controller.ResumePlaylist();
        }
    }


    void RespositionScrollview()
    {
        rootHelp.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Builds the help panel from one localized string: entries are split on '~', and each entry on
    /// '`' into a tag and a value. For example, "imagesinfo`icon ~ textinfo`a;b" gives a sprite
    /// named icon followed by a label reading a and b on two lines. Entries with any other tag are
    /// skipped, and an entry with no '`' hits an index error on arrInfo[1].
    /// </summary>
    public void ReadInfo()
    {
        string strHelpText = string.Format(I2.Loc.ScriptLocalization.Get("help_text1"), new object[0]);

        string[] strHelpTextConten = strHelpText.Split('~');
        // Running vertical cursor: it starts at 0 and moves down by each item's height, so items
        // stack top to bottom.
        int offsetY = 0;
        Vector3 transPos = new Vector3();
        for (int i = 0; i < strHelpTextConten.Length; ++i)
        {
            string[] arrInfo = strHelpTextConten[i].Trim().Split('`');
            switch (arrInfo[0])
            {
                case "imagesinfo":
                    _go = NGUITools.AddChild(rootHelp, itemPrefSprite);
                    transPos.y = offsetY;

                    _go.transform.localPosition = transPos;

                    _go.GetComponentInChildren<UISprite>().spriteName = "" + arrInfo[1].Trim();
                    UISprite sprt = _go.GetComponentInChildren<UISprite>();
                    sprt.MakePixelPerfect();
                    // A sprite entry is named with its top offset, before the cursor moves; a
                    // sprite 120 high placed at 0 is named "0" and leaves the cursor at -120.
                    _go.name = offsetY.ToString();
                   
                    // MakePixelPerfect above sets the sprite's native size, so this height is the
                    // space the image really takes.
                    offsetY = offsetY - sprt.height;
                    break;

                case "textinfo":
                    // Semicolons in the localized text become line breaks.
                    string text = (arrInfo[1].Trim()).Replace(';', '\n');

                    _go = NGUITools.AddChild(rootHelp, itemPrefText);
                    transPos.y = (offsetY);

                    _go.transform.localPosition = transPos;

                    UILabel lbl = _go.GetComponentInChildren<UILabel>();
                    // The text is appended to whatever the prefab label already holds.
                    lbl.text += text;
                    lbl.gameObject.GetComponent<BoxCollider>().size = lbl.localSize;
                    // The collider takes the label's size and is shifted down by half its height;
                    // for a height of 60, height >> 1 is 30 and the center is at y = -30, which
                    // matches a label that grows downward from its top.
                    lbl.gameObject.GetComponent<BoxCollider>().center = new Vector3(0, -(lbl.height >> 1), 0);


                    offsetY = offsetY - lbl.height;
                    // Unlike sprites, a text entry is named after the cursor moves; a label 60
                    // high placed at -120 is named "-180".
                    _go.name = offsetY.ToString();
                    break;
            }
        }
    }

    // resume the level play
    void ResumeLevel()
    {
        // Clears the paused flag set by ShowScreen, but only when post-processing exists and is
        // enabled.
        if (TagTeamController.GetInstance().m_PostProcessing != null && TagTeamController.GetInstance().m_PostProcessing.enabled)
        {
            TagTeamController.GetInstance().m_PostProcessing.m_bIsPaused = false;
        }
        GameProgressionController.Instance.m_controller.ResumePlaylist();

        // Setting NONE makes the device back key do nothing until the menu is shown again.
        curPauseSubMenuType = ePauseSubMenuTypes.NONE;
        m_objInGameControllerHandle.ShowScreen("nguiHUD");

        // The FTUE overlay is shown again if FTUE is active or this is the first fight; this is a
        // broader condition than the one that hid the quest button.
        if (Globals.IsFTUEActive || Globals.m_IsFirstFight)
        {
            FtueController.Instance.m_FtueIngame.gameObject.SetActive(true);
        }
        GameStateMachine.SetState(GameState.Fight_With_AI);
        // Both the current player's and the current opponent's robots leave upper block when play
        // resumes.
        TagTeamController.Instance_TagteamController.GetCurrentPlayer().m_acRobot.UnblockUpperblock();
        TagTeamController.Instance_TagteamController.GetCurrentOpponent().m_acRobot.UnblockUpperblock();

        m_objInGameControllerHandle.ResumeHUDTimer();
    }

    /// <summary>
    /// Picks the menu to return to and loads the Loading scene, which then loads the GameMenu
    /// level. The prefight screen is the default; exhibitions go back to prefight only if they were
    /// entered from it, and otherwise to the landing screen, while challenges always go to the
    /// challenge prefight screen.
    /// </summary>
    private void GotoMainMenu(GameObject obj)
    {
        Globals.gIsEqualizeFromWarningPopup = false;

        // set flag that fight has just ended to indicate Prefight screen to disable player character animation
        Globals.m_eFightEndStatus = eFightEndStatus.FIGHT_QUIT;
        //move to Prefight screen or landing screen depending upon the game mode
        Globals.MenuScreenToShow = "prefight_screen";

        if (Globals.CurrentGameMode == eGameModes.EXHIBITION)
        {
            if (Globals.m_strScreenBeforeIngame.CompareTo("prefight_screen") == 0)
            {
                Globals.MenuScreenToShow = "prefight_screen";
            }
            else
            {
                Globals.MenuScreenToShow = "landing_screen";
            }
        }
        else if (Globals.CurrentGameMode == eGameModes.CHALLENGES)
        {
            Globals.MenuScreenToShow = "challenge_prefight_screen";
        }

        Globals.NextLeveltoLoad = eArena.GameMenu.ToString();
        // Game state and music are reset before the scene load, so nothing keeps playing the
        // fight's playlist during loading.
        GameStateMachine.SetState(GameState.Init);
        MasterAudio.StopAllPlaylists();
        GameProgressionController.Instance.m_controller.ChangePlaylist("DUMMY_MUSIC",false);
        Application.LoadLevel("Loading");
    }

    // Calls when player wants to play the game again.
    private void ReloadLevel(GameObject obj)
    {
        _ReloadLevel();
    }

    /// <summary>
    /// Another method for Reloading the game
    /// </summary>
    public void _ReloadLevel()
    {
        curPauseSubMenuType = ePauseSubMenuTypes.NONE;
        // Application.LoadLevel applies the scene change after this frame, so the HUD and state
        // calls below still run on the current scene's objects.
        Application.LoadLevel("Loading");
        m_objInGameControllerHandle.ShowScreen("nguiHUD"); // go to ingame screen
        GameStateMachine.SetState(GameState.Fight_With_AI);
    }

    /// <summary>
    /// Called when device back button is pressed
    /// </summary>
    public void DeviceBackKeyPressed()
    {
        Debug.Log("$$$ DeviceBackKeyPressed in pause screen");
        // In the button row, back acts like Resume; in the quest, help or setting panels, it
        // returns to the button row; in NONE it does nothing.
        switch (curPauseSubMenuType)
        {
            case ePauseSubMenuTypes.PAUSE_MENU:
                {
                    MasterAudio.UnpauseBus("InGameSFX");
                    Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
                    ResumeLevel();
                    NGUITools.SetActive(button_root, false);
                    NGUITools.SetActive(setting_root, false);
                    NGUITools.SetActive(Help_root, false);
                    NGUITools.SetActive(quit_root, false);
                    NGUITools.SetActive(quest_root, false);
                }
                break;

            case ePauseSubMenuTypes.QUEST:
                {
                    curPauseSubMenuType = ePauseSubMenuTypes.PAUSE_MENU;
                    Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
                    NGUITools.SetActive(button_root, true);
                    NGUITools.SetActive(resume_root, false);
                    NGUITools.SetActive(setting_root, false);
                    NGUITools.SetActive(Help_root, false);
                    NGUITools.SetActive(quit_root, false);
                    NGUITools.SetActive(quest_root, false);
                }
                break;

            case ePauseSubMenuTypes.HELP:
                {
                    curPauseSubMenuType = ePauseSubMenuTypes.PAUSE_MENU;
                    Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
                    NGUITools.SetActive(button_root, true);
                    NGUITools.SetActive(resume_root, false);
                    NGUITools.SetActive(setting_root, false);
                    NGUITools.SetActive(Help_root, false);
                    NGUITools.SetActive(quit_root, false);
                    NGUITools.SetActive(quest_root, false);
                }
                break;

            case ePauseSubMenuTypes.SOUND_SETTING:
                {
                    curPauseSubMenuType = ePauseSubMenuTypes.PAUSE_MENU;
                    Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
                    NGUITools.SetActive(button_root, true);
                    NGUITools.SetActive(resume_root, false);
                    NGUITools.SetActive(setting_root, false);
                    NGUITools.SetActive(Help_root, false);
                    NGUITools.SetActive(quit_root, false);
                    NGUITools.SetActive(quest_root, false);
                }
                break;
        }
    }


    /**
    * Purpose: to display all the sidequest for current tier fight only in pause menu through popup which is made for one side quest 
    */

    private void AddQuestItemsInPauseMenu()
    {
        // NGUITools.Destroy detaches the child before destroying it while playing, so childCount
        // drops each pass and this loop ends; plain Destroy would leave it spinning.
        while (quest_grid.transform.childCount > 0)
        {
            NGUITools.Destroy(quest_grid.transform.GetChild(0).gameObject);
        }

        // With no active quest data, or a section that does not match the current tier, the cached
        // list is cleared and the no-quest text is shown.
        if (QuestSystem.ActiveSection == null || QuestSystem.ActiveSet == null || QuestSystem.ActiveSection.Section != (int)GameProgressionController.Instance.CurrentTierNumber)
        {
            Debug.LogError("==========================   no data ==================");
            Globals.CurrentQuestListInfo.Clear();
        }
        else if (Globals.CurrentQuestListInfo.Count == 0)
        {
            for (int index = 0; index < QuestSystem.ActiveSet.QuestList.Count; index++)
            {
                if (QuestSystem.ActiveSet.QuestList[index].IsValid)
                {
                    Globals.CurrentQuestListInfo.Add(QuestSystem.ActiveSet.QuestList[index]);
                }
            }
        }
        // disable scrollview and show error text
        if (Globals.CurrentQuestListInfo.Count == 0)
        {
            no_quest_text.gameObject.SetActive(true);
            // The localized text shows the tier one-based: tier number 0 replaces "*" with 1.
            no_quest_text.text = I2.Loc.ScriptLocalization.Get("tier_quest_completed_text").Replace("*", ((int)GameProgressionController.Instance.CurrentTierNumber + 1) + "");
        }
        else
        {
            no_quest_text.gameObject.SetActive(false);

            for (int i = 0; i < Globals.CurrentQuestListInfo.Count; i++)
            {
                // A fresh item is instantiated from the resource prefab for each quest on every
                // opening; the grid's old items were removed above.
                GameObject itemObject = (GameObject)GameObject.Instantiate(AssetBundles.LoadResource("Prefabs/quest_ingame_item", typeof(GameObject)));

                if (itemObject != null)
                {
                    itemObject.name = "" + i;
                    if (quest_grid != null)
                        itemObject.transform.parent = quest_grid.transform;

                    itemObject.transform.localPosition = Vector3.zero;
                    itemObject.transform.localScale = Vector3.one;
                    itemObject.transform.rotation = Quaternion.identity;
                    // Lets drags that start on an item scroll the list.
                    itemObject.AddComponent<UIDragScrollView>();
                }

                // The description is prefixed with its one-based position in NGUI color markup,
                // for example 1. for the first quest.
                Utility.FindTransform(itemObject.transform, "discription").GetComponent<UILabel>().text =  "[ffc441]" +  (i + 1) + ".[-] " + I2.Loc.ScriptLocalization.Get(Globals.CurrentQuestListInfo[i].TextId);
                Utility.FindTransform(itemObject.transform, "skipped").gameObject.SetActive(Globals.CurrentQuestListInfo[i].State == Quest.QuestState.QuestSkipped);
                Utility.FindTransform(itemObject.transform, "completed").gameObject.SetActive(Globals.CurrentQuestListInfo[i].State == Quest.QuestState.QuestCompleted);
                // Exactly one of skipped, completed or in progress is shown; any state other than
                // skipped or completed counts as in progress.
                Utility.FindTransform(itemObject.transform, "inprogress").gameObject.SetActive(!(Globals.CurrentQuestListInfo[i].State == Quest.QuestState.QuestSkipped)
                    && !(Globals.CurrentQuestListInfo[i].State == Quest.QuestState.QuestCompleted));

                // Progress text, progress bar and reward name are filled only for in-progress
                // quests.
                if (Utility.FindTransform(itemObject.transform, "inprogress").gameObject.activeSelf)
                {
                    if (Globals.CurrentQuestListInfo[i].ProgressFormat != null)
                    {
                        Utility.FindTransform(itemObject.transform, "progress_text").GetComponent<UILabel>().text = Globals.CurrentQuestListInfo[i].ProgressFormat;
                    }
                    else
                    {
                        Utility.FindTransform(itemObject.transform, "progress_text").GetComponent<UILabel>().text = string.Empty;
                    }
                    Utility.FindTransform(itemObject.transform, "quest_progress_bar").GetComponent<UIProgressBar>().value = (float)Globals.CurrentQuestListInfo[i].Progress;
                    QuestRewardData _obj = QuestMenuController.ProcessQuestRewardData(Globals.CurrentQuestListInfo[i].RewardData);
                    if (_obj != null)
                    {
                        // The reward label key is the reward type's name in lower case followed by
                        // _text; if no reward data is produced, the label is left empty.
                        Utility.FindTransform(itemObject.transform, "reward_name").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get(_obj.RewardTypes.ToString().ToLower() + "_text");
                    }
                    else
                    {
                        Utility.FindTransform(itemObject.transform, "reward_name").GetComponent<UILabel>().text = string.Empty;
                    }
                }
            }
            // Repositioning after all items are added lays them out in one pass.
            quest_grid.Reposition();
        }
    }
}
