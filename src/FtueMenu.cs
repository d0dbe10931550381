/*
 * Runs the menu overlay for the first-time tutorial, whose panels are children named after
 * FTUE_CHECKPOINT members, each holding anchor groups whose children are named after tutorial
 * states. Start caches those objects by hierarchy path, hides them and hooks the tutorial buttons
 * to click handlers. FtueController.Instance holds the current checkpoint and state; the show
 * methods here display the panel for a given pair, and each click handler checks that pair,
 * advances it and calls ProcessCheckPoint. The fight handler checks energy, sets up robot cards
 * and loads the "Loading" scene. Every public method reads fields filled in GetAllHandler, so none
 * may run before Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;
using Newtonsoft.Json;
using CodeStage.AntiCheat.ObscuredTypes;

public class FtueMenu : MonoBehaviour
{
    private UIButton m_FtueFightButton, m_FtueFightButtonChkPt3, m_FtueFightButtonChkPt5;
    /// <summary>
    /// One slot per checkpoint index, filled from the child whose name matches the FTUE_CHECKPOINT
    /// member with that value; a slot stays null when no such child exists.
    /// </summary>
    private Transform[] m_CheckPoint = new Transform[6];
    /// <summary>
    /// Same lookup as m_CheckPoint, but under the "CTA" child instead of this object's root.
    /// </summary>
    private Transform[] m_CheckPointCTA = new Transform[6];
    private Transform m_Bg;
    private UIButton m_FtueShopButton;
    private UIButton m_FtueEditButton,m_FtueEditBackButton, m_FtueUpGradeBackButton;
    private TweenPosition m_HandCard;
    private Transform m_HandAnimationOnPrefight;
    private PlayTypeEffect m_Ftue_Statement_1_1;
    /// <summary>
    /// Holds HandAnim0 to HandAnim2 from the store hand group, indexed 0 to 2.
    /// </summary>
    private Transform[] m_StoreHandTap = new Transform[3];
    private Transform m_RobotBuyButtonAnim;
    private Transform CTATransform;
    private UISprite m_BlankRobot;

    void Awake()
    {
        // On devices with a notch, the side anchors are pushed inward once, through Invoke with
        // zero delay rather than a direct call.
        if(GameInitializer.HasNotch)
        {
            Invoke("UpdateIphoneX", 0f);
        }
    }

    // Use this for initialization
    void Start()
    {
        GetAllHandler();
    }

    void GetAllHandler()
    {
        // Transform.Find returns null for a missing path, so any renamed object in these paths
        // makes GetComponent throw and stops the rest of this setup, including the click hookups
        // below.
        m_FtueFightButton = this.transform.Find("CHECKPOINT_0/BottomRight/CHECKPOINT_ANIM_STATES_0_1_2/Fightbutton").GetComponent<UIButton>();
        m_Ftue_Statement_1_1 = this.transform.Find("CHECKPOINT_0/Bottom/CHECKPOINT_ANIM_STATES_0_1_1/Text").GetComponent<PlayTypeEffect>();

        m_FtueShopButton = this.transform.Find("CHECKPOINT_1/TopRight/CHECKPOINT_ANIM_STATES_1_2_2/button_store").GetComponent<UIButton>();
        m_FtueEditButton = this.transform.Find("CHECKPOINT_2/Center/CHECKPOINT_ANIM_STATES_2_1_2/EditButton").GetComponent<UIButton>();
        m_FtueEditBackButton = this.transform.Find("CHECKPOINT_2/TopLeft/CHECKPOINT_ANIM_STATES_2_3_2/button_back").GetComponent<UIButton>();
        m_FtueUpGradeBackButton = this.transform.Find("CHECKPOINT_4/TopLeft/CHECKPOINT_STATES_3/button_back").GetComponent<UIButton>();
        m_FtueFightButtonChkPt3 = this.transform.Find("CHECKPOINT_3/BottomRight/CHECKPOINT_ANIM_STATES_3_1_2/Fightbutton").GetComponent<UIButton>();
        m_FtueFightButtonChkPt5 = this.transform.Find("CHECKPOINT_5/BottomRight/CHECKPOINT_ANIM_STATES_5_1_2/Fightbutton").GetComponent<UIButton>();
        m_RobotBuyButtonAnim = this.transform.Find("CHECKPOINT_1/BottomRight/CHECKPOINT_STATES_4/panel/gold_buy_button_anim");
        CTATransform = this.transform.Find("CTA");

        m_HandAnimationOnPrefight = this.transform.Find("CHECKPOINT_4/Center/CHECKPOINT_STATES_1/HandAnim");
        m_HandAnimationOnPrefight.gameObject.SetActive(false);

        m_Bg = this.transform.Find("Center/transparentBg");
        m_Bg.gameObject.SetActive(false);

        m_HandCard = this.transform.Find("CHECKPOINT_2/Center/CHECKPOINT_ANIM_STATES_2_2_2/HandCard").GetComponent<TweenPosition>();
        m_HandCard.gameObject.SetActive(false);

        // The three fight buttons share one handler, and the edit back and upgrade back buttons
        // share another; each handler tells the cases apart by the checkpoint and state held in
        // FtueController.
        UIEventListener.Get(m_FtueFightButton.gameObject).onClick += FtueFightButtonPressed;
        UIEventListener.Get(m_FtueShopButton.gameObject).onClick += FtueShopButtonPressed;
        UIEventListener.Get(m_FtueEditButton.gameObject).onClick += FtueEditButtonPressed;
        UIEventListener.Get(m_FtueEditBackButton.gameObject).onClick += FtueEditBackButtonPressed;
        UIEventListener.Get(m_FtueFightButtonChkPt3.gameObject).onClick += FtueFightButtonPressed;

        UIEventListener.Get(m_FtueUpGradeBackButton.gameObject).onClick += FtueEditBackButtonPressed;

        UIEventListener.Get(m_FtueFightButtonChkPt5.gameObject).onClick += FtueFightButtonPressed;

        for (int iStoreHand = 0; iStoreHand < 3; iStoreHand++)
        {
            m_StoreHandTap[iStoreHand] = this.transform.Find("CHECKPOINT_1/Left/CHECKPOINT_STATES_2/StoreHand/HandAnim" + iStoreHand);
            m_StoreHandTap[iStoreHand].gameObject.SetActive(false);
        }
        

        // Casting the index to the enum and calling ToString gives that member's name; an index
        // with no member gives the digits as text, which finds no child unless one is named that
        // way.
        for (int iChklist = 0; iChklist < 6; iChklist++)
        {
            m_CheckPoint[iChklist] = this.transform.Find(((FTUE_CHECKPOINT)(iChklist)).ToString());
            if(m_CheckPoint[iChklist] !=null)
            {
                m_CheckPoint[iChklist].gameObject.SetActive(false);
            }
        }

        for (int iChklist = 0; iChklist < 6; iChklist++)
        {
            m_CheckPointCTA[iChklist] = CTATransform.Find(((FTUE_CHECKPOINT)(iChklist)).ToString());
            if (m_CheckPointCTA[iChklist] != null)
            {
                m_CheckPointCTA[iChklist].gameObject.SetActive(false);
            }
        }
    }

    private void UpdateIphoneX()
    {
        // Passing true includes anchors on inactive objects, so tutorial panels that are hidden
        // now are also adjusted.
        UIAnchor[] anchorArray = this.gameObject.transform.GetComponentsInChildren<UIAnchor>(true);
        foreach (UIAnchor anchor in anchorArray)
        {
            switch (anchor.side)
            {
                case UIAnchor.Side.TopLeft:
                case UIAnchor.Side.Left:
                case UIAnchor.Side.BottomLeft:
                    // Vector2.left times 137 is (-137, 0), so subtracting it adds 137 to the x
                    // offset and moves left-side anchors right; the right-side case subtracts
                    // (137, 0) and moves them left. Top, Bottom and Center anchors keep their
                    // offsets.
                    anchor.pixelOffset -= Vector2.left * 137.0f;
                    break;
                case UIAnchor.Side.TopRight:
                case UIAnchor.Side.Right:
                case UIAnchor.Side.BottomRight:
                    anchor.pixelOffset -= Vector2.right * 137.0f;
                    break;
            }
        }
    }

    public void HideRobotBuyButtonAnim()
    {
        m_RobotBuyButtonAnim.gameObject.SetActive(false);
    }

    public void ShowRobotBuyButtonAnim()
    {
        m_RobotBuyButtonAnim.gameObject.SetActive(true);
    }

    public void HideBG()
    {
        m_Bg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns off only the checkpoint roots, the background and the CTA roots; the state objects
    /// under each root keep their own active flags for the next time that root is shown.
    /// </summary>
    public void HideMenuFtue()
    {
        for (int iChklist = 0; iChklist < 6; iChklist++)
        {
            if (m_CheckPoint[iChklist] != null)
            {
                m_CheckPoint[iChklist].gameObject.SetActive(false);
            }
        }
        m_Bg.gameObject.SetActive(false);

        HideMenuFtueCTA();
        
    }

    public void HideMenuFtueCTA()
    {
        for (int iChklist = 0; iChklist < 6; iChklist++)
        {
            if (m_CheckPointCTA[iChklist] != null)
            {
                m_CheckPointCTA[iChklist].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows one checkpoint and, in each anchor group under it, turns on only the state children
    /// whose names contain the state's name and turns off the rest. The match is by substring, so a
    /// child named CHECKPOINT_STATES_3 is shown for CHECKPOINT_STATES_3, and any longer name that
    /// contains it matches too. The background is turned on only when at least one child matches;
    /// if the checkpoint slot is null, everything stays hidden.
    /// </summary>
    public void MakeStateActive(FTUE_CHECKPOINT checkPt, FTUE_CHECKPOINT_STATES checkPtState)
    {
        HideMenuFtue();
        if (m_CheckPoint[(int)checkPt] !=null)
        {
            m_CheckPoint[(int)checkPt].gameObject.SetActive(true);

            foreach (Transform trans in m_CheckPoint[(int)checkPt])
            {
                for (int iState = 0; iState < trans.childCount; iState++)
                {
                    m_CheckPoint[(int)checkPt].gameObject.SetActive(true);
                    if (trans.GetChild(iState).name.Contains(checkPtState.ToString()))
                    {
                        m_Bg.gameObject.SetActive(true);
                        trans.GetChild(iState).gameObject.SetActive(true);

                    }
                    else
                    {
                        trans.GetChild(iState).gameObject.SetActive(false);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Does the same selection as MakeStateActive on the CTA panels, but never touches the
    /// background.
    /// </summary>
    public void MakeStateCTAActive(FTUE_CHECKPOINT checkPt, FTUE_CHECKPOINT_STATES checkPtState)
    {
        HideMenuFtueCTA();
        if (m_CheckPointCTA[(int)checkPt] != null)
        {
            m_CheckPointCTA[(int)checkPt].gameObject.SetActive(true);

            foreach (Transform trans in m_CheckPointCTA[(int)checkPt])
            {
                for (int iState = 0; iState < trans.childCount; iState++)
                {
                    m_CheckPointCTA[(int)checkPt].gameObject.SetActive(true);
                    if (trans.GetChild(iState).name.Contains(checkPtState.ToString()))
                    {
                        trans.GetChild(iState).gameObject.SetActive(true);
                    }
                    else
                    {
                        trans.GetChild(iState).gameObject.SetActive(false);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Uses animation states instead of plain states and, unlike MakeStateActive, does not turn off
    /// children that don't match. Without stateChange, states shown earlier under the same
    /// checkpoint stay on, because HideMenuFtue only hides the roots; passing true clears every
    /// state child first.
    /// </summary>
    public void NewMakeStateActive(FTUE_CHECKPOINT checkPt, FTUE_CHECKPOINT_ANIM_STATES checkPtState, bool stateChange = false)
    {
        HideMenuFtue();
        if (m_CheckPoint[(int)checkPt] != null)
        {
            m_CheckPoint[(int)checkPt].gameObject.SetActive(true);

            // when only the state is changing (Check Point not changing), it looks awful, that's why doing some fix here
            if (stateChange)
            {
                // make current state/check point inactive
                foreach (Transform trans in m_CheckPoint[(int)checkPt])
                {
                    for (int iState = 0; iState < trans.childCount; iState++)
                    {
                        trans.GetChild(iState).gameObject.SetActive(false);
                    }
                }    
            }

            foreach (Transform trans in m_CheckPoint[(int)checkPt])
            {
                for (int iState = 0; iState < trans.childCount; iState++)
                {                    
                    if (trans.GetChild(iState).name.Contains(checkPtState.ToString()))
                    {
                        m_Bg.gameObject.SetActive(true);
                        // Each matching child records the animation state on FtueController and
                        // restarts the first PlayTypeEffect found under it, so text typing replays
                        // each time the state is shown.
                        FtueController.Instance.m_FtueCheckPointAnimStates = checkPtState;
                        trans.GetChild(iState).gameObject.SetActive(true);

                        if (trans.GetChild(iState).GetComponentInChildren<PlayTypeEffect>() != null)
                        {
                            trans.GetChild(iState).GetComponentInChildren<PlayTypeEffect>().PlayEffect();
                        }
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Serves both the edit team back button and the upgrade back button. From checkpoint 2 state 3
    /// it closes the edit team screen and moves to checkpoint 3 state 1; from checkpoint 4 state 3
    /// it moves to checkpoint 5 state 1. In any other state the click does nothing here.
    /// </summary>
    private void FtueEditBackButtonPressed(GameObject Obj)
    {
        if ((FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_2) && (FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3))
        {
            
            {
                if (Globals.IsFTUEActive)
                    ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", "Silver_Robot_Equipped");

                FtueController.Instance.m_MainMenuController.GetEditTeamObj().BackButtonPressed();
                FtueController.Instance.m_FtueCheckPoint = FTUE_CHECKPOINT.CHECKPOINT_3;
                FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_1;
                FtueController.Instance.ProcessCheckPoint();
            }
        }
        else if((FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_4) && (FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3))
        {
            FtueController.Instance.m_FtueCheckPoint = FTUE_CHECKPOINT.CHECKPOINT_5;
            FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_1;
            FtueController.Instance.ProcessCheckPoint();
        }
    }

    /// <summary>
    /// The tap sound plays on every click, but the tutorial advances to state 2 only from
    /// checkpoint 2 state 0.
    /// </summary>
    private void FtueEditButtonPressed(GameObject Obj)
    {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        if ((FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_2) && (FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_0))
        {
            if (Globals.IsFTUEActive)
                ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", "Edit_Team");

            FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2;
            FtueController.Instance.ProcessCheckPoint();
        }
    }

    /// <summary>
    /// Moves checkpoint 1 from state 2 to state 3; clicks in other states only play the sound.
    /// </summary>
    private void FtueShopButtonPressed(GameObject Obj)
    {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        if ((FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_1) && (FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2))
        {
            if (Globals.IsFTUEActive)
                ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", "Shop");

            FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3;           
            FtueController.Instance.ProcessCheckPoint();
        }
    }

    private void FtueFightButtonPressed(GameObject Obj)
    {
        // The game mode is set to ladder before the energy check, so it stays set even when the
        // fight does not start.
        Globals.CurrentGameMode = eGameModes.LADDER;
        if(IsEnergySufficientForFight())
        {
            Globals.InitInboxFtueVariable();

            // Each tutorial fight is chosen by checkpoint 0, 3 or 5 in state 0, giving card setup
            // index 0, 1 or 2. Checkpoint 0 also moves to state 2 here. Any other state skips card
            // setup but still loads the fight below.
            if ((FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_0) && (FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_0))
            {
                FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2;
                GameProgressionController.Instance.SetupPlayerAndOppontRobotcardInfo(0);

                if (Globals.IsFTUEActive)
                    ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", "Fight_Start_1");
            }
            else if ((FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_3) && (FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_0))
            {
                GameProgressionController.Instance.SetupPlayerAndOppontRobotcardInfo(1);

                if (Globals.IsFTUEActive)
                    ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", "Fight_Start_2");
            }
            else if ((FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_5) && (FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_0))
            {
                GameProgressionController.Instance.SetupPlayerAndOppontRobotcardInfo(2);
                if (Globals.IsFTUEActive)
                    ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", "Fight_Start_3");
            }

            // only first time (for ladder 0 and fight 0)
            if (GameProgressionController.Instance.CurrentTierNumber == eTiers.Tier1 && 
                GameProgressionController.Instance.CurrentLadderNumber == 0 && 
                GameProgressionController.Instance.CurrentFightNumber == 0)
            {
                Globals.m_IsFirstFight = true;

                if (!Globals.IsFTUEActive)
                {
                    FtueController.Instance.m_FtueCheckPoint = FTUE_CHECKPOINT.CHECKPOINT_0;
                    FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2;
                }
            }
            // The arena enum name of the current ladder is stored as the next level, and the
            // "Loading" scene is opened.
            Globals.NextLeveltoLoad = GameProgressionController.Instance.GetCurrentLaddetData().m_eArena.ToString();
            Application.LoadLevel("Loading");
        }
    }

    /// <summary>
    /// Shows the hand card tween between two world positions and sets its blank card sprite to the
    /// name of the fourth entry in the owned robot card list. That index is fixed, so the list
    /// needs at least four entries or the lookup throws.
    /// </summary>
    public void SetHandCard(Vector3 startPos, Vector3 endPos)
    {
        m_HandCard.gameObject.SetActive(true);

        // With worldSpace on, from and to are read as world positions, matching the positions
        // passed in.
        m_HandCard.worldSpace = true;
        m_BlankRobot = Utility.FindTransform(m_HandCard.transform, "blank_card").gameObject.GetComponent<UISprite>();
		m_BlankRobot.spriteName = SecureData.PlayerGameData.Instance.OwnedRobotCardNameList[3].ToString();
        m_HandCard.from = startPos;
        m_HandCard.to = endPos;
    }

    /// <summary>
    /// Returns false as soon as any card in the current player list has an energy level below the
    /// current ladder's energy cost. For example, with a cost of 2 and levels 3 and 1, the second
    /// card fails. An empty list returns true.
    /// </summary>
    bool IsEnergySufficientForFight()
    {
        bool retVal = true;
        for (int iPlayerCards = 0; iPlayerCards < GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count; iPlayerCards++)
        {
            if (GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[iPlayerCards].Energy.Level < GameProgressionController.Instance.GetCurrentLaddetData().m_iEnergyCost)
            {
                return false;
            }
        }
        return retVal;
    }

    /// <summary>
    /// Index must be 0 to 2, the store hand slots filled in GetAllHandler; pos is a world position.
    /// </summary>
    public void SetHandAnimationPosition(int index, Vector3 pos)
    {
        m_StoreHandTap[index].position = pos;
    }

    /// <summary>
    /// Shows only the first store hand animation and hides the other two.
    /// </summary>
    public void AnimateStoreHand()
    {
        m_StoreHandTap[0].gameObject.SetActive(true);
        m_StoreHandTap[1].gameObject.SetActive(false);
        m_StoreHandTap[2].gameObject.SetActive(false);
    }

    /// <summary>
    /// The object is turned on before it is moved, so it appears at the new world position in the
    /// same frame.
    /// </summary>
    public void ActivateHandAnimInPrefight(Vector3 pos)
    {
        m_HandAnimationOnPrefight.gameObject.SetActive(true);
        m_HandAnimationOnPrefight.position = pos;
    }

}
