/*
 * Drives one daily exhibition card in the quest menu: UpdateDailyExhibitionQuest reads
 * DailyExhibitionSystem.Instance.CurrentExhibition and ServerTimer.Instance and picks one of the
 * SetQuest* layouts, each of which switches the same shared set of buttons, labels and overlay
 * objects on or off. The click handlers wired in Awake start the fight, retry the server
 * connection, claim the reward, or move the fight earlier by paying coins or by watching rewarded
 * ads. Update copies the server countdown string into two labels every frame. The ad path shares
 * state with the rest of the game through Globals.WatchCounter, Globals.bIsFreeToPlay and
 * Globals.ScheduleExhibitionPushNotification.
 */
using UnityEngine;
using System;
using ZalreLia;
using ZalreLia.AdMediation;

public class DailyExhibitionQuestItem : MonoBehaviour
{
	#region Variables

	public UILabel m_RewardText;
	public UILabel m_MainDescription;
	public UILabel m_TimerText;
	public UILabel FightBtnText;
	public UILabel m_OfflineTxt;
	public UILabel m_NextFightText;
	
	private QuestMenuController m_QuestMenuController = null;
	public Transform m_Overlaybg;
	
	/// <summary>
	/// Quest handed in by SetQuest; its State decides whether the claim button, reward text and
	/// description are shown.
	/// </summary>
	private Quest m_ptrQuestInfo;
	/// <summary>
	/// Reward data parsed from the quest in SetQuest; Awake clears it, so it stays null until
	/// SetQuest runs, and it can still be null afterwards.
	/// </summary>
	private QuestRewardData m_structRewardData;
	
	
	public Transform m_TimerBG;
	public UIButton m_ClaimButton;
	public UIButton m_RetryButton;
	public UIButton m_FightButton;
	public UIButton m_PaidFightButton;

	public BoxCollider m_QuestBoxCollider;

	public QuestSet m_ptrQuestSet = null;

	public Transform m_RetryAnim;
	public Transform MainButton;

	// Less Coins Panel
	public Transform m_LessCoinsPanel;
	public TweenScale m_LessCoinsPanelTween;
	public UIButton m_LessCoins_Ok;
	public UILabel m_LessCoinsText;
	/// <summary>
	/// True between OpenLessCoinsPanel and CloseLessCoinsPanel; closing only plays the tween in
	/// reverse and leaves the panel object active.
	/// </summary>
	public bool bLessCoinsPanelOpen = false;

	//Reward Object
	public UIButton m_WatchAdButton;
	public Transform m_QuestRewardBg;
	public UILabel m_QuestRewardName;
	public UILabel m_QuestRewardHeading; 
	public GameObject m_Reward_GO;
	
	public UILabel m_QuestRewardClaimedText;
	public Transform  m_DigiCoins;
	public QuestItem m_ptrQuestItem=null;

	public Transform m_QuestVsBg;
	
	public UITexture m_VsPlayerRobot;
	public UITexture m_VsOpponentRobot;
	public UITexture m_PlayerRobotCardShadow;
	public UITexture m_OppRobotCardShadow;
	
	public UILabel m_PlayerName;
	public UILabel m_OppName;
	public bool overlayEnabled=false;

	public UIButton m_OverlayCloseBtn;
	public GameObject m_OverlayTimerGO;
	public UILabel m_OverlayTimerText;
	public UILabel m_WatchDescription;

	#endregion


	/// <summary>
	/// Clears the reward data and wires every button; all button, tween and label fields used by
	/// GetHandler must be assigned before Awake runs.
	/// </summary>
	void Awake()
	{
		m_structRewardData = null;
		GetHandler();
		
		
	}

