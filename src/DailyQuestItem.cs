/*
 * Drives one quest row in the quest menu, mainly the daily exhibition row. Start wires the button
 * click handlers, and Update copies the server timer's remaining-time string into the timer label
 * every frame. UpdateDailyExibitionPrefab reads the current exhibition's state and the server
 * timer, then calls one of the SetQuest* layout methods, each of which sets which buttons and
 * labels are shown and what text they carry. The button handlers pass work to
 * DailyExhibitionSystem to claim, retry, prepone or start a fight. A failed paid fight opens a
 * less-coins warning panel and calls m_QuestMenuController, so SetQuestMenuController must have
 * been called before then.
 */
using UnityEngine;

public partial class DailyQuestItem : MonoBehaviour
{
    public Transform m_DropDownIndicator;   // reference to the quest drop down indicator gameobject (black down arrow).
    public Transform m_DropUpIndicator;     // reference to the quest drop up indicator gameobject (black up arrow).
    public UILabel m_RewardText;            // reference to the quest reward text for this quest.
    public UILabel m_MainDescription;       // reference to the quest main description for this quest.
    public UILabel m_TimerText;             // reference to the quest timer text, if this quest comes with a timer.
    public UILabel m_DailyQuestTitle;
    public UILabel FightBtnText;
    public UILabel m_OfflineTxt;
    public UILabel m_NextFightText;
    private QuestMenuController m_QuestMenuController;	// reference to the quest menu controller.
    private Quest m_ptrQuestInfo;						// reference to this quest's Quest
    private QuestRewardData m_structRewardData = null;	// reference to this quest's quest reward data.
    public Transform m_TimerBG;             // reference to the quest timer bg image.
        
    public UIButton m_ClaimButton;          // reference to the claim button in this quest prefab.
    public UIButton m_RetryButton;          // reference to the Retry button in this quest prefab.
    public UIButton m_FightButton;          // reference to the Fight button in this quest prefab.
    public UIButton m_PaidFightButton;     // reference to the Paid Fight button in this quest prefab.
    public BoxCollider m_QuestBoxCollider;  // reference to the widget collider in this quest prefab.
    public QuestSet m_ptrQuestSet;
    public Transform m_RetryAnim;           // reference to the retry imgae for animation.

    public Transform m_LessCoinsPanel;          // reference to the warning panel.
    public TweenPosition m_LessCoinsPanelTween; // reference to the warning panel position tween.
    public UIButton m_LessCoins_Ok;            // reference to the warning panel ok button.
    public UILabel m_LessCoinsText;

    public bool bLessCoinsPanelOpen;

    // Use this for initialization
    void Start ()
    {
        // If SetQuest ran before this object's first frame, this discards the reward data it
        // processed.
        m_structRewardData = null;
        // Handlers are added only here; calling GetHandler a second time would add duplicate
        // delegates, so each click would fire its handler twice.
        GetHandler();
    }

	// Get the Handler.
	void GetHandler()
	{
        // Get the button handlers for this quest prefab.
        UIEventListener.Get(m_ClaimButton.gameObject).onClick += ClaimButtonPressed;
        UIEventListener.Get(m_RetryButton.gameObject).onClick += RetryButtonPressed;
        UIEventListener.Get(m_FightButton.gameObject).onClick += FightButtonPressed;
        UIEventListener.Get(m_PaidFightButton.gameObject).onClick += PaidFightButtonPressed;

        // The warning panel starts hidden with its tween off so it does not animate on load;
        // OpenLessCoinsPanel turns both back on before playing the tween forward.
        m_LessCoinsPanelTween.enabled = false;
        m_LessCoinsPanel.gameObject.SetActive(false);

        UIEventListener.Get(m_LessCoins_Ok.gameObject).onClick += LessCoinOkButtonClicked;
	}

	void LessCoinOkButtonClicked(GameObject obj)
	{
        CloseLessCoinsPanel();
	}

    void OpenLessCoinsPanel()
    {
        bLessCoinsPanelOpen = true;
        m_LessCoinsPanel.gameObject.SetActive(true);
        m_LessCoinsPanelTween.enabled = true;
        m_LessCoinsPanelTween.PlayForward();
    }

