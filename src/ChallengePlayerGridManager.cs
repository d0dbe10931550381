/*
 * Builds the player's side of the pre-fight screen. InitData creates a robot card and a support
 * card in each slot of one UIGrid, one pair per robot in GameProgressionController's current
 * player list, and keeps their handlers and transforms. During the FTUE at checkpoint 4 start, it
 * lifts a slot onto its own UIPanel. AnimateCardFtueRankUp makes one slot pulse. Both prefer
 * robots with extra cards and fall back to bronze ones. ResetScreen removes the created cards, and
 * Reposition re-lays out the grid.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ver 1.0
/// Code implementation for Challenge game.
/// </summary>

public class ChallengePlayerGridManager : MonoBehaviour
{
    // Use this for initialization 
    public UIGrid m_gridElement;
    int currentFight, currentNoFightinLadder;
    
    /// <summary>
    /// Filled in player list order, so index i matches grid slot i.
    /// </summary>
    List<RobotCardHandler> playerRobotCards;
    public PrefightSupportCardHandler[] playerSuportCards;

    /// <summary>
    /// InitData fixes both arrays at three entries, so the player list may hold at most three
    /// robots.
    /// </summary>
    public Transform[] m_playerRobotCardTransform;
    public Transform[] m_playerSupportCardTransform;

    void Start() {
    }

    public void InitData() {
        currentFight = GameProgressionController.Instance.CurrentFightNumber;
        currentNoFightinLadder = GameProgressionController.Instance.NoOfFightsInCurrentLadder;

        if (playerRobotCards == null) {
            playerRobotCards = new List<RobotCardHandler>();
        }
        playerRobotCards.Clear();

        // Sized to the player list, while the transform arrays below are sized 3.
        playerSuportCards = new PrefightSupportCardHandler[GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count];

        m_playerRobotCardTransform = new Transform[3];
        m_playerSupportCardTransform = new Transform[3];

        // Set once any slot gets an FTUE panel; if it stays false, the bronze fallback below runs.
        bool extracard_avail = false;
        for (int i = 0, count = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count; i < count; i++) {
            playerRobotCards.Add(Globals.InstantiateOwnRobotCard(GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].m_eRobotName, m_gridElement.transform.GetChild(i), eCardType.PREFIGHT_PLAYER));
            m_playerRobotCardTransform[i] = playerRobotCards[i].transform;

            playerSuportCards[i] = (Globals.InstantiatePrefightSupportCard(CreatePrefightSupportCardInfo(GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i]), m_gridElement.transform.GetChild(i), eCardType.Basic));
            m_playerSupportCardTransform[i] = (playerSuportCards[i]).transform;

            // At FTUE checkpoint 4 start, every slot whose robot has extra cards gets its own
            // UIPanel at depth 380, unless one is already there. Outside that step, any panel left
            // from an earlier run is removed.
            if ((Globals.IsFTUEActive == true) && FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_4 
                && FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_START) {
                if (GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].ExtraCards > 0 && m_gridElement.transform.GetChild(i).gameObject.GetComponent<UIPanel>() == null) {
                    UIPanel tweenObj = m_gridElement.transform.GetChild(i).gameObject.AddComponent<UIPanel>();
                    tweenObj.depth = 380; // FTUE_RANKUP_CARD_DEPTH

                    extracard_avail = true;
                }
            } else {
                if (m_gridElement.transform.GetChild(i).gameObject.GetComponent<UIPanel>() != null) {
                    Destroy(m_gridElement.transform.GetChild(i).gameObject.GetComponent<UIPanel>());
                }
            }
        }

        // When no robot has extra cards, only the first bronze robot's slot gets the panel, and
        // the loop stops there.
        if (extracard_avail == false) {
            if ((Globals.IsFTUEActive == true) && FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_4 
                && FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_START) {
                for (int i = 0, count = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count; i < count; i++) {
                    if (GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].RobotCardType == eRobotCardTypes.bronze) {
                        UIPanel tweenObj = m_gridElement.transform.GetChild(i).gameObject.AddComponent<UIPanel>();
                        tweenObj.depth = 380; // FTUE_RANKUP_CARD_DEPTH

                        extracard_avail = true;
                    }

                    if (extracard_avail == true) {
                        break;
                    } // break out of all the loops;
                }
            }
        }

        // Invoke by name defers the layout with no delay, and renaming Reposition would break it
        // without a compile error.
        Invoke("Reposition", 0);
    }

    public List<RobotCardHandler> PlayerRobotHandlers {
        get { return playerRobotCards;}
    }

    /// <summary>
    /// Flags come from the player's own support cards and include battery regeneration.
    /// </summary>
    private StructPrefightSupportCard CreatePrefightSupportCardInfo(PlayerRobotCardInfo robotInfo) {
        return new StructPrefightSupportCard() {
            cardType = robotInfo.RobotCardType,
            isHealthCardAvailable = robotInfo.isPlayerHaveThisTypeOfCard(eSupportCardType.Health),
            isDamageCardAvailable = robotInfo.isPlayerHaveThisTypeOfCard(eSupportCardType.Damage),
            isBatteryCardAvailable = robotInfo.isPlayerHaveThisTypeOfCard(eSupportCardType.Battery_Regeneration),
            isHealthCardBoosted = robotInfo.isThisCardBoosted(eSupportCardType.Health),
            isDamageCardBoosted = robotInfo.isThisCardBoosted(eSupportCardType.Damage),
            isBatteryCardBoosted = robotInfo.isThisCardBoosted(eSupportCardType.Battery_Regeneration)
        };
    }

    void Reposition() {
        m_gridElement.Reposition();
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// Destroys the first two children of each filled slot, which are the robot and support cards
    /// InitData placed there. A slot holding only one child would make GetChild(1) throw.
    /// </summary>
    public void ResetScreen() {
        for (int count = m_gridElement.transform.childCount, i = 0; i < count; i++) {
            if (m_gridElement.transform.GetChild(i).childCount > 0) {
                Destroy(m_gridElement.transform.GetChild(i).GetChild(0).gameObject);
                Destroy(m_gridElement.transform.GetChild(i).GetChild(1).gameObject);
            }
        }
    }

    void OnDestroy() {
        if (playerRobotCards != null) {
            playerRobotCards.Clear();
            playerRobotCards = null;
        }
    }

    /// <summary>
    /// Only the first slot with extra cards pulses, through a ping-pong TweenScale from 0.9 to 1
    /// over 0.3 seconds. Example: robots [silver, bronze with 2 extra cards, bronze] pulse slot 1.
    /// With no extra cards, [silver, bronze, bronze] also pulses slot 1, the first bronze one.
    /// </summary>
    public void AnimateCardFtueRankUp() {
        bool extracard_avail = false;
        for (int i = 0, count = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count; i < count; i++) {
            if (GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].ExtraCards > 0) {
                TweenScale tweenObj = m_gridElement.transform.GetChild(i).gameObject.AddComponent<TweenScale>();
                tweenObj.from = new Vector3(0.9f, 0.9f, 0.9f);
                tweenObj.to = new Vector3(1.0f, 1.0f, 1.0f);
                tweenObj.duration = 0.3f;
                tweenObj.style = UITweener.Style.PingPong;

                extracard_avail = true;
            }

            if (extracard_avail == true) {
                break;
            } // break out of all the loops;
        }

        if (extracard_avail == false) {
            for (int i = 0, count = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count; i < count; i++) {
                if (GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].RobotCardType == eRobotCardTypes.bronze) {
                    TweenScale tweenObj = m_gridElement.transform.GetChild(i).gameObject.AddComponent<TweenScale>();
                    tweenObj.from = new Vector3(0.9f, 0.9f, 0.9f);
                    tweenObj.to = new Vector3(1.0f, 1.0f, 1.0f);
                    tweenObj.duration = 0.3f;
                    tweenObj.style = UITweener.Style.PingPong;

                    extracard_avail = true;
                }

                if (extracard_avail == true) {
                    break;
                } // break out of all the loops;
            }
        }
    }
}
