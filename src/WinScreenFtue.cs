/*
 * Runs the results screen after a fight during the first-time tutorial: it pays out coins, updates
 * progression, stats and analytics, then plays a short chain of staged reveal animations. Start
 * caches the scene references through GetAllHandler; ShowScreen then loads the three team cards,
 * calls UpdateScreen to settle all rewards and progression, and starts the animation at its first
 * state. Each state registers the next one as a tween finished callback, so the chain advances on
 * its own, and touches or the back key can jump straight to the final layout. The next button
 * appears when the typed tutorial text finishes, and it leaves by loading the "Loading" scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using I2.Loc;
using CodeStage.AntiCheat.ObscuredTypes;
public class WinScreenFtue : BaseScreen, IScreen
{
    InGameController m_objInGameControllerHandle;
    UPDATESTATES m_eUpdateStates = UPDATESTATES.UPDATESTATE_1_WIN;
    /// <summary>
    /// Filled by LoadCards from the current team list; the list must not hold more than three
    /// entries, the size of this array and of the two below.
    /// </summary>
    BigRobotCardHandler[] m_CardGameObject = new BigRobotCardHandler[3];
    /// <summary>
    /// The "cardholder" child of each card; the instantiated card is parented here, and its
    /// TweenPosition in slot 0 drives the step from ANIM_3 to ANIM_4.
    /// </summary>
    Transform[] m_PlayerCardHolder = new Transform[3];
    Transform[] m_PlayerCard = new Transform[3];

    /// <summary>
    /// Staged reveal steps; only ANIM_1 to ANIM_5 are handled by SetAnimationState. NONE is -1, so
    /// it compares below every real state in SkipAnimation.
    /// </summary>
    enum ANIM_STATES
    {
        NONE = -1,
        ANIM_1,
        ANIM_2,
        ANIM_3,
        ANIM_4,
        ANIM_5,
        ANIM_6,
    };

    enum UPDATESTATES
    {
        UPDATESTATE_1_WIN,
    };

    /// <summary>
    /// True from ShowScreen until ANIM_5 is reached or a skip happens; while true, touches and the
    /// back key skip instead of leaving.
    /// </summary>
    bool bAnimStart = false;
    /// <summary>
    /// Static, so the value is shared by every instance and survives a reload of this screen;
    /// ShowScreen only overwrites it with a nonzero value.
    /// </summary>
    static int m_iIndex = 0;
    static int m_iSubIndex = 0;
    UIButton m_NextButton;
    UILabel m_ResultText;
    Transform alphaBg;
    Transform Bg;
    Transform alphaBgtween;
    UITexture aibg;
    UILabel m_AiText;
    UILabel m_AiHeadingText;
    PlayTypeEffect m_AiTextTypeEffect;
    UISprite text_bg;
    bool bGameWon;
    bool bGameCompleted;
    int previousDigiPoints;
    /// <summary>
    /// Fight coins plus ladder bonus as credited, or 0 when the tutorial fight is a replay; the
    /// analytics events report it together with boostCoins.
    /// </summary>
    int digiCoinsEarned;
    int bonousDigiCoinsEarned;
    /// <summary>
    /// Extra coins from the coins support card, worked out as a share of digiCoinsEarned and
    /// credited as a separate wallet increase.
    /// </summary>
    int boostCoins;
    TweenAlpha m_NextTweenAlpha;
    TweenScale m_NextTweenScale;

    private ANIM_STATES current_anim_state = ANIM_STATES.NONE;
    /// <summary>
    /// Set while the fight camera's post processing is enabled; later animation states check it so
    /// the alpha backdrop stays hidden.
    /// </summary>
    bool bDontShowAlphaBg;
    
    void Start()
    {
        // Base setup runs first, so GetAllHandler can search under the anchor transforms it uses.
        base.Start();
        GetAllHandler();
        InitScreen();
    }

    /// <summary>
    /// Only acts from ANIM_2 onward, so touches during the first result slam are ignored. It snaps
    /// to the final layout and records ANIM_5 directly, without running the ANIM_5 branch of
    /// SetAnimationState.
    /// </summary>
    void SkipAnimation()
    {
        if (current_anim_state >= ANIM_STATES.ANIM_2)
        {
            UpdateWithNoAnimations();
            current_anim_state = ANIM_STATES.ANIM_5;
            bAnimStart = false;
        }
    }

    void Update()
    {
        // Any frame with at least one touch counts, so a held finger keeps calling SkipAnimation;
        // after the first skip bAnimStart is false, so later frames do nothing.
        if ((bAnimStart) && (Input.touchCount > 0))
        {
            SkipAnimation();
        }
    }
    /// <summary>
    /// /Anim explanation
    /// ANim_1:RESULT
    /// ANim_2:AlphaBG
    /// ANim_3:Bg sprite and cards
    /// ANim_4:AI text
    /// </summary>
    public void UpdateWithNoAnimations()
    {
        // Shown right away because the typing effect is not awaited here; the TextFinished handler
        // is removed for the same reason, so it cannot fire again later.
        m_NextButton.gameObject.SetActive(true);
        PlayTypeEffect.TextFinished -= TextTypingFinished;
        string grid_2 = "FtueWinScreenImage/ai_card_bg_01";
        aibg.mainTexture = AssetBundles.LoadResource(grid_2, typeof(Texture2D)) as Texture2D;
        aibg = Utility.FindTransform(m_BottomLeft, "ai_img").GetComponent<UITexture>();
        alphaBg.gameObject.SetActive(true);
        alphaBgtween.gameObject.SetActive(false);
        Bg.gameObject.SetActive(true);

        for (int playerno = 0; playerno < 3; playerno++)
        {
            m_PlayerCard[playerno].gameObject.SetActive(true);
            m_PlayerCardHolder[playerno].gameObject.SetActive(true);
        }
        m_ResultText.gameObject.SetActive(false);
        text_bg.gameObject.SetActive(false);
        m_AiHeadingText.gameObject.SetActive(true);
        m_AiText.gameObject.SetActive(true);
        m_AiText.text = ScriptLocalization.Get("ftue_win_description");

        // Disabling every tween stops further updates, so the finished callbacks that chain into
        // the next animation state do not fire after a skip.
        foreach (TweenScale tween in transform.GetComponentsInChildren<TweenScale>())
        {
            tween.enabled = false;
        }
        foreach (TweenCounter tween in transform.GetComponentsInChildren<TweenCounter>())
        {
            tween.enabled = false;
        }
        // Transform tweens are snapped to the position and scale of their target transform with
        // rotation reset, so a skip shows the same end pose as a completed tween.
        foreach (TweenTransform tween in transform.GetComponentsInChildren<TweenTransform>())
        {
            tween.transform.position = tween.to.position;
            tween.transform.rotation = Quaternion.identity;
            tween.transform.localScale = tween.to.localScale;
            tween.enabled = false;
        }
        foreach (TweenAlpha tween in transform.GetComponentsInChildren<TweenAlpha>())
        {
            tween.enabled = false;
        }
        foreach (TweenPosition tween in transform.GetComponentsInChildren<TweenPosition>())
        {
            tween.transform.localPosition = tween.to;
            tween.enabled = false;
        }
        // Stat labels on each card may be mid scale tween; forcing scale one makes them readable
        // after a skip.
        for (int i = 0; i < 3; i++)
        {
            Utility.FindTransform(m_PlayerCard[i], "level").localScale = Vector3.one;
            Utility.FindTransform(m_PlayerCard[i], "damage_value").localScale = Vector3.one;
            Utility.FindTransform(m_PlayerCard[i], "health_value").localScale = Vector3.one;
        }

        // The next button's own pulse tweens were disabled by the loops above, so they are turned
        // back on here.
        m_NextTweenAlpha.enabled = true;
        m_NextTweenScale.enabled = true;
        alphaBg.gameObject.SetActive(true);
        bDontShowAlphaBg = false;
        // Same rule as ANIM_2: with post processing running, the effect is paused and the dim
        // backdrop is hidden, including the sprite of the animated backdrop.
        if (TagTeamController.GetInstance().m_PostProcessing != null)
        {
            if (TagTeamController.GetInstance().m_PostProcessing.enabled)
            {
                TagTeamController.GetInstance().m_PostProcessing.m_bIsPaused = true;
                alphaBg.gameObject.SetActive(false);
                alphaBgtween.GetComponent<UISprite>().enabled = false;
                bDontShowAlphaBg = true;
            }
        }
    }


    public void UpdateAnimation(int i)
    {

    }

    /// <summary>
    /// Click handler for the next button, wired in GetAllHandler; the clicked object is not used.
    /// </summary>
    public void GoToPrefightScreen(GameObject obj)
    {
       
        GotoRewardScreen();
    }
    /// <summary>
    /// Looks up every widget by object name, so renaming any of these objects in the scene breaks
    /// this lookup. Must run before ShowScreen, which uses all these references.
    /// </summary>
    public void GetAllHandler()
    {
        m_objInGameControllerHandle = GameObject.Find("ingame_menu").GetComponent<InGameController>();
        alphaBg = Utility.FindTransform(m_Center, "alphaBg");
        alphaBgtween = Utility.FindTransform(m_Center, "alphaBgAnimation");
        Bg = Utility.FindTransform(m_Center, "Bg");
        m_NextButton = Utility.FindTransform(m_BottomRight, "forwardbtn").GetComponent<UIButton>();
        m_ResultText = Utility.FindTransform(m_Center, "result_title").GetComponent<UILabel>();
        text_bg = Utility.FindTransform(m_Center, "text_bg").GetComponent<UISprite>();
        // Hidden until the typed tutorial text finishes or the animation is skipped.
        m_NextButton.gameObject.SetActive(false);
        UIEventListener.Get(m_NextButton.transform.gameObject).onClick += GoToPrefightScreen;

        List<PlayerRobotCardInfo> m_listPlayerRobotCardInfo = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList;

        for (int i = 0; i < 3; i++)
        {
            // Cards are named "CardBg1" to "CardBg3", so index i maps to the name with i + 1.
            m_PlayerCard[i] = Utility.FindTransform(m_Center, "CardBg" + (i + 1)).GetComponent<Transform>();
            m_PlayerCardHolder[i] = Utility.FindTransform(m_PlayerCard[i], "cardholder").GetComponent<Transform>();
        }

        aibg = Utility.FindTransform(m_BottomLeft, "ai_img").GetComponent<UITexture>();
        m_AiText = Utility.FindTransform(m_BottomLeft, "ai_text").GetComponent<UILabel>();
        m_AiHeadingText = Utility.FindTransform(m_BottomLeft, "ai_heading").GetComponent<UILabel>();
        m_AiTextTypeEffect = m_AiText.GetComponent<PlayTypeEffect>();
        // Both the alpha and scale tweens sit on the same "forwardbtnanim" child of the next
        // button.
        m_NextTweenAlpha = Utility.FindTransform(m_NextButton.transform, "forwardbtnanim").GetComponent<TweenAlpha>();
        m_NextTweenScale = Utility.FindTransform(m_NextButton.transform, "forwardbtnanim").GetComponent<TweenScale>();
    }


    public void InitScreen()
    {
    }

    /// <summary>
    /// Entry point for this screen: rewards and progression are settled in UpdateScreen before the
    /// first animation state starts. A zero index or subIndex keeps the value stored by an earlier
    /// call.
    /// </summary>
    public void ShowScreen(System.Object obj, int index, int subIndex)
    {
        if (index != 0)
        {
            m_iIndex = index;
        }

        if (subIndex != 0)
        {
            m_iSubIndex = subIndex;
        }

        transform.gameObject.SetActive(true);
        m_eUpdateStates = UPDATESTATES.UPDATESTATE_1_WIN;
        // Static event, so this handler must be removed when leaving; TextTypingFinished,
        // UpdateWithNoAnimations and GotoRewardScreen each remove it.
        PlayTypeEffect.TextFinished += TextTypingFinished;
        LoadCards();
        UpdateScreen();
        SetAnimationState(ANIM_STATES.ANIM_1);
        bAnimStart = true;
    }


    public void HideScreen()
    {

        transform.gameObject.SetActive(false);
    }



    /// <summary>
    /// Creates one big collection card per team entry, placed under the matching card holder and
    /// reset to unit scale.
    /// </summary>
    void LoadCards()
    {
        for (int i = 0; i < GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count; i++)
        {
            eRobotCardName cardName = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].m_eRobotName;
            m_CardGameObject[i] = Globals.InstantiateBigRobotCard(cardName, m_PlayerCardHolder[i], eCardType.Collection);
            m_CardGameObject[i].transform.localScale = Vector3.one;
        }
    }


    /// <summary>
    /// True only while the tutorial is active, on tier 0, when the current fight (0, 1 or 2)
    /// already has its completion flag set to 1. Any other fight number or tier returns false.
    /// </summary>
    public bool IsMatchedReplayedInFTUE()
    {

        if (Globals.IsFTUEActive)
        {
            if (((int)SecureData.PlayerGameData.Instance.m_PlayingTier == 0) && ((int)SecureData.PlayerGameData.Instance.m_CurrentFight == 0) && (Globals.FTUEFirstFightOver == 1))
            {
                Debug.Log("IsMatchedReplayedInFTUE FTUEFirstFightOver");
                return true;
            }
            else if (((int)SecureData.PlayerGameData.Instance.m_PlayingTier == 0) && ((int)SecureData.PlayerGameData.Instance.m_CurrentFight == 1) && (Globals.FTUESecondFightOver == 1))
            {

                Debug.Log("IsMatchedReplayedInFTUE FTUESecondFightOver");
                return true;
            }
            else if (((int)SecureData.PlayerGameData.Instance.m_PlayingTier == 0) && ((int)SecureData.PlayerGameData.Instance.m_CurrentFight == 2) && (Globals.FTUEThirdFightOver == 1))
            {
                Debug.Log("IsMatchedReplayedInFTUE FTUEThirdFightOver");
                return true;
            }
            else
                return false;
        }
        else return false;

    }
    /// <summary>
    /// Marks the current tier 0 tutorial fight as claimed. UpdateScreen calls it after crediting
    /// coins, so the first win pays out and a later replay of that fight is detected by
    /// IsMatchedReplayedInFTUE and pays 0.
    /// </summary>
    public void FtueMatchedGridCoinsClaimed()
    {
        if (Globals.IsFTUEActive)
        {
            if (((int)SecureData.PlayerGameData.Instance.m_PlayingTier == 0) && ((int)SecureData.PlayerGameData.Instance.m_CurrentFight == 0))
            {
                Debug.Log("FTUEFirstFightOverFTUEFirstFightOverFTUEFirstFightOverFTUEFirstFightOverFTUEFirstFightOverFTUEFirstFightOver");
                Globals.FTUEFirstFightOver = 1;
            }
            if (((int)SecureData.PlayerGameData.Instance.m_PlayingTier == 0) && ((int)SecureData.PlayerGameData.Instance.m_CurrentFight == 1))
            {
                Debug.Log("FTUESecondFightOverFTUESecondFightOverFTUESecondFightOverFTUESecondFightOverFTUESecondFightOverFTUESecondFightOver");
                Globals.FTUESecondFightOver = 1;
            }
            if (((int)SecureData.PlayerGameData.Instance.m_PlayingTier == 0) && ((int)SecureData.PlayerGameData.Instance.m_CurrentFight == 2))
            {
                Debug.Log("FTUEThirdFightOverFTUEThirdFightOverFTUEThirdFightOverFTUEThirdFightOverFTUEThirdFightOverFTUEThirdFightOver");
                Globals.FTUEThirdFightOver = 1;
            }
        }

    }

    public void UpdateScreen()
    {
        // Win or loss is read from the game state machine, not passed in; everything below depends
        // on it.
        bGameWon = GameStateMachine.GetState() == GameState.GameWon;
        List<PlayerRobotCardInfo> m_listPlayerRobotCardInfo = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList;
        previousDigiPoints = SecureData.PlayerGameData.Instance.m_Wallet.DigiPoint;
        digiCoinsEarned = GameCalculation.Instance.GetCoinsEarnedForFight(bGameWon);
        bonousDigiCoinsEarned = GameCalculation.Instance.GetBonousCoinsEarnedForLadder(bGameWon);
        // Example: 40 fight coins and a 10 coin ladder bonus give 50, which is credited first.
        digiCoinsEarned += bonousDigiCoinsEarned;
        if (IsMatchedReplayedInFTUE() == true) { digiCoinsEarned = 0; }
        SecureData.PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue(digiCoinsEarned,ePurchaseType.DIGI_POINTS , eProcessType.GRINDED);
        // The boost is a fraction of the coins just earned, truncated by the int cast: 50 coins
        // with a 0.25 gain gives 12. A replay earns 0 and so also 0 boost.
        boostCoins = (int)(digiCoinsEarned * GameProgressionController.Instance.GetGainPercenrtage(eSupportCardType.coins));

        SecureData.PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue(boostCoins, ePurchaseType.DIGI_POINTS, eProcessType.GRINDED);
        // Must follow the crediting above; setting the flag earlier would make a first win look
        // like a replay and pay nothing.
        FtueMatchedGridCoinsClaimed();
        if (bGameWon)
        {
            Globals.consecutive_loss_count = 0;
        }
        else
        {
            Globals.consecutive_loss_count++;
        }

        // The bracketed hex codes are label colour markup, yellow for a win and red for a loss,
        // closed by the trailing reset tag.
        m_ResultText.text = (bGameWon ? "[ffe600]" : "[fe0000]") + ScriptLocalization.Get(bGameWon ? "you_win_text" : "you_lose_text").ToUpper() + "[-]";
        text_bg.color = bGameWon ? new Color(0.514f, 0.33f, 0) : new Color(0.59f, 0, 0);


        // Sends analytics using digiCoinsEarned and boostCoins, so it must run after both are
        // worked out.
        RegisterPELLERIA(bGameWon);
        QuestTarget.FireOnFightEndEvent(TagTeamController.GetInstance().GetCurrentPlayerIndex(), TagTeamController.GetInstance().GetCurrentOpponentIndex(), bGameWon ? QuestTarget.Result.Won : QuestTarget.Result.Lost);
        if (bGameWon)
        {
            if (Globals.CurrentGameMode == eGameModes.EXHIBITION)
                Exhibition.SetExhibitionUnderClaim(DailyExhibitionSystem.Instance.CurrentExhibition);
            EvaluateAchievement();
            // Compares the playing tier and ladder with the unlocked ones before
            // UpdateGameProgression advances them; swapping these two calls would change which
            // wins count as new.
            CheckForNewDifferentFights();
            UpdateGameProgression();
        }
        else
        {
            // A loss keeps progression where it is and sends the menu back to the pre-fight
            // screen.
            Globals.MenuScreenToShow = "prefight_screen";
            Globals.m_eFightEndStatus = eFightEndStatus.FIGHT_LOSE;
        }

        StatsData.Instance.AchievementFightCompleted(bGameWon, StatsData.Instance.FightTime);

    }
    /// <summary>
    /// Sends tutorial analytics for the three tutorial wins, each picked by a specific checkpoint
    /// and checkpoint state pair.
    /// </summary>
    void RegisterPELLERIA(bool bWon)
    {
        

        if (bWon && Globals.IsFTUEActive == true)
        {
            

            if (FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_1 && FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_MAX)
            {
                ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", "Fight_Won_1");
            }
            else if (FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_3 && FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_1)
            {
                ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", "Fight_Won_2");
            }
            else if (FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_5 && FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_1)
            {
                ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", "Fight_Won_3");
            }

        }

        /// /Normal Event //////;;;;Source	Level	Opponent Robots	Player Robots	Player Levels	Player Stars	Equpments

        string level = string.Format("T{0}C{1}F{2}", (int)GameProgressionController.Instance.CurrentTierNumber, GameProgressionController.Instance.CurrentLadderNumber, GameProgressionController.Instance.CurrentFightNumber);
        string playerRobots = string.Empty;
        string playerLevels = string.Empty;
        string playerStars = string.Empty;
        string equipments = string.Empty;
        string playerFightTimes = string.Empty;
        string largeString = string.Format(";{0:0.00}", StatsData.Instance.FightTime);

        for (int i = 0; i < 3; i++)
        {
            playerRobots += ";" + (GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count > i ? GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].m_eRobotName.ToString() : string.Empty);
            playerLevels += ";" + (GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count > i ? GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].CurrentLevel.ToString() : string.Empty);
            playerStars += ";" + (GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count > i ? GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].NoOfPromotionsDone.ToString() : string.Empty);
            playerFightTimes += string.Format(";{0:0.00}", StatsData.Instance.GetPlayerFightTime(i));
            for (int j = 0; j < 3; j++)
            {
                equipments += ";" + (GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count > i ? ((int)GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].m_objSpecialPower.MaxSPUnlockLevel >= j ? GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].m_objSpecialPower.SpecialPowerInfoList[j].DamageLevel.ToString() : string.Empty) : string.Empty);
            }
        }

        string boostCards = string.Empty;
        for (int i = 0; i < 3; i++)
        {
            boostCards += ";" + (GameProgressionController.Instance.BoostSupportCardNameList.Count > i ? GameProgressionController.Instance.BoostSupportCardNameList[i].ToString() : string.Empty);
        }

        string synergy = ";" + ((SecureData.PlayerGameData.Instance.ActivePlayerSynergy != ePassiveSkills.None) ? "Yes" : "No");
        string fightStatus = (bWon ? ";Won" : ";Lost");

        string robotsDestroyed = string.Empty;
        int robotCount = 0;
        List<RobotData> playerList = TagTeamController.GetInstance().GetPlayerList();
        foreach (RobotData playerLocInLoop in playerList)
        {
            if (playerLocInLoop.m_acRobot.HealthSystemReference.IsZeroHealth)
            {
                robotCount++;
            }
        }
        robotsDestroyed = ";" + robotCount;
        // Outside the tutorial nothing is sent. Inside it, the result event carries the total
        // credited coins and the wallet balance after both credits.
        if (Globals.IsFTUEActive == false)
        {

        }
        else if (FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_1 && FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_MAX)
        {
            Debug.LogError("Fight_Result_1");
            ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", "Fight_Result_1;;;;;;;;;;Source", "3", (digiCoinsEarned + boostCoins).ToString(), SecureData.PlayerGameData.Instance.m_Wallet.DigiPoint.ToString());
        }
        else if (FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_3 && FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_1)
        {
            Debug.LogError("Fight_Result2");
            ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", "Fight_Result_2;;;;;;;;;;Source", "3", (digiCoinsEarned + boostCoins).ToString(), SecureData.PlayerGameData.Instance.m_Wallet.DigiPoint.ToString());
        }
        else if (FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_5 && FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_1)
        {
            Debug.LogError("Fight_Result3");
            ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", "Fight_Result_3;;;;;;;;;;Source", "3", (digiCoinsEarned + boostCoins).ToString(), SecureData.PlayerGameData.Instance.m_Wallet.DigiPoint.ToString());
        }



    }

    /// <summary>
    /// Builds one string of each team robot's health progress joined by "$" with no trailing
    /// separator, so three robots give "a$b$c", and passes it to the Cutting_it_Close achievement
    /// check.
    /// </summary>
    void EvaluateAchievement()
    {
        //for leave no player behind
        List<RobotData> playerList = TagTeamController.GetInstance().GetPlayerList();
        string healthList = string.Empty;
        for (int i = 0; i < playerList.Count; i++)
        {
            healthList += playerList[i].m_acRobot.HealthSystemReference.GetHealthProgress().ToString();
            if (i < playerList.Count - 1)
            {
                healthList += "$";
            }
        }
        StatsData.Instance.AchievementWithLevelID(ACHIEVEMENTS.Cutting_it_Close, 1, healthList);
    }
    /// <summary>
    /// Counts a win as a new fight only when the player is on the furthest unlocked tier and ladder
    /// and this fight number equals the stored last fight. The stored fight then moves on by one,
    /// wrapping to 0 after the ladder's last fight: with 5 fights, 4 becomes 0.
    /// </summary>
    void CheckForNewDifferentFights()
    {
        if (SecureData.PlayerGameData.Instance.m_UnlockedTier == SecureData.PlayerGameData.Instance.m_PlayingTier
            && SecureData.PlayerGameData.Instance.m_UnlockedLadder == SecureData.PlayerGameData.Instance.m_PlayingLadder
            && SecureData.PlayerGameData.Instance.m_LastFightOfLastUnlockedLaddder == GameProgressionController.Instance.CurrentFightNumber)
        {
            //Tells this is the first time player is winning the fight first time!!
            StatsData.Instance.WonDifferentFight++;
            if (SecureData.PlayerGameData.Instance.m_LastFightOfLastUnlockedLaddder == GameProgressionController.Instance.GetCurrentLaddetData().m_iNoOfFights - 1) SecureData.PlayerGameData.Instance.m_LastFightOfLastUnlockedLaddder = 0;
            else SecureData.PlayerGameData.Instance.m_LastFightOfLastUnlockedLaddder++;
        }
    }
    /// <summary>
    /// Moves the player past the fight just won: next fight, next ladder after the last fight, next
    /// tier after the last ladder. It then raises the unlocked tier and ladder to match and saves
    /// player data.
    /// </summary>
    void UpdateGameProgression()
    {
        bGameCompleted = false;
        // Reward lists are built from the tier, ladder and fight as they stand before the advance
        // below.
        FightRewardSystem.Instance.PopulateAllCatageryRewardList((int)SecureData.PlayerGameData.Instance.m_PlayingTier, (int)SecureData.PlayerGameData.Instance.m_PlayingLadder, (int)SecureData.PlayerGameData.Instance.m_CurrentFight);
        if (FightRewardSystem.Instance.isThereAnyRewardForThisCatagery(eFightRewardCatagery.FightReward))
        {
            FightRewardSystem.Instance.m_eCurrentRewardType = eFightRewardCatagery.FightReward;
        }
        Globals.m_LastFightCompleted = GameProgressionController.Instance.CurrentFightNumber;
        Globals.m_LastLadderCompleted = (int)SecureData.PlayerGameData.Instance.m_PlayingLadder;
        // Example with 4 fights per ladder: winning fight 3 resets the fight to 0 and moves to the
        // next ladder; winning fight 1 just moves to fight 2.
        if (GameProgressionController.Instance.CurrentFightNumber == GameProgressionController.Instance.GetCurrentLaddetData().m_iNoOfFights - 1)
        {
            SecureData.PlayerGameData.Instance.m_CurrentFight = 0;
            if (GameProgressionController.Instance.CurrentLadderNumber == GameProgressionController.Instance.GetCurrentTierData().m_iNoOfLadders - 1)
            {
                SecureData.PlayerGameData.Instance.m_PlayingLadder = 0;
                // On the final tier there is no next tier, so the playing tier is pinned to 8 and
                // recorded as the highest completed.
                if (GameProgressionController.Instance.CurrentTierNumber == eTiers.Tier9)
                {
                    bGameCompleted = true;
                    SecureData.PlayerGameData.Instance.m_PlayingTier = 8;
                    SecureData.PlayerGameData.Instance.m_MaxTierCompleted = SecureData.PlayerGameData.Instance.m_PlayingTier;
                    Globals.MenuScreenToShow = "tier_selection_screen";
                    Globals.m_eFightEndStatus = eFightEndStatus.TIER_COMPLETED;
                }
                else
                {
                    if (Globals.IsFTUEActive)
                    {
                        ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", "Tier_Completed");
                     }
                    else
                    {
                        string level = string.Format("T{0}C{1}", (int)GameProgressionController.Instance.CurrentTierNumber, GameProgressionController.Instance.CurrentLadderNumber);
                        ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Ladder_Complete", level);
                        level = string.Format("T{0}", (int)GameProgressionController.Instance.CurrentTierNumber);
                        ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Tier_Completed", level);
                    }
                    Globals.m_LastTierCompleted = (int)SecureData.PlayerGameData.Instance.m_PlayingTier;
                    SecureData.PlayerGameData.Instance.m_PlayingTier++;
                    Globals.MenuScreenToShow = "tier_selection_screen";
                    Globals.m_eFightEndStatus = eFightEndStatus.TIER_COMPLETED;
                }
            }
            else
            {
                SecureData.PlayerGameData.Instance.m_PlayingLadder++;
                Globals.MenuScreenToShow = "ladder_screen";
                Globals.m_eFightEndStatus = eFightEndStatus.LADDER_COMPLETED;
            }
        }
        else
        {
            SecureData.PlayerGameData.Instance.m_CurrentFight++;
            Globals.MenuScreenToShow = "prefight_screen";
            Globals.m_eFightEndStatus = eFightEndStatus.FIGHT_COMPLETED;
        }
        // After moving to a new tier past the unlocked one, that tier becomes unlocked from ladder
        // 0 and the one before it counts as completed: unlocked 2 and playing 3 gives max
        // completed 2, unlocked 3.
        if (SecureData.PlayerGameData.Instance.m_UnlockedTier < SecureData.PlayerGameData.Instance.m_PlayingTier)
        {
            SecureData.PlayerGameData.Instance.m_MaxTierCompleted = SecureData.PlayerGameData.Instance.m_PlayingTier - 1;
            SecureData.PlayerGameData.Instance.m_UnlockedTier = SecureData.PlayerGameData.Instance.m_PlayingTier;
            SecureData.PlayerGameData.Instance.m_UnlockedLadder = 0;
        }
        int tierCompleted = SecureData.PlayerGameData.Instance.m_MaxTierCompleted;
        UpdateTierCompleteAchievement((eTiers)tierCompleted);
        // Within the unlocked tier, moving to a higher ladder unlocks that ladder.
        if (SecureData.PlayerGameData.Instance.m_UnlockedTier == SecureData.PlayerGameData.Instance.m_PlayingTier
            && SecureData.PlayerGameData.Instance.m_UnlockedLadder < SecureData.PlayerGameData.Instance.m_PlayingLadder)
        {
            SecureData.PlayerGameData.Instance.m_UnlockedLadder = SecureData.PlayerGameData.Instance.m_PlayingLadder;
        }
        // Indexes the first three team entries directly, so the team list must hold at least three
        // cards here.
        string robotName = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[0].RobotName + "$" + GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[1].RobotName + "$" + GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[2].RobotName;
        StatsData.Instance.AchievementWithLevelID(ACHIEVEMENTS.Robots_of_a_Feather, 1, robotName);

        Globals.m_IsFirstFight = false;
        // Saves only after every progression field above has been updated.
        SecureData.PlayerGameData.Instance.SaveToPrefs();
    }

    /// <summary>
    /// Only Tier1 and Tier2 trigger the boss achievement; any other tier does nothing.
    /// </summary>
    void UpdateTierCompleteAchievement(eTiers tier)
    {
        switch (tier)
        {
            case eTiers.Tier1:
            case eTiers.Tier2:
                StatsData.Instance.DefeatBoss_1_to_3 = 1;// no loss
                StatsData.Instance.AchievementDefeatBoss_1_to_3(); break;
        }
    }
    //---------------------------------IScreen Interface Class Declaration Start ---------------------------
    public void ShowPanel(string strPanelName)
    {


    }

    public void HidePanel()
    {
    }
    /// <summary>
    /// An empty name leaves no back screen for the caller; back handling goes through
    /// DeviceBackKeyPressed instead.
    /// </summary>
    public string GetBackScreenName()
    {
        return string.Empty;
    }
    public int GetIndex()
    {
        return m_iIndex;
    }
    public int GetSubIndex()
    {
        return m_iSubIndex;
    }
    public void BackButtonPressed()
    {

    }


    /// <summary>
    /// Leaves the results screen: resets the game state, sets which menu screen to show, stops
    /// music and loads the "Loading" scene.
    /// </summary>
    void GotoRewardScreen()
    {
        if (Globals.IsFTUEActive)
        {
            if (FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_1)
            {
                ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", "Fight_Next_1");
            }


        }
        GameStateMachine.SetState(GameState.Init);

        Globals.LastScreenInfo.CurrentScreen = "rewardscreen_update";

        // In tag team mode the next scene is the game menu, opened on the pre-fight screen.
        if(Globals.b_TagTeamMode)
        {
            Globals.NextLeveltoLoad = eArena.GameMenu.ToString();
            Globals.MenuScreenToShow = "prefight_screen";
        }

        // Removed before the scene changes so the static event does not keep calling into this
        // screen after it is gone.
        PlayTypeEffect.TextFinished -= TextTypingFinished;
        MasterAudio.StopAllPlaylists();
        GameProgressionController.Instance.m_controller.ChangePlaylist("DUMMY_MUSIC", false);
        Application.LoadLevel("Loading");
       
    }
    //---------------------------------IScreen Interface Class Declaration End------------------------------
    void SetAnimationState(ANIM_STATES anim_state)
    {
        switch (anim_state)
        {
            case ANIM_STATES.ANIM_1:
                {
                    m_NextButton.gameObject.SetActive(false);
                    alphaBg.gameObject.SetActive(false);
                    Bg.gameObject.SetActive(false);
                    m_ResultText.gameObject.SetActive(true);
                    m_AiText.gameObject.SetActive(false);
                    m_AiHeadingText.gameObject.SetActive(false);
                    text_bg.gameObject.SetActive(true);
                    Vector3 _pos = new Vector3(m_ResultText.transform.position.x, m_ResultText.transform.position.y, m_ResultText.transform.position.z);
                    // The result title starts at the centre anchor before its scale slam plays.
                    m_ResultText.transform.position = new Vector3(m_Center.position.x, m_Center.position.y, m_Center.position.z);

                    TweenScale tween = m_ResultText.transform.GetComponent<TweenScale>();
                    tween.enabled = true;
                    // Reset before playing so the slam restarts from its first frame each time the
                    // screen is shown.
                    tween.ResetToBeginning();
                    tween.PlayForward();
                    tween.AddOnFinished(setAnimState_2);
                    Globals.PlayButtionClickSounds(eGroopName.Result_Slam, eSoundName.T3_sfx_result_slam);
                }
                break;

            case ANIM_STATES.ANIM_2:
                {
                    bDontShowAlphaBg = false;
                    // Post processing is read from the current player's camera here, but from the
                    // tag team controller in UpdateWithNoAnimations.
                    PostProcessing postProcessing = TagTeamController.Instance_TagteamController.GetCurrentPlayer().m_goSPCam.GetComponentInChildren<PostProcessing>();
                    if (postProcessing != null)
                    {
                        if (postProcessing.enabled)
                        {
                            postProcessing.m_bIsPaused = true;
                            alphaBg.gameObject.SetActive(false);
                            bDontShowAlphaBg = true;
                        }
                    }

                    m_ResultText.gameObject.SetActive(false);
                    m_AiText.gameObject.SetActive(false);
                    m_AiHeadingText.gameObject.SetActive(false);
                    text_bg.gameObject.SetActive(false);
                    if (!bDontShowAlphaBg)
                    {
                        alphaBg.gameObject.SetActive(true);
                    }
                    // The backdrop fade drives the chain on: when it finishes, ANIM_3 starts.
                    TweenAlpha tween = alphaBgtween.transform.GetComponent<TweenAlpha>();
                    tween.ResetToBeginning();
                    tween.PlayForward();
                    tween.AddOnFinished(setAnimState_3);




                }
                break;

            case ANIM_STATES.ANIM_3:
                {
                    m_NextButton.gameObject.SetActive(false);
                    if (!bDontShowAlphaBg)
                    {
                        alphaBg.gameObject.SetActive(true);
                    } Bg.gameObject.SetActive(true);
                    for (int playerno = 0; playerno < 3; playerno++)
                    {
                        m_PlayerCard[playerno].gameObject.SetActive(true);
                        m_PlayerCardHolder[playerno].gameObject.SetActive(true);
                    }
                    m_ResultText.gameObject.SetActive(false);
                    m_AiText.gameObject.SetActive(false);
                    m_AiHeadingText.gameObject.SetActive(false);
                    text_bg.gameObject.SetActive(false);
                    alphaBgtween.gameObject.SetActive(false);
                    // This state does not start the card holder tween itself; ANIM_4 starts when
                    // that tween reports finished.
                    TweenPosition tween = m_PlayerCardHolder[0].transform.GetComponent<TweenPosition>();
                    tween.AddOnFinished(setAnimState_4);

                }
                break;

            case ANIM_STATES.ANIM_4:
                {
                    m_NextButton.gameObject.SetActive(false);
                    if (!bDontShowAlphaBg)
                    {
                        alphaBg.gameObject.SetActive(true);
                    } Bg.gameObject.SetActive(true);
                    for (int playerno = 0; playerno < 3; playerno++)
                    {
                        m_PlayerCard[playerno].gameObject.SetActive(true);
                        m_PlayerCardHolder[playerno].gameObject.SetActive(true);
                    }
                    m_ResultText.gameObject.SetActive(false);
                    text_bg.gameObject.SetActive(false);
                    TweenPosition tween = m_PlayerCardHolder[0].transform.GetComponent<TweenPosition>();
                    tween.AddOnFinished(setAnimState_5);
                    string grid_2 = "FtueWinScreenImage/ai_card_bg_01";
                    aibg.mainTexture = AssetBundles.LoadResource(grid_2, typeof(Texture2D)) as Texture2D;


                    m_AiText.gameObject.SetActive(true);
                    // Starts typing the tutorial text; when typing ends, the TextFinished event
                    // shows the next button through TextTypingFinished.
                    m_AiTextTypeEffect.PlayEffect();
                    m_AiHeadingText.gameObject.SetActive(true);

                    // The local is overwritten so the state recorded at the end of this method
                    // stays ANIM_5 after the nested call returns.
                    anim_state = ANIM_STATES.ANIM_5;
                    setAnimState_5();
                }
                break;

            case ANIM_STATES.ANIM_5:
                {
                    if (!bDontShowAlphaBg)
                    {
                        alphaBg.gameObject.SetActive(true);
                    }
                    Bg.gameObject.SetActive(true);
                    for (int playerno = 0; playerno < 3; playerno++)
                    {
                        m_PlayerCard[playerno].gameObject.SetActive(true);
                        m_PlayerCardHolder[playerno].gameObject.SetActive(true);
                    }
                    m_ResultText.gameObject.SetActive(false);
                    text_bg.gameObject.SetActive(false);
                   
                    // Reaching this state ends skipping, so later touches do nothing and the back
                    // key leaves the screen.
                    bAnimStart = false;
                }
                break;



        }
        // Records the state that SkipAnimation compares against; for ANIM_4 this is already
        // ANIM_5.
        current_anim_state = anim_state;
    }
    /// <summary>
    /// Parameterless wrappers so each state can be passed as a tween finished callback.
    /// </summary>
    public void setAnimState_2()
    {
        SetAnimationState(ANIM_STATES.ANIM_2);
    }

    public void setAnimState_3()
    {
        SetAnimationState(ANIM_STATES.ANIM_3);
    }

    public void setAnimState_4()
    {
        SetAnimationState(ANIM_STATES.ANIM_4);
    }

    public void setAnimState_5()
    {
        SetAnimationState(ANIM_STATES.ANIM_5);
    }

    public void playCoinSound()
    {
        Globals.PlayButtionClickSounds (eGroopName.MenuSFX, eSoundName.T3_sfx_coins_added);
    }
    /// <summary>
    /// While the reveal is running the back key only skips to the end; once it has finished the
    /// same key leaves to the reward screen.
    /// </summary>
    public void DeviceBackKeyPressed()
    {
        // if set to skip mode
        Debug.LogError("Einscreen DeviceBackKeyPressed");
        if (bAnimStart)
        {
            Debug.LogError("Einscreen DeviceBackKeyPressedSkipAnimation");
            SkipAnimation();
        }
        else
        {
            Debug.LogError("Einscreen DeviceBackKeyPressedGotoRewardScreen");
            GotoRewardScreen();
        }
    }
    /// <summary>
    /// Removes itself so it runs once per subscription, then shows the next button.
    /// </summary>
    private void TextTypingFinished()
    {
        PlayTypeEffect.TextFinished -= TextTypingFinished;
        m_NextButton.gameObject.SetActive(true);
    }
}