    public void CloseLessCoinsPanel()
	{
        bLessCoinsPanelOpen = false;
        // Only the tween is reversed, and the panel GameObject is not deactivated here;
        // bLessCoinsPanelOpen is cleared at once, not when the tween ends.
        m_LessCoinsPanelTween.PlayReverse();
	}

    void Update()
    {
        // The null checks cover a row with no timer label and the case where the ServerTimer
        // singleton does not exist yet.
        if( (m_TimerText != null) && (ServerTimer.Instance != null) )
        {
            m_TimerText.text = ServerTimer.Instance.TimeReminingStr;
        }
    }

    // Set the Quest menu controller for this quest set prefab.
    public void SetQuestMenuController(QuestMenuController ptr)
	{
		m_QuestMenuController = ptr;
	}

    // CALLBACKS


    void ClaimButtonPressed(GameObject obj)
    {
        if (DailyExhibitionSystem.Instance.ClaimReward() == true)
        {
        }
        else
        {
            return;
        }
    }

    void RetryButtonPressed(GameObject obj)
    {
        DailyExhibitionSystem.Instance.RetryConnection();
    }

    void FightButtonPressed(GameObject obj)
    {
        //On Fight Button of Daily Exhibition

        if (DailyExhibitionSystem.Instance.CurrentExhibition.IsActive == true)
        {
            // A fight starts only while the server timer has time left; a remaining time of zero
            // or less asks for a reconnect instead. If the exhibition is not active, the click
            // does nothing.
            if (ServerTimer.Instance.TimeRemaining > 0)
            {
                // The game mode is set before navigation so that it is already in place when the
                // in-game screen opens.
                Globals.CurrentGameMode = eGameModes.EXHIBITION;

                if (Globals.ScheduleExhibitionPushNotification == 1)
                {
                    QuestMenuController.Instance.SetLocalPushNotiForDailyExihibitionFight((long)ServerTimer.Instance.TimeRemaining);
                }

                if(DailyExhibitionSystem.Instance.CurrentExhibition != null)
                {
                    // The analytics event carries the player and opponent robot names joined by a
                    // semicolon.
                    ZalreLia.ZalreLiaManager.SendAnalyticsEvent("DE_Fight_Start",DailyExhibitionSystem.Instance.CurrentExhibition.PlayerCardInfo.RobotName + ";" + DailyExhibitionSystem.Instance.CurrentExhibition.OpponentCardInfo.RobotName);
                }

                Globals.ScheduleExhibitionPushNotification = 1;
                // The current screen name is recorded before NavigateToIngame changes the screen.
                Globals.m_strScreenBeforeIngame = MainMenuContoller.Instance.CurrentScreenName;
                MainMenuContoller.Instance.NavigateToIngame();
            }
            else
            {
                DailyExhibitionSystem.Instance.RetryConnection();
            }
        }
    }

    void PaidFightButtonPressed(GameObject obj)
    {
        // A true result means the paid prepone went through. The handler then logs the prepone
        // cost and the gold balance, and reuses FightButtonPressed with the same object, so the
        // same active and timer checks apply.
        if (DailyExhibitionSystem.Instance.PreponeExhibition() == true)
        {

            if(DailyExhibitionSystem.Instance.CurrentExhibition != null)
            {
                ZalreLia.ZalreLiaManager.SendAnalyticsEvent("DE_Instant_Access", DailyExhibitionSystem.Instance.CurrentExhibition.PlayerCardInfo.RobotName + ";" + DailyExhibitionSystem.Instance.CurrentExhibition.OpponentCardInfo.RobotName + ";;;;;;;;;Sink", "2", DailyExhibitionSystem.Instance.CurrentExhibition.Prepone.ToString(), SecureData.PlayerGameData.Instance.m_Wallet.GoldPoint.ToString());
            }

            FightButtonPressed(obj);
        }
        else
        {
            Globals.PlayButtionClickSounds(eGroopName.MenuSFX , eSoundName.T3_sfx_button_tap);
            // On failure, the fight id is taken from the name of the button's great-grandparent
            // transform. For example, a name of " 3 " trims to "3" and converts to 3. A name that
            // is not an integer makes Convert.ToInt32 throw FormatException.
            var prepondFight = obj.transform.parent.parent.parent.name;
            int foundPrepondFightId = System.Convert.ToInt32(prepondFight.Trim());
            // m_QuestMenuController is set only through SetQuestMenuController, so that call must
            // come before this path is taken.
            m_QuestMenuController.PrepondFightButtonClicked(foundPrepondFightId);
            OpenLessCoinsPanel();
        }
    }

