/*
 * Builds the pre-fight opponent screen. It shows up to three rows of opponent robot cards, for the
 * current fight and the ones after it in the ladder, and can first play a defeat sequence over the
 * team just beaten. InitData is the entry point: it reads progression state from
 * GameProgressionController, puts cards into the child slots of each UIGrid, and chains tween
 * callbacks. The crosses appear one after another, then the defeated grid slides and fades, then
 * either the caller's callback runs or the background and first row animate in. The current
 * fight's card transforms are kept for the power-card animation methods, so those need InitData to
 * have run first. ResetScreen destroys the placed cards so the rows can be filled again.
 */
using System.Collections.Generic;
using UnityEngine;

public class OpponentGridManager : MonoBehaviour
{
	/// <summary>
	/// Row 0 holds the current fight, and rows 1 and 2 hold the fights after it. ResetScreen and
	/// Reposition index three elements.
	/// </summary>
	public UIGrid[] OpponentgridElements;
	/// <summary>
	/// Each child slot of this grid must have a "cross" child with a TweenScale, and the grid
	/// itself needs TweenPosition and TweenAlpha.
	/// </summary>
	public UIGrid defeatedgridElements;
	
	/// <summary>
	/// Index of the fight shown in row 0, copied from the progression controller in InitData.
	/// </summary>
	int currentFight = 0;
	/// <summary>
	/// Upper bound on the fight indexes the rows may show.
	/// </summary>
	int currentNoFightinLadder = 0;
	int gridNo = 0;
    
    bool init = false;
    private eGRIDS egrids;

    /// <summary>
    /// Faded in between the defeated grid's fade and row 0's slide. It is hidden when a ladder or
    /// tier has just been completed.
    /// </summary>
    public Transform m_AlphaBg;
    /// <summary>
    /// Handlers for the current fight's cards only, in team order.
    /// </summary>
    List<RobotCardHandler> opponentRobotCards;
    /// <summary>
    /// Sized to the current fight's team and rebuilt on each InitData.
    /// </summary>
    public Transform[] m_opponentRobotCardTransform, m_opponentSupportCardTransform;

    /// <summary>
    /// Row 1 is dimmed at full alpha; row 2 is darker and partly transparent.
    /// </summary>
    Color middle_row_tint = new Color(0.3f, 0.3f, 0.3f, 1);
    Color last_row_tint = new Color(0.2f, 0.2f, 0.2f, 0.63f);
	// Use this for initialization
	void Start ()
	{
		
	}