	/// <summary>
	/// Called once, from Awake; the handlers are added with +=, so a second call would subscribe
	/// each one again and a click would then fire it twice.
	/// </summary>
	void GetHandler()
	{
		UIEventListener.Get (m_ClaimButton.gameObject).onClick += ClaimButtonPressed;
		UIEventListener.Get (m_RetryButton.gameObject).onClick += RetryButtonPressed;
		UIEventListener.Get (m_FightButton.gameObject).onClick += FightButtonPressed;
		UIEventListener.Get (m_PaidFightButton.gameObject).onClick += PaidFightButtonPressed;
		UIEventListener.Get (m_WatchAdButton.gameObject).onClick += WatchAdButtonPressed;
		UIEventListener.Get (MainButton.gameObject).onClick += MainButtonPressed;
		UIEventListener.Get (m_OverlayCloseBtn.gameObject).onClick += OverlayCloseBtnPressed;

		// Less Coins Panel OK button.
		m_LessCoinsPanelTween.enabled = false;
		m_LessCoinsPanel.gameObject.SetActive(false);
		UIEventListener.Get (m_LessCoins_Ok.gameObject).onClick += LessCoinOkButtonClicked;	

		// The watch ad button and its text are hidden by default.
		m_WatchAdButton.gameObject.SetActive(false);
		m_WatchDescription.gameObject.SetActive(false);
	}
	
	

	void LessCoinOkButtonClicked (GameObject obj)
	{
		CloseLessCoinsPanel ();
	}

	/// <summary>
	/// Entry point for a click on the card itself. In the Fight state it runs the same start
	/// sequence as FightButtonPressed; in ReadyForPrepone it switches to the paid or ad layout. Any
	/// other state only plays the tap sound and logs. CurrentExhibition must already be set,
	/// because its State is read first.
	/// </summary>
	void MainButtonPressed(GameObject obj)
	{
		ZalreLiaManager.SendAnalyticsEvent("Mode_selection", "DailyExhibition Selected");
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		if(DailyExhibitionSystem.Instance.CurrentExhibition.State == Exhibition.ExhibitionState.Fight)
		{
			if(DailyExhibitionSystem.Instance.CurrentExhibition.IsActive)
			{
				// A positive remaining time means the server timer is usable; zero or a negative
				// value triggers RetryConnection instead of entering the fight.
				if(ServerTimer.Instance.TimeRemaining > 0)
				{
					Globals.CurrentGameMode = eGameModes.EXHIBITION;
					// The local push for the fight is scheduled with the seconds remaining only
					// when the flag is 1, and the flag is then set back to 1, so later starts
					// schedule it again.
					if( Globals.ScheduleExhibitionPushNotification == 1 )
					{
						QuestMenuController.Instance.SetLocalPushNotiForDailyExihibitionFight((long)ServerTimer.Instance.TimeRemaining);
					}
					if( DailyExhibitionSystem.Instance.CurrentExhibition != null )
					{
						ZalreLiaManager.SendAnalyticsEvent("DE_Fight_Start", 
						                                    DailyExhibitionSystem.Instance.CurrentExhibition.PlayerCardInfo.RobotName +";"+ 
						                                    DailyExhibitionSystem.Instance.CurrentExhibition.OpponentCardInfo.RobotName);
					}
					Globals.ScheduleExhibitionPushNotification = 1;
					// The current screen name is stored in Globals before navigation, so the
					// screen the player left is still known once ingame.
					Globals.m_strScreenBeforeIngame = MainMenuContoller.Instance.CurrentScreenName;
					MainMenuContoller.Instance.NavigateToIngame();
				}else
				{
					DailyExhibitionSystem.Instance.RetryConnection();
				}
			}
		}else if(DailyExhibitionSystem.Instance.CurrentExhibition.State == Exhibition.ExhibitionState.ReadyForPrepone)
		{
			SetQuestDailyExhibitionForceFight(I2.Loc.ScriptLocalization.Get("daily_exhibition"),I2.Loc.ScriptLocalization.Get("prepone_fight_text"));
		}
		Debug.Log ("MainButtonPressed");
	}