    // SETTING THE QUEST

    // Sets this quest item.
    public void SetQuest(bool open, Quest questPtr,QuestSet questSetPtr)
    {
        m_ptrQuestInfo = questPtr;
        m_ptrQuestSet = questSetPtr;
        // Reward data is rebuilt from the quest's RewardData on every SetQuest call, and PrintData
        // runs only when processing returned an object.
        m_structRewardData = QuestMenuController.ProcessQuestRewardData(m_ptrQuestInfo.RewardData);

        if (m_structRewardData != null)
        {
            m_structRewardData.PrintData();
        }
        else
        {
        }


        // Exactly one arrow is active: the up arrow when the row is open and the down arrow when
        // it is closed.
        if (open)
        {
            m_DropUpIndicator.gameObject.SetActive(true);
            m_DropDownIndicator.gameObject.SetActive(false);
        }
        else
        {
            m_DropDownIndicator.gameObject.SetActive(true);
            m_DropUpIndicator.gameObject.SetActive(false);
        }


        // Setting up the quest item based on it's state.
        if (m_ptrQuestInfo.State == Quest.QuestState.QuestSkipped || m_ptrQuestInfo.State == Quest.QuestState.QuestCompleted)
        {
            m_ClaimButton.gameObject.SetActive(false);
            
            // Setting the widget collider to be disabled, if the quest is skipped.
            if (m_ptrQuestInfo.State == Quest.QuestState.QuestSkipped)
            {
                m_QuestBoxCollider.enabled = false;
            }
            else if (m_ptrQuestInfo.State == Quest.QuestState.QuestCompleted)
            {
            }

            // Hiding the quest reward text
            m_RewardText.gameObject.SetActive(false);

            // Hiding the quest description text
            m_MainDescription.gameObject.SetActive(false);
        }
        else
        {
			m_RewardText.gameObject.SetActive(true);
			m_MainDescription.gameObject.SetActive(true);
            // If the quest is claimable then enable the cliam button, else disable it.
            if (m_ptrQuestInfo.State == Quest.QuestState.QuestWaitingForClaim) { m_ClaimButton.gameObject.SetActive(true); }
            else { m_ClaimButton.gameObject.SetActive(false); }
        }
    }

    /// <summary>
    /// Sets the prefab as no internet connection
    /// </summary>
    /// <param name="headerTxt"></param>
    /// <param name="descriptionTxt"></param>

    public void SetQuestNoInternetConnection(string headerTxt, string descriptionTxt)
    {
        
        // Every layout method sets all four buttons explicitly, so the result does not depend on
        // the previous layout. Here only Retry is shown.
        m_FightButton.gameObject.SetActive(false);
        m_ClaimButton.gameObject.SetActive(false);
        m_RetryButton.gameObject.SetActive(true);
        m_PaidFightButton.gameObject.SetActive(false);
        m_NextFightText.gameObject.SetActive(false);

        m_OfflineTxt.gameObject.SetActive(true);
        m_OfflineTxt.text = I2.Loc.ScriptLocalization.Get("offline_text");

        m_TimerBG.gameObject.SetActive(false);
        m_RewardText.gameObject.SetActive(false);
        m_MainDescription.text = descriptionTxt;
        m_DailyQuestTitle.text = headerTxt;

        m_RetryAnim.gameObject.SetActive(false);

        // The collider is turned off, so the row cannot be tapped while offline.
        m_QuestBoxCollider.enabled = false;
    }

    /// <summary>
    /// Sets the prefab as waiting for internet connection
    /// </summary>
    /// <param name="headerTxt"></param>
    /// <param name="descriptionTxt"></param>
    public void SetQuestInternetSearching(string headerTxt, string descriptionTxt)
    {
        
        // While verifying, no button is shown; the retry animation and the "verifying_text" label
        // take their place.
        m_FightButton.gameObject.SetActive(false);
        m_ClaimButton.gameObject.SetActive(false);
        m_RetryButton.gameObject.SetActive(false);
        m_PaidFightButton.gameObject.SetActive(false);

        m_OfflineTxt.gameObject.SetActive(true);
        m_NextFightText.gameObject.SetActive(false);
        m_OfflineTxt.text = I2.Loc.ScriptLocalization.Get("verifying_text");

        m_TimerBG.gameObject.SetActive(false);
        m_RewardText.gameObject.SetActive(false);
        m_MainDescription.text = descriptionTxt;
        m_DailyQuestTitle.text = headerTxt;

        m_RetryAnim.gameObject.SetActive(true);

        m_QuestBoxCollider.enabled = false;
    }

