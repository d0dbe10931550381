/*
 * Drives one row of the quest list. SetQuest binds a Quest and its QuestSet, builds the reward
 * data, fills the labels through updateText and shows the buttons and markers that fit the quest's
 * state. Start finds the skip-confirm and less-coins panels by child path and hooks all button
 * clicks through NGUI's UIEventListener. Skipping and claiming are two-step flows: a click starts
 * a panel or effect tween, and the public AnimOver and AnimFinish methods carry the flow on once
 * those animations end. SetQuestMenuController must be called before any click, because the
 * handlers call into that controller.
 */
using UnityEngine;
using System.Collections;
using ZalreLia;
using I2.Loc;

public class QuestItem : MonoBehaviour
{
	/// <summary>
	/// Shown while the row is open; m_DropDownIndicator is shown while it is closed. SetQuest and
	/// SetQuestOpenIndicator keep exactly one of the two active.
	/// </summary>
	public Transform m_DropDownIndicator;
	public Transform m_DropUpIndicator;
	public UIButton m_SkipButton;
	public UIButton m_CompleteQuestButton;
	public UIButton m_ClaimButton;
	public Transform m_Skipped;
	public Transform m_Completed;
	public UIProgressBar m_ProgressBar;
	public UILabel m_ProgressText;
	public UILabel m_RewardText;
	public UILabel m_MainDescription;
	public UILabel m_SkippedDescription;
	public UILabel m_CompletedDescription;
	
	/// <summary>
	/// Stays null until SetQuestMenuController is called; the skip, claim and animation callbacks
	/// all dereference it.
	/// </summary>
	private QuestMenuController m_QuestMenuController;
	
	/// <summary>
	/// These panel and button references are found by child path in Start rather than set in the
	/// inspector.
	/// </summary>
	private Transform m_SkipPanel;
	private TweenPosition m_SkipPanelTween;
	private Transform m_LessCoinsPanel;
	private TweenPosition m_LessCoinsPanelTween;
	private UIButton m_LessCoins_Ok;
	public UILabel m_LessCoinsText;
	
	private UIButton m_Skip_Yes;
	private UIButton m_Skip_No;
	
	/// <summary>
	/// Set true when a panel starts opening and false as soon as its reverse tween starts, not when
	/// the panel is finally hidden.
	/// </summary>
	public bool bSkippedPanelOpen = false;
	public bool bLessCoinsPanelOpen = false;
	
	public Quest m_ptrQuestInfo;
	
	/// <summary>
	/// Built by SetQuest from the quest's raw reward data. Start resets it to null, so SetQuest has
	/// to run after Start for RewardData to keep a value.
	/// </summary>
	private QuestRewardData m_structRewardData;
	
	public TweenScale m_Completed_Effect;
	public TweenScale m_Skipped_Effect;
	public UILabel m_skipBtnText;
	/// <summary>
	/// Turned off once the quest is claimed or skipped, so the row no longer takes touches.
	/// </summary>
	public BoxCollider m_QuestBoxCollider;
	
	public QuestSet m_ptrQuestSet;
	
	void Start()
	{
		UIEventListener.Get(m_SkipButton.gameObject).onClick +=SkipButtonClicked;
		UIEventListener.Get(m_ClaimButton.gameObject).onClick +=ClaimButtonClicked;
		UIEventListener.Get(m_CompleteQuestButton.gameObject).onClick +=CompleteQuestButtonClicked;
			
		
		
		// Both panels start hidden with their tweens disabled. The Open methods re-enable them,
		// and the AnimationOver callbacks hide them again.
		m_SkipPanel = transform.Find("quest_bg/quest_skip_bg");
		m_SkipPanelTween = m_SkipPanel.GetComponent<TweenPosition>();
		m_SkipPanelTween.enabled = false;
		m_SkipPanel.gameObject.SetActive(false);
		
		m_Skip_Yes = m_SkipPanel.Find("yes_btn").GetComponent<UIButton>();
		m_Skip_No = m_SkipPanel.Find("no_btn").GetComponent<UIButton>();
		
		
		UIEventListener.Get(m_Skip_Yes.gameObject).onClick +=SkipYesButtonClicked;
		UIEventListener.Get(m_Skip_No.gameObject).onClick +=SkipNoButtonClicked;
		
		
		m_LessCoinsPanel = transform.Find("quest_bg/quest_less_coins_bg");
		m_LessCoinsPanelTween = m_LessCoinsPanel.GetComponent<TweenPosition>();
		m_LessCoinsPanelTween.enabled = false;
		m_LessCoinsPanel.gameObject.SetActive(false);
		
		m_LessCoins_Ok = m_LessCoinsPanel.Find("ok_btn").GetComponent<UIButton>();
		UIEventListener.Get(m_LessCoins_Ok.gameObject).onClick +=LessCoinOkButtonClicked;
		
		m_structRewardData = null;		
	}
	