	/// <summary>
	/// Shows the "not enough coins" panel; it is opened from PaidFightButtonPressed when
	/// PreponeExhibition returns false.
	/// </summary>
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
		m_LessCoinsPanelTween.PlayReverse();
	}
	
	/// <summary>
	/// Runs every frame; the null checks keep it quiet until both labels exist and the ServerTimer
	/// singleton has been created.
	/// </summary>
	void Update()
	{
		if(m_TimerText != null && m_OverlayTimerText != null && ServerTimer.Instance != null)
		{
			m_TimerText.text = ServerTimer.Instance.TimeReminingStr;
			m_OverlayTimerText.text = ServerTimer.Instance.TimeReminingStr;
		}
	}
	
	public void SetQuestMenuController(QuestMenuController ptr){
		m_QuestMenuController = ptr;
	}
	/// <summary>
	/// Before claiming, compares the remote "watch_counter" value with Globals.WatchCounter and,
	/// when they match, clears the free-play flag and resets the counter. For example, a value of
	/// "3" and a counter of 3 reset both. An empty or missing value skips the reset.
	/// Convert.ToInt16 throws on text that is not a number.
	/// </summary>
	void ClaimButtonPressed(GameObject obj)
	{
		string bIsRewardAdVideo = PluginsManager.GetVariableValue("watch_counter");
		Debug.Log("################## Ad Monetization : ClaimButtonPressed : watch_counter value :  "+bIsRewardAdVideo);
		if(!string.IsNullOrEmpty(bIsRewardAdVideo))
		{
			if(Globals.WatchCounter == System.Convert.ToInt16(bIsRewardAdVideo))
			{
				Globals.bIsFreeToPlay = false;
				Globals.WatchCounter = 0;
			}
		}
		DailyExhibitionSystem.Instance.ClaimReward();
	}
	
	void RetryButtonPressed(GameObject obj)
	{
		DailyExhibitionSystem.Instance.RetryConnection();
	}
	
	/// <summary>
	/// Does nothing while the exhibition is inactive. PaidFightButtonPressed also calls it once
	/// PreponeExhibition has succeeded.
	/// </summary>
	void FightButtonPressed(GameObject obj)
	{
		if(DailyExhibitionSystem.Instance.CurrentExhibition.IsActive)
		{
			if(ServerTimer.Instance.TimeRemaining > 0)
			{
				Globals.CurrentGameMode = eGameModes.EXHIBITION;
				if( Globals.ScheduleExhibitionPushNotification == 1 )
				{
					QuestMenuController.Instance.SetLocalPushNotiForDailyExihibitionFight((long)ServerTimer.Instance.TimeRemaining);
				}
				if( DailyExhibitionSystem.Instance.CurrentExhibition != null )
				{
					ZalreLiaManager.SendAnalyticsEvent("DE_Fight_Start", 
					                                    DailyExhibitionSystem.Instance.CurrentExhibition.PlayerCardInfo.RobotName +";"+ 
					                                    DailyExhibitionSystem.Instance.CurrentExhibition.OpponentCardInfo.RobotName);
				}
				Globals.ScheduleExhibitionPushNotification = 1;
				Globals.m_strScreenBeforeIngame = MainMenuContoller.Instance.CurrentScreenName;
				MainMenuContoller.Instance.NavigateToIngame();
				
			}else
			{
				DailyExhibitionSystem.Instance.RetryConnection();
			}
		}
	}
	/// <summary>
	/// Requires a network connection; offline it shows an error popup and returns before any ad is
	/// requested. The callback acts only when the request succeeded and the reward should be
	/// released.
	/// </summary>
	void WatchAdButtonPressed(GameObject obj)
	{
		Debug.Log("################## Ad Monetization : ReduceXMinButtonPressed" );
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		if(!Utility.CheckInternetConnection())
		{
			PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITHOUT_BUTTONS, I2.Loc.ScriptLocalization.Get("error_text").ToUpper(), I2.Loc.ScriptLocalization.Get("no_network_msg"), true);
			return;
		}
		Debug.Log("################## Ad Monetization : show addd : PLACEMENT_DAILY_EXHIBITION " );
		#region Reward Ad Interstitial
		RGAdSupportManager.ShowVideoRewardAd("Daily_Exihibition", delegate (AdRequestInfo callBackObj) 
		                                     {
			if(callBackObj.IsRequestSuccessfull)
			{
				if(callBackObj.ShouldReleaseReward)
				{
					string bIsRewardAdVideo = PluginsManager.GetVariableValue("watch_counter");
					Debug.Log("################## Ad Monetization : watch_counter value :  "+bIsRewardAdVideo);
					if(!string.IsNullOrEmpty(bIsRewardAdVideo))
					{
						Debug.Log("################## Ad Monetization : Globals.WatchCounter ==>  "+Globals.WatchCounter+" System.Convert.ToInt16(value) ==> "+System.Convert.ToInt16(bIsRewardAdVideo));
						// Counts watched ads against the remote target. With watch_counter "2",
						// the label shows 1/3 after the first ad and 2/3 after the second; the
						// third ad finds WatchCounter equal to 2 and triggers the prepone. So the
						// player needs the value plus one ads in total.
						if(Globals.WatchCounter == System.Convert.ToInt16(bIsRewardAdVideo))
						{
							// Free play is turned on before PreponeExhibition is called. It is
							// turned off again, and the counter reset, only on the branch where
							// the fight actually starts. If the prepone returns false or the timer
							// check fails, both stay as they are.
							Globals.bIsFreeToPlay = true;
							if(DailyExhibitionSystem.Instance.PreponeExhibition())
							{
								Debug.Log("################## Ad Monetization : DailyExhibitionSystem.Instance.CurrentExhibition.IsActive ==> "+DailyExhibitionSystem.Instance.CurrentExhibition.IsActive);
								if(DailyExhibitionSystem.Instance.CurrentExhibition.IsActive)
								{
									Debug.Log("################## Ad Monetization : ServerTimer.Instance.TimeRemaining ==> "+ServerTimer.Instance.TimeRemaining);
									if(ServerTimer.Instance.TimeRemaining > 0)
									{
										Globals.bIsFreeToPlay = false;
										Globals.WatchCounter = 0;
										Debug.Log("################## Ad Monetization : ShowVideoRewardAd : Globals.bIsFreeToPlay ==> "+Globals.bIsFreeToPlay+" Globals.WatchCounter ==> "+Globals.WatchCounter);
										Globals.CurrentGameMode = eGameModes.EXHIBITION;
										if( Globals.ScheduleExhibitionPushNotification == 1 )
										{
											QuestMenuController.Instance.SetLocalPushNotiForDailyExihibitionFight((long)ServerTimer.Instance.TimeRemaining);
										}
										Globals.ScheduleExhibitionPushNotification = 1;
										Globals.m_strScreenBeforeIngame = MainMenuContoller.Instance.CurrentScreenName;
										MainMenuContoller.Instance.NavigateToIngame();
									}else
									{
										DailyExhibitionSystem.Instance.RetryConnection();
									}
								}
							}

							
							
						}else
						{
							//To update the UI watch counter
							Globals.WatchCounter++;
							Debug.Log("################## Ad Monetization : To updaye the UI watch counter values : Globals.WatchCounter :  "+Globals.WatchCounter);
							string value_0 = PluginsManager.GetVariableValue("watch_counter");
							Debug.Log("################## Ad Monetization : watch_counter value :  "+value_0);
							if(!string.IsNullOrEmpty(value_0))
							{
								int required_value = (System.Convert.ToInt16(value_0) + 1);
								m_WatchDescription.text = string.Format (I2.Loc.ScriptLocalization.Get("watch_description_text"), "[FFC441]"+Globals.WatchCounter+"/"+required_value+"[FFFFFF]") ;
							}
						}
						
					}
					// Audio is resumed after every rewarded callback that releases a reward,
					// whichever counter branch ran.
					Globals.ResumeAudio();
				}
			}
		});
		#endregion
	}

	
	/// <summary>
	/// PreponeExhibition reports whether the fight could be moved earlier. On success it sends an
	/// analytics event with the prepone cost and the current gold balance, then reuses
	/// FightButtonPressed to enter the fight. On failure it opens the less-coins panel.
	/// </summary>
	void PaidFightButtonPressed(GameObject obj)
	{
		if(DailyExhibitionSystem.Instance.PreponeExhibition())
		{
			if( DailyExhibitionSystem.Instance.CurrentExhibition != null )
			{
				ZalreLiaManager.SendAnalyticsEvent("DE_Instant_Access", 
				                                    DailyExhibitionSystem.Instance.CurrentExhibition.PlayerCardInfo.RobotName + ";" + 
				                                    DailyExhibitionSystem.Instance.CurrentExhibition.OpponentCardInfo.RobotName + ";;;;;;;;;Sink", 
				                                    "2",
				                                    DailyExhibitionSystem.Instance.CurrentExhibition.Prepone.ToString(), 
				                                    SecureData.PlayerGameData.Instance.m_Wallet.GoldPoint.ToString() );
			}

			FightButtonPressed(obj);
		}else
		{
			Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
			OpenLessCoinsPanel();
		}
	}

	/// <summary>
	/// Only hides the overlay; buttons and labels set by the last layout are left unchanged.
	/// </summary>
	void OverlayCloseBtnPressed(GameObject obj)
	{
		m_Overlaybg.gameObject.SetActive(false);
	}

	#region UI Setters
	/// <summary>
	/// Stores the quest and its set and parses the reward data. Skipped or completed quests hide
	/// the claim button, reward text and description. A skipped quest also disables the box
	/// collider, so the card no longer receives clicks. Otherwise the texts are shown, and the
	/// claim button appears only in QuestWaitingForClaim.
	/// </summary>
	public void SetQuest( bool open, Quest questPtr, QuestSet questSetPtr )
	{
		
		m_ptrQuestInfo = questPtr;
		m_ptrQuestSet = questSetPtr;

		m_structRewardData = QuestMenuController.ProcessQuestRewardData(m_ptrQuestInfo.RewardData);
		if(m_structRewardData != null)
		{
			m_structRewardData.PrintData();
		}



		if(m_ptrQuestInfo.State == Quest.QuestState.QuestSkipped 
		   || m_ptrQuestInfo.State == Quest.QuestState.QuestCompleted 
		   )
		{
			m_ClaimButton.gameObject.SetActive(false);
			
			if(m_ptrQuestInfo.State == Quest.QuestState.QuestSkipped)
			{
				m_QuestBoxCollider.enabled = false;
			}
			m_RewardText.gameObject.SetActive(false);
			m_MainDescription.gameObject.SetActive(false);
		}		
		else
		{	
			m_RewardText.gameObject.SetActive(true);
			m_MainDescription.gameObject.SetActive(true);
			
			if(m_ptrQuestInfo.State == Quest.QuestState.QuestWaitingForClaim)
			{
				
				m_ClaimButton.gameObject.SetActive(true);
			}
			else
			{
				m_ClaimButton.gameObject.SetActive(false);
			}	
		}
	}
	
	/// <summary>
	/// Offline layout: the overlay is shown, the retry button is the only active button, and the
	/// timer, reward, versus panel and overlay timer are hidden.
	/// </summary>
	public void SetQuestNoInternetConnection(string headerTxt,string descriptionTxt)
	{
		m_Overlaybg.gameObject.SetActive(true);
		m_FightButton.gameObject.SetActive(false);
		m_ClaimButton.gameObject.SetActive(false);
		m_RetryButton.gameObject.SetActive(true);
		m_PaidFightButton.gameObject.SetActive(false);
		m_WatchAdButton.gameObject.SetActive(false);
		
		m_NextFightText.gameObject.SetActive(false);
		m_OfflineTxt.gameObject.SetActive(true);
		m_OfflineTxt.text = I2.Loc.ScriptLocalization.Get ("offline_text");

		m_TimerBG.gameObject.SetActive(false);
		m_RewardText.gameObject.SetActive(false);
		m_MainDescription.text = descriptionTxt;
		m_RetryAnim.gameObject.SetActive(false);
		m_OverlayTimerGO.SetActive (false);
		m_OverlayCloseBtn.gameObject.SetActive (false);

		m_Reward_GO.SetActive (false);
		m_QuestRewardBg.gameObject.SetActive (false);
		m_QuestVsBg.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Layout while the server time is being verified. No button is active, and the retry animation
	/// runs instead of the retry button.
	/// </summary>
	public void SetQuestInternetSearching(string headerTxt,string descriptionTxt)
	{
		m_Overlaybg.gameObject.SetActive(true);
		m_FightButton.gameObject.SetActive(false);
		m_ClaimButton.gameObject.SetActive(false);
		m_RetryButton.gameObject.SetActive(false);
		m_PaidFightButton.gameObject.SetActive(false);
		m_WatchAdButton.gameObject.SetActive(false);

		m_OfflineTxt.gameObject.SetActive(true);
		m_NextFightText.gameObject.SetActive(false);
		m_OfflineTxt.text = I2.Loc.ScriptLocalization.Get ("verifying_text");

		m_TimerBG.gameObject.SetActive(false);
		m_RewardText.gameObject.SetActive(false);
		m_MainDescription.text = descriptionTxt;
		m_RetryAnim.gameObject.SetActive(true);
		
		m_Reward_GO.SetActive (false);

		m_OverlayTimerGO.SetActive (false);
		m_OverlayCloseBtn.gameObject.SetActive (false);
		m_QuestRewardBg.gameObject.SetActive (false);
		m_QuestVsBg.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Claim layout: only the claim button is active, the countdown to the next fight is shown, and
	/// ShowRewardObject fills in the reward panel.
	/// </summary>
	public void SetQuestClaim(string headerTxt,string descriptionTxt)
	{
		m_Overlaybg.gameObject.SetActive(true);
		m_FightButton.gameObject.SetActive(false);
		m_ClaimButton.gameObject.SetActive(true);
		m_RetryButton.gameObject.SetActive(false);
		m_PaidFightButton.gameObject.SetActive(false);
		m_WatchAdButton.gameObject.SetActive(false);
		
		m_OfflineTxt.gameObject.SetActive(false);
		m_TimerBG.gameObject.SetActive(true);
		m_RewardText.gameObject.SetActive(true);
		m_NextFightText.gameObject.SetActive(true);
		m_NextFightText.text = I2.Loc.ScriptLocalization.Get ("next_fight_in");
		m_RewardText.text = I2.Loc.ScriptLocalization.Get ("reward_text")+": < "+DailyExhibitionSystem.Instance.CurrentExhibition.Reward.ToString();
		m_MainDescription.text = descriptionTxt;
		m_RetryAnim.gameObject.SetActive(false);
		ShowRewardObject();

		m_OverlayTimerGO.SetActive (false);
		m_OverlayCloseBtn.gameObject.SetActive (false);
	}
	

	/// <summary>
	/// Plain fight layout. The overlay and every button are hidden, and only the versus panel and
	/// timer remain, so the fight is started through MainButton.
	/// </summary>
	public void SetQuestDailyExhibition(string headerTxt,string descriptionTxt)
	{
		m_Overlaybg.gameObject.SetActive(false);
		m_FightButton.gameObject.SetActive(false);
		m_ClaimButton.gameObject.SetActive(false);
		m_RetryButton.gameObject.SetActive(false);
		m_PaidFightButton.gameObject.SetActive(false);
		m_WatchAdButton.gameObject.SetActive(false);
		
		m_OfflineTxt.gameObject.SetActive(false);
		m_TimerBG.gameObject.SetActive(true);
		m_RewardText.gameObject.SetActive(true);
		m_NextFightText.gameObject.SetActive(false);
		m_RewardText.text = I2.Loc.ScriptLocalization.Get ("reward_text")+": < "+DailyExhibitionSystem.Instance.CurrentExhibition.Reward.ToString();
		m_MainDescription.text = descriptionTxt;
		m_RetryAnim.gameObject.SetActive(false);

		m_OverlayTimerGO.SetActive (false);
		m_Reward_GO.SetActive (false);

		m_QuestVsBg.gameObject.SetActive (true);
	}

	/// <summary>
	/// Layout for moving the fight earlier. The paid fight button shows the Prepone cost. The
	/// watch-ad button is switched on only when the remote "daily_exhibition_free_button" value is
	/// exactly "1". Otherwise it keeps the state it already had, and each other layout setter hides
	/// it.
	/// </summary>
	public void SetQuestDailyExhibitionForceFight(string headerTxt,string descriptionTxt)
	{
		m_Overlaybg.gameObject.SetActive(true);
		m_FightButton.gameObject.SetActive(false);
		m_ClaimButton.gameObject.SetActive(false);
		m_RetryButton.gameObject.SetActive(false);
		m_PaidFightButton.gameObject.SetActive(true);
		
		m_OfflineTxt.gameObject.SetActive(false);
		m_TimerBG.gameObject.SetActive(true);
		m_NextFightText.gameObject.SetActive(true);
		m_RewardText.gameObject.SetActive(true);
		m_NextFightText.text = I2.Loc.ScriptLocalization.Get ("next_fight_in");
		m_RewardText.text = I2.Loc.ScriptLocalization.Get ("reward_text")+": < "+DailyExhibitionSystem.Instance.CurrentExhibition.Reward.ToString();
		FightBtnText.text = I2.Loc.ScriptLocalization.Get ("fight_text")+": "+Globals.sym_gold_coin+" "+DailyExhibitionSystem.Instance.CurrentExhibition.Prepone.ToString();
		m_RewardText.gameObject.SetActive(true);
		m_MainDescription.text = descriptionTxt;
		m_RetryAnim.gameObject.SetActive(false);
		
		m_OverlayTimerGO.SetActive (true);

		m_OverlayCloseBtn.gameObject.SetActive (true);
		m_QuestRewardBg.gameObject.SetActive (false);
		m_Reward_GO.SetActive (false);

		string bIsRewardAdVideo = PluginsManager.GetVariableValue("daily_exhibition_free_button");
		Debug.Log("################## Ad Monetization : daily_exhibition_free_button value :  "+bIsRewardAdVideo);
		if(!string.IsNullOrEmpty(bIsRewardAdVideo))
		{
			if(bIsRewardAdVideo == "1")
			{
				m_WatchAdButton.gameObject.SetActive(true);

				string value = PluginsManager.GetVariableValue("watch_counter");
				Debug.Log("################## Ad Monetization : watch_counter value :  "+value);
				if(!string.IsNullOrEmpty(value))
				{
					m_WatchDescription.gameObject.SetActive(true);
					// The label shows the watched ads over the target. For example, a
					// watch_counter of "4" with WatchCounter 1 gives "1/5", wrapped in a yellow
					// colour tag that is then switched back to white.
					int required_value = (System.Convert.ToInt16(value) + 1); 
					m_WatchDescription.text = string.Format(I2.Loc.ScriptLocalization.Get("watch_description_text"), "[FFC441]"+Globals.WatchCounter+"/"+required_value+"[FFFFFF]") ;
					Debug.Log("################## Ad Monetization : Globals.WatchCounter :  "+Globals.WatchCounter);
				}
			}
		}
	}

	/// <summary>
	/// Main refresh. It picks a layout from the server timer and the exhibition state, and the
	/// final check below can replace whatever layout was chosen.
	/// </summary>
	public void UpdateDailyExhibitionQuest()
	{
		if(DailyExhibitionSystem.Instance.CurrentExhibition != null)
		{
			ShowVsObject (DailyExhibitionSystem.Instance.CurrentExhibition.PlayerCardInfo.RobotName, 
			              DailyExhibitionSystem.Instance.CurrentExhibition.OpponentCardInfo.RobotName);
			
				// Only a negative remaining time without a timer error counts as still verifying;
				// exactly zero falls through to the state switch.
				if(ServerTimer.Instance.TimeRemaining < 0 
				   && !ServerTimer.Instance.IsErrorOccured)
				{
					SetQuestInternetSearching(I2.Loc.ScriptLocalization.Get ("daily_exhibition"),I2.Loc.ScriptLocalization.Get ("verifying_description_text"));
				}
				else {
					switch(DailyExhibitionSystem.Instance.CurrentExhibition.State)
					{
					case Exhibition.ExhibitionState.Claim :
					{
						SetQuestClaim(I2.Loc.ScriptLocalization.Get ("daily_exhibition"),I2.Loc.ScriptLocalization.Get ("claim_reward_exhibition"));
						
					}break;
						
					case Exhibition.ExhibitionState.Fight :
					{
						string player_name = DailyExhibitionSystem.Instance.CurrentExhibition.PlayerCardInfo.RobotName+"_name";
						string oppo_name = DailyExhibitionSystem.Instance.CurrentExhibition.OpponentCardInfo.RobotName+"_name";

						SetQuestDailyExhibition(I2.Loc.ScriptLocalization.Get ("daily_exhibition"),string.Format (I2.Loc.ScriptLocalization.Get ("fight_player_opp_text"),I2.Loc.ScriptLocalization.Get (player_name),I2.Loc.ScriptLocalization.Get (oppo_name)));
						
					}break;
						
					case Exhibition.ExhibitionState.ReadyForPrepone :
					{
						SetQuestDailyExhibitionForceFight(I2.Loc.ScriptLocalization.Get ("daily_exhibition"),I2.Loc.ScriptLocalization.Get ("prepone_fight_text"));
						// When the refresh lands in ReadyForPrepone, the overlay is hidden again
						// right after being shown. A click on MainButton in that state leaves it
						// visible.
						m_Overlaybg.gameObject.SetActive(false);
					}break;
					
					case Exhibition.ExhibitionState.Completed :
					{
						// A completed exhibition is set up again, passing enum value 0 when its
						// TimerId equals the server's current timer id and 1 otherwise.
						DailyExhibitionSystem.Instance.SetupExhibition((Exhibition.ExhibitionState)((DailyExhibitionSystem.Instance.CurrentExhibition.TimerId == ServerTimer.Instance.CurrentTimerId )? 0 : 1));
					}break;
						
					default :
					{
						SetQuestNoInternetConnection(I2.Loc.ScriptLocalization.Get ("daily_exhibition"),I2.Loc.ScriptLocalization.Get ("no_internet_daily_exhibition"));
					}break;
					}
			}
		}else
		{
			m_QuestVsBg.gameObject.SetActive(false);
		}

		// Runs after the switch, so on a timer error or a missing exhibition the offline layout
		// replaces anything chosen above.
		if(ServerTimer.Instance.IsErrorOccured
		   || DailyExhibitionSystem.Instance.CurrentExhibition == null)
		{
			SetQuestNoInternetConnection(I2.Loc.ScriptLocalization.Get ("daily_exhibition"),I2.Loc.ScriptLocalization.Get ("no_internet_daily_exhibition"));
		}
	}
	
	/// <summary>
	/// Loads both card textures from "RobotCardsBig/" plus the lowercased robot name; each shadow
	/// reuses the same texture as its card. The name labels use the localization key lowercased
	/// name plus "_name", shown in upper case.
	/// </summary>
	void ShowVsObject(string playerRobotName,string oppRobotName)
	{
		m_QuestVsBg.gameObject.SetActive (true);
		m_VsPlayerRobot.mainTexture = (Texture2D)AssetBundles.LoadResource ("RobotCardsBig/" + playerRobotName.ToLower (), typeof(Texture2D));
		
		m_VsOpponentRobot.mainTexture = (Texture2D)AssetBundles.LoadResource ("RobotCardsBig/" + oppRobotName.ToLower (), typeof(Texture2D));
		
		m_PlayerRobotCardShadow.mainTexture = (Texture2D)AssetBundles.LoadResource ("RobotCardsBig/" + playerRobotName.ToLower (), typeof(Texture2D));
		
		m_OppRobotCardShadow.mainTexture = (Texture2D)AssetBundles.LoadResource ("RobotCardsBig/" + oppRobotName.ToLower (), typeof(Texture2D));
		
		m_PlayerName.text = I2.Loc.ScriptLocalization.Get (playerRobotName.ToLower()+"_name").ToUpper();
		m_OppName.text = I2.Loc.ScriptLocalization.Get (oppRobotName.ToLower()+"_name").ToUpper();
	}

	/// <summary>
	/// Fills the reward panel: the heading shows the exhibition reward after the silver coin symbol
	/// and colour, and "[-]" closes each colour tag that was opened.
	/// </summary>
	public void ShowRewardObject()
	{
		m_QuestRewardBg.gameObject.SetActive (true);
		m_DigiCoins.gameObject.SetActive (true);
		m_QuestRewardHeading.text = "[FFC441]"+I2.Loc.ScriptLocalization.Get ("reward_text")+": [-]" + Globals.sym_silver_coin + Globals.silver_color + DailyExhibitionSystem.Instance.CurrentExhibition.Reward.ToString() + "[-]";
		m_QuestRewardName.text = "[FFC441]"+I2.Loc.ScriptLocalization.Get ("DigiPoint".ToLower ()+"_text")+"[-]";
	}
	#endregion
	
	public void UpdateDailyExhibitionQuestOnClick()
	{
	}
	
}