    /// <summary>
    /// Sets the prefab with claim button
    /// </summary>
    /// <param name="headerTxt"></param>
    /// <param name="descriptionTxt"></param>
    public void SetQuestClaim(string headerTxt, string descriptionTxt)
    {
        
        // Only the claim button is shown, together with the timer and the next-fight label.
        m_FightButton.gameObject.SetActive(false);
        m_ClaimButton.gameObject.SetActive(true);
        m_RetryButton.gameObject.SetActive(false);
        m_PaidFightButton.gameObject.SetActive(false);
        
        m_OfflineTxt.gameObject.SetActive(false);
        m_TimerBG.gameObject.SetActive(true);
        m_RewardText.gameObject.SetActive(true);
        m_NextFightText.gameObject.SetActive(true);

        m_NextFightText.text = I2.Loc.ScriptLocalization.Get("next_fight_in");
        // The reward label is the localized word, then ": < ", then the exhibition's reward value.
        // CurrentExhibition must be non-null, which UpdateDailyExibitionPrefab checks before
        // calling.
        m_RewardText.text = I2.Loc.ScriptLocalization.Get("reward_text") + ": < " + DailyExhibitionSystem.Instance.CurrentExhibition.Reward;
        m_MainDescription.text = descriptionTxt;
        m_DailyQuestTitle.text = headerTxt;

        m_RetryAnim.gameObject.SetActive(false);

        m_QuestBoxCollider.enabled = true;
    }

    /// <summary>
    /// Sets the prefab as fight prepond
    /// </summary>
    /// <param name="headerTxt"></param>
    /// <param name="descriptionTxt"></param>
    public void SetQuestDailyExhibition(string headerTxt, string descriptionTxt)
    {
        
        // Only the free Fight button is shown, and the next-fight label is hidden.
        m_FightButton.gameObject.SetActive(true);
        m_ClaimButton.gameObject.SetActive(false);
        m_RetryButton.gameObject.SetActive(false);
        m_PaidFightButton.gameObject.SetActive(false);
        
        m_OfflineTxt.gameObject.SetActive(false);
        m_TimerBG.gameObject.SetActive(true);
        m_RewardText.gameObject.SetActive(true);
        m_NextFightText.gameObject.SetActive(false);
        
        m_RewardText.text = I2.Loc.ScriptLocalization.Get("reward_text") + ": < " + DailyExhibitionSystem.Instance.CurrentExhibition.Reward;
        m_MainDescription.text = descriptionTxt;
        m_DailyQuestTitle.text = headerTxt;

        m_RetryAnim.gameObject.SetActive(false);

        m_QuestBoxCollider.enabled = true;
    }

    /// <summary>
    /// Sets the prefab as force fight
    /// </summary>
    /// <param name="headerTxt"></param>
    /// <param name="descriptionTxt"></param>
    public void SetQuestDailyExhibitionForceFight(string headerTxt, string descriptionTxt)
    {  
        // Only the paid fight button is shown; its click runs PaidFightButtonPressed.
        m_FightButton.gameObject.SetActive(false);
        m_ClaimButton.gameObject.SetActive(false);
        m_RetryButton.gameObject.SetActive(false);
        m_PaidFightButton.gameObject.SetActive(true);
        
        m_OfflineTxt.gameObject.SetActive(false);
        m_TimerBG.gameObject.SetActive(true);
        m_NextFightText.gameObject.SetActive(true);

        m_NextFightText.text = I2.Loc.ScriptLocalization.Get("next_fight_in");
        m_RewardText.text = I2.Loc.ScriptLocalization.Get("reward_text") + ": < " + DailyExhibitionSystem.Instance.CurrentExhibition.Reward;
        // The button label shows the cost: the localized fight word, the gold coin symbol and the
        // exhibition's Prepone value.
        FightBtnText.text = I2.Loc.ScriptLocalization.Get("fight_text") + ": " + Globals.sym_gold_coin + " " + DailyExhibitionSystem.Instance.CurrentExhibition.Prepone;
        m_RewardText.gameObject.SetActive(true);
        m_MainDescription.text = descriptionTxt;
        m_DailyQuestTitle.text = headerTxt;

        m_RetryAnim.gameObject.SetActive(false);

        m_QuestBoxCollider.enabled = true;
    }

