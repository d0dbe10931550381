/*
 * Runs the options screen: it finds its widgets under m_Center, wires their click and toggle
 * events, and switches between five sub-screens (settings, language, about, social, help) by
 * showing one root object and hiding the rest. Tab toggles carry a ButtonClickType in their
 * methodIndex, and OnChange turns that number back into the enum for ShowSettingSubScreen. The
 * about and help pages are rebuilt on every visit by ReadInfo, which parses a localized text into
 * stacked text and sprite rows. FacebookLogin's static events update the login button label and
 * grant a one-time reward, and they are subscribed only while the object is enabled. Sound and
 * toggle values act live through Globals and MasterAudio and are written to SecureData's setting
 * data only when the screen is left through one of its three exit methods.
 */
using UnityEngine;

public class SettingScreen : BaseScreen, IScreen
{
    /// <summary>
    /// Roots of the five sub-screens; ShowSettingSubScreen keeps exactly one of them active at a
    /// time.
    /// </summary>
    [SerializeField]
    GameObject setting_root;
    [SerializeField]
    GameObject Language_root;
    [SerializeField]
    GameObject About_root;
    [SerializeField]
    GameObject Social_root;
    [SerializeField]
    GameObject Help_root;
    /// <summary>
    /// Row prefabs that ReadInfo instantiates: one holds a UILabel for text entries, the other a
    /// UISprite for image entries.
    /// </summary>
    [SerializeField]
    GameObject itemPrefText;
    [SerializeField]
    GameObject itemPrefSprite;
    /// <summary>
    /// Parents for the generated about and help rows; each also carries the UIScrollView that
    /// RespositionScrollview resets.
    /// </summary>
    [SerializeField]
    GameObject rootAbout;
    [SerializeField]
    GameObject rootHelp;
    /// <summary>
    /// Holds the row ReadInfo created most recently, and is reused for each entry.
    /// </summary>
    GameObject _go;

    ButtonClickType b_Type;

    /// <summary>
    /// The integer values (setting = 0 up to tc = 5) are stored in UIButton.methodIndex and cast
    /// back in OnChange, so reordering the members changes which sub-screen a tab opens. tc is
    /// never assigned to a button; the terms button opens a link instead.
    /// </summary>
    public enum ButtonClickType
    {
        setting,
        language,
        about,
        social,
        help,
        tc,
    }

    UIButton m_BackButton;
    UIButton m_SettingButton;
    UIButton m_LanguageButton;
    UIButton m_AboutButton;
    UIButton m_SocialButton;
    UIButton m_HelpButton;
    UIButton m_TCButton;
    UISprite m_FaceBookButton;
    UILabel m_FaceBookButton_text;
    UILabel m_FB_Reward_text;
    UILabel m_DeviceId_Label;
    UILabel m_DeviceId_Value;
    UIButton m_News;
    UIButton m_VisitForums;
    UIButton m_LanguageButton1, m_LanguageButton2, m_LanguageButton3, m_LanguageButton4, m_LanguageButton5, m_LanguageButton6,
             m_LanguageButton7, m_LanguageButton8, m_LanguageButton9, m_LanguageButton10;

    // current sub screen
    ButtonClickType m_CurrentSubScreen;

    TextAsset basic_asset;

    UISlider m_SoundMusicSetting;
    UISlider m_SoundSfxcSetting;
    UIToggle m_Damage = null;
    UIToggle m_EnableVideo = null;
    UIButton m_PushNotificationButton1, m_PushNotificationButton2, m_PushNotificationButton3, m_PushNotificationButton4;

    string data = "NODATA";

    /// <summary>
    /// Widget references must exist before the stored values are pushed into them, so GetAllHandler
    /// runs first.
    /// </summary>
    void Start()
    {
        base.Start();
        GetAllHandler();
        if (m_SoundMusicSetting != null)
        {
            // The music slider only receives the stored value here; the playlist volume itself is
            // set when the slider's change handler runs.
            m_SoundMusicSetting.value = SecureData.PlayerGameData.Instance.m_SettingData.m_TheamSound;
        }

        if (m_SoundSfxcSetting != null)
        {
            m_SoundSfxcSetting.value = SecureData.PlayerGameData.Instance.m_SettingData.m_EventSound;
            // The SFX bus is set directly from the stored value so effects play at the saved level
            // even before the slider is moved.
            MasterAudio.SetBusVolumeByName("GameSFX", m_SoundSfxcSetting.value);
        }
        m_Damage.value = Globals.bIsDamageButtonTick;
        // GetAllHandler has just set bIsEnableVideoButtonTick to false, so the video toggle always
        // starts unticked.
        m_EnableVideo.value = Globals.bIsEnableVideoButtonTick;
    }

