/*
 * Runs the quest menu UI: a quest button with a claimable-count badge, a main panel that lists the
 * active quest set as expandable rows, a section-completed panel for finished or locked tiers, and
 * a popup with NPC dialogue. Opening goes through OpenQuestPanel, which activates a tier's section
 * in QuestSystem and then either builds rows with LoadQuest or fills and shows the
 * section-completed panel. QuestPanelOpened and QuestCompletedCongralutionsPanelOpened then act on
 * which way the panel tweens last played, chaining into the next set or the completed panel. Which
 * row is expanded lives in m_OpenQuestNo together with the parallel row and tween lists, and the
 * open, skip, claim and reset handlers all read and move it. Daily exhibition events are
 * subscribed only while the component is enabled, and they refresh the exhibition items or
 * collapse open rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Finds every UI piece by a fixed child path under its own transform, so the prefab hierarchy must
/// keep those names. A single static reference to the instance is published in Start.
/// </summary>
public class QuestMenuController : MonoBehaviour
{
    UIScrollView m_ScrollView;
    UITable m_Table;
    /// <summary>
    /// Both close buttons route to ClosePanelOnBackKey, so they follow the same auto-open rule as
    /// the hardware back key.
    /// </summary>
    GameObject m_Closebtn1,m_Closebtn2;

    /// <summary>
    /// Holds one row GameObject per displayed quest, in display order. A row is named after its
    /// index, and the click handlers parse that name back, so index i here, in the tween lists
    /// below and in Globals.CurrentQuestListInfo all point to the same quest.
    /// </summary>
    List<GameObject> QuestList = new List<GameObject>();
    /// <summary>
    /// Holds the scale tweens of each row's quest_item and quest_reward. LoadQuest disables them
    /// and parks the objects at zero scale, and QuestPanelOpened re-enables them with staggered
    /// delays.
    /// </summary>
    List<TweenScale> QuestItemTweenScaleList = new List<TweenScale>();
    List<TweenScale> QuestRewardList = new List<TweenScale>();
    List<QuestItem> QuestClassItemList = new List<QuestItem>();
    List<QuestType> QuestTypeList = new List<QuestType>();

	TweenHeight m_PanelBg;
	TweenHeight m_SectionCompltedPanelBg;
	/// <summary>
	/// Index of the row whose reward is expanded, or -1 when no row is open. LoadQuest seeds it
	/// with the first uncompleted quest. The item click, skip, claim, open and reset handlers move
	/// it after ProcessQuestItem has read the old value.
	/// </summary>
	public int m_OpenQuestNo = 0;
    /// <summary>
    /// Target height of the main panel background. QuestPanelOpened tweens it from 115 up to this
    /// value.
    /// </summary>
    int m_PanelHeight;
    /// <summary>
    /// Set to 0.2 seconds per displayed quest in LoadQuest. For example, four rows give a 0.8
    /// second background grow.
    /// </summary>
    float m_PanelTweenDuration = 0f;
    
	Transform m_TransparentBg;
	TweenAlpha m_TransparentBgAlpha;

	MainMenuContoller m_MainMenuController;

    UIPlayTween m_PanelPlayTween;
    
    public int m_SectionId;
    public float m_SetId;
    
    UIPanel m_MainCongratsPanel; //For Daily & Normal Quests
    Transform m_QuestMainButton;
    Transform m_QuestBtnImg;
    UILabel qpBadgeCount;
    Transform m_MainCongratsVfx;
    Transform m_MainCongratsVfxLoop;
    
    /// <summary>
    /// Static reference assigned in Start. It stays null until that Start has run, so earlier
    /// callers of Instance or Init get null.
    /// </summary>
    static QuestMenuController instance = null;

    /// <summary>
    /// Set by the delayed LoadNextQuestSet or LoadQuestSetCompletedCongratsPanel just before the
    /// panel is closed. The reverse branch of QuestPanelOpened reads these flags to decide whether
    /// to rebuild the list or show the section-completed panel. The forward branch clears them on
    /// the next open.
    /// </summary>
    bool m_LoadNextQuestSet = false;
    bool m_LoadQuestSetCompletedPanel = false;
    /// <summary>
    /// m_PanelOpen and m_CongratsPanelOpen track which panel is showing. The exhibition error
    /// callbacks and AnyPanelOpened decide from them what needs collapsing.
    /// </summary>
    bool m_PanelOpen = false;
    bool m_CongratsPanelOpen = false;

    UIPlayTween m_SectionCompletedPanelTween;
    TweenPosition m_MainQuestPanel, m_SectionQuestPanelTween;

    Transform m_SectionCompletedPanel;
    Transform m_SectionCompletedCongratsPanel;
    Transform m_SectionCompletedCongratsVfxLoop;
    UILabel m_SectionCompletedCongratsText;

    Transform m_TouchControlPanel;

    Transform m_NFCPanel;
    TweenPosition m_NFCCharacterTweenPosition;
    UIPlayTween m_NFCPanelPlayTween;

    Transform m_NPCTextBox;
	UIPlayTween m_NFCTextBoxPlayTween;
    TweenAlpha m_NFCTextBoxTweenAlpha;
    UILabel m_NPCDialogue;

    TweenScale m_QuestInfoPlayTween;
    UILabel m_SectionInfoText, m_SetInfoText;

    TweenScale m_QuestInfoOnCompletePlayTween;
    UILabel m_OnCompleteSectionInfoText, m_OnCompleteSetInfoText;

    public UILabel NPC_Dialoguetext;
    public UISprite NPC_image;
    public UISprite Sentinent_image;
    /// <summary>
    /// True between AutoOpenQuestPanel and LoadCongratulationsPanel. While it is set, background
    /// taps, panel taps and the back key do not close the panel.
    /// </summary>
    bool bAutoOpenPaneActivated = false;

    DailyQuestItem m_DailyQuestItem = null;
    DailyExhibitionQuestItem m_DailyExhibitionQuestItem = null;
    QuestExhibitionReward m_QuestExhibitionReward = null;
    UITable m_TableSectionCompleted;
    GameObject m_ExbhitionPrefabParent;

    Transform m_FtueTapToContinue = null;
    UILabel m_FtueTapToContinueText = null;

    UIGrid m_tierButtonGrid1, m_tierButtonGrid2;
    /// <summary>
    /// Nine tier toggles per panel, one for each child tierbtn_0 to tierbtn_8. Each place that
    /// selects a tier sets the matching entry in both arrays, so the two panels show the same tier.
    /// </summary>
    UIToggle[] btnset1 = new UIToggle[9];
    UIToggle[] btnset2 = new UIToggle[9];
    UIScrollView m_tierButtonScrollView1,m_tierButtonScrollView2;
    /// <summary>
    /// Set only by OpenQuestPanel when an explicitly requested tier is above the unlocked tier.
    /// QuestCompletedCongralutionsPanelOpened reads it to suppress the celebration loop effect.
    /// </summary>
    bool m_TierLocked=false;

    ~QuestMenuController()
    {
    }

    #region STATIC_SINGLETON_METHODS
    /// <summary>
    /// Returns the existing instance and creates nothing; the result is null before Start has run.
    /// </summary>
    public static QuestMenuController Init()
    {
        return Instance;
    }

    public static QuestMenuController Instance
    {
        get { return instance;}
    }
    #endregion STATIC_SINGLETON_METHODS

    /// <summary>
    /// Clears the shared quest list before caching the UI. Rows built later index into
    /// Globals.CurrentQuestListInfo, so stale entries must not survive.
    /// </summary>
    void Start()
    {
        instance = this;
        Globals.CurrentQuestListInfo.Clear();

        GetHandler();
    }

    /// <summary>
    /// The DailyExhibitionSystem events are static. Removing the handlers in OnDisable is what
    /// stops a disabled or destroyed controller from still being called.
    /// </summary>
    void OnEnable()
    {
        DailyExhibitionSystem.OnExhibitionAvailableEvent += CbOnExhibitionAvailableEvent;
        DailyExhibitionSystem.OnExhibitionCompletedEvent += CbOnExhibitionCompletedEvent;
        DailyExhibitionSystem.OnExhibitionExpiredEvent += CbOnExhibitionExpiredEvent;
        DailyExhibitionSystem.OnNetworkErrorEvent += CbOnNetworkErrorEvent;
        DailyExhibitionSystem.OnCheckTimeRemainingEvent += CbOnCheckTimeRemainingEvent;
    }

    void OnDisable()
    {
        DailyExhibitionSystem.OnExhibitionAvailableEvent -= CbOnExhibitionAvailableEvent;
        DailyExhibitionSystem.OnExhibitionCompletedEvent -= CbOnExhibitionCompletedEvent;
        DailyExhibitionSystem.OnExhibitionExpiredEvent -= CbOnExhibitionExpiredEvent;
        DailyExhibitionSystem.OnNetworkErrorEvent -= CbOnNetworkErrorEvent;
        DailyExhibitionSystem.OnCheckTimeRemainingEvent -= CbOnCheckTimeRemainingEvent;
    }

    /// <summary>
    /// Acts only while the main controller is active. It refreshes the exhibition item, and when
    /// val is true and the scheduling setting equals 1 it schedules the exhibition notification for
    /// the server timer's remaining time.
    /// </summary>
    public void CbOnExhibitionAvailableEvent(Exhibition exhibition, bool val)
    {
        if(Globals.m_ActiveController == eAcitveControllerType.MAIN)
        {
            NewGetQuestDailyExhibition().UpdateDailyExhibitionQuest();
            if(val && Globals.ScheduleExhibitionPushNotification == 1)
            {
                QuestMenuController.Instance.SetLocalPushNotiForDailyExihibitionFight((long)ServerTimer.Instance.TimeRemaining);
            }
        }
    }
    /// <summary>
    /// After refreshing, it puts the exhibition into the Quests state if the completed exhibition's
    /// timer id is the server's current timer id, and into the Fight state otherwise.
    /// </summary>
    public void CbOnExhibitionCompletedEvent(Exhibition exhibition)
    {
        if(Globals.m_ActiveController == eAcitveControllerType.MAIN)
        {
            NewGetQuestDailyExhibition().UpdateDailyExhibitionQuest();
            DailyExhibitionSystem.Instance.SetupExhibition(exhibition.TimerId == ServerTimer.Instance.CurrentTimerId
                    ? Exhibition.ExhibitionState.Quests
                    : Exhibition.ExhibitionState.Fight);
        }
    }

    public void CbOnExhibitionExpiredEvent(Exhibition exhibition)
    {
        if(Globals.m_ActiveController == eAcitveControllerType.MAIN)
        {
            DailyExhibitionSystem.Instance.SetupExhibition(Exhibition.ExhibitionState.Fight);
        }
    }

    /// <summary>
    /// On a network error it refreshes the exhibition item. If the main panel is open, the expanded
    /// row moves back to the first remaining quest. If the congratulations panel is open, its
    /// exhibition row collapses.
    /// </summary>
    public void CbOnNetworkErrorEvent(Exhibition exhibition, string err)
    {
        if(Globals.m_ActiveController == eAcitveControllerType.MAIN)
        {
            NewGetQuestDailyExhibition().UpdateDailyExhibitionQuest();
            if(m_PanelOpen)
                ResetOpenQuestItem();
            if(m_CongratsPanelOpen)
                CloseExhibitionQuest();
        }
    }

    /// <summary>
    /// Shows the localized "verifying" state on the daily quest item while the remaining time is
    /// being checked, then collapses open rows the same way as the network error handler.
    /// </summary>
    public void CbOnCheckTimeRemainingEvent(Exhibition exhibition)
    {
        if(Globals.m_ActiveController == eAcitveControllerType.MAIN)
        {
            GetQuestDailyExhibition().SetQuestInternetSearching(I2.Loc.ScriptLocalization.Get("daily_exhibition")
                    , I2.Loc.ScriptLocalization.Get("verifying_description_text"));
            if(m_PanelOpen)
                ResetOpenQuestItem();
            if(m_CongratsPanelOpen)
                CloseExhibitionQuest();
        }
    }

    /// <summary>
    /// Forwards to UpdateQuestBadge. The visible badge count itself is recomputed every frame in
    /// Update.
    /// </summary>
    public void OnQuestSystemSectionActivated(QuestSection sq, QuestSet qs)
    {
        UpdateQuestBadge();
    }

    public void OnQuestSystemSectionCompletedEvent(QuestSection sq)
    {
    }

    public void OnQuestSystemSetActivatedEvent(QuestSection sq, QuestSet qs)
    {
    }

    public void OnQuestSystemSetCompletedEvent(QuestSection sq, QuestSet qs)
    {
    }

    public void OnQuestSystemQuestProgressEvent(QuestSection sq, QuestSet qs, Quest q)
    {
    }

    public void OnQuestSystemQuestCompletedEvent(QuestSection sq, QuestSet qs, Quest q)
    {
    }
    
	public void OnQuestSystemQuestReadyForClaimEvent(QuestSection sq, QuestSet qs, Quest q)
	{	
        UpdateQuestBadge();
	}

    /// <summary>
    /// Must run before any other method uses the cached fields; Start calls it. A child missing
    /// from any of these paths makes Find return null, and the GetComponent chained on it then
    /// throws, so renaming prefab children breaks every later call.
    /// </summary>
    void GetHandler()
    {
        m_ScrollView = transform.Find("QuestPanel/Panel/QuestLog/SubPanel").GetComponent<UIScrollView>();
        m_Table = m_ScrollView.transform.Find("Table").GetComponent<UITable>();
        m_PanelBg = transform.Find("QuestPanel/Panel/panel_bg").GetComponent<TweenHeight>();
        m_FtueTapToContinueText = transform.Find("QuestPanel/Panel/FtueHandAnim/ftue_tap_to_continue").GetComponent<UILabel>();
        m_FtueTapToContinue = transform.Find("QuestPanel/Panel/FtueHandAnim");
        m_FtueTapToContinue.gameObject.SetActive(false);
        m_TransparentBg = transform.Find("QuestTransparentBg");
        m_TransparentBgAlpha = m_TransparentBg.GetComponent<TweenAlpha>();

        m_QuestMainButton = transform.Find("QuestButton");
        m_QuestBtnImg = m_QuestMainButton.Find("QuestButtonImage");
        // Tapping the button image opens the menu. Tapping the panel or the transparent background
        // closes it, unless the auto-open flag is set.
        UIEventListener.Get(m_QuestBtnImg.gameObject).onClick += QuestButtonClicked;
        UIEventListener.Get(transform.Find("QuestPanel").gameObject).onClick += QuestPanelButtonClicked;
        UIEventListener.Get(m_TransparentBgAlpha.gameObject).onClick += QuestTransparentBgAlphaClicked;
        m_PanelPlayTween = transform.Find("QuestButton").GetComponent<UIPlayTween>();

        m_MainCongratsPanel = transform.Find("QuestPanel/Panel/congratulation_panel").GetComponent<UIPanel>();
        m_MainCongratsVfx = m_MainCongratsPanel.transform.Find("congratulation_vfx");
        m_MainCongratsVfxLoop = m_MainCongratsPanel.transform.Find("congratulation_vfx_loop");

        m_MainQuestPanel = transform.Find("QuestPanel").GetComponent<TweenPosition>();
        m_SectionQuestPanelTween = transform.Find("SectionCompletedPanel").GetComponent<TweenPosition>();
        m_SectionCompletedPanelTween = transform.Find("SectionCompletedPanel").GetComponent<UIPlayTween>();

        m_SectionCompletedPanel = transform.Find("SectionCompletedPanel");
        // The first row (named 0) of the section-completed table supplies the congratulation text
        // and the looping effect that QuestCompletedCongralutionsPanelOpened toggles.
        m_SectionCompletedCongratsPanel = m_SectionCompletedPanel.Find("Panel/QuestLog/SubPanel/Table/0/panel_bg");
        m_SectionCompletedCongratsVfxLoop = m_SectionCompletedCongratsPanel.Find("congratulation_vfx_loop");
        m_SectionCompletedCongratsVfxLoop.gameObject.SetActive(false);
        m_SectionCompletedCongratsText = m_SectionCompletedCongratsPanel.Find("congrats_txt").GetComponent<UILabel>();
        m_SectionCompltedPanelBg = m_SectionCompletedPanel.Find("Panel/sect_completed_panel_bg").GetComponent<TweenHeight>();
        m_TableSectionCompleted = m_SectionCompletedPanel.Find("Panel/QuestLog/SubPanel/Table").GetComponent<UITable>();
        
        m_TouchControlPanel = transform.Find("TouchControlledPanel");
        m_TouchControlPanel.gameObject.SetActive(false);

        m_NFCPanel = transform.Find("NPC_CharacterPanel");
        m_NFCCharacterTweenPosition = m_NFCPanel.Find("npc").GetComponent<TweenPosition>();
        m_NFCPanelPlayTween = transform.Find("NPC_CharacterPanel").GetComponent<UIPlayTween>();

        m_NPCTextBox = m_NFCPanel.Find("npc/textbox");
        m_NFCTextBoxPlayTween = m_NPCTextBox.GetComponent<UIPlayTween>();
        m_NFCTextBoxTweenAlpha = m_NPCTextBox.GetComponent<TweenAlpha>();
        m_NPCDialogue = m_NPCTextBox.Find("dailogue").GetComponent<UILabel>();

        m_QuestInfoPlayTween = transform.Find("QuestPanel/Panel/quest_info").GetComponent<TweenScale>();
        m_SectionInfoText = m_QuestInfoPlayTween.transform.Find("sectionInfo").GetComponent<UILabel>();
        m_SetInfoText = m_QuestInfoPlayTween.transform.Find("setInfo").GetComponent<UILabel>();

        m_QuestInfoOnCompletePlayTween = transform.Find("SectionCompletedPanel/Panel/section_completed_quest_info").GetComponent<TweenScale>();
        m_OnCompleteSectionInfoText = m_QuestInfoOnCompletePlayTween.transform.Find("sectionInfo").GetComponent<UILabel>();
        m_OnCompleteSetInfoText = m_QuestInfoOnCompletePlayTween.transform.Find("setInfo").GetComponent<UILabel>();

        qpBadgeCount = Utility.FindTransform(m_QuestMainButton, "quest_badge_count").GetComponent<UILabel>();
        // Hides the badge container until Update finds something claimable.
        qpBadgeCount.transform.parent.gameObject.SetActive(false);

        m_tierButtonGrid1 = transform.Find("QuestPanel/ButtonPanel/Scroll View/TierGrid").GetComponent<UIGrid>();
        m_tierButtonGrid2 = transform.Find("SectionCompletedPanel/ButtonPanel/Scroll View/TierGrid").GetComponent<UIGrid>();

        m_tierButtonScrollView1 = transform.Find("QuestPanel/ButtonPanel/Scroll View").GetComponent<UIScrollView>();
        m_tierButtonScrollView2 = transform.Find("SectionCompletedPanel/ButtonPanel/Scroll View").GetComponent<UIScrollView>();

        // Sets the start state: congratulation effects and panel hidden, background hidden, and
        // the height and alpha tweens disabled so they do not run until an open path enables them.
        m_MainCongratsVfx.gameObject.SetActive(false);
        m_MainCongratsVfxLoop.gameObject.SetActive(false);
        m_MainCongratsPanel.gameObject.SetActive(false);
        m_TransparentBgAlpha.enabled = false;
        m_TransparentBg.gameObject.SetActive(false);
        m_PanelBg.enabled = false;
        m_SectionCompltedPanelBg.enabled = false;

        m_Closebtn1 = transform.Find("QuestPanel/Panel/Close_Btn").gameObject;
        m_Closebtn2 = transform.Find("SectionCompletedPanel/Panel/Close_Btn").gameObject;
        
        UIEventListener.Get(m_Closebtn1).onClick += Closebutton;
        UIEventListener.Get(m_Closebtn2).onClick += Closebutton;

        // Wires both tier button rows the same way, so either panel's tier buttons lead to
        // TierBtnClicked.
        for(int i=0;i<9;i++)
        {
            btnset1[i] = m_tierButtonGrid1.transform.Find("tierbtn_"+i).GetComponent<UIToggle>();
            // Localization keys are 1-based while button names are 0-based. For example, tierbtn_0
            // shows the tier1_text string.
            btnset1[i].transform.Find("tier_btn_text").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get("tier" + (i + 1) + "_text");
            btnset1[i].transform.Find("tier_btn_overlay/tier_btn_text").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get("tier" + (i + 1) + "_text");
            UIEventListener.Get(m_tierButtonGrid1.transform.Find("tierbtn_" + i).gameObject).onClick += TierBtnClicked;

        }

        for (int i = 0; i < 9; i++)
        {
            btnset2[i] = m_tierButtonGrid2.transform.Find("tierbtn_" + i).GetComponent<UIToggle>();
            btnset2[i].transform.Find("tier_btn_text").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get("tier" + (i + 1) + "_text");
            btnset2[i].transform.Find("tier_btn_overlay/tier_btn_text").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get("tier" + (i + 1) + "_text");
            UIEventListener.Get(m_tierButtonGrid2.transform.Find("tierbtn_" + i).gameObject).onClick += TierBtnClicked;
        }

        //(T95-609) Change the location of the Quest Button on iPhone X,Xs
        if (GameInitializer.HasNotch && m_QuestBtnImg != null)
        {
            // On devices that report a notch, the quest button image moves 88 units left from its
            // prefab position.
            m_QuestBtnImg.localPosition -= Vector3.right * 88;
        }
    }

    /// <summary>
    /// Turns the colliders of all eighteen tier toggles back on. LoadQuest calls this outside FTUE
    /// and DeactiveTierButtonControl during FTUE, so tiers cannot be switched by tapping while FTUE
    /// is active.
    /// </summary>
    void ActiveTierButtonControl()
    {
        for(int i=0;i<9;i++)
        {
            btnset1[i].GetComponent<BoxCollider>().enabled = true;
            btnset2[i].GetComponent<BoxCollider>().enabled = true;
        }
    }

    void DeactiveTierButtonControl()
    {
        for (int i = 0; i < 9; i++)
        {
            btnset1[i].GetComponent<BoxCollider>().enabled = false;
            btnset2[i].GetComponent<BoxCollider>().enabled = false;
        }
    }

    void Closebutton(GameObject obj)
    {
        ClosePanelOnBackKey();
    }

    /// <summary>
    /// Reopens the menu on the tapped tier. It syncs both toggle rows, scrolls both strips, closes
    /// the NPC popup and both panels, and then calls OpenQuestPanel with the index.
    /// </summary>
    void TierBtnClicked(GameObject obj)
    {
        Debug.LogError(" Tier Button No :== " + obj.name);
        string[] ss = obj.name.Split('_');

        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);

        // The text after the underscore in the button name is the tier index; for example,
        // tierbtn_3 gives 3. A name without an underscore makes ss[1] throw.
        int i = System.Convert.ToInt32(ss[1].ToString().Trim());
        btnset2[i].value = true;
        btnset1[i].value = true;

        ScrollToItem(m_tierButtonScrollView1, m_tierButtonGrid1, i);
        ScrollToItem(m_tierButtonScrollView2, m_tierButtonGrid2, i);

        m_NFCTextBoxPlayTween.Play(false);
        m_NFCPanelPlayTween.Play(false);

        ClosedQuestPanel();
        CloseuestCompletedCongralutionsPanel();

        // OpenQuestPanel starts right away while the close tweens just played are still running,
        // so the new content is built in the same call.
        OpenQuestPanel(i);
        
    }

    /// <summary>
    /// Creates the daily quest prefab on first use, keeps it inactive and caches it. UnloadQuest
    /// and UnloadExhibitionPrefabs drop this cache, so the next call after either instantiates a
    /// new copy.
    /// </summary>
    public DailyQuestItem GetQuestDailyExhibition()
    {
        if(m_DailyQuestItem == null)
        {
            GameObject tmpObj = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/quest_daily", typeof(GameObject)));
            m_DailyQuestItem = tmpObj.GetComponent<DailyQuestItem>();
            m_DailyQuestItem.gameObject.SetActive(false);
            return m_DailyQuestItem;
        }
        else
        {
            return m_DailyQuestItem;
        }
    }

    /// <summary>
    /// Keeps a separate cached instance of the landing-screen mode prefab, which the exhibition
    /// callbacks refresh. No method in this class resets this reference, so one instance serves the
    /// controller's lifetime.
    /// </summary>
    public DailyExhibitionQuestItem NewGetQuestDailyExhibition()
    {
        if(m_DailyExhibitionQuestItem == null)
        {
            GameObject tmpObj = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/landing_screen/mode_3", typeof(GameObject)));
            m_DailyExhibitionQuestItem = tmpObj.GetComponent<DailyExhibitionQuestItem>();
            m_DailyExhibitionQuestItem.gameObject.SetActive(false);
            return m_DailyExhibitionQuestItem;
        }
        else
        {
            return m_DailyExhibitionQuestItem;
        }
    }

    /// <summary>
    /// Lazily creates the exhibition reward prefab, following the same cache-and-drop rule as
    /// GetQuestDailyExhibition.
    /// </summary>
    public QuestExhibitionReward GetQuestDailyExhibitionReward()
    {
        if(m_QuestExhibitionReward == null)
        {
            GameObject tmpObj = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/quest_exhibition_reward", typeof(GameObject)));
            m_QuestExhibitionReward = tmpObj.GetComponent<QuestExhibitionReward>();
            m_QuestExhibitionReward.gameObject.SetActive(false);
            return m_QuestExhibitionReward;
        }
        else
        {
            return m_QuestExhibitionReward;
        }
    }

    /// <summary>
    /// The naming is inverted relative to the panel. Enabling touch control deactivates
    /// TouchControlledPanel, and DisableTouchControl activates it.
    /// </summary>
    public void EnableTouchControl()
    {
        m_TouchControlPanel.gameObject.SetActive(false);
    }

    public void DisableTouchControl()
    {
        m_TouchControlPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// The main panel is moved by the quest button's play tween: Play(true) opens it here and
    /// Play(false) in ClosedQuestPanel closes it.
    /// </summary>
    public void OpenedQuestPanel()
    {
        m_PanelPlayTween.Play(true);
    }

    public void ClosedQuestPanel()
    {
        m_PanelPlayTween.Play(false);
    }

    /// <summary>
    /// A tap on the dimmed background closes the NPC popup and both panels, but does nothing while
    /// an auto-opened panel is waiting for a claim.
    /// </summary>
    void QuestTransparentBgAlphaClicked(GameObject obj)
    {
        if(!bAutoOpenPaneActivated)
        {
            m_NFCTextBoxPlayTween.Play(false);
            m_NFCPanelPlayTween.Play(false);
            
            ClosedQuestPanel();
            CloseuestCompletedCongralutionsPanel();
        }
    }

    void QuestButtonClicked(GameObject obj)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        OpenQuestPanel();
    }

    /// <summary>
    /// Opens the menu on a tier and shows one of three views. A completed section, or no active
    /// section after activation, shows the section-completed panel. An explicit tier above the
    /// unlocked tier shows the same panel in the locked state. Any other case builds and shows the
    /// quest list. A tierid of -1 means "use the selected or current tier".
    /// </summary>
    public void OpenQuestPanel(int tierid = -1)
    {
        // Cleared on every open, so the locked state only lasts until the next OpenQuestPanel
        // call.
        m_TierLocked = false;

        //Play Quest Transition Sound
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_quest_transition);

        //(T95-690) Currently if we enable the ftue tap with the quest button menu it overlaps in some scenario
		if (Globals.IsFTUEActive)
        {
            // During FTUE the FTUE menu is hidden while the quest panel is up. The reverse branch
            // of QuestPanelOpened shows it again on close.
            ProcessFtueStates();
            FtueController.Instance.m_FtueMenu.gameObject.SetActive(false);
        }
        else
        {
            m_FtueTapToContinue.gameObject.SetActive(false);
        }
        
        //(T95-565) if opened from Ladder Screen, Hide Ladder Screen Quest List 
        if(MainMenuContoller.Instance.CurrentScreenName == "ladder_screen")
        {
            MainMenuContoller.Instance.HideLadderScreenQuestInfo();
        }

        MainMenuContoller.Instance.HandleVFXCamera(false);

        int secid;

        // A temporarily selected tier takes precedence over the player's current tier. The eTiers
        // value is used directly as both the section index and the toggle index, so it must lie in
        // 0 to 8.
        if (GameProgressionController.Instance.m_TempSelectedTier != eTiers.INVALID_INDEX)
            secid = (int)GameProgressionController.Instance.m_TempSelectedTier;
        else
            secid = (int)GameProgressionController.Instance.CurrentTierNumber;

        QuestSection sect;
        if (tierid == -1)
        {
            // ActivateSection runs before GetQuestSection, and the QuestSystem.ActiveSection test
            // below sees the result of this call.
            QuestSystem.Instance.ActivateSection(secid);
            sect = QuestSystem.Instance.GetQuestSection(secid);
            btnset2[secid].value = true;
            btnset1[secid].value = true;
            ScrollToItem(m_tierButtonScrollView1, m_tierButtonGrid1, secid);
            ScrollToItem(m_tierButtonScrollView2, m_tierButtonGrid2, secid);
        }
        else
        {
            QuestSystem.Instance.ActivateSection(tierid);
            sect = QuestSystem.Instance.GetQuestSection(tierid);
            btnset2[tierid].value = true;
            btnset1[tierid].value = true;
            ScrollToItem(m_tierButtonScrollView1, m_tierButtonGrid1, tierid);
            ScrollToItem(m_tierButtonScrollView2, m_tierButtonGrid2, tierid);
        }

        // A missing section returns after the toggles have already moved, and the panel stays
        // closed.
        if(sect == null)
            return;

        if (sect.IsCompleted || QuestSystem.ActiveSection == null)
        {
            // The section number is shown 1-based in place of the "*" in the localized string; for
            // example, section 2 shows as 3.
            m_SectionCompletedCongratsText.text = I2.Loc.ScriptLocalization.Get("tier_quest_completed_text").Replace("*", (sect.Section + 1).ToString());
            m_OnCompleteSectionInfoText.text = I2.Loc.ScriptLocalization.Get("tier_text").ToUpper() + " " + (sect.Section + 1);
            m_OnCompleteSetInfoText.text = Globals.gold_color + I2.Loc.ScriptLocalization.Get("quest_set_text").ToUpper() + "[-] " + sect.NoOfQuestSetsCompleted + "/" + sect.NoOfQuestSets;
            LoadExhibitionInQuestCongratulationsPanel();
            OpenQuestCompletedCongralutionsPanel();

            m_TransparentBg.gameObject.SetActive(true);
            m_TransparentBgAlpha.PlayForward();
        }
        else if (tierid!=-1 && tierid > (int)SecureData.PlayerGameData.Instance.m_UnlockedTier)
        {
            m_TierLocked = true;
            // The locked reason comes from a per-tier key built 1-based, so section 4 reads
            // locked_Tier5.
            m_SectionCompletedCongratsText.text = I2.Loc.ScriptLocalization.Get("tier_locked_text") + "\n" + I2.Loc.ScriptLocalization.Get("locked_Tier" + (sect.Section + 1).ToString());
            m_OnCompleteSectionInfoText.text = I2.Loc.ScriptLocalization.Get("tier_text").ToUpper() + " " + (sect.Section + 1);
            m_OnCompleteSetInfoText.text = Globals.gold_color + I2.Loc.ScriptLocalization.Get("quest_set_text").ToUpper() + "[-] " + sect.NoOfQuestSetsCompleted + "/" + sect.NoOfQuestSets;
            LoadExhibitionInQuestCongratulationsPanel();
            OpenQuestCompletedCongralutionsPanel();

            m_TransparentBg.gameObject.SetActive(true);
            m_TransparentBgAlpha.PlayForward();
        }
        else
        {
            // LoadQuest must run before the panel tween, because QuestPanelOpened animates the row
            // lists this call fills.
            LoadQuest();

            OpenedQuestPanel();

            m_TransparentBg.gameObject.SetActive(true);
            m_TransparentBgAlpha.PlayForward();
            if (!Globals.IsFTUEActive)
            {
                // The analytics event is sent only outside FTUE and carries the name of the screen
                // the menu was opened from.
                ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Quests_Clicked", MainMenuContoller.Instance.CurrentScreenName);
            }
        }
    }

    public bool isPanelOpened()
	{ return m_PanelOpen; }
    
    public bool IsAutoOpenPaneActivated()
    { return bAutoOpenPaneActivated;}

    /// <summary>
    /// Opens the current active set without choosing a tier or section. It sets
    /// bAutoOpenPaneActivated, which keeps the panel from being dismissed until
    /// LoadCongratulationsPanel clears it.
    /// </summary>
    public void AutoOpenQuestPanel()
    {
        m_FtueTapToContinue.gameObject.SetActive(false);
        if(Globals.IsFTUEActive)
        { FtueController.Instance.m_FtueMenu.gameObject.SetActive(false); }

        MainMenuContoller.Instance.HandleVFXCamera(false);

        bAutoOpenPaneActivated = true;
        LoadQuest();
        OpenedQuestPanel();
        m_TransparentBg.gameObject.SetActive(true);
        m_TransparentBgAlpha.PlayForward();
        // Half a second later, ResetBtn returns both tier strips to their start position.
        Invoke("ResetBtn", 0.5f);
    }

    void ResetBtn()
    {
        m_tierButtonScrollView1.ResetPosition();
        m_tierButtonScrollView2.ResetPosition();
    }

    /// <summary>
    /// A tap on the panel body closes it the same way as a background tap, unless auto-open is
    /// active. The transition sound plays either way.
    /// </summary>
    void QuestPanelButtonClicked(GameObject obj)
	{		
        m_FtueTapToContinue.gameObject.SetActive(false);
        if(!bAutoOpenPaneActivated)
        {
            m_NFCTextBoxPlayTween.Play(false);
            m_NFCPanelPlayTween.Play(false);
        
            m_PanelPlayTween.Play(false);
            m_TransparentBgAlpha.PlayReverse();            
        }
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_quest_transition);
    }

    /// <summary>
    /// Recomputes the badge every frame while the quest button is visible. The count is the active
    /// set's quests waiting for claim, plus one if the current exhibition is waiting for claim. The
    /// exhibition is ignored during FTUE or when none exists. With no active section or set the
    /// badge hides.
    /// </summary>
    void Update()
    {
        if(m_QuestMainButton.gameObject.activeInHierarchy)
        {
            if(QuestSystem.ActiveSection != null && QuestSystem.ActiveSet != null)
            {
                if(QuestSystem.ActiveSet.NoOfQuestsWaitingForClaim > 0)
                {
                    if(DailyExhibitionSystem.Instance.CurrentExhibition != null && !Globals.IsFTUEActive)
                    {
                        //Include Daily Exhibition as claimable quest
                        if(DailyExhibitionSystem.Instance.CurrentExhibition.IsWaitingForClaim)
                        {
                            // For example, two quests waiting plus a waiting exhibition show "3".
                            qpBadgeCount.parent.gameObject.SetActive(true);
                            qpBadgeCount.text = "" + (QuestSystem.ActiveSet.NoOfQuestsWaitingForClaim + 1);
                        }
                        else
                        {
                            qpBadgeCount.parent.gameObject.SetActive(true);
                            qpBadgeCount.text = "" + (QuestSystem.ActiveSet.NoOfQuestsWaitingForClaim);
                        }
                    }
                    else
                    {
                        qpBadgeCount.parent.gameObject.SetActive(true);
                        qpBadgeCount.text = "" + (QuestSystem.ActiveSet.NoOfQuestsWaitingForClaim);
                    }
                }
                else
                {
                    if(DailyExhibitionSystem.Instance.CurrentExhibition != null && !Globals.IsFTUEActive)
                    {
                        if(DailyExhibitionSystem.Instance.CurrentExhibition.IsWaitingForClaim)
                        {
                            qpBadgeCount.parent.gameObject.SetActive(true);
                            // With no quest waiting, a waiting exhibition alone still shows the
                            // badge with "1".
                            qpBadgeCount.text = "" + 1;
                        }
                        else
                        {
                            qpBadgeCount.parent.gameObject.SetActive(false);
                            qpBadgeCount.text = "" + 0;
                        }
                    }
                    else
                    {
                        qpBadgeCount.parent.gameObject.SetActive(false);
                        qpBadgeCount.text = "" + 0;
                    }
                }
            }
            else
            {
                qpBadgeCount.text = "" + 0;
                qpBadgeCount.parent.gameObject.SetActive(false);
            }
        }
    }

	/// <summary>
	/// Rebuilds the quest rows for QuestSystem.ActiveSet. Both ActiveSet and ActiveSection are
	/// dereferenced without null checks, so a set must be active before this is called.
	/// </summary>
	void LoadQuest()
	{
        bool isDailyQuest = false;
        if(Globals.IsFTUEActive)
        {
            isDailyQuest = false;
        }

        int numOfQuest = 0;
        // The shared list and the old rows are cleared before building, so indices start again at
        // 0.
        Globals.CurrentQuestListInfo.Clear();
        UnloadQuest();
        // Only quests with IsValid set get a row. Row indices count valid quests, and
        // Globals.CurrentQuestListInfo is filled in the same order so that index i matches row i.
        for(int i = 0; i < QuestSystem.ActiveSet.QuestList.Count; i++)
        {
            if(QuestSystem.ActiveSet.QuestList[i].IsValid)
            {
                Globals.CurrentQuestListInfo.Add(QuestSystem.ActiveSet.QuestList[i]);
                numOfQuest++;
            }
        }

        if(isDailyQuest)
            numOfQuest++;

        // The ids are stored before IsThereAnyQuestRemaining and, later, ShowNPCPanel, because
        // both look up the set by m_SectionId and m_SetId.
        m_SectionId = QuestSystem.ActiveSet.Section;
        m_SetId = QuestSystem.ActiveSet.Id;

        // The first uncompleted quest becomes the expanded row, or -1 if every quest is completed.
        int questid = IsThereAnyQuestRemaining();
        QuestList.Clear();
        QuestItemTweenScaleList.Clear();
        QuestRewardList.Clear();
        QuestItemTweenScaleList.Clear();
        QuestClassItemList.Clear();
        QuestTypeList.Clear();
        
        m_OpenQuestNo = questid;

        /* Fix for -
    	 *      Daily Exhibition quest highlighting the 'Get Reward' button while in the reveal state.
	     *      Channeled from 'QuestMenuController.cs-> LoadQuest()->' that sets the open questItem when quest menu is loaded.
	     *      setting mOpenQuestNo = numOfQuest - 1; (basically setting it to the Exhibition Quest item, which is always
	     *      last, when it is added)
	     */
        if(isDailyQuest && DailyExhibitionSystem.Instance.CurrentExhibition!= null && !ServerTimer.Instance.IsErrorOccured &&
             (double)ServerTimer.Instance.TimeRemaining > 0)
        {
            if(DailyExhibitionSystem.Instance.CurrentExhibition.IsInPrepone ||
                    DailyExhibitionSystem.Instance.CurrentExhibition.IsActive)
            {
                m_OpenQuestNo = numOfQuest - 1;
            }
        }

        // The background height is fixed, while its tween duration scales with the row count.
        m_PanelHeight = 666;
        m_PanelTweenDuration = 0.2f * numOfQuest;
		
		for(int i = 0; i < numOfQuest; i++)
		{
			// Each row is an empty GameObject named by its index. QuestItemClicked parses this
			// name back from quest_bg's grandparent.
			GameObject obj = new GameObject(i.ToString());
            GameObject QuestItem = null;
            GameObject QuestReward = null;
            QuestType _Temp = null;

            if(isDailyQuest && i == (numOfQuest - 1))
            {
                GetQuestDailyExhibition().gameObject.SetActive(true);
                QuestItem = GetQuestDailyExhibition().gameObject;

                GetQuestDailyExhibitionReward().gameObject.SetActive(true);
                QuestReward = GetQuestDailyExhibitionReward().gameObject;

                GetQuestDailyExhibition().UpdateDailyExibitionPrefab();

                QuestReward.transform.localPosition = new Vector3(0f, -135f, 0f);
                _Temp = QuestItem.GetComponent<QuestType>();
                _Temp.enabled = true;
                _Temp.ItemQuestType = QuestType.eQuestType.DAILY_QUEST;
            }
            else
            {
                // Each row instantiates its own quest_item and quest_reward prefab copies.
                QuestItem = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/quest_item", typeof(GameObject)));
                QuestReward = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/quest_reward", typeof(GameObject)));
                // The reward sits 92 units below its quest item inside the row.
                QuestReward.transform.localPosition = new Vector3(0f, -92f, 0f);
                _Temp = QuestItem.GetComponent<QuestType>();
                _Temp.ItemQuestType = QuestType.eQuestType.NORMAL_QUEST;
            }
            QuestTypeList.Add(_Temp);

            QuestItemTweenScaleList.Add(QuestItem.GetComponent<TweenScale>());
            QuestRewardList.Add(QuestReward.GetComponent<TweenScale>());

            // The background collider is set to 1028 by 781 (115 plus 666); the value is the same
            // on every pass.
            m_PanelBg.GetComponent<BoxCollider>().size = new Vector3(1028f, (115 + m_PanelHeight), 0f);
            
            if(_Temp.ItemQuestType == QuestType.eQuestType.NORMAL_QUEST)
            {
                QuestItem _ClassItem =  QuestItem.GetComponent<QuestItem>();
                _ClassItem.SetQuestMenuController(this);
                
                bool isQuestOpened = false;
                if(i == m_OpenQuestNo)
                    isQuestOpened = true;
                
                // The quest item is told whether it starts expanded and receives the quest at the
                // same index in the filtered list, along with the active set.
                _ClassItem.SetQuest(isQuestOpened, Globals.CurrentQuestListInfo[i], QuestSystem.ActiveSet);

                
                // The reward is given the controller and a pointer to its row's item before
                // ShowRewardObject runs.
                QuestReward.GetComponent<QuestReward>().SetQuestMenuController(this);
                QuestReward.GetComponent<QuestReward>().SetPointer(_ClassItem);
                
                QuestReward.GetComponent<QuestReward>().ShowRewardObject();
            }
            else
            {
                DailyQuestItem _DailyQuestClassItem = QuestItem.GetComponent<DailyQuestItem>();
                _DailyQuestClassItem.enabled = true;
                _DailyQuestClassItem.SetQuestMenuController(this);
            }
			QuestItem.name = "quest_item";
			QuestReward.name = "quest_reward";
			QuestItem.transform.parent = obj.transform;
			QuestReward.transform.parent = obj.transform;
			// The row is parented under the table so that the UITable lays it out with the others.
			obj.transform.parent = m_Table.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.position = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			// Clicking a row's quest_bg goes to QuestItemClicked.
			UIEventListener.Get(QuestItem.transform.Find("quest_bg").gameObject).onClick += QuestItemClicked;
			// The play tween on the item's first child targets this row's reward, which is what
			// expands or collapses the reward when that tween plays.
			QuestItem.transform.GetChild(0).GetComponent<UIPlayTween>().tweenTarget = QuestReward;

            // Collapsed rows have their reward background at zero height with its tween off. The
            // open row's whole reward starts at zero scale with its tween off, so QuestPanelOpened
            // can grow it in.
            if(i != m_OpenQuestNo)
            {
                QuestReward.transform.Find("quest_reward_bg").localScale = new Vector3(1f, 0f, 0f);
                QuestReward.transform.Find("quest_reward_bg").GetComponent<TweenScale>().enabled = false;
            }
            else
            {
                QuestReward.gameObject.SetActive(true);
                QuestReward.transform.localScale = Vector3.zero;
                QuestReward.GetComponent<TweenScale>().enabled = false;
            }

            // Every row after the first starts invisible at zero scale and is revealed one by one
            // in QuestPanelOpened. Row 0 is visible at once.
            if (i != 0)
            {
                QuestItem.transform.localScale = Vector3.zero;
                QuestItem.GetComponent<TweenScale>().enabled = false;
            }

			QuestList.Add(obj);
		}
        
        // The header shows the tier 1-based and the completed-of-total set count for the active
        // section.
        m_SectionInfoText.text = I2.Loc.ScriptLocalization.Get("tier_text").ToUpper() + " " + (m_SectionId + 1);
        m_SetInfoText.text = Globals.gold_color + I2.Loc.ScriptLocalization.Get("quest_set_text").ToUpper() + "[-] "
            + QuestSystem.ActiveSection.NoOfQuestSetsCompleted + "/" + QuestSystem.ActiveSection.NoOfQuestSets;

        // The tier toggles and scroll strips follow the section the list was built from, not the
        // tier that was requested.
        btnset2[QuestSystem.ActiveSection.Section].value = true;
        btnset1[QuestSystem.ActiveSection.Section].value = true;
        ScrollToItem(m_tierButtonScrollView1, m_tierButtonGrid1, QuestSystem.ActiveSection.Section);
        ScrollToItem(m_tierButtonScrollView2, m_tierButtonGrid2, QuestSystem.ActiveSection.Section);
        
		if(Globals.IsFTUEActive)
		{
			DeactiveTierButtonControl();
		}
		else
		{
			ActiveTierButtonControl();
		}

        // After 1.5 seconds, InitTable stops the table from keeping its content inside the panel.
        Invoke("InitTable", 1.5f);
	}

    void InitTable()
    {
        m_Table.keepWithinPanel = false;
    }

	/// <summary>
	/// Row clicks. The row index comes from the name of the clicked quest_bg's grandparent, and
	/// clicking the row that is already open does nothing. Otherwise the old row's tween plays in
	/// reverse and the indicators update. The clicked row's own tween is not started here. If no
	/// row was open, the index is only recorded.
	/// </summary>
	void QuestItemClicked(GameObject go)
	{
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_level_text_up);

        int questId = System.Convert.ToInt32(go.transform.parent.parent.name.Trim());

        if(questId == m_OpenQuestNo)
		{ return; }

        if(m_OpenQuestNo != -1)
        {
            QuestList[m_OpenQuestNo].transform.Find("quest_item/quest_bg").GetComponent<UIPlayTween>().Play(false);
            ProcessQuestItem(questId);
        }

        m_OpenQuestNo = questId;
    }


    void ExhibitionItemClicked(GameObject go)
    {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_level_text_up);

        // The parsed index is decremented, so an item named 1 maps to row 0; a row named 0 gives
        // -1 and nothing happens.
        int questId = System.Convert.ToInt32(go.transform.parent.parent.name.Trim());
        questId--;
        if(questId != -1)
        {
            QuestList[questId].transform.Find("quest_item/quest_bg").GetComponent<UIPlayTween>().Play(true);

            DailyQuestItem _DailyQuestClassItem = QuestList[questId].transform.Find("quest_item").GetComponent<DailyQuestItem>();
            AnimateSectionCompletedPanelBg(true);

            if(_DailyQuestClassItem.bLessCoinsPanelOpen)
            {
                _DailyQuestClassItem.CloseLessCoinsPanel();
            }
        }
    }

	/// <summary>
	/// Unity's Destroy takes effect at the end of the frame, so childCount does not shrink during
	/// this loop. The old rows still exist, alongside the new ones, until the frame ends.
	/// </summary>
	void UnloadQuest()
	{
		for(int i = 0;i < m_Table.transform.childCount;i++)
		{
			Destroy(m_Table.transform.GetChild(i).gameObject);
		}

        // Dropping the cached exhibition references makes the next getter instantiate fresh
        // copies.
        m_DailyQuestItem = null;
        m_QuestExhibitionReward = null;
    }
    
    /// <summary>
    /// Picks at most one dialogue line and portrait and shows the NPC popup only if a line was set.
    /// The order is: the one-time exhibition introduction, then the set intro the first time, then
    /// the outro once the set or its remaining quests are all waiting for claim, then a random
    /// claim line.
    /// </summary>
    void ShowNPCPanel()
    {
        NPC_Dialoguetext.text = string.Empty;
        NPC_image.gameObject.SetActive(false);
        Sentinent_image.gameObject.SetActive(false);

        // The exhibition introduction shows once, outside FTUE and not on a fresh install. Setting
        // the global flag to 1 keeps it from showing again.
        if(!Globals.IsFTUEActive && !Globals.IsFreshGameInstall && Globals.DailyExhibitionFtueShown == 0)
        {
            Globals.DailyExhibitionFtueShown = 1;
            NPC_Dialoguetext.text = I2.Loc.ScriptLocalization.Get("daily_exhibition_ftue_dailogue");
            NPC_image.spriteName = "Lauren-Sanchez";
            NPC_image.gameObject.SetActive(true);
        }
        else
        {
            string npcname = QuestSystem.Instance.GetQuestSet(m_SectionId, m_SetId).NPCName;
            
            // Seen intros and outros are remembered in PlayerPrefs under keys such as
            // Quest_0_2_intro for section 0, set 2; the float set id 2 prints as "2".
            if(PlayerPrefs.HasKey("Quest_" + m_SectionId + "_" + m_SetId + "_intro"))
            {
                // When the whole active set is waiting for claim, the outro shows once; after
                // that, a random claim line shows instead.
                if(QuestSystem.ActiveSet != null && QuestSystem.ActiveSet.IsWaitingForClaim)
                {
                    if(PlayerPrefs.HasKey("Quest_" + m_SectionId + "_" + m_SetId + "_outro"))
                    {
                        // The integer Random.Range excludes its upper bound, so this picks 1 to 4
                        // and uses keys quest_claim_text1 to quest_claim_text4.
                        int randnum = Random.Range(1, 5);
                        NPC_Dialoguetext.text = I2.Loc.ScriptLocalization.Get("quest_claim_text" + randnum);
                        NPC_image.spriteName = "Lauren-Sanchez_2";
                        NPC_image.gameObject.SetActive(true);
                    }
                    else
                    {
                        // One specific NPC name uses the main portrait. Every other name goes
                        // through GetNPCName to the other sprite, which is empty for names it does
                        // not list.
                        if(npcname.Equals("Cassy"))
                        {
                            NPC_image.spriteName = "Lauren-Sanchez_2";
                            NPC_image.gameObject.SetActive(true);
                        }
                        else
                        {
                            Sentinent_image.spriteName = GetNPCName(npcname);
                            Sentinent_image.gameObject.SetActive(true);
                        }
                        NPC_Dialoguetext.text = I2.Loc.ScriptLocalization.Get("Quest_" + m_SectionId + "_" + m_SetId + "_outro");
                        PlayerPrefs.SetInt("Quest_" + m_SectionId + "_" + m_SetId + "_outro", 1);
                    }
                }
                else
                {
                    // Counts the displayed quests that are waiting for claim. _temp is looked up
                    // only on the first pass, so an empty list leaves it null, and the count stays
                    // 0.
                    int questRemains = 0;
                    QuestSet _temp = null;
                    for(int i = 0;i < Globals.CurrentQuestListInfo.Count;i++)
                    {
                        if(i == 0)
                            _temp = QuestSystem.Instance.GetQuestSet(m_SectionId, m_SetId);

                        if(Globals.CurrentQuestListInfo[i].State == Quest.QuestState.QuestWaitingForClaim)
                        {
                            questRemains++;
                        }
                    }

                    if(questRemains > 0)
                    {
                        // The outro path is taken when every quest not yet completed is waiting
                        // for claim. For example, 5 quests with 3 completed and 2 waiting gives 5
                        // - 3 == 2. With only 1 waiting, a random claim line shows instead.
                        if(_temp.NoOfQuest - _temp.NoOfQuestsCompleted == questRemains)
                        {
                            if(PlayerPrefs.HasKey("Quest_" + m_SectionId + "_" + m_SetId + "_outro"))
                            {
                                int randnum = Random.Range(1, 5);
                                NPC_Dialoguetext.text = I2.Loc.ScriptLocalization.Get("quest_claim_text" + randnum);
                                NPC_image.spriteName = "Lauren-Sanchez_2";
                                NPC_image.gameObject.SetActive(true);
                            }
                            else
                            {
                                NPC_Dialoguetext.text = I2.Loc.ScriptLocalization.Get("Quest_" + m_SectionId + "_" + m_SetId + "_outro");
                                PlayerPrefs.SetInt("Quest_" + m_SectionId + "_" + m_SetId + "_outro", 1);

                                if(npcname.Equals("Cassy"))
                                {
                                    NPC_image.spriteName = "Lauren-Sanchez_2";
                                    NPC_image.gameObject.SetActive(true);
                                }
                                else
                                {
                                    Sentinent_image.spriteName = GetNPCName(npcname);
                                    Sentinent_image.gameObject.SetActive(true);
                                }
                            }
                        }
                        else
                        {
                            NPC_image.spriteName = "Lauren-Sanchez_2";
                            NPC_image.gameObject.SetActive(true);
                            int randnum = Random.Range(1, 5);
                            NPC_Dialoguetext.text = I2.Loc.ScriptLocalization.Get("quest_claim_text" + randnum);
                        }
                    }
                }
            }
            else
            {
                // First visit to this set: shows its intro with the matching portrait, marks the
                // intro key, and reports the activation to analytics.
                if(npcname.Equals("Cassy"))
                {
                    NPC_image.spriteName = "Lauren-Sanchez";
                    NPC_image.gameObject.SetActive(true);
                }
                else
                {
                    Sentinent_image.spriteName = GetNPCName(npcname);
                    Sentinent_image.gameObject.SetActive(true);
                }
                NPC_Dialoguetext.text = I2.Loc.ScriptLocalization.Get("Quest_" + m_SectionId + "_" + m_SetId + "_intro");
                PlayerPrefs.SetInt("Quest_" + m_SectionId + "_" + m_SetId + "_intro", 1);

                if(Globals.IsFTUEActive)
                {
                    // m_SetId is a float, so this compares against 2.0.
                    if(m_SetId == 2)
                    {
                        ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", "Quest_2_Notification");
                    }
                }
                else
                {
                    // The parameter packs tier, ladder and fight numbers; for example, tier 1,
                    // ladder 2, fight 3 gives T1C2F3, followed by the set key.
                    string custom_parameter = string.Format("T{0}C{1}F{2}", (int)GameProgressionController.Instance.CurrentTierNumber, GameProgressionController.Instance.CurrentLadderNumber
                        , GameProgressionController.Instance.CurrentFightNumber );
                    ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Quest_Active", custom_parameter + ";Quest_" + m_SectionId + "_" + m_SetId);
                }
            }
        }

        // Cases that set no line, such as having no quests waiting after the intro was seen, leave
        // the text empty, and no popup or sound plays.
        if(!string.IsNullOrEmpty(NPC_Dialoguetext.text))
        {
            m_NFCPanelPlayTween.Play(true);
            Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_reward_popup);
        }
    }

    /// <summary>
    /// Maps a fixed list of NPC names to card background sprites. Any other name returns an empty
    /// string.
    /// </summary>
    string GetNPCName(string name)
    {
        string spriteName = string.Empty;
        switch(name)
        {
            case "Louie Cipher":
            spriteName = "ai_card_bg_01";
            break;
            case "Sapphire":
            spriteName = "ai_card_bg_02";
            break;
            case "The Puppeteer":
            spriteName = "ai_card_bg_03";
            break;
            case "Guccifer":
            spriteName = "ai_card_bg_04";
            break;
            case "Fate Lord":
            spriteName = "ai_card_bg_05";
            break;
            case "D'Artagnan":
            spriteName = "ai_card_bg_06";
            break;
            case "The Dragon":
            spriteName = "ai_card_bg_07";
            break;
            case "Omni Boss":
            spriteName = "ai_card_bg_08";
            break;
            case "LU-Cipher":
            spriteName = "ai_card_bg_09";
            break;
            default:
            break;
        }
        return spriteName;
    }

	/// <summary>
	/// Reads the direction in which the main panel's position tween last played. Forward means the
	/// panel has just opened: start the row and background animations. Reverse means it has just
	/// closed: clean up, then run any follow-up that the flags request.
	/// </summary>
	public void QuestPanelOpened()
	{
        float totaldelay = 0f;

        if(m_MainQuestPanel.direction == AnimationOrTween.Direction.Forward)
        {
            m_QuestInfoPlayTween.PlayForward();
            // The NPC popup is delayed by 0.3 seconds so it follows the panel's arrival.
            Invoke("ShowNPCPanel", 0.3f);

            EnableTouchControl();
            m_PanelOpen = true;
            m_LoadNextQuestSet = false;
            m_LoadQuestSetCompletedPanel = false;

            m_PanelBg.enabled = true;
            // The background height tween is reconfigured on every open, because LoadQuest may
            // have changed the duration.
            m_PanelBg.from = 115;
            m_PanelBg.to = m_PanelHeight;
            m_PanelBg.duration = m_PanelTweenDuration;
            m_PanelBg.PlayForward();

            if(QuestList != null && QuestList.Count > 0)
            {
                // Staggers the reveals by 0.2 seconds each. For three rows with row 1 open: row
                // 1's item starts at 0, row 1's reward at 0.2, and row 2's item at 0.4. Row 0's
                // item is already visible, so it adds no delay.
                for(int i = 0;i < QuestList.Count;i++)
                {
                    if(i != 0)
                    {
                        QuestItemTweenScaleList[i].enabled = true;
                        QuestItemTweenScaleList[i].delay = totaldelay;
                        QuestItemTweenScaleList[i].PlayForward();
                        totaldelay += 0.2f;
                    }

                    if(m_OpenQuestNo == i)
                    {
                        QuestRewardList[i].enabled = true;
                        QuestRewardList[i].delay = totaldelay;
                        QuestRewardList[i].PlayForward();
                        totaldelay += 0.2f;
                    }
                }
            }
        }
        else if(m_MainQuestPanel.direction == AnimationOrTween.Direction.Reverse)
        {
            //(T95-690) Currently if we enable the ftue tap with the quest button menu it overlaps in some scenario
            if(Globals.IsFTUEActive)
            {
                FtueController.Instance.m_FtueMenu.gameObject.SetActive(true);
            }
            
            m_QuestInfoPlayTween.PlayReverse();

            m_PanelOpen = false;

            // Removes the clone background that LoadCongratulationsPanel added, found by its fixed
            // name.
            if(m_MainCongratsPanel.transform.childCount > 0)
            {
                Transform tmp = m_MainCongratsPanel.transform.Find("panel_bg_clone");
                if(tmp != null)
                {
                    Destroy(tmp.gameObject);
                }
            }
            m_TransparentBg.gameObject.SetActive(false);
            ResetQuestTable();

            // When a set was just finished, the list is rebuilt for the now-active set and the
            // panel and NPC text box reopen immediately after closing.
            if(m_LoadNextQuestSet)
            {
                m_FtueTapToContinue.gameObject.SetActive(false);

                LoadQuest();
                MainMenuContoller.Instance.HandleVFXCamera(false);
                m_TransparentBg.gameObject.SetActive(true);
                m_TransparentBgAlpha.PlayForward();
                m_PanelPlayTween.Play(true);
                m_NFCTextBoxPlayTween.Play(true);

                if(Globals.IsFTUEActive)
                {
                    FtueController.Instance.m_FtueMenu.gameObject.SetActive(false);
                }
            }

            // When the whole section was finished, the section-completed panel opens instead.
            if(m_LoadQuestSetCompletedPanel)
            {
                OpenSectionCompletedCongatsPanel();
            }
        }
    }

    void ResetQuestTable()
    {
    }


	/// <summary>
	/// Must be called before m_OpenQuestNo is updated, because it treats m_OpenQuestNo as the row
	/// being closed. The new row's indicator is switched on and the old row's off, and any skip or
	/// low-coins subpanel on the old row is closed. The row type is read from its QuestType
	/// component.
	/// </summary>
	void ProcessQuestItem(int questId)
	{
        if(m_OpenQuestNo == -1)
        { return; }

        if(QuestList[questId].transform.Find("quest_item").GetComponent<QuestType>().ItemQuestType == QuestType.eQuestType.NORMAL_QUEST)
        {
            QuestItem tmpItem = QuestList[questId].transform.Find("quest_item").GetComponent<QuestItem>();
            tmpItem.SetQuestOpenIndicator(true);
        }

        if(QuestList[m_OpenQuestNo].transform.Find("quest_item").GetComponent<QuestType>().ItemQuestType == QuestType.eQuestType.NORMAL_QUEST)
        {
            QuestItem tmpItem = QuestList[m_OpenQuestNo].transform.Find("quest_item").GetComponent<QuestItem>();
            tmpItem.SetQuestOpenIndicator(false);
            if(tmpItem.bSkippedPanelOpen)
            {
                tmpItem.CloseSkipPanel();
            }
            if(tmpItem.bLessCoinsPanelOpen)
            {
                tmpItem.CloseLessCoinsPanel();
            }
        }

        if(QuestList[m_OpenQuestNo].transform.Find("quest_item").GetComponent<QuestType>().ItemQuestType == QuestType.eQuestType.DAILY_QUEST)
        {
            DailyQuestItem tmpItem = QuestList[m_OpenQuestNo].transform.Find("quest_item").GetComponent<DailyQuestItem>();
            if(tmpItem.bLessCoinsPanelOpen)
            {
                tmpItem.CloseLessCoinsPanel();
            }
        }
    }

	/// <summary>
	/// Moves the open row to questId: the new row's tween plays forward, the old one in reverse,
	/// and the indicators update. Nothing happens if questId is already open.
	/// </summary>
	public void SkipButtonClicked(int questId)
	{
        if(questId == m_OpenQuestNo)
        { return; }

        if(m_OpenQuestNo != -1)
        {
            QuestList[questId].transform.Find("quest_item/quest_bg").GetComponent<UIPlayTween>().Play(true);
            QuestList[m_OpenQuestNo].transform.Find("quest_item/quest_bg").GetComponent<UIPlayTween>().Play(false);
            ProcessQuestItem(questId);
        }

        m_OpenQuestNo = questId;
    }


	/// <summary>
	/// Moves the expanded row the same way as SkipButtonClicked, for the prepone-fight button.
	/// </summary>
	public void PrepondFightButtonClicked(int questId)
	{
        if(questId == m_OpenQuestNo)
        { return; }

        if(m_OpenQuestNo != -1)
        {
            QuestList[questId].transform.Find("quest_item/quest_bg").GetComponent<UIPlayTween>().Play(true);
            QuestList[m_OpenQuestNo].transform.Find("quest_item/quest_bg").GetComponent<UIPlayTween>().Play(false);
            ProcessQuestItem(questId);
        }

        m_OpenQuestNo = questId;
    }

    //Called on claim button click
    public void ClaimButtonClicked(int questId)
    {
        // The reward and its claim background show before the early return, so a claim on the
        // already-open row still reveals them.
        QuestList[questId].transform.Find("quest_reward").gameObject.SetActive(true);
        QuestList[questId].transform.Find("quest_reward").GetComponent<QuestReward>().m_RewardClaimBg.gameObject.SetActive(true);
        
        if(questId == m_OpenQuestNo)
        { return; }

        if(m_OpenQuestNo != -1)
        {            
            QuestList[m_OpenQuestNo].transform.Find("quest_item/quest_bg").GetComponent<UIPlayTween>().Play(false);
            QuestList[questId].transform.Find("quest_item/quest_bg").GetComponent<UIPlayTween>().Play(true);
            ProcessQuestItem(questId);
        }

        m_OpenQuestNo = questId;
    }

    /// <summary>
    /// Parses a reward JSON string into QuestRewardData. It returns null when the text does not
    /// decode to an object or has no REWARD object. For example, a REWARD of
    /// {"rwd":"card","qty":"3"} parses case-insensitively to type Card with quantity 3.
    /// </summary>
    public static QuestRewardData ProcessQuestRewardData(string datastr)
    {
        Hashtable msg = T3Json.jsonDecode(datastr) as Hashtable;
        if(msg == null)
        {
            return null;
        }

        Hashtable RWD = msg["REWARD"] as Hashtable;//first key
        if(RWD != null)
        {
            QuestRewardData data = new QuestRewardData();

            string ret_rewardtype = null;
            string ret_qunatityStr = null;
            string ret_cardtype = null;
            string ret_cardName = null;
            string ret_suptyp = null;
            string stats = null;
            string synergypackstr = null;


            // Every field is optional, and a missing key leaves its string null.
            if(RWD.ContainsKey("rwd"))
            {
                ret_rewardtype = RWD["rwd"].ToString();
            }

            if(RWD.ContainsKey("qty"))
            {
                ret_qunatityStr = RWD["qty"].ToString();
            }

            if(RWD.ContainsKey("card"))
            {
                ret_cardName = RWD["card"].ToString();
            }

            if(RWD.ContainsKey("type"))
            {
                ret_cardtype = RWD["type"].ToString();
            }

            if(RWD.ContainsKey("status"))
            {
                stats = RWD["status"].ToString();
            }

            if(RWD.ContainsKey("stats"))
            {
                synergypackstr = RWD["stats"].ToString();
            }

            if(RWD.ContainsKey("spt"))
            {
                ret_suptyp = RWD["spt"].ToString();
            }

            // Empty or missing values fall back to INVALID or 0. A present value that is not a
            // member of eRewardTypes or eSupportCardType, or a non-numeric quantity, makes
            // Enum.Parse or Convert.ToInt32 throw, because these three are not checked first.
            data.RewardTypes = (ret_rewardtype == null || ret_rewardtype.Length < 1) ? eRewardTypes.INVALID : (eRewardTypes)System.Enum.Parse(typeof(eRewardTypes), ret_rewardtype, true);
            data.Quantity = (ret_qunatityStr == null || ret_qunatityStr.Length < 1) ? 0 : System.Convert.ToInt32(ret_qunatityStr);
            data.SupportCardTyp = (ret_suptyp == null || ret_suptyp.Length < 1) ? eSupportCardType.INVALID : (eSupportCardType)System.Enum.Parse(typeof(eSupportCardType), ret_suptyp, true);

            // Only strings longer than one character are used. The type names a purchase type for
            // packs and a robot card type for every other reward, and unparseable values are
            // skipped.
            if(ret_cardtype != null && ret_cardtype.Length > 1)
            {
                if(data.RewardTypes == eRewardTypes.Pack)
                {
                    if(Utility.CanParseEnum<ePurchaseType>(ret_cardtype))
                        data.Gacha_Pack_Pch_Type = (ePurchaseType)System.Enum.Parse(typeof(ePurchaseType), ret_cardtype, true);
                }
                else
                {
                    if(Utility.CanParseEnum<eRobotCardTypes>(ret_cardtype))
                        data.RobotCardTypes = (eRobotCardTypes)System.Enum.Parse(typeof(eRobotCardTypes), ret_cardtype, true);
                }
            }

            // The card name is interpreted by reward type: robot card, support card, synergy
            // skill, pack card or buff. Other reward types, and names that do not parse, leave the
            // field unset.
            if(ret_cardName != null && ret_cardName.Length > 1)
            {
                if(data.RewardTypes == eRewardTypes.Card)
                {
                    if(Utility.CanParseEnum<eRobotCardName>(ret_cardName))
                        data.RobotCardName = (eRobotCardName)System.Enum.Parse(typeof(eRobotCardName), ret_cardName, true);
                }
                else if(data.RewardTypes == eRewardTypes.SupportCard)
                {
                    if(Utility.CanParseEnum<eSupportCardID>(ret_cardName))
                        data.SupportCardID = (eSupportCardID)System.Enum.Parse(typeof(eSupportCardID), ret_cardName, true);
                }
                else if(data.RewardTypes == eRewardTypes.SynergyPack)
                {
                    if(Utility.CanParseEnum<ePassiveSkills>(ret_cardName))
                        data.SynergyPack = (ePassiveSkills)System.Enum.Parse(typeof(ePassiveSkills), ret_cardName, true);
                }
                else if(data.RewardTypes == eRewardTypes.Pack)
                {
                    if(Utility.CanParseEnum<ePackCardID>(ret_cardName))
                        data.PackCardID = (ePackCardID)System.Enum.Parse(typeof(ePackCardID), ret_cardName, true);
                }
                else if(data.RewardTypes == eRewardTypes.Buff)
                {
                    if(Utility.CanParseEnum<eBuffs>(ret_cardName))
                        data.BuffID = (eBuffs)System.Enum.Parse(typeof(eBuffs), ret_cardName, true);
                }
            }

            return data;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Works like SkipButtonClicked and also hides the touch-blocking panel before recording the
    /// new open row.
    /// </summary>
    public void OpenQuestItem(int questId)
    {
        if(questId == m_OpenQuestNo)
        { return; }

        if(m_OpenQuestNo != -1)
        {
            QuestList[m_OpenQuestNo].transform.Find("quest_item/quest_bg").GetComponent<UIPlayTween>().Play(false);
            QuestList[questId].transform.Find("quest_item/quest_bg").GetComponent<UIPlayTween>().Play(true);
            ProcessQuestItem(questId);
        }

        EnableTouchControl();
        m_OpenQuestNo = questId;
    }	

    /// <summary>
    /// Called when a set is claimed. It clears the auto-open lock. If the section is not yet
    /// completed, it overlays a clone of the panel background with the reward sprite,
    /// congratulation text and an effect copy. Two seconds later it closes the panel through
    /// LoadNextQuestSet or LoadQuestSetCompletedCongratsPanel, and QuestPanelOpened's reverse
    /// branch then performs the follow-up.
    /// </summary>
    public void LoadCongratulationsPanel()
    {
        bAutoOpenPaneActivated = false;
        
        if(!QuestSystem.Instance.GetQuestSection(m_SectionId).IsCompleted)
        {
            bool setcompleted = QuestSystem.Instance.GetQuestSection(m_SectionId).IsCompleted;

            m_MainCongratsPanel.gameObject.SetActive(true);
            GameObject clonebg = Instantiate(m_PanelBg.gameObject);
            // The reverse branch of QuestPanelOpened finds and destroys the clone by this name.
            clonebg.name = "panel_bg_clone";

            //(T95-690) Use regular panel if FTUE is active
            if(!Globals.IsFTUEActive)
            {
                int currHeight = clonebg.transform.GetComponent<UISprite>().height;
                // Outside FTUE the clone grows by 30 units (minus 152, plus 182); for example, a
                // height of 600 becomes 630. Its height tween is disabled so the resize sticks.
                clonebg.transform.GetComponent<UISprite>().height = currHeight - (136 + 16) + (120 + 62);
                clonebg.transform.GetComponent<TweenHeight>().enabled = false;
            }

            clonebg.transform.parent = m_MainCongratsPanel.transform;
            clonebg.transform.localScale = Vector3.one;


            clonebg.transform.GetComponent<UISprite>().spriteName = "reward_bg";
            // The text is placed half the sprite's height below the clone's origin.
            float halfheight = clonebg.transform.GetComponent<UISprite>().localSize.y / 2f;
            clonebg.transform.localPosition = m_PanelBg.transform.localPosition;

            GameObject congrattxt = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/quest_congrats_txt", typeof(GameObject)));
            congrattxt.transform.parent = clonebg.transform;
            congrattxt.transform.localScale = Vector3.one;
            congrattxt.transform.localPosition = new Vector3(0f, -1f * halfheight, 0f);

            m_MainCongratsVfx.gameObject.SetActive(true);
            Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_quest_complete);
            m_MainCongratsVfxLoop.gameObject.SetActive(true);
            
            GameObject vfxloop;
            if(setcompleted)
            {
                vfxloop = Instantiate(m_MainCongratsVfxLoop.gameObject);
                congrattxt.GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get("tier_quest_completed_text").Replace("*", (m_SectionId + 1).ToString());
            }
            else
            {
                vfxloop = Instantiate(m_MainCongratsVfx.gameObject);
                congrattxt.GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get("quest_set_completed_text");
            }

            m_SectionInfoText.text = I2.Loc.ScriptLocalization.Get("tier_text").ToUpper() + " " + (m_SectionId + 1);
            m_SetInfoText.text = Globals.gold_color + I2.Loc.ScriptLocalization.Get("quest_set_text").ToUpper() + "[-] "
                + QuestSystem.ActiveSection.NoOfQuestSetsCompleted + "/" + QuestSystem.ActiveSection.NoOfQuestSets;

            // The template effects are hidden again after being copied, so only the copy parented
            // under the text stays visible.
            m_MainCongratsVfx.gameObject.SetActive(false);
            m_MainCongratsVfxLoop.gameObject.SetActive(false);

            vfxloop.transform.parent = congrattxt.transform;
            vfxloop.transform.localScale = Vector3.one;
            vfxloop.transform.localPosition = Vector3.zero;
        }

        // Completed sections go to the section-completed panel; otherwise the next set loads once
        // the panel has closed.
        if(QuestSystem.Instance.GetQuestSection(m_SectionId).IsCompleted)
        {
            Invoke("LoadQuestSetCompletedCongratsPanel", 2f);
        }
        else
        {
            Invoke("LoadNextQuestSet", 2f);
        }
    }

    /// <summary>
    /// Sets the flag and then closes the panel and the NPC popup; QuestPanelOpened's reverse branch
    /// sees the flag and reloads.
    /// </summary>
    void LoadNextQuestSet()
    {
        m_LoadNextQuestSet = true;
        m_PanelPlayTween.Play(false);
        m_NFCTextBoxPlayTween.Play(false);
        m_NFCPanelPlayTween.Play(false);

    }

    void LoadQuestSetCompletedCongratsPanel()
    {
        m_LoadQuestSetCompletedPanel = true;
        m_PanelPlayTween.Play(false);
        m_NFCTextBoxPlayTween.Play(false);
        m_NFCPanelPlayTween.Play(false);
    }

    /// <summary>
    /// Returns the index of the first quest in the set's full QuestList that is not completed, or
    /// -1 when every quest is completed or the list is empty.
    /// </summary>
    public int IsThereAnyQuestRemaining()
    {
        QuestSet set = QuestSystem.Instance.GetQuestSet(m_SectionId, m_SetId);
        if(set.QuestList.Count > 0)
        {
            for(int i = 0; i < set.QuestList.Count; i++)
            {
                if(!set.QuestList[i].IsCompleted)
                { return i; }
            }
        }

        return - 1;
    }
    
    public void ShowQuestMenuButton()
    {
        m_QuestMainButton.gameObject.SetActive(true);
        UpdateQuestBadge();
    }
    public void UpdateQuestBadge()
    {
    }

    /// <summary>
    /// Also hides the dimmed background, so a hidden button does not leave the overlay behind.
    /// </summary>
    public void HideQuestMenuButtion()
    {
        m_QuestMainButton.gameObject.SetActive(false);
        m_TransparentBg.gameObject.SetActive(false);
    }
  
    public void LoadQuestSectionCompletedPanel()
    {
        
    }

    /// <summary>
    /// Shows the section-completed panel. It passes false to Play, the opposite argument from the
    /// main panel's OpenedQuestPanel, and CloseuestCompletedCongralutionsPanel passes true.
    /// </summary>
    public void OpenQuestCompletedCongralutionsPanel()
    {
        m_SectionCompletedPanelTween.Play(false);
    }

    public void CloseuestCompletedCongralutionsPanel()
    {
        m_SectionCompletedPanelTween.Play(true);
        
    }
    
    /// <summary>
    /// Reads the direction of the section-completed panel's position tween. Forward marks it open,
    /// plays the info and reward animations, expands its background, and shows the loop effect
    /// unless the tier is locked. Reverse clears the open flag, hides the overlay and shrinks the
    /// background.
    /// </summary>
    public void QuestCompletedCongralutionsPanelOpened()
    {
        //Play Quest Transition Sound
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_quest_transition);

        if(m_SectionQuestPanelTween.direction == AnimationOrTween.Direction.Forward)
        {
            EnableTouchControl();
            Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_quest_complete);
            m_QuestInfoOnCompletePlayTween.PlayForward();

            m_CongratsPanelOpen = true;
            float totaldelay = 0f;
            if(QuestList != null && QuestList.Count > 0)
            {
                // Animates the reward of row 0 of the current quest list with no delay.
                QuestRewardList[0].enabled = true;
                QuestRewardList[0].delay = totaldelay;
                QuestRewardList[0].PlayForward();
                
                AnimateSectionCompletedPanelBg(true);

                //(T95-609) Added the time remaining condition
                if(ServerTimer.Instance.IsErrorOccured || (double)ServerTimer.Instance.TimeRemaining < 0
                    || DailyExhibitionSystem.Instance.CurrentExhibition == null)
                {
                    CloseExhibitionQuest();
                }
            }

            if(!m_TierLocked)
            {
                m_SectionCompletedCongratsVfxLoop.gameObject.SetActive(true);
            }
            else
            {
                m_SectionCompletedCongratsVfxLoop.gameObject.SetActive(false);
            }
        }
        else if(m_SectionQuestPanelTween.direction == AnimationOrTween.Direction.Reverse)
        {
            m_QuestInfoOnCompletePlayTween.PlayReverse();
            m_CongratsPanelOpen = false;
            m_TransparentBg.gameObject.SetActive(false);
            m_SectionCompletedCongratsVfxLoop.gameObject.SetActive(false);

            AnimateSectionCompletedPanelBg(false);
        }
    }
    
    /// <summary>
    /// Once the NPC character tween has played forward, the text box is activated and played in.
    /// Nothing happens on the reverse direction.
    /// </summary>
    public void NPC_CharacterAppeared()
    {
        if(m_NFCCharacterTweenPosition.direction == AnimationOrTween.Direction.Forward)
        {
            m_NFCTextBoxPlayTween.gameObject.SetActive(true);
            m_NFCTextBoxPlayTween.Play(true);
        }
        else if(m_NFCCharacterTweenPosition.direction == AnimationOrTween.Direction.Reverse)
        {                
        }
    }

    /// <summary>
    /// Returns true only when the set belongs to tierNo, is not completed, and every quest is
    /// skipped, completed or waiting for claim. A set with an empty quest list passes, while a null
    /// set returns false.
    /// </summary>
    public bool isThisSetReadyToClaimed(QuestSet set, int tierNo)
    {
        if(set != null)
        {
            if(set.Section != tierNo)
            { return false; }
            if(set.IsCompleted)
            { return false; }

            for(int i = 0; i < set.QuestList.Count; i++)
            {
                if(set.QuestList[i].State == Quest.QuestState.QuestSkipped ||
                        set.QuestList[i].State == Quest.QuestState.QuestCompleted ||
                        set.QuestList[i].State == Quest.QuestState.QuestWaitingForClaim)
                {
                    continue;
                }
                else
                { return false; }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Only at FTUE checkpoint 1, state 1, does opening the menu advance to state 2, run the
    /// checkpoint, show the tap-to-continue hint and report the step. In every other state the hint
    /// is hidden.
    /// </summary>
    void ProcessFtueStates()
    {
        if(FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_1 && FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_1)
        {
            FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2;
            FtueController.Instance.ProcessCheckPoint();

            m_FtueTapToContinue.gameObject.SetActive(true);
            m_FtueTapToContinue.gameObject.SetActive(false);
            m_FtueTapToContinue.gameObject.SetActive(true);

            m_FtueTapToContinueText.text = I2.Loc.ScriptLocalization.Get("tap_to_continue_text");

            ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", "Quest_Tap");
        }
        else
        {
            m_FtueTapToContinue.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the current set's outro once, remembered by the same PlayerPrefs key as in
    /// ShowNPCPanel. The key and NPC come from m_SectionId and m_SetId rather than the arguments.
    /// When the outro was already seen, the text stays empty and no popup shows.
    /// </summary>
    public void ShowQuestOutroText(int sectionID, float setId)
    {
        NPC_Dialoguetext.text = string.Empty;

        NPC_image.gameObject.SetActive(false);
        Sentinent_image.gameObject.SetActive(false);

        string npcname = QuestSystem.Instance.GetQuestSet(m_SectionId, m_SetId).NPCName;

        if(!PlayerPrefs.HasKey("Quest_" + m_SectionId + "_" + m_SetId + "_outro"))
        {
            NPC_Dialoguetext.text = I2.Loc.ScriptLocalization.Get("Quest_" + m_SectionId + "_" + m_SetId + "_outro");
            PlayerPrefs.SetInt("Quest_" + m_SectionId + "_" + m_SetId + "_outro", 1);
        }

        if(!string.IsNullOrEmpty(NPC_Dialoguetext.text))
        {
            if(npcname.Equals("Cassy"))
            {
                NPC_image.spriteName = "Lauren-Sanchez_2";
                NPC_image.gameObject.SetActive(true);
            }
            else
            {
                Sentinent_image.spriteName = GetNPCName(npcname);
                Sentinent_image.gameObject.SetActive(true);
            }

            m_NFCPanelPlayTween.Play(true);
            Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_reward_popup);
        }
    }
    /// <summary>
    /// Normally closes the NPC popup and both panels and turns the VFX camera back on. While
    /// auto-open is active, the panel stays up and a one-button popup tells the player to claim the
    /// reward first.
    /// </summary>
    public void ClosePanelOnBackKey()
    {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        if(!bAutoOpenPaneActivated)
        {
            m_NFCTextBoxPlayTween.Play(false);
            m_NFCPanelPlayTween.Play(false);

            ClosedQuestPanel();
            CloseuestCompletedCongralutionsPanel();

            MainMenuContoller.Instance.HandleVFXCamera(true);
        }
        else
        {
            //Show Quest Intro Popup, until user claims Quest Reward
            string[] buttonmsg = new string[1] { I2.Loc.ScriptLocalization.Get("ok_text").ToUpper() };
            PopUpController.ButtonStates[] buttonstate = new PopUpController.ButtonStates[1] { PopUpController.ButtonStates.GREEN_SML };

            // The image prefab is instantiated here and passed to the popup as its image
            // transform.
            GameObject messageObject = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/LaurenImage", typeof(GameObject)));

            PopUpController.Instance.ShowImgMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON
                    , I2.Loc.ScriptLocalization.Get("quest_claim_reward_notification_title")//ButtonMode, HeadingText
                    , I2.Loc.ScriptLocalization.Get("quest_claim_reward_notification")//BodyText
                    , null //MM Msg,
                    , null //EID Msg,
                    , false//diableMainmenu btn
                    , buttonmsg//button text
                    , buttonstate//button States
                    , messageObject.transform
                    , 1
                    , null);
        }

        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_quest_transition);
    }

    public bool AnyPanelOpened()
    {
        return m_PanelOpen || m_CongratsPanelOpen; 
    }

    public void UpdateDailyExhibitionRewardQuest()
    {
        GetQuestDailyExhibitionReward().UpdateDailyExibitionRewardPrefab();
    }

    /// <summary>
    /// Fills the section-completed panel from the active section, if there is one, then shows it
    /// with the exhibition row and the dimmed background. Its set count uses the quest_text key
    /// without the gold colour that OpenQuestPanel applies.
    /// </summary>
    public void OpenSectionCompletedCongatsPanel()
    {
        QuestSection temp = QuestSystem.ActiveSection;
        if(temp != null)
        {
            m_SectionCompletedCongratsText.text = I2.Loc.ScriptLocalization.Get("tier_quest_completed_text").Replace("*", (temp.Section + 1).ToString());
            m_OnCompleteSectionInfoText.text = I2.Loc.ScriptLocalization.Get("tier_text").ToUpper() + " " + (temp.Section + 1);
            m_OnCompleteSetInfoText.text = I2.Loc.ScriptLocalization.Get("quest_text") + " " + temp.NoOfQuestSetsCompleted + "/" + temp.NoOfQuestSets;
        }
        MainMenuContoller.Instance.HandleVFXCamera(false);
        LoadExhibitionInQuestCongratulationsPanel();
        OpenQuestCompletedCongralutionsPanel();
        m_TransparentBg.gameObject.SetActive(true);
        m_TransparentBgAlpha.PlayForward();
    }

    /// <summary>
    /// Moves the expanded row to the first uncompleted quest. For example, with row 0 open and
    /// quest 2 the first remaining, row 2 plays forward and row 0 in reverse. Nothing changes when
    /// that quest is already open or none remain.
    /// </summary>
    public void ResetOpenQuestItem()
    {
        int q_id = IsThereAnyQuestRemaining();
        if(q_id == m_OpenQuestNo || q_id == -1)
        {
            return;
        }
        else
        {
            QuestList[q_id].transform.Find("quest_item/quest_bg").GetComponent<UIPlayTween>().Play(true);

            if(m_OpenQuestNo != -1)
            {
                QuestList[m_OpenQuestNo].transform.Find("quest_item/quest_bg").GetComponent<UIPlayTween>().Play(false);
                ProcessQuestItem(q_id);
            }

            m_OpenQuestNo = q_id;
        }
    }

    /// <summary>
    /// Collapses row 0 and shrinks the section-completed background, closing its low-coins panel if
    /// it is open. An empty quest list returns immediately.
    /// </summary>
    void CloseExhibitionQuest()
    {
        if(QuestList.Count <= 0)
        { return; }

        QuestList[0].transform.Find("quest_item/quest_bg").GetComponent<UIPlayTween>().Play(false);

        DailyQuestItem _QuestItem = QuestList[0].transform.Find("quest_item").GetComponent<DailyQuestItem>();
        AnimateSectionCompletedPanelBg(false);
        if(_QuestItem.bLessCoinsPanelOpen)
        {
            _QuestItem.CloseLessCoinsPanel();
        }
    }

    /// <summary>
    /// Adds a display-only copy of the finished exhibition to the section-completed table, only
    /// when the current exhibition is completed and its reward claimed. Any previous copy is
    /// removed first, so at most one exists.
    /// </summary>
    void LoadExhibitionInQuestCongratulationsPanel()
    {
        Invoke("InitExhibitionTable", 1.5f);
        if(DailyExhibitionSystem.Instance.CurrentExhibition != null && DailyExhibitionSystem.Instance.CurrentExhibition.IsCompleted && DailyExhibitionSystem.Instance.CurrentExhibition.IsRewardClaimed)
        {
            //(T95-563) load exhibition quest prefab at first index of the first table child
            UnloadExhibitionPrefabs();

            GameObject ExhibitonPrefab = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/quest_daily", typeof(GameObject)));
            DailyQuestItem tmpscriptExhibition = ExhibitonPrefab.GetComponent<DailyQuestItem>();
            // Named "1" so UnloadExhibitionPrefabs can find it, and so ExhibitionItemClicked's
            // decrement maps it to index 0.
            ExhibitonPrefab.name = "1";
            ExhibitonPrefab.transform.parent = m_TableSectionCompleted.gameObject.transform;
            ExhibitonPrefab.transform.localPosition = Vector3.zero;

            tmpscriptExhibition.SetQuestMenuController(this);
            bool isQuestOpened = true;
            tmpscriptExhibition.enabled = true;
            // Built in the opened state with no quest object, against the active set.
            tmpscriptExhibition.SetQuest(isQuestOpened, null, QuestSystem.ActiveSet, true);
            
            GameObject ExhibitonPrefabReward = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/quest_exhibition_reward", typeof(GameObject)));
            ExhibitonPrefabReward.transform.parent = ExhibitonPrefab.transform;
            ExhibitonPrefabReward.transform.localPosition = new Vector3(0f, -135f, 0f);

            ExhibitonPrefab.transform.GetChild(0).GetComponent<UIPlayTween>().tweenTarget = ExhibitonPrefabReward;
            
            ExhibitonPrefabReward.GetComponent<QuestExhibitionReward>().SetQuestMenuController(QuestMenuController.Instance);
            ExhibitonPrefabReward.GetComponent<QuestExhibitionReward>().SetPointer(tmpscriptExhibition);
            ExhibitonPrefabReward.GetComponent<QuestExhibitionReward>().ShowRewardObject();
            // Detaches the item's own button handlers, so taps on this copy's skip, collect,
            // complete, reveal and pack buttons no longer reach it.
            UIEventListener.Get(tmpscriptExhibition.m_SkipButton).onClick -= tmpscriptExhibition.SkipButtonClicked;
            UIEventListener.Get(tmpscriptExhibition.m_CollectTries).onClick -= tmpscriptExhibition.CollectTriesButtonClicked;
            UIEventListener.Get(tmpscriptExhibition.m_CompleteButton).onClick -= tmpscriptExhibition.CompleteButtonClicked;
            UIEventListener.Get(tmpscriptExhibition.m_PlayRevealButton).onClick -= tmpscriptExhibition.LessCoinsPopupButtonClicked;
            UIEventListener.Get(tmpscriptExhibition.m_OpenPack1).onClick -= tmpscriptExhibition.OpenPack1Clicked;
            UIEventListener.Get(tmpscriptExhibition.m_OpenPack2).onClick -= tmpscriptExhibition.OpenPack2Clicked;
            UIEventListener.Get(tmpscriptExhibition.m_OpenPack3).onClick -= tmpscriptExhibition.OpenPack3Clicked;

            m_TableSectionCompleted.enabled = true;

            // InitTable runs on the main quest table after 0.1 seconds, while InitExhibitionTable
            // handles the section-completed table after 1.5 seconds.
            base.Invoke("InitTable", 0.1f);
        }
    }

    void InitExhibitionTable()
    {
        m_TableSectionCompleted.keepWithinPanel = false;
    }

    /// <summary>
    /// Removes the table child named "1", if present, and drops both exhibition caches so the
    /// getters create new copies.
    /// </summary>
    void UnloadExhibitionPrefabs()
    {
        Transform objTransform = m_TableSectionCompleted.transform.Find("1");
        if(objTransform != null)
        {
            Destroy(objTransform.gameObject);
        }
        m_DailyQuestItem = null;
        m_QuestExhibitionReward = null;
    }

    /// <summary>
    /// Expanding tweens the section-completed background from 456 to 666 in 0.3 seconds, and
    /// collapsing tweens it back. The range is reassigned before every play.
    /// </summary>
    void AnimateSectionCompletedPanelBg(bool expand)
    {
        m_SectionCompltedPanelBg.enabled = true;
        if(expand)
        {
            m_SectionCompltedPanelBg.from = 456;
            m_SectionCompltedPanelBg.to = 666;
        }
        else
        {
            m_SectionCompltedPanelBg.from = 666;
            m_SectionCompltedPanelBg.to = 456;
        }

        m_SectionCompltedPanelBg.duration = 0.3f;
        m_SectionCompltedPanelBg.PlayForward();
    }
    /// <summary>
    /// Any pending exhibition notification with this id is cancelled first, so at most one is
    /// scheduled. A new one is scheduled only when the exhibition push flag is on, using the given
    /// delay.
    /// </summary>
    public void SetLocalPushNotiForDailyExihibitionFight(long millsecs)
    {
        ZalreLia.PushNotification.RGPushNotification.CancelLocalNotification(9876);
        if(Globals.bExhibitionLocalPush)
        {
            ZalreLia.PushNotificationData pushData = new ZalreLia.PushNotificationData();
            pushData.pnid = 9876;
            pushData.message = I2.Loc.ScriptLocalization.Get("exhibition_notification");
            pushData.pushData = "exhibition,0,0,0,0";
            Debug.Log("############## PUSH DATA SetLocalPushNotiForDailyExihibitionFight : pushData.pnid : " + pushData.pnid + " pushData.message : " + pushData.message + " pushData.pushData : " + pushData.pushData);
            ZalreLia.PushNotification.RGPushNotification.ScheduleLocalNotification(pushData, millsecs);
        }
    }

    /// <summary>
    /// Resets the strip, then scrolls only for items 6 and up. For nine buttons, item 7 shifts by 3
    /// cells (7 - 4), and the last item, 8, also shifts by 3 (8 - 5), so it stays in view. The
    /// panel springs to its position minus cellWidth times that count.
    /// </summary>
    public void ScrollToItem(UIScrollView scrollView, UIGrid grid, int itemNo = 0)
    {
        scrollView.ResetPosition();

        if(itemNo<6)
            return;

        if (itemNo==(grid.transform.childCount-1))
        {
            itemNo -= 5;
        }
        else
        {
            itemNo -= 4;
        }

        if (scrollView != null && scrollView.panel != null && itemNo >= 0 && itemNo < grid.transform.childCount)
        {
            float itemWidth = grid.cellWidth * itemNo;
            Vector3 itempos = new Vector3(itemWidth, 0f, 0f);
            Vector3 panelpos = scrollView.panel.cachedTransform.localPosition;
            SpringPanel.Begin(scrollView.panel.cachedGameObject, panelpos - itempos, 8f);
        }
    }
}