    public void UpdateDailyExibitionPrefab()
    {
        if (DailyExhibitionSystem.Instance.CurrentExhibition != null)
        {
            // A negative remaining time with no timer error means the connection is being
            // verified. This updates the row returned by GetQuestDailyExhibition and returns
            // early, so the final reward-quest refresh is skipped. A remaining time of exactly
            // zero falls through to the switch.
            if(ServerTimer.Instance.TimeRemaining < 0 && ServerTimer.Instance.IsErrorOccured == false)
            {
                QuestMenuController.Instance.GetQuestDailyExhibition().SetQuestInternetSearching(I2.Loc.ScriptLocalization.Get("daily_exhibition"), I2.Loc.ScriptLocalization.Get("verifying_description_text"));
                return;
            }
            else
            {
                switch (DailyExhibitionSystem.Instance.CurrentExhibition.State)
                {
                    case Exhibition.ExhibitionState.Claim:
                        SetQuestClaim(I2.Loc.ScriptLocalization.Get("daily_exhibition"), I2.Loc.ScriptLocalization.Get("claim_reward_exhibition"));
                        break;
                    case Exhibition.ExhibitionState.Fight:
                        {
                            // Localization keys are formed by appending "_name" to each robot
                            // name, and the two localized names fill the format string.
                            string firstPlayerCardName = DailyExhibitionSystem.Instance.CurrentExhibition.PlayerCardInfo.RobotName + "_name";
                            string firstOpponentCardName = DailyExhibitionSystem.Instance.CurrentExhibition.OpponentCardInfo.RobotName + "_name";

                            SetQuestDailyExhibition(I2.Loc.ScriptLocalization.Get("daily_exhibition"), string.Format(I2.Loc.ScriptLocalization.Get("fight_player_opp_text"), I2.Loc.ScriptLocalization.Get(firstPlayerCardName), I2.Loc.ScriptLocalization.Get(firstOpponentCardName)));
                        }
                        break;
                    case Exhibition.ExhibitionState.ReadyForPrepone:
                        SetQuestDailyExhibitionForceFight(I2.Loc.ScriptLocalization.Get("daily_exhibition"), I2.Loc.ScriptLocalization.Get("prepone_fight_text"));
                        break;
                    case Exhibition.ExhibitionState.Completed:
                        // Completed sets no layout. It resets the exhibition to Fight when its
                        // TimerId matches the server's CurrentTimerId, and to ReadyForPrepone
                        // otherwise. For example, ids 5 and 5 give Fight, while 4 and 5 give
                        // ReadyForPrepone.
                        DailyExhibitionSystem.Instance.SetupExhibition((DailyExhibitionSystem.Instance.CurrentExhibition.TimerId == ServerTimer.Instance.CurrentTimerId) ? Exhibition.ExhibitionState.Fight : Exhibition.ExhibitionState.ReadyForPrepone);
                        break;
                    // Any other state is shown as offline.
                    default:
                        SetQuestNoInternetConnection(I2.Loc.ScriptLocalization.Get("daily_exhibition"), I2.Loc.ScriptLocalization.Get("no_internet_daily_exhibition"));
                        break;
                }
            }
        }

        // This runs after the switch, so a timer error overrides whatever layout the switch chose;
        // it also covers a missing exhibition.
        if (ServerTimer.Instance.IsErrorOccured == true || DailyExhibitionSystem.Instance.CurrentExhibition == null)
        {
            SetQuestNoInternetConnection(I2.Loc.ScriptLocalization.Get("daily_exhibition"), I2.Loc.ScriptLocalization.Get("no_internet_daily_exhibition"));
        }

        // The reward quest row is refreshed on every path except the verifying early return.
        QuestMenuController.Instance.UpdateDailyExhibitionRewardQuest();
    }
}