    // get all the button handler
    public void GetAllHandler()
    {

        // Every lookup searches under m_Center by object name, so renaming a child in the scene
        // breaks the matching line here.
        m_SoundMusicSetting = Utility.FindTransform(m_Center, "SliderMusic").gameObject.GetComponent<UISlider>();
        m_SoundSfxcSetting = Utility.FindTransform(m_Center, "SliderSfx").gameObject.GetComponent<UISlider>();

        m_SettingButton = Utility.FindTransform(m_Center, "1_setting_button").gameObject.GetComponent<UIButton>();
        m_LanguageButton = Utility.FindTransform(m_Center, "2_language_button").gameObject.GetComponent<UIButton>();
        m_AboutButton = Utility.FindTransform(m_Center, "3_about_button").gameObject.GetComponent<UIButton>();
        m_SocialButton = Utility.FindTransform(m_Center, "4_social_button").gameObject.GetComponent<UIButton>();
        m_HelpButton = Utility.FindTransform(m_Center, "5_help_button").gameObject.GetComponent<UIButton>();
        m_TCButton = Utility.FindTransform(m_Center, "6_tc_button").gameObject.GetComponent<UIButton>();
        // The terms button takes a click handler only; it gets no methodIndex and no toggle hook,
        // so it never changes the sub-screen.
        UIEventListener.Get(m_TCButton.gameObject).onClick += TcButtonPress;

        // Language button
        m_LanguageButton1 = Utility.FindTransform(m_Center, "1").gameObject.GetComponent<UIButton>();
        // The ten language buttons are found by the names "1" to "10", the same names
        // LanguageChange compares against and the language tab looks up from the saved language
        // number.
        m_LanguageButton2 = Utility.FindTransform(m_Center, "2").gameObject.GetComponent<UIButton>();
        m_LanguageButton3 = Utility.FindTransform(m_Center, "3").gameObject.GetComponent<UIButton>();
        m_LanguageButton4 = Utility.FindTransform(m_Center, "4").gameObject.GetComponent<UIButton>();
        m_LanguageButton5 = Utility.FindTransform(m_Center, "5").gameObject.GetComponent<UIButton>();
        m_LanguageButton6 = Utility.FindTransform(m_Center, "6").gameObject.GetComponent<UIButton>();
        m_LanguageButton7 = Utility.FindTransform(m_Center, "7").gameObject.GetComponent<UIButton>();
        m_LanguageButton8 = Utility.FindTransform(m_Center, "8").gameObject.GetComponent<UIButton>();
        m_LanguageButton9 = Utility.FindTransform(m_Center, "9").gameObject.GetComponent<UIButton>();
        m_LanguageButton10 = Utility.FindTransform(m_Center, "10").gameObject.GetComponent<UIButton>();
        // News button
        m_News = Utility.FindTransform(m_Center, "News").gameObject.GetComponent<UIButton>();
        UIEventListener.Get(m_News.gameObject).onClick += NewsBtnPressed;

        // Visit forums button
        m_VisitForums = Utility.FindTransform(m_Center, "VisitForums").gameObject.GetComponent<UIButton>();
        UIEventListener.Get(m_VisitForums.gameObject).onClick += VisitForumsBtnPressed;

        // These indices are what OnChange reads back to choose the sub-screen, e.g. the about tab
        // stores 2 and opens About_root.
        m_SettingButton.methodIndex = (int)ButtonClickType.setting;
        m_LanguageButton.methodIndex = (int)ButtonClickType.language;
        m_AboutButton.methodIndex = (int)ButtonClickType.about;
        m_SocialButton.methodIndex = (int)ButtonClickType.social;
        m_HelpButton.methodIndex = (int)ButtonClickType.help;

        // Only the five tab toggles below get OnChange, so the language methodIndex on these
        // buttons is not read by OnChange.
        m_LanguageButton1.methodIndex = (int)ButtonClickType.language;
        UIEventListener.Get(m_LanguageButton1.gameObject).onClick += LanguageChange;

        m_LanguageButton2.methodIndex = (int)ButtonClickType.language;
        UIEventListener.Get(m_LanguageButton2.gameObject).onClick += LanguageChange;

        m_LanguageButton3.methodIndex = (int)ButtonClickType.language;
        UIEventListener.Get(m_LanguageButton3.gameObject).onClick += LanguageChange;

        m_LanguageButton4.methodIndex = (int)ButtonClickType.language;
        UIEventListener.Get(m_LanguageButton4.gameObject).onClick += LanguageChange;

        m_LanguageButton5.methodIndex = (int)ButtonClickType.language;
        UIEventListener.Get(m_LanguageButton5.gameObject).onClick += LanguageChange;

        m_LanguageButton6.methodIndex = (int)ButtonClickType.language;
        UIEventListener.Get(m_LanguageButton6.gameObject).onClick += LanguageChange;

        m_LanguageButton7.methodIndex = (int)ButtonClickType.language;
        UIEventListener.Get(m_LanguageButton7.gameObject).onClick += LanguageChange;

        m_LanguageButton8.methodIndex = (int)ButtonClickType.language;
        UIEventListener.Get(m_LanguageButton8.gameObject).onClick += LanguageChange;

        m_LanguageButton9.methodIndex = (int)ButtonClickType.language;
        UIEventListener.Get(m_LanguageButton9.gameObject).onClick += LanguageChange;

        m_LanguageButton10.methodIndex = (int)ButtonClickType.language;
        UIEventListener.Get(m_LanguageButton10.gameObject).onClick += LanguageChange;



        // toggle change event
        EventDelegate.Add(m_SettingButton.GetComponent<UIToggle>().onChange, OnChange);
        // NGUI fires onChange both when a tab is ticked and when it is unticked; OnChange ignores
        // the unticked call so each switch acts once.
        EventDelegate.Add(m_LanguageButton.GetComponent<UIToggle>().onChange, OnChange);
        EventDelegate.Add(m_AboutButton.GetComponent<UIToggle>().onChange, OnChange);
        EventDelegate.Add(m_SocialButton.GetComponent<UIToggle>().onChange, OnChange);
        EventDelegate.Add(m_HelpButton.GetComponent<UIToggle>().onChange, OnChange);

        //back button;
        m_BackButton = Utility.FindTransform(m_Center, "Close").gameObject.GetComponent<UIButton>();
        UIEventListener.Get(m_BackButton.gameObject).onClick += BackBtnPressed;

        // damge toggle button;
        m_Damage = Utility.FindTransform(m_Center, "Damage").gameObject.GetComponent<UIToggle>();
        UIEventListener.Get(m_Damage.gameObject).onClick += DamageBtnPressed;

        // The device id label and value are direct children of the "DeviceId" object and are
        // filled in by ShowScreen.
        Transform m_DeviceId = Utility.FindTransform(m_Center, "DeviceId").gameObject.transform;

        m_DeviceId_Label = m_DeviceId.Find("DeviceId_Label").GetComponent<UILabel>();
        m_DeviceId_Value = m_DeviceId.Find("DeviceId_Value").GetComponent<UILabel>();

        m_EnableVideo = Utility.FindTransform(m_Center, "EnableVideo").gameObject.GetComponent<UIToggle>();
        UIEventListener.Get(m_EnableVideo.gameObject).onClick += EnableVideoBtnPressed;

        m_FaceBookButton = Utility.FindTransform(m_Center, "FaceBookButton").gameObject.GetComponent<UISprite>();
        m_FB_Reward_text = Utility.FindTransform(m_FaceBookButton.transform, "LabelGetFree").gameObject.GetComponent<UILabel>();
        m_FaceBookButton_text = Utility.FindTransform(m_FaceBookButton.transform, "LabelLogin").gameObject.GetComponent<UILabel>();

        // Setting the Localize terms as well as the text lets the labels follow later language
        // changes, while the explicit text below fills them at once.
        m_FaceBookButton_text.GetComponent<I2.Loc.Localize>().mTerm = "login_text";
        m_FB_Reward_text.GetComponent<I2.Loc.Localize>().mTerm = "fb_free_rewrd_txt";


        m_FaceBookButton_text.text = I2.Loc.ScriptLocalization.Get("login_text").ToUpper();
        m_FB_Reward_text.text = I2.Loc.ScriptLocalization.Get("fb_free_rewrd_txt");

        UIEventListener.Get(m_FaceBookButton.gameObject).onClick += FbBtnPressed;

        // The video option is hidden and its flag cleared every time the handlers are gathered.
        m_EnableVideo.gameObject.SetActive(false);
        Globals.bIsEnableVideoButtonTick = false;
    }

