/*
 * Builds the pre-fight view of challenge opponents. InitData fills the selected fight's row with
 * prefight robot and support cards, and fills the following fight's row with dimmed plain cards.
 * It reads teams from GameProgressionController and fight data from Categories. The selected row's
 * card handlers and transforms are kept so other code can reach them, and both support-card
 * animation methods walk those arrays, so they need InitData to have run first. ResetScreen
 * destroys the created cards in both rows, and Reposition re-lays out the rows after a deferred
 * Invoke.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ver 1.0
/// Code implementation for Challenge game.
/// </summary>

public class ChallengeOppGridManager : MonoBehaviour
{
    /// <summary>
    /// Row 0 holds the selected fight's opponents and row 1 the next fight's. Each row's children
    /// are slots indexed by robot position, and at least two rows are required because ResetScreen
    /// and Reposition index 0 and 1.
    /// </summary>
    public UIGrid[] OpponentgridElements;
    public UIGrid defeatedgridElements;

    int currentFight, currentNoFightinLadder, gridNo;
    bool init = false;


    eGRIDS egrids;

    public Transform m_AlphaBg;
    /// <summary>
    /// Filled by InitData for the selected fight only, with one entry per opponent robot in team
    /// order, and replaced by a new array on each call.
    /// </summary>
    public Transform[] m_opponentRobotCardTransform;
    public Transform[] m_opponentSupportCardTransform;

    /// <summary>
    /// Holds handlers of the selected fight's robot cards only; next-fight cards are never added,
    /// so index i here matches slot i of row 0.
    /// </summary>
    List<RobotCardHandler> opponentRobotCards;

    /// <summary>
    /// Applied to every sprite and label of the next fight's cards to show them dimmed.
    /// </summary>
    Color middle_row_tint = new Color(0.3f, 0.3f, 0.3f, 1);
    Color last_row_tint = new Color(0.2f, 0.2f, 0.2f, 0.63f);

    // Use this for initialization
    void Start() {

    }

    /// <summary>
    /// Fills rows for at most two fights: the selected one and the one after it. When
    /// showDefeatAnimation is true, row 0 starts at its TweenPosition start point so a later tween
    /// can slide it in; otherwise row 0 is placed at its end point.
    /// </summary>
    public void InitData(bool showDefeatAnimation, EventDelegate.Callback del) {
        currentFight = Categories.Instance.m_iCurrentSelectedFight;
        currentNoFightinLadder = Categories.Instance.GetActiveChallengeData().m_fights.Count;

        GameModifier hiddenTeamInfo = GameProgressionController.Instance.GetGameModifier(eGameModifiers.OPPONENT_TEAM_HIDDEN);  //checking hidden team
        // The team counts as hidden whenever the modifier exists at all, and the flag is passed to
        // every card created below.
        bool isTeamHidden = hiddenTeamInfo == null ? false : true;

        if (opponentRobotCards == null) {
            opponentRobotCards = new List<RobotCardHandler>();
        }

        // Cleared on every call so that index i below points at the card just added rather than at
        // a leftover from an earlier InitData.
        opponentRobotCards.Clear();
        // grid walks the selected fight and the next one, and j is the row it fills. Example:
        // fight 2 in a 4-fight ladder gives grid 2 in row 0 and grid 3 in row 1; fight 3 gives
        // only grid 3; fight 4 gives no rows.
        for (int grid = currentFight, j = 0; grid <= currentFight + 1 && currentFight <= currentNoFightinLadder && grid < currentNoFightinLadder; grid++, j++) {

            StructOpponentTeam currentOpponent = GameProgressionController.Instance.GetChallengeOpponentList(grid);
            // Indexed by the same i as the team list, so the fight's robot info list must be at
            // least as long as the opponent team.
            List<StructOpponenetRobotInfo> tempInfo = Categories.Instance.GetActiveChallengeData().m_fights[grid].m_FightInfo.m_ListOpponenetRobotInfo;

            if (grid == currentFight) {
                m_opponentRobotCardTransform = new Transform[currentOpponent.m_objOpponentRobotTeamList.Count];
                m_opponentSupportCardTransform = new Transform[currentOpponent.m_objOpponentRobotTeamList.Count];
            }
            for (int i = 0; i < currentOpponent.m_objOpponentRobotTeamList.Count; i++) {

                if (grid == currentFight) {
                    opponentRobotCards.Add(Globals.InstantiateOpponentRobotCard(currentOpponent.m_objOpponentRobotTeamList[i], OpponentgridElements[j].transform.GetChild(i), eCardType.PREFIGHT_OPP, isTeamHidden));
                    m_opponentRobotCardTransform[i] = opponentRobotCards[i].transform;

                    // The support card goes into the same slot as the robot card and is built from
                    // the robot's two opponent support card slots.
                    m_opponentSupportCardTransform[i] = (Globals.InstantiatePrefightSupportCard(CreatePrefightSupportCardInfo(currentOpponent.m_objOpponentRobotTeamList[i], tempInfo[i]), OpponentgridElements[j].transform.GetChild(i), eCardType.Opponent)).transform;

                    if (showDefeatAnimation) {   //positing the opp girds in the starting position, so that animation can be played without jerks.
                        OpponentgridElements[j].transform.localPosition = OpponentgridElements[j].GetComponent 
                        <TweenPosition>().from;
                    } else {
                        OpponentgridElements[j].transform.localPosition = OpponentgridElements[j].GetComponent 
                        <TweenPosition>().to;
                    }
                } else {
                    // Next-fight cards use the plain Opponent card type and are not stored. Only
                    // their children found by name are tinted, so the card prefab must contain
                    // those five named children.
                    RobotCardHandler temopRobotCard = Globals.InstantiateOpponentRobotCard(currentOpponent.m_objOpponentRobotTeamList[i], OpponentgridElements[j].transform.GetChild(i), eCardType.Opponent, isTeamHidden);
                    UISprite card = Utility.FindTransform(temopRobotCard.transform, "card").GetComponent<UISprite>();
                    UISprite card_frame = Utility.FindTransform(temopRobotCard.transform, "card_frame").GetComponent<UISprite>();
                    UILabel card_dmg = Utility.FindTransform(temopRobotCard.transform, "damage_value").GetComponent<UILabel>();
                    UILabel card_title = Utility.FindTransform(temopRobotCard.transform, "card_title").GetComponent<UILabel>();
                    UILabel card_health = Utility.FindTransform(temopRobotCard.transform, "health_value").GetComponent<UILabel>();
                    if (j == 1) {
                        card.color = middle_row_tint;
                        card_frame.color = middle_row_tint;
                        card_dmg.color = middle_row_tint;
                        card_title.color = middle_row_tint;
                        card_health.color = middle_row_tint;
                    }
                }
            }
            // Invoke by name schedules Reposition with no delay rather than calling it at once. It
            // is scheduled once per filled row, and renaming Reposition would break it without a
            // compile error.
            Invoke("Reposition", 0);
        }
    }

    public List<RobotCardHandler> OpponentRobotHandlers {
        get { return opponentRobotCards;}
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so childCount stays fixed while the
    /// inner loop walks the children by index.
    /// </summary>
    public void ResetScreen() {
        for (int i = 0; i <= 1; i++) {
            for (int count = OpponentgridElements[i].transform.childCount, j = 0; j < count; j++) {
                if (OpponentgridElements[i].transform.GetChild(j).childCount > 0) {
                    for (int k = 0; k < OpponentgridElements[i].transform.GetChild(j).childCount; k++) {
                        Destroy(OpponentgridElements[i].transform.GetChild(j).GetChild(k).gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lays out both opponent rows and also the defeated grid.
    /// </summary>
    void Reposition() {
        for (int i = 0; i <= 1; i++) {
            OpponentgridElements[i].Reposition();
        }
        defeatedgridElements.Reposition();
    }

    /// <summary>
    /// Needs InitData to have run first, and each support card transform must carry a
    /// PrefightSupportCardHandler.
    /// </summary>
    public void AnimatePowedCardIcon() {
        for (int i = 0; i < m_opponentSupportCardTransform.Length; i++) {
            m_opponentSupportCardTransform[i].GetComponent<PrefightSupportCardHandler>().AnimatePowerCardSymbolforOpponent();
        }
    }
    public void AnimatePowedCardBoostIcon() {
        for (int i = 0; i < m_opponentSupportCardTransform.Length; i++) {
            m_opponentSupportCardTransform[i].GetComponent<PrefightSupportCardHandler>().AnimateBoostPowerTextforOpponent();
        }
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// Either support slot can grant a card type, and a boost card counts as both available and
    /// boosted. Example: slot 1 HealthBoostCard and slot 2 DamageCard give health available and
    /// boosted, and damage available but not boosted. Opponents never get the battery card here.
    /// </summary>
    private StructPrefightSupportCard CreatePrefightSupportCardInfo(SecureData.RobotCardInfo cardInfo, StructOpponenetRobotInfo robotinfo) {
        return new StructPrefightSupportCard() {
            cardType = cardInfo.RobotCardType,
            isHealthCardAvailable = robotinfo.m_eSupportCard_1 == eOpponentSupportCard.HealthCard ||
                                     robotinfo.m_eSupportCard_1 == eOpponentSupportCard.HealthBoostCard ||
                                     robotinfo.m_eSupportCard_2 == eOpponentSupportCard.HealthCard ||
                                     robotinfo.m_eSupportCard_2 == eOpponentSupportCard.HealthBoostCard,

            isDamageCardAvailable = robotinfo.m_eSupportCard_1 == eOpponentSupportCard.DamageCard ||
                                     robotinfo.m_eSupportCard_1 == eOpponentSupportCard.DamageBoostCard ||
                                     robotinfo.m_eSupportCard_2 == eOpponentSupportCard.DamageCard ||
                                     robotinfo.m_eSupportCard_2 == eOpponentSupportCard.DamageBoostCard,

            isBatteryCardAvailable = false,

            isHealthCardBoosted = robotinfo.m_eSupportCard_1 == eOpponentSupportCard.HealthBoostCard || robotinfo.m_eSupportCard_2 == eOpponentSupportCard.HealthBoostCard,
            isDamageCardBoosted = robotinfo.m_eSupportCard_1 == eOpponentSupportCard.DamageBoostCard || robotinfo.m_eSupportCard_2 == eOpponentSupportCard.DamageBoostCard,
            isBatteryCardBoosted = false
        };
    }

    /// <summary>
    /// Drops the handler list; the card objects themselves are not destroyed here.
    /// </summary>
    void OnDestroy() {

        if (opponentRobotCards != null) {
            opponentRobotCards.Clear();
            opponentRobotCards = null;
        }
    }

    /// <summary>
    /// Plays the defeat sound 0.3 seconds later through Invoke by name, so PlayCrossAnimationSound1
    /// must keep that exact name.
    /// </summary>
    public void PlayCrossAnimationSound() {
        Invoke("PlayCrossAnimationSound1", 0.3f);
    }

    public void PlayCrossAnimationSound1() {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_defeated);
    }
}