	void SkipButtonClicked(GameObject obj)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX,eSoundName.T3_sfx_button_tap);
		OpenSkipPanel();
		
		// The quest number is parsed from the name of the clicked button's great-grandparent. That
		// name must be an integer with optional surrounding spaces, so " 3 " gives 3; any other
		// text makes Convert.ToInt32 throw and the controller is not notified.
		string objName = obj.transform.parent.parent.parent.name;
		int questNumber = System.Convert.ToInt32(objName.Trim());
		m_QuestMenuController.SkipButtonClicked(questNumber);		
	}
	
	void CompleteQuestButtonClicked(GameObject obj)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		Debug.LogError("CompleteQuestButtonClicked "+QuestSystem.ActiveSection.Section);
		
		// The active section number is cast straight to a tier, so both numberings must line up.
		GameProgressionController.Instance.m_TempSelectedTier = (eTiers)QuestSystem.ActiveSection.Section;
		
		
		MainMenuContoller.Instance.PushScreen("ladder_screen", null, false, true);
		
		// The ladder screen is pushed first, then the quest panel is closed and the saved
		// back-navigation info is cleared.
		QuestMenuController.Instance.ClosePanelOnBackKey();
		
		Globals.m_ScreenBackInfo.Clear();
	}	

	/// <summary>
	/// No reward is granted here. The click only plays the completed effect and blocks touches;
	/// ClaimButtonAnimOver makes the actual claim.
	/// </summary>
	void ClaimButtonClicked(GameObject obj)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX,eSoundName.T3_sfx_quest_complete);
		m_Completed_Effect.PlayForward();		
		m_QuestMenuController.DisableTouchControl();
					
	}
	
	public void ClaimButtonAnimOver()
	{
		// Nothing changes on the row when ClaimReward returns false.
		if(QuestSystem.ClaimReward(m_ptrQuestInfo.Id))
		{
			// Re-binds the same quest, now closed, so the visuals follow its new state.
			SetQuest(false, m_ptrQuestInfo, m_ptrQuestSet);
			m_QuestBoxCollider.enabled = false;

            // Outside the first-time flow the analytics event is sent here; inside it,
            // ClaimCompletedAnimOver sends it instead. Fields are separated by semicolons: text
            // id, item, quantity, empty fields, then "Source". For the two currencies, a type
            // code, the quantity and the wallet balance are added, read after ClaimReward has
            // returned. Reward types not listed send nothing.
            if (!Globals.IsFTUEActive)
            {
                switch (RewardData.RewardTypes)
                {
                    case eRewardTypes.RobotCard:

                        ZalreLiaManager.SendAnalyticsEvent("Quest_Reward", m_ptrQuestInfo.TextId + ";" + RewardData.RobotCardName+";"+1+";;;;;;;;"+"Source");

                        break;
                    case eRewardTypes.SupportCard:
                        ZalreLiaManager.SendAnalyticsEvent("Quest_Reward", m_ptrQuestInfo.TextId+";"+RewardData.SupportCardID+";"+1+";;;;;;;;"+"Source");					
                        break;
                    case eRewardTypes.DigiPoint:
						ZalreLiaManager.SendAnalyticsEvent("Quest_Reward", m_ptrQuestInfo.TextId+";"+ RewardData.RewardTypes + ";"+ RewardData.Quantity+";;;;;;;;"+"Source","3",RewardData.Quantity.ToString(), SecureData.PlayerGameData.Instance.m_Wallet.DigiPoint.ToString());
                        break;
                    case eRewardTypes.GoldPoint:
						ZalreLiaManager.SendAnalyticsEvent("Quest_Reward", m_ptrQuestInfo.TextId+";"+ RewardData.RewardTypes + ";"+ RewardData.Quantity+";;;;;;;;"+"Source","2",RewardData.Quantity.ToString(), SecureData.PlayerGameData.Instance.m_Wallet.GoldPoint.ToString());					
                        break;
                    case eRewardTypes.EnergyCard:
                        ZalreLiaManager.SendAnalyticsEvent("Quest_Reward", m_ptrQuestInfo.TextId + ";" + RewardData.RewardTypes + ";" + RewardData.Quantity + ";;;;;;;;" + "Source");
                        break;
                }
            }
			
		}
	}
	
	public void ClaimCompletedAnimOver()
	{	
		// Unlike SkipButtonClicked, the number here comes from this component's direct parent, so
		// the hierarchy must hold the quest number at both levels.
		string objName = transform.parent.name;
		int questNumber = System.Convert.ToInt32(objName.Trim());
		m_QuestMenuController.ClaimButtonClicked(questNumber);

        if (Globals.IsFTUEActive)
        {
            switch (RewardData.RewardTypes)
            {
                case eRewardTypes.RobotCard:
                    ZalreLiaManager.SendAnalyticsEvent("FTUE", "Claim_Quest_Reward;" + RewardData.RobotCardName + ";" + 1 + ";;;;;;;;" + "Source");
                    break;
                case eRewardTypes.SupportCard:
                    ZalreLiaManager.SendAnalyticsEvent("FTUE", "Claim_Quest_Reward;" + RewardData.SupportCardID + ";" + 1 + ";;;;;;;;" + "Source");
                    break;
                case eRewardTypes.DigiPoint:
                    ZalreLiaManager.SendAnalyticsEvent("FTUE", "Claim_Quest_Reward;" + RewardData.RewardTypes + ";" + RewardData.Quantity + ";;;;;;;;" + "Source", "3", RewardData.Quantity.ToString(), SecureData.PlayerGameData.Instance.m_Wallet.DigiPoint.ToString());
                    break;
                case eRewardTypes.GoldPoint:
                    ZalreLiaManager.SendAnalyticsEvent("FTUE", "Claim_Quest_Reward;" + RewardData.RewardTypes + ";" + RewardData.Quantity + ";;;;;;;;" + "Source", "2", RewardData.Quantity.ToString(), SecureData.PlayerGameData.Instance.m_Wallet.GoldPoint.ToString());
                    break;
                case eRewardTypes.EnergyCard:
                    ZalreLiaManager.SendAnalyticsEvent("FTUE", "Claim_Quest_Reward;" + RewardData.RewardTypes + ";" + RewardData.Quantity + ";;;;;;;;" + "Source");
                    break;
            }
        }
	}
	
	public void SetQuestMenuController(QuestMenuController ptr)
	{
		m_QuestMenuController = ptr;
	}
	
	public QuestRewardData RewardData 
	{
		get { return m_structRewardData; }
	}
	
	/// <summary>
	/// The open flag only picks the indicator; everything else follows the quest's State.
	/// </summary>
	public void SetQuest(bool open, Quest questPtr, QuestSet questSetPtr)
	{
		
		m_ptrQuestInfo = questPtr;
		m_ptrQuestSet = questSetPtr;
		m_structRewardData = QuestMenuController.ProcessQuestRewardData(m_ptrQuestInfo.RewardData);
		
		if(m_structRewardData != null)
		{
			m_structRewardData.PrintData();
		}
		else
		{	
		}
		
		updateText();
		
		if(open)
		{
			m_DropUpIndicator.gameObject.SetActive(true);
			m_DropDownIndicator.gameObject.SetActive(false);           
		}
		else
		{
			m_DropDownIndicator.gameObject.SetActive(true);
			m_DropUpIndicator.gameObject.SetActive(false);           
		}
		
		// A skipped or completed quest hides every action button, the progress bar, the reward
		// text and the main description, and shows only its marker.
		if(m_ptrQuestInfo.State == Quest.QuestState.QuestSkipped || m_ptrQuestInfo.State == Quest.QuestState.QuestCompleted)
		{
			m_ClaimButton.gameObject.SetActive(false);
			m_CompleteQuestButton.gameObject.SetActive(false);
			m_SkipButton.gameObject.SetActive(false);
			m_ProgressBar.gameObject.SetActive(false);
		
			if(m_ptrQuestInfo.State == Quest.QuestState.QuestSkipped)
			{
				m_Skipped.gameObject.SetActive(true);
				m_Completed.gameObject.SetActive(false);
				// Only a skipped quest turns the collider off here; for a completed quest it is
				// left as it was.
				m_QuestBoxCollider.enabled = false;
				
			}
			else if(m_ptrQuestInfo.State == Quest.QuestState.QuestCompleted)
			{
				m_Skipped.gameObject.SetActive(false);
				m_Completed.gameObject.SetActive(true);
			}
			
			
			m_RewardText.gameObject.SetActive(false);
			m_MainDescription.gameObject.SetActive(false);
		}
		else
		{
            m_RewardText.gameObject.SetActive(true);
            m_MainDescription.gameObject.SetActive(true);

			m_Skipped.gameObject.SetActive(false);
			m_Completed.gameObject.SetActive(false);
			m_ProgressBar.gameObject.SetActive(true);
			// A quest waiting for claim shows just the claim button. Any other open state shows
			// skip, and shows complete-quest only while the landing screen is current.
			if(m_ptrQuestInfo.State == Quest.QuestState.QuestWaitingForClaim)
			{
				m_ClaimButton.gameObject.SetActive(true);
				m_SkipButton.gameObject.SetActive(false);				
				m_CompleteQuestButton.gameObject.SetActive(false);
			}
			else
			{
				m_ClaimButton.gameObject.SetActive(false);
				m_SkipButton.gameObject.SetActive(true);
				
				if(MainMenuContoller.Instance.CurrentScreenName == "landing_screen")
				{
					m_CompleteQuestButton.gameObject.SetActive(true);
				}
				else
				{
					m_CompleteQuestButton.gameObject.SetActive(false);
				}
			}
		}
	}
	
	private void OpenSkipPanel()
	{
		bSkippedPanelOpen = true;
					
		m_SkipPanel.gameObject.SetActive(true);
		m_SkipPanelTween.enabled = true;
		m_SkipPanelTween.PlayForward();
	}
	
	/// <summary>
	/// Plays the tween backwards only; SkipPanelAnimationOver hides the panel once the reverse has
	/// finished.
	/// </summary>
	public void CloseSkipPanel()
	{
		bSkippedPanelOpen = false;
		m_SkipPanelTween.PlayReverse();
	}
	
	private void OpenLessCoinsPanel()
	{
		bLessCoinsPanelOpen = true;
		
		m_LessCoinsPanel.gameObject.SetActive(true);
		m_LessCoinsPanelTween.enabled = true;
		m_LessCoinsPanelTween.PlayForward();
	}
	
	public void CloseLessCoinsPanel()
	{
		bLessCoinsPanelOpen = false;
		m_LessCoinsPanelTween.PlayReverse();
	}
	
	void Update() {}
	
	/// <summary>
	/// The confirm panel is closed before trying the skip. If QuestSystem.Skip returns false, the
	/// less-coins panel is shown and the quest stays as it was.
	/// </summary>
	void SkipYesButtonClicked(GameObject obj)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX,eSoundName.T3_sfx_buttontap_yes);
		CloseSkipPanel();
		if(QuestSystem.Skip(m_ptrQuestInfo.Id))
		{
			m_QuestMenuController.DisableTouchControl();
			m_Skipped_Effect.PlayForward();
			// Rebinding after a successful skip hides the action buttons, because the state is now
			// skipped.
			SetQuest(false, m_ptrQuestInfo, m_ptrQuestSet);
			m_QuestBoxCollider.enabled = false;
			
			Debug.LogError("******11111as ENABLE_PELLERIA  SkipYesButtonClicked"+m_ptrQuestInfo.SkipData);
			
			
			m_CompleteQuestButton.gameObject.SetActive(false);
			// SkipData is JSON, and its keys are checked in the order FREE, GOLD_POINTS,
			// DIGI_POINTS. For example, {"GOLD_POINTS":50} sends "<textId>;GoldPoint;;;;;;;;;Sink"
			// with "2", "50" and the current gold balance.
			if(!string.IsNullOrEmpty( m_ptrQuestInfo.SkipData))
			{
				Hashtable skipDatahash = T3Json.jsonDecode(m_ptrQuestInfo.SkipData) as Hashtable;
				if(skipDatahash != null)
                {
					if(skipDatahash.ContainsKey("FREE"))
					{
						ZalreLiaManager.SendAnalyticsEvent("Skip_Quest", m_ptrQuestInfo.TextId+";FREE" );
					}
					else if(skipDatahash.ContainsKey("GOLD_POINTS"))
					{
						ZalreLiaManager.SendAnalyticsEvent("Skip_Quest", m_ptrQuestInfo.TextId+";"+eRewardTypes.GoldPoint+";;;;;;;;;Sink" ,"2",skipDatahash["GOLD_POINTS"].ToString(),SecureData.PlayerGameData.Instance.m_Wallet.GoldPoint.ToString());
					}
					else if(skipDatahash.ContainsKey("DIGI_POINTS"))
					{
						ZalreLiaManager.SendAnalyticsEvent("Skip_Quest", m_ptrQuestInfo.TextId+";"+eRewardTypes.DigiPoint+";;;;;;;;;Sink","3",skipDatahash["DIGI_POINTS"].ToString(),SecureData.PlayerGameData.Instance.m_Wallet.DigiPoint.ToString());
					}
				}
			}
		}
		else
		{
			OpenLessCoinsPanel();			
		}
	}
	
	void LessCoinOkButtonClicked(GameObject obj)
	{
		CloseLessCoinsPanel();
	}
	
	void SkipNoButtonClicked(GameObject obj)
	{		
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX,eSoundName.T3_sfx_buttontap_no);
		
		CloseSkipPanel();
	}
	
	public void updateText()
	{
		// The skip label and the less-coins message are set only for quests that are neither
		// waiting for claim nor completed. In other cases both keep their earlier text.
		if(!string.IsNullOrEmpty( m_ptrQuestInfo.SkipData))
        {
				Hashtable skipDatahash = T3Json.jsonDecode(m_ptrQuestInfo.SkipData) as Hashtable;
				if(skipDatahash != null && !m_ptrQuestInfo.IsWaitingForClaim && !m_ptrQuestInfo.IsCompleted)
				{
					int cost = 0;
					// A FREE entry leaves m_LessCoinsText untouched. cost is used only to build
					// the label: {"DIGI_POINTS":"20"} becomes 20 through ToString and Convert,
					// then is shown after the localized skip text, the coin symbol and a color tag
					// closed by [-].
					if(skipDatahash.ContainsKey("FREE"))
					{
						cost = 0;
						m_skipBtnText.text = "Free";
					}
                    else if(skipDatahash.ContainsKey("GOLD_POINTS"))
					{
						cost = System.Convert.ToInt32(skipDatahash["GOLD_POINTS"].ToString());
						m_skipBtnText.text = ScriptLocalization.Get("skip_text")+" "+Globals.sym_gold_coin+(Globals.gold_color)+cost+"[-]";
						m_LessCoinsText.text = I2.Loc.ScriptLocalization.Get("no_gold_msg");
					}
                    else if(skipDatahash.ContainsKey("DIGI_POINTS"))
					{
						cost = System.Convert.ToInt32(skipDatahash["DIGI_POINTS"].ToString());
						m_skipBtnText.text = ScriptLocalization.Get("skip_text")+" "+Globals.sym_silver_coin+Globals.silver_color+cost+"[-]";
						m_LessCoinsText.text = I2.Loc.ScriptLocalization.Get("no_digi_msg");
					}
					
					
					
				}			
		}

		if(m_structRewardData != null)
        {
			// The localization key is the reward enum name in lower case plus "_text", so
			// GoldPoint looks up "goldpoint_text".
			m_RewardText.text = I2.Loc.ScriptLocalization.Get("reward_text")+": [EEB437]"+I2.Loc.ScriptLocalization.Get(m_structRewardData.RewardTypes.ToString().ToLower()+"_text") + "[-]";
		}
		
		// A null or "0/0" progress string leaves the label with whatever text it had before.
		if(m_ptrQuestInfo.ProgressFormat != null && m_ptrQuestInfo.ProgressFormat !="0/0")
        {
			m_ProgressText.text = m_ptrQuestInfo.ProgressFormat;
			
		}
		else
		{
		}
		
		// NGUI progress bars take a fraction from 0 to 1, so Progress is used directly as that
		// fraction.
		m_ProgressBar.value = (float) m_ptrQuestInfo.Progress;
		
		// All three descriptions get the same text: the quest Id and a dot inside a color tag,
		// then the localized quest text. Id 4 gives "[FFC441]4.[-] " followed by the text.
		m_MainDescription.text      = "[FFC441]"+ m_ptrQuestInfo.Id + ".[-] "+ I2.Loc.ScriptLocalization.Get(m_ptrQuestInfo.TextId);
		m_SkippedDescription.text   = "[FFC441]"+ m_ptrQuestInfo.Id + ".[-] "+  I2.Loc.ScriptLocalization.Get(m_ptrQuestInfo.TextId);
		m_CompletedDescription.text = "[FFC441]"+ m_ptrQuestInfo.Id + ".[-] "+  I2.Loc.ScriptLocalization.Get(m_ptrQuestInfo.TextId);
	}

	/// <summary>
	/// Only the end of a reverse play hides the panel and disables its tween; the end of a forward
	/// play leaves it showing. The null check covers calls made before Start.
	/// </summary>
	public void SkipPanelAnimationOver()
	{
		if(m_SkipPanelTween == null)
			return;
		
		if(m_SkipPanelTween.direction == AnimationOrTween.Direction.Reverse)
		{
			m_SkipPanel.gameObject.SetActive(false);
			m_SkipPanelTween.enabled = false;
		}
	}
	
	public void LessCoinsPanelAnimationOver()
	{
		if(m_LessCoinsPanelTween == null)
			return;
		
		if(m_LessCoinsPanelTween.direction == AnimationOrTween.Direction.Reverse)
		{
			m_LessCoinsPanel.gameObject.SetActive(false);
			m_LessCoinsPanelTween.enabled = false;
		}
	}
	
	/// <summary>
	/// Runs after the skip symbol animation. A result other than -1 is the next quest to open; -1
	/// means none remain, so the set's outro text and the congratulations panel are shown.
	/// </summary>
	public void SkipSymbolAnimFinish()
	{
		int next = m_QuestMenuController.IsThereAnyQuestRemaining();		
		if(next != -1)
		{
			m_QuestMenuController.OpenQuestItem(next);
		}
		else
		{
			m_QuestMenuController.ShowQuestOutroText(m_ptrQuestInfo.Section, m_ptrQuestInfo.Set);
			m_QuestMenuController.LoadCongratulationsPanel();
		}
		
	}
	
	public void CompletedSymbolAnimFinish()
	{
	}
	
	/// <summary>
	/// Same indicator toggle that SetQuest applies, usable without rebinding the quest.
	/// </summary>
	public void SetQuestOpenIndicator(bool open)
	{
		if(open)
		{
			m_DropUpIndicator.gameObject.SetActive(true);
			m_DropDownIndicator.gameObject.SetActive(false);           
		}
		else
		{
			m_DropDownIndicator.gameObject.SetActive(true);
			m_DropUpIndicator.gameObject.SetActive(false);           
		}		
	}
}