    void OnEnable()
    {
        // The FacebookLogin events are static, so the handlers are added here and removed in
        // OnDisable; without the removal a disabled screen would still update its labels and show
        // popups.
        FacebookLogin.fbUserLoginFailed += fbLoginFailed;
        FacebookLogin.fbUserLogout += fbLogout;
        FacebookLogin.fbUserLoginWithReAuth += fbLoginWithReAuth;
        FacebookLogin.fbUserLoginWithoutReAuth += fbLoginWithoutReAuth;
        FacebookLogin.fbNetworkError += fbNetworkNotAvailable;
    }

    void OnDisable()
    {
        FacebookLogin.fbUserLoginFailed -= fbLoginFailed;
        FacebookLogin.fbUserLogout -= fbLogout;
        FacebookLogin.fbUserLoginWithReAuth -= fbLoginWithReAuth;
        FacebookLogin.fbUserLoginWithoutReAuth -= fbLoginWithoutReAuth;
        FacebookLogin.fbNetworkError -= fbNetworkNotAvailable;
    }

    /// <summary>
    /// Toggles the social session: it logs out when a session is valid, otherwise it starts a
    /// login. It shows a no-network popup when there is no connection, and does nothing when the
    /// login system is not initialised.
    /// </summary>
    void FbBtnPressed(GameObject obj)
    {
        Debug.Log("FB panelcontroller FbBtnPressed");
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        if (Utility.CheckInternetConnection())
        {
            Debug.Log("FB panelcontroller IsFacebookInitialised ==> " + FacebookLogin.Instance.IsFacebookInitialised);
            if (FacebookLogin.Instance.IsFacebookInitialised)
            {
                Debug.Log("FB panelcontroller IsSessionValid ==> " + FacebookLogin.Instance.IsSessionValid);
                if (FacebookLogin.Instance.IsSessionValid)
                {
                    FacebookLogin.Instance.Logout();
                    // After logout the label is set to the login text directly rather than through
                    // fbLogout.
                    m_FaceBookButton_text.text = I2.Loc.ScriptLocalization.Get("login_text").ToUpper();
                }
                else
                {
                    // The callback only reports a bool; on success it reuses fbLogout to refresh
                    // the label from the new session state.
                    FacebookLogin.Instance.Login((bool status) =>
                    {
                        if (status)
                        {
                            fbLogout();
                            Debug.Log("FB Login Status : " + status);
                        }
                        else
                        {
                            Debug.Log("FB Login Status : " + status);
                        }
                    });
                }
            }
            else
            {
            }

        }
        else
        {
            PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITHOUT_BUTTONS,
             I2.Loc.ScriptLocalization.Get("error_text").ToUpper(), I2.Loc.ScriptLocalization.Get("no_network_msg"), true, null, null, null);
        }
    }

    /// <summary>
    /// Handler for FacebookLogin.fbNetworkError; it shows the same popup FbBtnPressed uses when no
    /// connection is found.
    /// </summary>
    void fbNetworkNotAvailable()
    {
        // shows the internet is not available pop up
        PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITHOUT_BUTTONS,
            I2.Loc.ScriptLocalization.Get("error_text").ToUpper(), I2.Loc.ScriptLocalization.Get("no_network_msg"), true, null, null, null);
    }

    void fbLoginFailed()
    {
        Debug.Log("FB panelcontroller fbLoginFailed ");
        PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITHOUT_BUTTONS,
             I2.Loc.ScriptLocalization.Get("error_text").ToUpper(), I2.Loc.ScriptLocalization.Get("fb_login_failed"), true, null, null, null);
    }

    /// <summary>
    /// Despite its name this only refreshes the login button label from IsSessionValid:
    /// "logout_text" while a session is valid, "login_text" otherwise. It is called from the logout
    /// event, the login callback and the settings tab.
    /// </summary>
    void fbLogout()
    {
        {
            Debug.Log("FB panelcontroller Login bUtton Text Changes ..");
            m_FaceBookButton_text.text = I2.Loc.ScriptLocalization.Get(FacebookLogin.Instance.IsSessionValid ? "logout_text" : "login_text").ToUpper();
        }
    }

    /// <summary>
    /// Shows the login success popup and grants the first-login reward once.
    /// </summary>
    void fbLoginWithReAuth()
    {
        string popUpMessage = I2.Loc.ScriptLocalization.Get("fb_login_success");
        // The reward needs both the DoneFB_Login flag unset and publish permission; setting the
        // flag first means a later login skips this block, e.g. the second successful login shows
        // only "fb_login_success".
        if (!SecureData.PlayerGameData.Instance.m_SettingData.DoneFB_Login && FacebookLogin.IsAutherizeForPublish)
        {
            SecureData.PlayerGameData.Instance.m_SettingData.DoneFB_Login = true;
            // Adds one card of the robot named duhh to the player's data as the first-login
            // reward.
            SecureData.PlayerGameData.Instance.IncreaseRobotCardByValue(eRobotCardName.duhh, 1);
            popUpMessage = popUpMessage + "\n" + I2.Loc.ScriptLocalization.Get("fb_duhh_unlocked");
        }
        Debug.Log("FB PlayerGameData.Instance.m_SettingData.DoneFB_Login : " + SecureData.PlayerGameData.Instance.m_SettingData.DoneFB_Login);

        m_FaceBookButton_text.text = I2.Loc.ScriptLocalization.Get(FacebookLogin.Instance.IsSessionValid ? "logout_text" : "login_text").ToUpper();

        PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITHOUT_BUTTONS,
           I2.Loc.ScriptLocalization.Get("success_text"), popUpMessage, true, null, null, null);
    }

    void fbLoginWithoutReAuth()
    {
        Debug.Log("FB panelcontroller fbLoginWithoutReAuth");
    }

    /// <summary>
    /// Reads the toggle's value after the click and mirrors it into Globals, then sends a "VR_On"
    /// or "VR_Off" analytics event.
    /// </summary>
    void EnableVideoBtnPressed(GameObject obj)
    {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        Globals.bIsEnableVideoButtonTick = m_EnableVideo.value;
        ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Settings", Globals.bIsEnableVideoButtonTick ? "VR_On" : "VR_Off");
    }

    /// <summary>
    /// Same pattern as the video toggle, with the "DT_On"/"DT_Off" analytics events.
    /// </summary>
    void DamageBtnPressed(GameObject obj)
    {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        Globals.bIsDamageButtonTick = m_Damage.value;
        ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Settings", Globals.bIsDamageButtonTick ? "DT_On" : "DT_Off");
    }

    /// <summary>
    /// Public slider change handler; it updates Globals and the playlist volume live, while
    /// persistence waits for an exit method.
    /// </summary>
    public void OnValueChangeForMusicSlider()
    {
        if (m_SoundMusicSetting != null)
        {
            Globals.TheamSound = m_SoundMusicSetting.value;
            MasterAudio.PlaylistMasterVolume = Globals.TheamSound;
        }
    }

    /// <summary>
    /// Sets the "GameSFX" bus to the slider value so the change is heard immediately.
    /// </summary>
    public void OnValueChangeForSfxSlider()
    {
        if (m_SoundSfxcSetting != null)
        {
            Globals.EventSound = m_SoundSfxcSetting.value;
            MasterAudio.SetBusVolumeByName("GameSFX", Globals.EventSound);
        }
    }

    /// <summary>
    /// Opens the news page in the external browser through Application.OpenURL.
    /// </summary>
    void NewsBtnPressed(GameObject obj)
    {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        Application.OpenURL("https://www.gamestudio.example/#latestnews");
    }

    void TcButtonPress(GameObject obj)
    {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        Application.OpenURL("https://aws.gamestudio.example/urf/tandc.php");
    }

    void VisitForumsBtnPressed(GameObject obj)
    {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        Application.OpenURL("http://gamestudio.example/default-forum/viewforum.php?f=16");
    }

    /// <summary>
    /// Closes the screen after storing the slider and toggle values; unlike the other two exit
    /// paths it also plays the tap sound.
    /// </summary>
    void BackBtnPressed(GameObject obj)
    {
        // Slider and toggle values are stored when leaving through this button, the device
        // back key or BackButtonPressed.
        SecureData.PlayerGameData.Instance.m_SettingData.SetSettingValue(m_SoundMusicSetting.value, m_SoundSfxcSetting.value, m_Damage.value, m_EnableVideo.value);
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        m_MainMenuController.PopScreen();
    }


    /// <summary>
    /// Tab toggle handler: UIToggle.current is the toggle whose state just changed.
    /// </summary>
    public void OnChange()
    {
        UIButton btn = UIToggle.current.GetComponent<UIButton>();
        UIToggle toggle = UIToggle.current.GetComponent<UIToggle>();
        // An unticked tab is skipped, so only the newly selected tab drives the switch.
        if (toggle.value == false)
        {
            return;
        }
        // The methodIndex set in GetAllHandler is cast back to the enum; passing 1 asks for the
        // tap sound.
        ShowSettingSubScreen((ButtonClickType)btn.methodIndex, 1);
    }

    /// <summary>
    /// Shows the root for the chosen sub-screen and hides the other four, then does that tab's
    /// extra work. Only the settings case checks playsound; every other case plays the tap sound
    /// unconditionally. m_CurrentSubScreen records the last tab shown.
    /// </summary>
    void ShowSettingSubScreen(ButtonClickType type, int playsound)
    {
        m_CurrentSubScreen = type;
        switch (type)
        {
            case ButtonClickType.setting:
                {
                    if (playsound == 1)
                    {
                        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
                    }
                    NGUITools.SetActive(setting_root, true);
                    NGUITools.SetActive(Language_root, false);
                    NGUITools.SetActive(About_root, false);
                    NGUITools.SetActive(Social_root, false);
                    NGUITools.SetActive(Help_root, false);
                    // Refreshes the login label in case the session changed while another tab was
                    // open.
                    fbLogout();


                }
                break;
            case ButtonClickType.language:
                {
                    Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
                    NGUITools.SetActive(setting_root, false);
                    NGUITools.SetActive(Language_root, true);
                    NGUITools.SetActive(About_root, false);
                    NGUITools.SetActive(Social_root, false);
                    NGUITools.SetActive(Help_root, false);

                    // The saved language number becomes the child name to tick, e.g. 3 selects the
                    // button named "3". PlayerPrefs.GetInt returns 0 when the key has never been
                    // set.
                    string lanNum = PlayerPrefs.GetInt("CurrentLangauge").ToString();
                    Utility.FindTransform(Language_root.transform, lanNum).GetComponent<UIToggle>().value = true;
                    // The toggle's value is set and then its sprite component is toggled
                    // explicitly.
                    Utility.FindTransform(Language_root.transform, lanNum).GetComponent<UIToggledComponentsSprite>().Toggle();
                }
                break;
            case ButtonClickType.about:
                {
                    Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
                    NGUITools.SetActive(setting_root, false);
                    NGUITools.SetActive(Language_root, false);
                    NGUITools.SetActive(About_root, true);
                    NGUITools.SetActive(Social_root, false);
                    NGUITools.SetActive(Help_root, false);

                    // Destroy only removes objects at the end of the frame, so childCount stays
                    // fixed during this loop and indexing by i reaches every old row.
                    for (int i = 0; i < rootAbout.transform.childCount; i++)
                    {
                        Destroy(rootAbout.transform.GetChild(i).gameObject);
                    }
                    ReadInfo(type);
                    // Invoke with a zero delay defers the scroll view reset instead of running it
                    // in this call, after the new rows from ReadInfo exist.
                    Invoke("RespositionScrollview", 0);
                }
                break;
            case ButtonClickType.social:
                {
                    Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
                    NGUITools.SetActive(setting_root, false);
                    NGUITools.SetActive(Language_root, false);
                    NGUITools.SetActive(About_root, false);
                    NGUITools.SetActive(Social_root, true);
                    NGUITools.SetActive(Help_root, false);
                }
                break;
            
            case ButtonClickType.help:
                {
                    
                    Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
                    NGUITools.SetActive(setting_root, false);
                    NGUITools.SetActive(Language_root, false);
                    NGUITools.SetActive(About_root, false);
                    NGUITools.SetActive(Social_root, false);
                    NGUITools.SetActive(Help_root, true);

                    for (int i = 0; i < rootHelp.transform.childCount; i++)
                    {
                        Destroy(rootHelp.transform.GetChild(i).gameObject);
                    }
                    ReadInfo(type);
                    Invoke("RespositionScrollview", 0);

                }
                break;
        }
    }
    #region IScreen implementation

    /// <summary>
    /// Resets both scroll views to their start, whichever tab triggered it.
    /// </summary>
    void RespositionScrollview()
    {
        rootHelp.GetComponent<UIScrollView>().ResetPosition();
        rootAbout.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// The screen builds its references in Start and GetAllHandler, so this IScreen hook is left
    /// empty.
    /// </summary>
    public void InitScreen()
    {

    }

    /// <summary>
    /// Brings the screen up: it refreshes the reward label, login label and device id, then selects
    /// the settings tab.
    /// </summary>
    public void ShowScreen(object obj, int index, int subIndex)
    {
        gameObject.SetActive(true);
        Debug.Log("#################################### setting _1");
        if (m_FB_Reward_text != null)
        {
            if (SecureData.PlayerGameData.Instance != null)
            {
                // The free-reward label is shown only until the first-login reward has been
                // granted; with no player data it is hidden.
                m_FB_Reward_text.gameObject.SetActive(!SecureData.PlayerGameData.Instance.m_SettingData.DoneFB_Login);
            }
            else
            {
                m_FB_Reward_text.gameObject.SetActive(false);
            }
        }
        Debug.Log("#################################### setting _2");
        if (m_FaceBookButton_text.text != null)
        {
            if (FacebookLogin.Instance != null)
            {
                m_FaceBookButton_text.text = I2.Loc.ScriptLocalization.Get(FacebookLogin.Instance.IsSessionValid ? "logout_text" : "login_text").ToUpper();
            }
            else
            {
                m_FaceBookButton_text.text = I2.Loc.ScriptLocalization.Get("login_text").ToUpper();
            }
        }
        Debug.Log("#################################### setting _3");
        // Ticking the settings tab routes through OnChange to the settings sub-screen, so each
        // opening starts on that tab.
        m_SettingButton.GetComponent<UIToggle>().value = true;
        if (m_DeviceId_Label.text != null)
        {
            m_DeviceId_Label.text = I2.Loc.ScriptLocalization.Get("device_id_text");
        }
        Debug.Log("#################################### setting _4");
        if (m_DeviceId_Value.text != null)
        {
            // The value label shows the identifier returned by DeviceInfoManager.
            m_DeviceId_Value.text = ZalreLia.Utilities.DeviceInfoManager.GetDeviceUniqueIdentifier();
        }
        Debug.Log("#################################### setting _5");
    }

    // hides this screen
    public void HideScreen()
    {
        // Deactivating the object also triggers OnDisable, which removes the FacebookLogin
        // handlers.
        gameObject.SetActive(false);

    }

    /// <summary>
    /// The remaining IScreen members have no behaviour here: empty bodies, an empty back screen
    /// name and 0 for both indices.
    /// </summary>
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
        return 0;
    }

    public int GetSubIndex()
    {
        return 0;
    }

    // this script is used for back button press
    public void BackButtonPressed()
    {
        // Same save-and-pop as BackBtnPressed but without the tap sound.
        SecureData.PlayerGameData.Instance.m_SettingData.SetSettingValue(m_SoundMusicSetting.value, m_SoundSfxcSetting.value, m_Damage.value, m_EnableVideo.value);
        m_MainMenuController.PopScreen();
    }

    // button functionality;
    public void OnClick(GameObject obj)
    {
        // Plays the tap sound only.
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
    }


    /// <summary>
    /// Maps the clicked button's name "1" to "10" to an I2 language name and the matching
    /// eLangauges value, e.g. "4" sets French. Any other name does nothing after the sound.
    /// </summary>
    void LanguageChange(GameObject obj)
    {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        // Each branch compares the GameObject name read through the UIButton component, so the
        // scene names must stay "1" to "10".
        if (obj.GetComponent<UIButton>().name == "1")
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "English";
            ChangeLangauge(eLangauges.English);
        }
        else if (obj.GetComponent<UIButton>().name == "2")
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "Spanish";
            ChangeLangauge(eLangauges.Spanish);
        }
        else if (obj.GetComponent<UIButton>().name == "3")
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "Italian";
            ChangeLangauge(eLangauges.Italian);
        }
        else if (obj.GetComponent<UIButton>().name == "4")
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "French";
            ChangeLangauge(eLangauges.French);
        }
        else if (obj.GetComponent<UIButton>().name == "5")
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "German";
            ChangeLangauge(eLangauges.German);
        }
        else if (obj.GetComponent<UIButton>().name == "6")
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "Chinese";
            ChangeLangauge(eLangauges.Chinese);
        }
        else if (obj.GetComponent<UIButton>().name == "7")
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "Korean";
            ChangeLangauge(eLangauges.Korean);
        }
        else if (obj.GetComponent<UIButton>().name == "8")
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "Japanese";
            ChangeLangauge(eLangauges.Japanese);
        }
        else if (obj.GetComponent<UIButton>().name == "9")
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "Russian";
            ChangeLangauge(eLangauges.Russian);
        }
        else if (obj.GetComponent<UIButton>().name == "10")
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "Portuguese";
            ChangeLangauge(eLangauges.Portuguese);
        }
    }

    /// <summary>
    /// Empty Update, kept as part of the component.
    /// </summary>
    void Update()
    {

    }
    #endregion
    /// <summary>
    /// Builds the about or help page from a localized text in which '~' separates entries and '`'
    /// separates an entry's kind from its payload. "imagesinfo`name" adds a sprite row using that
    /// sprite name, and "textinfo`text" adds a label row in which ';' becomes a line break. Rows
    /// are stacked downward from y = 0, and entries of any other kind are skipped.
    /// </summary>
    public void ReadInfo(ButtonClickType type)
    {
        // Formatting with an empty argument array still turns doubled braces into single ones, but
        // any placeholder such as {0} in the text would throw FormatException.
        string msg = string.Format(I2.Loc.ScriptLocalization.Get("help_text1"), new object[]{
        });
        switch (type)
        {
            case ButtonClickType.about:
                msg = string.Format(I2.Loc.ScriptLocalization.Get("about_text1"), new object[]{
        });
                break;
            case ButtonClickType.help:
                msg = string.Format(I2.Loc.ScriptLocalization.Get("help_text1"), new object[]{
        });
                break;
        }

        // k is the running y position of the next row and only decreases.
        string[] str = msg.Split('~');
        float k = 0;
        Vector3 pos = new Vector3();
        foreach (string s in str)
        {
            // Entries are trimmed before splitting, so line breaks around '~' in the source text
            // do not change the kind name.
            string[] strSpace = s.Trim().Split('`');
            // A matched kind expects a second part after '`'; strSpace[1] is read without checking
            // the length.
            switch (strSpace[0].ToString())
            {
                case "imagesinfo":
                    switch (type)
                    {
                        case ButtonClickType.about:
                            _go = NGUITools.AddChild(rootAbout, itemPrefSprite);
                            break;
                        case ButtonClickType.help:
                            _go = NGUITools.AddChild(rootHelp, itemPrefSprite);
                            break;
                    }

                    // Each row's local position is (0, k, 0), since the x and z of pos stay 0.
                    pos.y = k;
                    _go.transform.localPosition = pos;
                    _go.GetComponentInChildren<UISprite>().spriteName = "" + strSpace[1].Trim();
                    UISprite sprite = _go.GetComponentInChildren<UISprite>();
                    // MakePixelPerfect sizes the sprite to its source image, so its height is the
                    // real height used to advance k.
                    sprite.MakePixelPerfect();
                    _go.name = k.ToString();
                    // The next row starts below this sprite, e.g. a sprite 64 high placed at y =
                    // -120 leaves k at -184. The sprite row is named with k before this step,
                    // while text rows are named after it.
                    k -= sprite.height;

                    break;
                case "textinfo":
                    string strLine = strSpace[1].Trim().Replace(';', '\n');
                    // The "*versionNo*" token in the text is replaced with "Version : " and the
                    // build version.
                    strLine = strLine.Replace("*versionNo*", "Version : " + ZalreLia.Utilities.DeviceInfoManager.GetBuildVersion());
                    switch (type)
                    {
                        case ButtonClickType.about:
                            _go = NGUITools.AddChild(rootAbout, itemPrefText);
                            break;
                        case ButtonClickType.help:
                            _go = NGUITools.AddChild(rootHelp, itemPrefText);
                            break;
                    }

                    pos.y = k;
                    _go.transform.localPosition = pos;
                    UILabel obj = _go.GetComponentInChildren<UILabel>();
                    // The line is appended to whatever text the prefab label already holds.
                    obj.text += strLine;
                    // The collider is sized to the label after its text is set, so it matches the
                    // laid-out size of the text.
                    obj.gameObject.GetComponent<BoxCollider>().size = obj.localSize;
                    // Shifting the center down by half the height, e.g. -60 for a 120-high label,
                    // places the collider over the span from 0 to -height below the row's origin.
                    obj.gameObject.GetComponent<BoxCollider>().center = new Vector3(0, -(obj.height >> 1), 0);
                    // Text rows advance k by the label height exactly as sprite rows do, so mixed
                    // entries stack without overlap.
                    k -= obj.height;
                    _go.name = k.ToString();
                    break;
            }
        }
    }

    /// <summary>
    /// Device back key handler; it stores the same four values as the other exit paths, then pops
    /// the screen.
    /// </summary>
    public void DeviceBackKeyPressed()
    {
        SecureData.PlayerGameData.Instance.m_SettingData.SetSettingValue(m_SoundMusicSetting.value, m_SoundSfxcSetting.value, m_Damage.value, m_EnableVideo.value);
        m_MainMenuController.PopScreen();
    }
    static int count = 0;
}
