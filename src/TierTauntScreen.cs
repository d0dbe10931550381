/*
 * Shows a taunt popup in one of two spots, the center or the bottom of the screen. Each popup has
 * a title-and-message layout and a single-message layout, chosen by whether a title is given.
 * GetAllHandler runs from Start; it finds the labels, tweens and close buttons under each anchor,
 * wires the close handlers and hides both popups, so the show methods need it to have run first.
 * Showing one popup hides the other, and bTauntActive records whether a taunt is open.
 */
using System;
using UnityEngine;

public class TierTauntScreen : BaseScreen, IScreen
{
    
    Transform m_BottomTauntCloseBtn;
    UILabel m_BottomTauntMsg;
    UILabel m_BottomTauntMsg1;
    UILabel m_BottomTauntTitle;

    Transform m_BottomTauntPopup;

    TweenAlpha m_BottomAlpaTween;

    Transform m_CenterTauntCloseBtn;
    UILabel m_CenterTauntMsg;
    UILabel m_CenterTauntMsg1;
    UILabel m_CenterTauntTitle;

    Transform m_CenterTauntPopup;

    TweenAlpha m_CenterAlpaTween;

    /// <summary>
    /// Set true by both show methods and false by both close handlers.
    /// </summary>
    public bool bTauntActive = false;

    UISprite sentientAi;
    int maxTiers = 9;
    protected void Start()
    {
        base.Start();
        GetAllHandler();       
    }

    
    public void GetAllHandler()
    {
        
        m_CenterTauntPopup = m_Center.Find("tauntBg");
        m_CenterTauntMsg1 = m_CenterTauntPopup.Find("taunt_msg1").GetComponent<UILabel>();
        m_CenterTauntMsg = m_CenterTauntPopup.Find("taunt_msg").GetComponent<UILabel>();
        m_CenterTauntTitle = m_CenterTauntPopup.Find("taunt_title").GetComponent<UILabel>();
        m_CenterTauntCloseBtn = m_CenterTauntPopup.Find("CloseBackGround");
        m_CenterAlpaTween = m_CenterTauntPopup.GetComponent<TweenAlpha>();
        sentientAi = m_CenterTauntPopup.Find("sentient_ai").GetComponent<UISprite>();
        // The center close button is wired to CloseTaunt and the bottom one to CloseBottomTaunt,
        // which adds the inbox FTUE step.
        UIEventListener.Get(m_CenterTauntCloseBtn.gameObject).onClick += CloseTaunt;

        
        m_BottomTauntPopup = m_Bottom.Find("tauntBg");
        m_BottomTauntMsg1 = m_BottomTauntPopup.Find("taunt_msg1").GetComponent<UILabel>();
        m_BottomTauntMsg = m_BottomTauntPopup.Find("taunt_msg").GetComponent<UILabel>();
        m_BottomTauntTitle = m_BottomTauntPopup.Find("taunt_title").GetComponent<UILabel>();
        m_BottomTauntCloseBtn = m_BottomTauntPopup.Find("CloseBackGround");
        m_BottomAlpaTween = m_BottomTauntPopup.GetComponent<TweenAlpha>();

        UIEventListener.Get(m_BottomTauntCloseBtn.gameObject).onClick += CloseBottomTaunt;

        // Both popups start hidden until a show method enables one of them.
        m_CenterTauntPopup.gameObject.SetActive(false);
        m_BottomTauntPopup.gameObject.SetActive(false);

    }

    /// <summary>
    /// Hides both popups and this screen and resets only the center fade tween, so the next center
    /// show fades in from the start. It stops menu sounds before playing the tap sound.
    /// </summary>
    public void CloseTaunt(GameObject obj)
    {
        m_CenterTauntPopup.gameObject.SetActive(false);
        m_BottomTauntPopup.gameObject.SetActive(false);
        
        bTauntActive = false;
        MasterAudio.StopAllOfSound("MenuSFX");
        m_CenterAlpaTween.ResetToBeginning();
        HideScreen();
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
    }

    /// <summary>
    /// Same steps as CloseTaunt, but it resets the bottom fade tween.
    /// </summary>
    public void CloseBottomTaunt(GameObject obj)
    {
        m_CenterTauntPopup.gameObject.SetActive(false);
        m_BottomTauntPopup.gameObject.SetActive(false);

        bTauntActive = false;
        MasterAudio.StopAllOfSound("MenuSFX");
        m_BottomAlpaTween.ResetToBeginning();
        HideScreen();
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);

        // After the bottom taunt closes outside the first FTUE, a pending inbox FTUE is told to
        // show its panel.
        if (Globals.IsFTUEActive != true)
        {
            if (Globals.IsInboxFTUEActive == true)
            {
                Globals.isInboxFtueShowPanel = true;
            }
        }
    }

    public void InitScreen()
    {

    }

    void Update()
    {

    }
    public void ShowTauntMsg(string title , string msg)
    {
        // Reactivates this screen, which both close handlers deactivate.
        gameObject.SetActive(true);

        m_BottomTauntPopup.gameObject.SetActive(false);
        m_CenterTauntPopup.gameObject.SetActive(true);

        m_CenterAlpaTween.enabled = true;
        m_CenterAlpaTween.PlayForward();
        // The portrait sprite follows the playing tier; the bottom popup has no portrait.
        sentientAi.spriteName = "ai_portrait_" + SecureData.PlayerGameData.Instance.m_PlayingTier;
        bTauntActive = true;
        // No title selects the single-label layout using msg1. Otherwise the title and msg labels
        // show and msg1 is hidden.
        if (string.IsNullOrEmpty(title))
        {
            m_CenterTauntTitle.gameObject.SetActive(false);
            m_CenterTauntMsg.gameObject.SetActive(false);

            m_CenterTauntMsg1.gameObject.SetActive(true);
            m_CenterTauntMsg1.text = msg;
        }
        else
        {
            m_CenterTauntTitle.gameObject.SetActive(true);
            m_CenterTauntMsg.gameObject.SetActive(true);

            m_CenterTauntMsg1.gameObject.SetActive(false);

            m_CenterTauntMsg.text = msg;
            m_CenterTauntTitle.text = title;
        }
    }

    /// <summary>
    /// Same layout choice as ShowTauntMsg, but for the bottom popup, without a portrait.
    /// </summary>
    public void ShowBottomTauntMsg(string title, string msg)
    {
        gameObject.SetActive(true);

        m_CenterTauntPopup.gameObject.SetActive(false);
        m_BottomTauntPopup.gameObject.SetActive(true);

        m_BottomAlpaTween.enabled = true;
        m_BottomAlpaTween.PlayForward();
        bTauntActive = true;
        if (string.IsNullOrEmpty(title))
        {

            m_BottomTauntTitle.gameObject.SetActive(false);
            m_BottomTauntMsg.gameObject.SetActive(false);

            m_BottomTauntMsg1.gameObject.SetActive(true);
            m_BottomTauntMsg1.text = msg;
        }
        else
        {
            m_BottomTauntTitle.gameObject.SetActive(true);
            m_BottomTauntMsg.gameObject.SetActive(true);

            m_BottomTauntMsg1.gameObject.SetActive(false);

            m_BottomTauntMsg.text = msg;
            m_BottomTauntTitle.text = title;
        }
    }
    /// <summary>
    /// Does nothing; the popups open through ShowTauntMsg or ShowBottomTauntMsg.
    /// </summary>
    public void ShowScreen(System.Object obj, int index, int subIndex)
    {
        
    }

    public void HideScreen()
    {
        gameObject.SetActive(false);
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

    }

    public void DeviceBackKeyPressed()
    {

    }

    
}