    /// <summary>
    /// del is only attached when the last fight ended a ladder or tier; it runs once the defeated
    /// grid finishes fading.
    /// </summary>
    public void InitData(bool showDefeatAnimation, EventDelegate.Callback del)
    {
        GameProgressionController.Instance.SetupPlayerAndOppontRobotcardInfo(GameProgressionController.Instance.CurrentFightNumber);
        currentFight = GameProgressionController.Instance.CurrentFightNumber;

        currentNoFightinLadder = GameProgressionController.Instance.NoOfFightsInCurrentLadder;

        GameModifier opponentTeamHiddenModifier = GameProgressionController.Instance.GetGameModifier(eGameModifiers.OPPONENT_TEAM_HIDDEN);
        // Any non-null modifier makes the opponent cards be created hidden.
        bool isModifierEnabled = opponentTeamHiddenModifier == null ? false : true;  //if ghost mask is active
        

        // The reused list is cleared so that handler index i lines up with slot i of the new team.
        if (opponentRobotCards == null)
            opponentRobotCards = new List<RobotCardHandler>();
        else
            opponentRobotCards.Clear();

        if (showDefeatAnimation)
        {
            StructOpponentTeam lastRobotTeam = GameProgressionController.Instance.GetOpponentList(Globals.m_LastLadderCompleted, Globals.m_LastFightCompleted);
            
            if (lastRobotTeam != null)
            {
                defeatedgridElements.gameObject.SetActive(true);
                // Each cross, when it finishes scaling, starts the next cross and plays the defeat
                // sound; the last cross starts the grid's slide and fade instead. For example,
                // with 3 robots: cross0, then cross1, then cross2, then TweenPosition and
                // TweenAlpha.
                for (int i = 0; i < lastRobotTeam.m_objOpponentRobotTeamList.Count; i++)
                {
                    Globals.InstantiateOpponentRobotCard(lastRobotTeam.m_objOpponentRobotTeamList[i], defeatedgridElements.transform.GetChild(i), eCardType.Opponent, false);
                    
                    if (i == lastRobotTeam.m_objOpponentRobotTeamList.Count - 1)
                    {
                        defeatedgridElements.transform.GetChild(i).Find("cross").GetComponent<TweenScale>().AddOnFinished(defeatedgridElements.GetComponent<TweenPosition>().PlayForward);
                        defeatedgridElements.transform.GetChild(i).Find("cross").GetComponent<TweenScale>().AddOnFinished(defeatedgridElements.GetComponent<TweenAlpha>().PlayForward);
                    }
                    else
                    {
                        defeatedgridElements.transform.GetChild(i).Find("cross").GetComponent<TweenScale>().AddOnFinished(defeatedgridElements.transform.GetChild(i + 1).Find("cross").GetComponent<TweenScale>().PlayForward);
                        defeatedgridElements.transform.GetChild(i).Find("cross").GetComponent<TweenScale>().AddOnFinished(PlayCrossAnimationSound);
                    }
                }
                // The grid has three slots, so unused ones are hidden; with 2 robots, slot 2 is
                // switched off.
                if (lastRobotTeam.m_objOpponentRobotTeamList.Count < 3)
                {
                    for (int i = lastRobotTeam.m_objOpponentRobotTeamList.Count; i < 3; i++)
                    {
                        defeatedgridElements.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
                  
                // At the end of a ladder or tier, control goes back to the caller after the fade.
                // Otherwise the background fades in and row 0 slides in.
                if (Globals.m_eFightEndStatus == eFightEndStatus.LADDER_COMPLETED || Globals.m_eFightEndStatus == eFightEndStatus.TIER_COMPLETED)
                {
                    m_AlphaBg.gameObject.SetActive(false);
                    defeatedgridElements.GetComponent<TweenAlpha>().AddOnFinished(del);
                }
                else
                {
                    m_AlphaBg.gameObject.SetActive(true);
                    defeatedgridElements.GetComponent<TweenAlpha>().AddOnFinished(m_AlphaBg.GetComponent<TweenAlpha>().PlayForward);

                    defeatedgridElements.GetComponent<TweenAlpha>().AddOnFinished(OpponentgridElements[0].GetComponent<TweenPosition>().PlayForward);
                }
                
                // Only the first cross is started here, and the chain does the rest. The sound for
                // the first cross is played directly, so each cross gets exactly one sound.
                defeatedgridElements.transform.GetChild(0).Find("cross").GetComponent<TweenScale>().PlayForward();
                PlayCrossAnimationSound();
            }
            else
            {
                defeatedgridElements.gameObject.SetActive(false);
            }
        }
        else
        {
            defeatedgridElements.gameObject.SetActive(false);
        }
        
        
        // Shows at most three fights from the current one, stopping at the ladder's fight count.
        // With currentFight 4 and 6 fights, f runs over 4 and 5, filling rows 0 and 1 and leaving
        // row 2 empty. This gridNo is a loop local that hides the field.
        for (int f = currentFight, gridNo = 0; f < (currentFight + 3) && (currentFight <= currentNoFightinLadder) && f < currentNoFightinLadder  ; f++, gridNo++)
        {
            StructOpponentTeam structOpponentTeam = GameProgressionController.Instance.GetOpponetRobotList(f);            
            // The transform arrays are sized once, for the current fight's team.
            if (f == currentFight)
            {
				m_opponentRobotCardTransform = new Transform[structOpponentTeam.m_objOpponentRobotTeamList.Count];
                m_opponentSupportCardTransform = new Transform[structOpponentTeam.m_objOpponentRobotTeamList.Count];
            }
      
            for (int i = 0; i < structOpponentTeam.m_objOpponentRobotTeamList.Count; i++)
            {
                if (f == currentFight)
                {
                    // Current-fight cards use the PREFIGHT_OPP type and also get a support card in
                    // the same slot.
                    opponentRobotCards.Add(Globals.InstantiateOpponentRobotCard(structOpponentTeam.m_objOpponentRobotTeamList[i], OpponentgridElements[gridNo].transform.GetChild(i), eCardType.PREFIGHT_OPP, isModifierEnabled));
                    m_opponentRobotCardTransform[i] = opponentRobotCards[i].transform;
					
                    // Support flags come from the i-th entry of the current fight data, so that
                    // list must follow the same team order and be at least as long.
                    m_opponentSupportCardTransform[i] = Globals.InstantiatePrefightSupportCard(CreatePrefightSupportCardInfo(structOpponentTeam.m_objOpponentRobotTeamList[i], GameProgressionController.Instance.GetCurrentFightData().m_ListOpponenetRobotInfo[i]), OpponentgridElements[gridNo].transform.GetChild(i), eCardType.Opponent).transform;
                    
                    // When a defeat sequence will run, row 0 waits at its tween start so it can
                    // slide in later; otherwise it is placed at the end position right away.
                    if (showDefeatAnimation)
                    {
                        OpponentgridElements[gridNo].transform.localPosition = OpponentgridElements[gridNo].GetComponent<TweenPosition>().from;
                    }
                    else
                    {
                        OpponentgridElements[gridNo].transform.localPosition = OpponentgridElements[gridNo].GetComponent<TweenPosition>().to;
                    }
                }
                else
                {
                    // Later fights get plain Opponent cards, dimmed by row, with no support card.
                    RobotCardHandler robotCardHandler = Globals.InstantiateOpponentRobotCard(structOpponentTeam.m_objOpponentRobotTeamList[i], OpponentgridElements[gridNo].transform.GetChild(i), eCardType.Opponent, isModifierEnabled);

                    UISprite card_tint = Utility.FindTransform(robotCardHandler.transform, "card").GetComponent<UISprite>();
                    UISprite card_frame_tint = Utility.FindTransform(robotCardHandler.transform, "card_frame").GetComponent<UISprite>();
                    UILabel damage_value_tint = Utility.FindTransform(robotCardHandler.transform, "damage_value").GetComponent<UILabel>();
                    UILabel card_title_tint = Utility.FindTransform(robotCardHandler.transform, "card_title").GetComponent<UILabel>();
                    UILabel health_value_tint = Utility.FindTransform(robotCardHandler.transform, "health_value").GetComponent<UILabel>();

                    // Colours the card sprite, frame and three labels alike so the whole card
                    // looks dimmed.
                    if (gridNo == 1)
                    {
                        //Set second row mask 
                        card_tint.color = middle_row_tint;
                        card_frame_tint.color = middle_row_tint;
                        damage_value_tint.color = middle_row_tint;
                        card_title_tint.color = middle_row_tint;
                        health_value_tint.color = middle_row_tint;
                    }

                    if (gridNo == 2)
                    {
                        //Set third row mask 
                        card_tint.color = last_row_tint;
                        card_frame_tint.color = last_row_tint;
                        damage_value_tint.color = last_row_tint;
                        card_title_tint.color = last_row_tint;
                        health_value_tint.color = last_row_tint;
                    }
                }
            }

			// A zero-delay Invoke defers the layout until after this call returns, once every card
			// has been parented. It is scheduled once per row filled.
			Invoke("Reposition", 0);
        }
    }

    public List<RobotCardHandler> OpponentRobotHandlers
    {
        get{ return opponentRobotCards;}
    }
    
    /// <summary>
    /// Destroys every object under each slot of the three rows and keeps the slots themselves.
    /// Unity's Destroy is deferred to the end of the frame, so childCount does not shrink while k
    /// walks the children. The defeated grid is not cleared here.
    /// </summary>
    public void ResetScreen()
    {
        for (int i = 0; i < 3; i++)
        {
            int childCount = OpponentgridElements[i].transform.childCount;
            for (int j = 0; j < childCount; j++)
            {
                if (OpponentgridElements[i].transform.GetChild(j).childCount > 0)
                {
                    for (int k = 0; k < OpponentgridElements[i].transform.GetChild(j).childCount; k++)
                    {
                        GameObject.Destroy(OpponentgridElements[i].transform.GetChild(j).GetChild(k).gameObject);
                    }
                }
            } 
        }
    }
	
	/// <summary>
	/// Called by name through Invoke. It lays out all three rows and the defeated grid.
	/// </summary>
	void Reposition()
	{
		for (int i = 0; i < 3; i++) 
		{
			OpponentgridElements [i].Reposition ();
		}
	
		defeatedgridElements.Reposition ();
	}
	
	/// <summary>
	/// Needs InitData first, since it walks the current fight's support cards.
	/// </summary>
	public void AnimatePowedCardIcon()
	{
		for(int i=0;i< m_opponentSupportCardTransform.Length ; i++)
		{
			m_opponentSupportCardTransform[i].GetComponent<PrefightSupportCardHandler>().AnimatePowerCardSymbolforOpponent();
		}
	}
	
	public void AnimatePowedCardBoostIcon()
	{
		for(int i=0;i< m_opponentSupportCardTransform.Length ; i++)
		{
			m_opponentSupportCardTransform[i].GetComponent<PrefightSupportCardHandler>().AnimateBoostPowerTextforOpponent();
		}
	}

	// Update is called once per frame
	void Update ()
	{
        
	}

    /// <summary>
    /// Turns the two support slots into flags; a boost card counts as both available and boosted.
    /// For example, slot 1 HealthBoostCard and slot 2 DamageCard give health available and boosted,
    /// and damage available but not boosted. Battery flags are always false.
    /// </summary>
    private StructPrefightSupportCard CreatePrefightSupportCardInfo(SecureData.RobotCardInfo cardInfo, StructOpponenetRobotInfo robotinfo)
    {
        StructPrefightSupportCard info = new StructPrefightSupportCard
        {
            cardType = cardInfo.RobotCardType,
            isHealthCardAvailable = (robotinfo.m_eSupportCard_1 == eOpponentSupportCard.HealthCard || robotinfo.m_eSupportCard_1 == eOpponentSupportCard.HealthBoostCard || robotinfo.m_eSupportCard_2 == eOpponentSupportCard.HealthCard || robotinfo.m_eSupportCard_2 == eOpponentSupportCard.HealthBoostCard),
            isDamageCardAvailable = (robotinfo.m_eSupportCard_1 == eOpponentSupportCard.DamageCard || robotinfo.m_eSupportCard_1 == eOpponentSupportCard.DamageBoostCard || robotinfo.m_eSupportCard_2 == eOpponentSupportCard.DamageCard || robotinfo.m_eSupportCard_2 == eOpponentSupportCard.DamageBoostCard),
            isBatteryCardAvailable = false,
            isHealthCardBoosted = (robotinfo.m_eSupportCard_1 == eOpponentSupportCard.HealthBoostCard || robotinfo.m_eSupportCard_2 == eOpponentSupportCard.HealthBoostCard),
            isDamageCardBoosted = (robotinfo.m_eSupportCard_1 == eOpponentSupportCard.DamageBoostCard || robotinfo.m_eSupportCard_2 == eOpponentSupportCard.DamageBoostCard),
            isBatteryCardBoosted = false
        };

        return info;
    }
    /// <summary>
    /// Only drops the list of handlers; the card objects are not destroyed here.
    /// </summary>
    void OnDestroy()
    {
        if (opponentRobotCards != null)
        {
            opponentRobotCards.Clear();
            opponentRobotCards = null;
        }
        
    }

    public void PlayCrossAnimationSound() //This function is used to play cross sign which appears when opponent is defeated
    {
        // Delays the sound by 0.3 seconds, called by method name.
        Invoke("PlayCrossAnimationSound1",0.3f);
    }

    /// <summary>
    /// Its name must match the string passed to Invoke in PlayCrossAnimationSound.
    /// </summary>
    public void PlayCrossAnimationSound1()
    {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_defeated);
    }
}
