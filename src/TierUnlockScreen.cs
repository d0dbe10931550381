/*
 * Shows the tier-complete message with the AI portrait for the highest finished tier and a next
 * button. ShowScreen fills in the portrait, the menu background and the localized title and
 * message. The next button is wired in GetAllHandler from Start and moves on to a pending tier
 * reward or back to tier selection.
 */
using System;
using UnityEngine;

public class TierUnlockScreen : BaseScreen, IScreen
{


    Transform m_TauntPopup;

    UIButton m_NextBtn;

    UILabel m_TauntMsg;

    UILabel m_TauntTitle;

    UISprite ai_sentient;

    int maxTiers = 9;
    protected void Start()
    {
        base.Start();
        GetAllHandler();       
    }

    
    public void GetAllHandler()
    {

        m_NextBtn = m_BottomRight.Find("button_back").GetComponent<UIButton>();
        UIEventListener.Get(m_NextBtn.gameObject).onClick += NextScreen;
        m_TauntPopup = m_Center.Find("tauntBg");
        m_TauntMsg = m_TauntPopup.Find("taunt_msg").GetComponent<UILabel>();
        m_TauntTitle = m_TauntPopup.Find("taunt_title").GetComponent<UILabel>();
        ai_sentient = m_Center.Find("sentient_ai").GetComponent<UISprite>();
    }

    void NextScreen(GameObject obj)
    {
        // A pending tier reward comes first. Otherwise tier selection opens only if the fight
        // ended with the tier completed, and in any other case the button does nothing.
        if (FightRewardSystem.Instance.isThereAnyRewardForThisCatagery(eFightRewardCatagery.TierReward))
        {
            FightRewardSystem.Instance.m_eCurrentRewardType = eFightRewardCatagery.TierReward;
            Globals.MenuScreenToShow = "FightRewardScreen";
			m_MainMenuController.PushScreen(Globals.MenuScreenToShow , null, false);
        }
        else if (Globals.m_eFightEndStatus == eFightEndStatus.TIER_COMPLETED)
        {
            m_MainMenuController.PushScreen("tier_selection_screen", null, false);
        }
       
    }

    public void InitScreen()
    {

    }

    void Update()
    {

    }
    void ShowTauntMsg(string title , string msg)
    {
        m_TauntMsg.text = msg;
        m_TauntTitle.text = title;
    }
    public void ShowScreen(System.Object obj, int index, int subIndex)
    {
        // The portrait uses the numeric max completed tier, so 3 gives ai_portrait_3, while the
        // background follows the playing tier.
        ai_sentient.spriteName = "ai_portrait_" + ((int)SecureData.PlayerGameData.Instance.m_MaxTierCompleted).ToString();
        gameObject.SetActive(true);
        m_MainMenuController.UpdateMenuBg((int)SecureData.PlayerGameData.Instance.m_PlayingTier);
        int a = (int)SecureData.PlayerGameData.Instance.m_MaxTierCompleted;
        eTiers tier = (eTiers)a;
        // The message key uses the tier's enum name, so each reachable eTiers member needs a
        // tier_complete_ entry.
        ShowTauntMsg(I2.Loc.ScriptLocalization.Get("tier_unlocked_text"), I2.Loc.ScriptLocalization.Get("tier_complete_" + tier.ToString()));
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
        // Back returns to the previous screen without checking whether PopScreen succeeded.
        m_MainMenuController.PopScreen();
    }

    public void DeviceBackKeyPressed()
    {

    }

    
}
