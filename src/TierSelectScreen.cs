/*
 * Drives the tier selection menu, a scrolling row of 3D tier cards that animates in when shown.
 * When an unlocked card is tapped, it plays a camera move and a fade, then pushes the ladder
 * screen. ShowScreen either replays the grid tween or rewinds it, and hooks AnimFinish to its end,
 * where a one-time intro taunt for the unlocked tier may appear. GetAllHandler runs from Start and
 * must have cached the tweens before ShowScreen uses them. The tierSelected flag ignores further
 * card taps after a selection until the next ShowScreen clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TierSelectScreen : BaseScreen, IScreen
{
    public AnimateCards_1 animCard;

    TweenPosition tweenGrid;

    public Camera camera3D;
    TweenPosition tween3DCamera;

    TweenAlpha tweenFadePanel;

    public GameObject fadeToBlack;

    public GameObject mainTierCards;

    /// <summary>
    /// Card tapped last. Goto2DMenu animates it out if set, otherwise hides the whole card set, and
    /// then clears it.
    /// </summary>
    GameObject selectedCard = null;

    [HideInInspector]
    public string nextScreen = string.Empty;

    /// <summary>
    /// Set on a successful selection so repeated taps are ignored; ShowScreen resets it.
    /// </summary>
    bool tierSelected = false;

    public Tier2DSelectScreen tier2DSelObj;

	public Transform scrollViewPosition;

	/// <summary>
	/// Scroll x offset used for tier 0; each later playing tier shifts the view 195 units further
	/// left (see ShowScreen).
	/// </summary>
	public float InittilaPos = 250f;

    protected void Start()
    {
        base.Start();
        // Caches the scroll view, tweens and clip width; ShowScreen and AnimFinish rely on these
        // fields being set.
        GetAllHandler();
    }

    protected void OnEnable()
    {
        
    }
	public void InitScreen()
	{
	}

    void Update()
    {

    }

    void AnimFinish()
    {
        // Unhooks itself so it runs once per show; ShowScreen adds it again each time the screen
        // opens.
        tweenGrid.RemoveOnFinished(new EventDelegate(AnimFinish));
        // An intro value of 0 means the current unlocked tier's intro has not been seen yet; the
        // intro is skipped while the FTUE is active.
        if (SecureData.PlayerGameData.Instance.m_TauntData.GetTierIntro((int)SecureData.PlayerGameData.Instance.m_UnlockedTier) == 0 && Globals.IsFTUEActive != true)
        {
            // Marked and saved before the taunt shows, so each tier's intro appears only once even
            // if the app closes right after.
            SecureData.PlayerGameData.Instance.m_TauntData.SetTierIntro((int)SecureData.PlayerGameData.Instance.m_UnlockedTier, 1);
            SecureData.PlayerGameData.Instance.m_TauntData.SaveToPrefs();
            int a = (int)SecureData.PlayerGameData.Instance.m_UnlockedTier;
            eTiers tier = (eTiers)a;
            // Under content lock, tiers at or past the coming-soon id use the coming-soon texts;
            // the message key is built from the tier's enum name.
            if (Globals.bContentLock && tier >= Globals.m_ComingSoonTierId)
            {
                m_MainMenuController.ShowBottomTierTaunt(I2.Loc.ScriptLocalization.Get("coming_soon_unlocked_intro"), I2.Loc.ScriptLocalization.Get("coming_soon_intro_" + tier.ToString()));
            }
            else
            {
                m_MainMenuController.ShowBottomTierTaunt("", I2.Loc.ScriptLocalization.Get("tier_intro_" + tier.ToString()));
            }
            animCard.PlayUnlockAnimation();
        }
        else
            m_MainMenuController.HideTierTaunt();
    }

    public void GetAllHandler()
    {
		scrollViewPosition = m_Center.Find("TierCardsList/Scroll View");
		// Clip width grows with the aspect ratio: 2048x1536 gives 1.33 and 650 units, and
		// 1920x1080 gives 1.78 and 790. Only the clip width changes; the existing height (w) is
		// kept.
		float aspect = (float)Screen.width/Screen.height;
		int newClipwidth = 700;
		if (aspect <= 1.34f)         //3:4
		{
			newClipwidth = 650;
		}
		else if (aspect <= 1.5f)
		{
			newClipwidth = 700;
		}
		else if (aspect <= 1.6f)
		{
			newClipwidth = 730;
		}
		else if (aspect <= 1.71f)
		{
			newClipwidth = 770;
		}
		else if (aspect > 1.71f)  //16:9
		{
			newClipwidth = 790;
		}
		scrollViewPosition.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, newClipwidth, scrollViewPosition.GetComponent<UIPanel>().baseClipRegion.w); 

        // The grid tween slides the cards in, and its end is where AnimFinish gets called.
        tweenGrid = m_Center.Find("TierCardsList/Scroll View/Grid").GetComponent<TweenPosition>();
        tween3DCamera = camera3D.GetComponent<TweenPosition>();
        tweenFadePanel = m_Center.Find("FadePanel/fadesprite").GetComponent<TweenAlpha>();
    }

    public void StartCardAnimation()
    {
        animCard.EnalbleAllCard();
        tweenGrid.PlayForward();
    }
    void PushNotificationRewardPopUp(PopUpController.ButtonType buttonPressed, int btnType)
    {
        Globals.RemotePushNotiRewardPopupShown = 1;
        ZalreLia.ZalreLiaManager.RegisterRGPushNotification();

    }
    public void ShowScreen(System.Object obj, int index, int subIndex)
    {
        Globals.CurrentGameMode = eGameModes.NONE;
        tierSelected = false;
        gameObject.SetActive(true);
        // Hooked on every show; AnimFinish removes it again when the tween ends.
        tweenGrid.AddOnFinished(AnimFinish);
		 // Outside the FTUE, the 2D overlay opens as well; during the FTUE only the user data bar
		 // is hidden.
		 if (Globals.IsFTUEActive != true)
		{
			tier2DSelObj.ShowScreen(null , -1, -1);
		}
		else
		{
			m_MainMenuController.HideUserDataBar();
		}
        // The flag path plays the grid tween from its current state, then clears the flag so later
        // visits take the reset path.
        if (Globals.showTierSelectScreenAnimtion == true)
        {
            StartCardAnimation();
            Globals.showTierSelectScreenAnimtion = false;
        }
        else
        {
            // Tweens are disabled before rewinding so none plays mid-reset. The grid tween is
            // re-enabled last so StartCardAnimation runs it from the start.
            tween3DCamera.enabled = false;
            tweenFadePanel.enabled = false;
            tweenGrid.enabled = false;
            tween3DCamera.ResetToBeginning();
            tweenFadePanel.ResetToBeginning();
            animCard.RestetTweenAlphaOfCards();
            animCard.EnalbleAllCard();
            tweenGrid.ResetToBeginning();
            tweenGrid.enabled = true;
        	// Scrolls the list to the playing tier: with InittilaPos 250 and tier 2, x = 250 -
        	// 2*195 = -140. The strength of 100000 makes the spring settle almost at once.
        	SpringPanel.Begin(animCard.scrollView.panel.cachedGameObject, new Vector3(InittilaPos - (int) (SecureData.PlayerGameData.Instance.m_PlayingTier)  * (195f), 15, 0f), 100000f);
            StartCardAnimation();
        }


		MasterAudio.Playlist playlist = MasterAudio.GrabPlaylist("MENU_MUSIC");

		GameProgressionController.Instance.m_controller.ChangePlaylist("MENU_MUSIC");
        // Reloads data for the controller's current tier each time the screen opens.
        GameProgressionController.Instance.LoadTierData(GameProgressionController.Instance.CurrentTierNumber);
    }

    public void HideScreen()
    {
        gameObject.SetActive(false);
        tier2DSelObj.HideScreen();
    }

    void ShowOtherScreen(GameObject currentGameObject = null)
    {
        if (nextScreen != string.Empty)
        {
            // The game mode becomes ladder only when a screen is actually pushed; ShowScreen
            // resets it to NONE.
            Globals.CurrentGameMode = eGameModes.LADDER;
            m_MainMenuController.PushScreen(nextScreen);
        }
        else
        {
            Debug.LogError("Cannot find next screen after hiding 3D main screen ");
        }
    }
    public delegate void CallBack(GameObject currentGameObject);
    /// <summary>
    /// Coroutine that leaves the 3D menu. It starts the camera and fade tweens, waits for the
    /// camera tween's duration, then runs the callback and hides this screen and the 2D overlay.
    /// </summary>
    IEnumerator Goto2DMenu(CallBack del, GameObject currentCard = null)
    {
        if (selectedCard == null)
        {
            mainTierCards.SetActive(false);
        }
        else
        {
            animCard.BeginAnimationForCard(selectedCard);
        }
		tween3DCamera.PlayForward();
		selectedCard = null;
        tweenFadePanel.PlayForward();
        // Only the camera tween's duration is awaited; the fade tween's length is not considered.
        yield return new WaitForSeconds(tween3DCamera.duration);
        del(currentCard);
        this.gameObject.SetActive(false);
        tier2DSelObj.HideScreen();
        yield return null;
    }

    void AnimateSelectedCard(GameObject currentCard)
    {

    }
    /// <summary>
    /// Handles a tier card tap. The card object's name must parse as an eTiers value, or Enum.Parse
    /// throws. Tiers at or below m_UnlockedTier start the transition to the ladder screen; locked
    /// tiers show a taunt instead.
    /// </summary>
    void SelectTierCardFrom3D(GameObject currentButton)
    {
        if (tierSelected == true)
        {
            return;
        }
        eTiers tierNo = (eTiers)System.Enum.Parse(typeof(eTiers), currentButton.transform.name);
        // Stored before the lock check, so even a locked tap updates the temporary selection.
        GameProgressionController.Instance.m_TempSelectedTier = tierNo;
        if ((int)tierNo <= (int)SecureData.PlayerGameData.Instance.m_UnlockedTier)
        {
            tierSelected = true;
			selectedCard = currentButton;
            nextScreen = "ladder_screen";
            // UIButton.current is the button being clicked, so this only has a value inside an
            // NGUI click callback.
            StartCoroutine(Goto2DMenu(ShowOtherScreen, UIButton.current.gameObject));
			ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Tier_Select","Tier_" + (int)tierNo);
        }
        else if (Globals.bContentLock && tierNo >= Globals.m_ComingSoonTierId)
        {
            // The locked message keys are built from CurrentTierNumber, not from the tapped card's
            // tier.
            m_MainMenuController.ShowTierTaunt(I2.Loc.ScriptLocalization.Get("locked_coming_soon_title"), I2.Loc.ScriptLocalization.Get("locked_coming_soon_" + GameProgressionController.Instance.CurrentTierNumber.ToString()));
        }
        else
        {

            m_MainMenuController.ShowTierTaunt(I2.Loc.ScriptLocalization.Get("tier_locked_text"), I2.Loc.ScriptLocalization.Get("locked_" + GameProgressionController.Instance.CurrentTierNumber.ToString()));
        }
        // The tap sound plays for every tap that passes the tierSelected check, whether the tier
        // is locked or not.
        MasterAudio.PlaySound("MenuSFX", 1f, null, 0f, "T3_sfx_button_tap");
    }

    public void CardSelected()
    {
        // Click target for the cards; it forwards the pressed button's object.
        SelectTierCardFrom3D(UIButton.current.gameObject);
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
        return 0;
    }

    public int GetSubIndex()
    {
        return 0;
    }

    public void BackButtonPressed()
    {
        // When there is no screen to pop back to, the landing screen is pushed instead.
        if (m_MainMenuController.PopScreen() == false)
        {
            m_MainMenuController.PushScreen("landing_screen", null, false);
        }
    }

    public void DeviceBackKeyPressed()
    {
        // The back key closes an open taunt first; only when no taunt is open does it offer to
        // quit.
        if (m_MainMenuController.IsTierTauntActive())
        {
            m_MainMenuController.CloseTierTaunt();
        }
        else
        {
            string[] leftBtnText = new string[] { I2.Loc.ScriptLocalization.Get("yes_text"), I2.Loc.ScriptLocalization.Get("no_text") };
            // Both button states keep their enum default values.
            PopUpController.ButtonStates[] buttonStates = new PopUpController.ButtonStates[2];
            PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_LEFT_RIGHT_BUTTON, I2.Loc.ScriptLocalization.Get("exit_title"), I2.Loc.ScriptLocalization.Get("exit_message"), false, leftBtnText, buttonStates, ExitConfirmation);
        }              
    }    

    void ExitConfirmation(PopUpController.ButtonType buttonPressed, int btnType)
    {
        switch (buttonPressed)
        {
            // LEFT pairs with the first button text, "yes_text", so it quits the app; RIGHT only
            // dismisses the popup.
            case PopUpController.ButtonType.LEFT:
                Application.Quit();
                break;
            case PopUpController.ButtonType.RIGHT:
                break;
            default:
                break;
        }
    }

}
