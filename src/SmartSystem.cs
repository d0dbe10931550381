/*
 * Tracks fight results and, after a configured run of losses, picks one team weakness by priority
 * and a remedy for it, then pushes a screen that carries a comma-joined status string.
 * IncrementFight counts losses and a cooldown. EvaluateFightLostCondition tests each condition
 * through isConditionMet, and CheckCondition fills the shared fields currentCondition,
 * subCondition, robotName and cardName. ShowPopUp turns such values into a localized popup. Its
 * button callbacks, and the purchase and popup events, send analytics and clear those fields.
 * Shown conditions, spent first-choice remedies, the loss count and the cooldown persist in
 * PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;


/// <summary>
/// Lazily created singleton that holds at most one pending suggestion at a time in its four
/// suggestion fields. It subscribes to purchase and popup events when it is built.
/// </summary>
public class SmartSystem {





	/// <summary>
	/// Weaknesses that can be detected after a losing run. NONE (-1) means no suggestion is
	/// pending. The test order comes from prioritySequence, not from these values.
	/// </summary>
	public enum eSmartSystemConditions
	{
		NONE =-1,
		GOLD_CONDITION = 0,
		SILVER_CONDITION,
		SYNERGY_CONDITION,
		PROMOTE_CONDITION,
		SUPPORT_CONDITION,
		SP_UPGRADE_CONDITION,
		MAX
	}
	
	/// <summary>
	/// Remedy chosen for a condition. CARD_AVAILABLE, where a branch offers it, is given only once
	/// per condition, because CheckCondition records it in subConditionChecked.
	/// </summary>
	public enum eSmartSystemSubConditions
	{
		NONE = -1,
		CARD_AVAILABLE =0,
		BUY_CARD_ON_SALE,
		BUY_CARD,
		BUY_SYNERGY_PACK,
		BUY_GACHA_PACK
	}


	/// <summary>
	/// Gates only the log in ShowPopUp. CheckCondition logs whenever a suggestion fires, whatever
	/// this flag holds.
	/// </summary>
	private static bool bShowLogs = false;

    private static SmartSystem instance;



    /// <summary>
    /// Robot the suggestion points at. The navigation callbacks read this field and pass it on to
    /// the edit-team and upgrade screens.
    /// </summary>
    private eRobotCardName robotName = eRobotCardName.none;
	/// <summary>
	/// Text target of the suggestion: a robot name, a pack id name, a support card id name or a
	/// special power type name, depending on the branch. The purchase and popup event handlers act
	/// only while it is non-null.
	/// </summary>
	private string cardName;

	private eSmartSystemConditions			currentCondition		= eSmartSystemConditions.NONE;
	private eSmartSystemSubConditions		subCondition			= eSmartSystemSubConditions.NONE;


    /// <summary>
    /// Losses in a row since the last win or trigger. A win resets it to 0.
    /// </summary>
    private int fightLost;
    /// <summary>
    /// -1 means no cooldown is running. From 0 upward it counts the fights seen since the last
    /// trigger, until it reaches GameCalculation's cooldown length.
    /// </summary>
    private int cooldownPeriod = -1;

	/// <summary>
	/// Order in which conditions are tested. The first met condition that has not been shown before
	/// wins.
	/// </summary>
	private List<eSmartSystemConditions> prioritySequence;
	/// <summary>
	/// Rebuilt on each evaluation in priority order. Its first entry is the fallback when every met
	/// condition was already shown.
	/// </summary>
	private List<eSmartSystemConditions> reOccuranceSequence;		// Conditions met again after already being checked.

	/// <summary>
	/// Condition -&gt; 1 for each condition already picked. Only the presence of a key is read.
	/// Reset clears it.
	/// </summary>
	private Hashtable conditionChecked;
	/// <summary>
	/// Condition -&gt; 1 for each condition whose CARD_AVAILABLE remedy was already offered. It is
	/// keyed by the main condition, not by the sub-condition, and Reset leaves it alone.
	/// </summary>
	private Hashtable subConditionChecked;

	/// <summary>
	/// PlayerPrefs keys for the two tables and for the packed loss/cooldown string.
	/// </summary>
	private const string SS_ConditionCheckedKey = "SS_ConditionChecked";
	private const string SS_SubConditionCheckedKey = "SS_SubConditionChecked";
	private const string SS_Progresskey = "SS_ProgressData";

	/// <summary>
	/// Lets IncrementFight act only once until ResetRecentlyChecked or Reset clears it.
	/// </summary>
	private bool bRecentlyChecked = false;

    /// <summary>
    /// Private, so objects are made only through Instance. The tables are built before
    /// LoadFromPrefs runs, so stored entries land in empty tables and the calls to Add there can't
    /// meet a duplicate key.
    /// </summary>
    SmartSystem()
    {
		// These static-event subscriptions keep the handlers reachable. The finalizer removes
		// them.
		SecureData.InAppPurchase.purchaseSuccessfull += PurchaseSuccessfull;
		SecureData.InAppPurchase.purchaseFailed += PurchaseFailed;
		PopUpController.PopUpButtonPressed += PopUpButtonPressed;
		currentCondition = eSmartSystemConditions.NONE;
		subCondition = eSmartSystemSubConditions.NONE;

		conditionChecked = new Hashtable ();
		subConditionChecked = new Hashtable ();

		// Priority order is read once, when the object is built.
		prioritySequence = GameCalculation.Instance.GetSmartSystemPriorities;

		reOccuranceSequence = new List<eSmartSystemConditions> ();

		LoadFromPrefs ();
    }

    /// <summary>
    /// Touches Instance so that the object exists, and its stored progress is loaded, before the
    /// first fight is counted.
    /// </summary>
    public static void Init()
    {
        if (instance == null)
        {
            instance = Instance;
        }

    }

    /// <summary>
    /// Builds the object only when the scene has no GameObject named "SmartSystemManager". If such
    /// an object exists and no instance was made, this returns null.
    /// </summary>
    public static SmartSystem Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject smartSystemObj = null;
                smartSystemObj = GameObject.Find("SmartSystemManager");

                if (smartSystemObj == null)
                {
                    instance = new SmartSystem();
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// Drops only the static reference. The next Instance access builds a new object, which reloads
    /// from PlayerPrefs and subscribes its own handlers.
    /// </summary>
    public static void Release()
    {
        instance = null;
    }

	
	/// <summary>
	/// Same effect as Release: only the static reference is cleared.
	/// </summary>
	public static void ClearInstance()
    {
        instance = null;
    }

    /// <summary>
    /// Undoes the three event subscriptions made in the constructor.
    /// </summary>
    ~SmartSystem()
    {
		SecureData.InAppPurchase.purchaseSuccessfull -= PurchaseSuccessfull;
		SecureData.InAppPurchase.purchaseFailed -= PurchaseFailed;
		PopUpController.PopUpButtonPressed -= PopUpButtonPressed;	

	}

    /// <summary>
    /// Saves first, so that the stored tables still reflect the data about to be cleared. Then it
    /// tears down the collections, the suggestion target and the singleton reference.
    /// </summary>
    void OnDisable()
    {
		SaveToPrefs ();

		conditionChecked.Clear ();
		conditionChecked = null;

		subConditionChecked.Clear ();
		subConditionChecked = null;

		reOccuranceSequence.Clear ();
		reOccuranceSequence = null;


		robotName = eRobotCardName.none;
		cardName = null;
        instance = null;
    }


	/// <summary>
	/// Writes both tables as JSON through T3Json, and the counters as one packed string. An empty
	/// or null table is not written, so an older stored value under that key stays.
	/// </summary>
	void SaveToPrefs()
	{
		// Save condition checked.
		if (conditionChecked != null && conditionChecked.Keys.Count > 0) {
            // LoadFromPrefs parses each key back by enum name, so the stored keys must be
            // condition names.
            string jsonData = T3Json.jsonEncode( conditionChecked );
			
            if ( jsonData != null && jsonData.Length > 1 )
            {
                PlayerPrefs.SetString( SS_ConditionCheckedKey, jsonData );
            }

		}

		// save sub condition checked
		if (subConditionChecked != null && subConditionChecked.Keys.Count > 0) {
            string jsonData = T3Json.jsonEncode( subConditionChecked );
			
            if ( jsonData != null && jsonData.Length > 1 )
            {
                PlayerPrefs.SetString( SS_SubConditionCheckedKey, jsonData );
            }

		}


		// save fight lost and cooldown
		string progressData = string.Format("{0}{1}{2}", fightLost, "|||",cooldownPeriod);
		if ( progressData != null && progressData.Length > 1 )
        {
            PlayerPrefs.SetString( SS_Progresskey, progressData );
        }
	}

	/// <summary>
	/// Restores the two tables and the counters. Each block is skipped when its key is absent, its
	/// text is one character or less, or it decodes to an empty or non-table value, which leaves
	/// the defaults.
	/// </summary>
	void LoadFromPrefs()
	{
		
		//load condition checked
		if (PlayerPrefs.HasKey (SS_ConditionCheckedKey)) {
			string jsonData = PlayerPrefs.GetString( SS_ConditionCheckedKey );
            if ( jsonData != null && jsonData.Length > 1 )
            {
                Hashtable dataSheetHashTable = T3Json.jsonDecode( jsonData ) as Hashtable;
                if ( dataSheetHashTable != null && dataSheetHashTable.Keys.Count > 0 )
                {
					if (conditionChecked == null) {
						conditionChecked = new Hashtable();
					}

					// Keys come back as condition names, and values are converted to int. Add
					// would throw on a key already present, which is why the tables must start
					// empty.
					foreach ( string key in dataSheetHashTable.Keys )
                    {
						conditionChecked.Add(  (eSmartSystemConditions)eSmartSystemConditions.Parse(typeof(eSmartSystemConditions),key),  System.Convert.ToInt32( dataSheetHashTable[key] ) );
					}
				}
			}
		}
		
		//load sub condition checked
		if (PlayerPrefs.HasKey (SS_SubConditionCheckedKey)) {
			string jsonData = PlayerPrefs.GetString( SS_SubConditionCheckedKey );
			if ( jsonData != null && jsonData.Length > 1 )
			{
				Hashtable dataSheetHashTable = T3Json.jsonDecode( jsonData ) as Hashtable;
				if ( dataSheetHashTable != null && dataSheetHashTable.Keys.Count > 0 )
				{
					if (subConditionChecked == null) {
						subConditionChecked = new Hashtable();
					}
					
					// Sub-condition entries are keyed by main condition, matching how
					// CheckCondition records them, so their keys are parsed as
					// eSmartSystemConditions too.
					foreach ( string key in dataSheetHashTable.Keys )
					{
						subConditionChecked.Add(  (eSmartSystemConditions)eSmartSystemConditions.Parse(typeof(eSmartSystemConditions),key),  System.Convert.ToInt32( dataSheetHashTable[key] ) );
					}
				}
			}
		}

		// load fight lost and cooldown
		if (PlayerPrefs.HasKey (SS_Progresskey)) {
			string progressData = PlayerPrefs.GetString( SS_Progresskey );
			if ( progressData != null && progressData.Length > 1 )
			{
				// Splits "2|||-1" into ["2", "-1"], giving fightLost 2 and cooldownPeriod -1. Text
				// with fewer than two parts leaves the counters unchanged.
				string[] dataArray = progressData.Split( new string[] {"|||"}, System.StringSplitOptions.None);
				if( dataArray != null && dataArray.Length > 1 )
				{
					fightLost = System.Convert.ToInt32( dataArray[0].Trim () );
					cooldownPeriod = System.Convert.ToInt32( dataArray[1].Trim () );
				}

			}
		}

	}

    /// <summary>
    /// Counts one fight result. Outside a cooldown, a win resets the streak and a loss adds one.
    /// When the streak reaches GetFightLostInRow, the streak resets, a cooldown starts if its
    /// length is positive, and a suggestion is evaluated. During a cooldown, results are ignored
    /// and only the cooldown advances. Nothing is saved here: the counters reach PlayerPrefs only
    /// when a suggestion fires or on OnDisable.
    /// </summary>
    public void IncrementFight( bool bFightLost )
    {
		// Blocks repeat counting of the same result. The caller must call ResetRecentlyChecked
		// before the next fight counts.
		if (!bRecentlyChecked) {
			bRecentlyChecked = true;

			if( cooldownPeriod < 0)
			{
				if( !bFightLost )		// If there is a WIN then reset fight lost counter
				{
					fightLost = 0;
				}
				else
				{
					fightLost++;
				}
				
				if( fightLost >= GameCalculation.Instance.GetFightLostInRow )
				{

					// With a cooldown length of 0 or less, cooldownPeriod stays -1, so loss
					// counting resumes at once after a trigger.
					if( GameCalculation.Instance.GetCooldownPeriod > 0)
					{
						cooldownPeriod = 0;
					}
					fightLost = 0;
					
					EvaluateFightLostCondition();				
				}
			}
			else
			{
				// With a cooldown length of 2, the trigger sets 0. The next call makes it 1, and
				// the one after makes it 2, which ends the cooldown. So two fight results are
				// skipped.
				cooldownPeriod++;

				if( cooldownPeriod >= GameCalculation.Instance.GetCooldownPeriod)
				{
					cooldownPeriod = -1;
					fightLost = 0;
				}
			}
		}
    }

	/// <summary>
	/// Returns whether one weakness is present for the current teams. Each case only counts and
	/// compares, with no side effects. An empty player team makes the gold, silver and SP cases
	/// false, because a count can't be below 0.
	/// </summary>
	bool isConditionMet( eSmartSystemConditions condition, List<PlayerRobotCardInfo> players, List<SecureData.RobotCardInfo> opponents, List<eRobotCardName> playerRobots, List<eRobotCardName> opponentRobots)
	{
		bool bConditionMet = false;

		switch (condition) {
		
		case eSmartSystemConditions.GOLD_CONDITION:
			
		// Gold and silver share this code, which differs only in the card type counted. The
		// condition is met when an opponent fields at least one card of the type and not every
		// player card is of it. For example, 1 gold opponent against 2 gold cards in a team of 3
		// gives 2 < 3, so it is met.
		case eSmartSystemConditions.SILVER_CONDITION:
			
			int opponentRobotsCount = 0;
			int playerRobotsCount = 0;
			
			eRobotCardTypes robotCardType = eRobotCardTypes.GOLD;
			if( condition == eSmartSystemConditions.SILVER_CONDITION)
			{
				robotCardType = eRobotCardTypes.SILVER;
			}
			
			foreach( SecureData.RobotCardInfo oppInfo in opponents )
			{
				if( oppInfo.RobotCardType == robotCardType )
				{
					opponentRobotsCount++;
				}
			}
			
			foreach( PlayerRobotCardInfo playerInfo in players )
			{
				if( playerInfo.RobotCardType == robotCardType )
				{
					playerRobotsCount++;
				}
			}
			
			if( opponentRobotsCount > 0 && playerRobotsCount < players.Count )
			{
				bConditionMet = true;
			}
			break;
		
		case eSmartSystemConditions.SYNERGY_CONDITION:
			
			// The opponent robot list feeds the first count and the player robot list feeds the
			// second. The case is met when the opponents' robots match at least one Player_Team
			// skill and the player's robots match none.
			int playerActiveSynergyCount = PassiveSkills.Instance.GetMatchingSkills( PassiveSkills.AppliedOn.Player_Team, opponentRobots).Count;
			int opponentActiveSynergyCount = PassiveSkills.Instance.GetMatchingSkills( PassiveSkills.AppliedOn.Player_Team, playerRobots).Count;
			
			if( playerActiveSynergyCount > 0 && opponentActiveSynergyCount == 0 )
			{
				bConditionMet = true;
			}
			
			break;

		case eSmartSystemConditions.PROMOTE_CONDITION:
			
			// Ranks are compared by their enum values, so this relies on the rank enum being
			// ordered from Normal up to Elite5.
			eRobotRanks highestRank = eRobotRanks.Normal;
			foreach( SecureData.RobotCardInfo info in opponents)
			{
				if( (int)info.RobotRank > (int)highestRank)
				{
					highestRank = info.RobotRank;
				}
			}

			eRobotRanks lowestRank = eRobotRanks.Elite5;
			eRobotRanks myHoghestRank = eRobotRanks.Normal;
			foreach( PlayerRobotCardInfo  info in  players)
			{
				if( (int)info.RobotRank > (int)myHoghestRank )
				{
					myHoghestRank = info.RobotRank;
				}

				// Ends as the rank of the last player card below Elite5, or stays Elite5 if there
				// is none. The test below therefore asks whether any player card is below Elite5
				// while some opponent is above Normal.
				if((int)info.RobotRank < (int)eRobotRanks.Elite5)
				{
					lowestRank = info.RobotRank;
				}
			}

			if( (int)highestRank > (int)eRobotRanks.Normal && (int)lowestRank < (int)eRobotRanks.Elite5)
			{
				bConditionMet = true;
			}
			break;

		case eSmartSystemConditions.SUPPORT_CONDITION:


			// Counts opponents in the current fight data that have either support slot filled.
			List<StructOpponenetRobotInfo> supportChecklist =   GameProgressionController.Instance.GetCurrentFightData().m_ListOpponenetRobotInfo;

			int oppPassiveSkillCount = 0;
			
			foreach( StructOpponenetRobotInfo info in supportChecklist)
			{
				if( info.m_eSupportCard_1 != eOpponentSupportCard.None || info.m_eSupportCard_2 != eOpponentSupportCard.None)
				{
					oppPassiveSkillCount++;
				}
			}

			int supportCardOwnedCount = 0;

			// Counts team robots that own at least SupportCardInfo.CaregoryCards support cards.
			// The case is met when opponents use support cards and not every team robot reaches
			// that count.
			foreach(eRobotCardName robotName in playerRobots)
			{
				List<StructSupportCard> supportCardList = SupportCardInfo.Instance.GetOwnedSupportCardListForRobot(robotName);
				if( supportCardList != null && supportCardList.Count >= SupportCardInfo.CaregoryCards)
				{
					supportCardOwnedCount++;
				}
			}
		
			if( oppPassiveSkillCount > 0 && supportCardOwnedCount < playerRobots.Count)
			{
				bConditionMet = true;
			}

			break;

		case eSmartSystemConditions.SP_UPGRADE_CONDITION:
			
			// Counts cards whose every special power type has a damage level of at least 10. The
			// case is met when at least one team card falls short.
			int playerMinLevel = 0;
			foreach( PlayerRobotCardInfo info in players)
			{
				bool bAcross = true;
				for( int i = 0; i < (int)eSpecialPowerType.MAX; i++)
				{
					if( info.m_objSpecialPower.GetDamageLevel( (eSpecialPowerType)i ) < 10.0f)
					{
						bAcross = false;
						break;
					}
				}
				
				if( bAcross )
				{
					playerMinLevel++;
				}
			}
			
			if( playerMinLevel < players.Count)
			{
				bConditionMet = true;
			}
			break;


              
		default:
			break;
		}

		return bConditionMet;
	}


    /// <summary>
    /// Builds name lists for both teams and walks prioritySequence. The first met condition not yet
    /// in conditionChecked is recorded and chosen. Met conditions that are already recorded are
    /// collected in priority order, and the first of them is used if nothing new is found. For
    /// example, with priorities [SYNERGY, GOLD, SUPPORT], where SYNERGY and SUPPORT are met but
    /// recorded and GOLD is not met, the collection is [SYNERGY, SUPPORT] and SYNERGY is chosen.
    /// </summary>
    private void EvaluateFightLostCondition()
    {
		// Build player robot list.
		List<PlayerRobotCardInfo> players = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList;
		List<SecureData.RobotCardInfo> opponents =  GameProgressionController.Instance.m_objCurrentOpponentRobotCardInfiList;

		List<eRobotCardName> playerRobots = new List<eRobotCardName>();
		List<eRobotCardName> opponentRobots = new List<eRobotCardName>();

		foreach( PlayerRobotCardInfo info in players)
		{
			playerRobots.Add( info.m_eRobotName );
		}

		foreach( SecureData.RobotCardInfo info in opponents)
		{
			opponentRobots.Add( info.m_eRobotName );
		}

		bool bConditionMet = false;

		reOccuranceSequence.Clear ();

		// Check condition.
		for (int i = 0; i < prioritySequence.Count; i++) {
			
			bConditionMet = isConditionMet(prioritySequence[i],  players,  opponents, playerRobots, opponentRobots);
			
			if( bConditionMet )
			{
				// for condition which were checked already.
				if( !conditionChecked.ContainsKey( prioritySequence[i] ) )
				{
					currentCondition = prioritySequence[i];
					// The record is only in memory until CheckCondition saves after a suggestion
					// fires.
					conditionChecked.Add( currentCondition , 1);
					// Stopping here leaves the re-occurrence list partly filled. bConditionMet
					// stays true, so the fallback below is skipped.
					break;

				}
				else
				{
					reOccuranceSequence.Add ( prioritySequence[i] );
					// Cleared so that after the loop the flag is true only if a new condition
					// caused the break.
					bConditionMet = false;
				}
			}
			
		} 

		if( !bConditionMet && reOccuranceSequence.Count > 0 )
		{
			bConditionMet = true;

			currentCondition = reOccuranceSequence[0];
		}

		if (bConditionMet) {
			CheckCondition( currentCondition, playerRobots, opponentRobots);
		}

		playerRobots.Clear();
		playerRobots = null;

		opponentRobots.Clear ();
		opponentRobots = null;
	}


	/// <summary>
	/// Chooses a concrete remedy for the condition, trying cheaper or first-choice options before
	/// fallbacks, and sets the four suggestion fields. The condition and sub-condition are cleared
	/// first, so a branch that finds nothing leaves GetCurrentPopupStatus returning null and
	/// nothing is pushed. cardName is not cleared here.
	/// </summary>
	private void CheckCondition( eSmartSystemConditions condition, List<eRobotCardName> playerRobots, List<eRobotCardName> opponentRobots )
	{
		currentCondition = eSmartSystemConditions.NONE;
		subCondition = eSmartSystemSubConditions.NONE;

		bool bConditionPerformed = false;

		switch (condition)
		{
		case eSmartSystemConditions.GOLD_CONDITION:

		// Gold and silver share this code. The order is an owned card of the type that is not in
		// the current team, then a discounted card of the type, then a pack.
		case eSmartSystemConditions.SILVER_CONDITION:

			eRobotCardName gracdeRobotCardName = eRobotCardName.none;
			float level = 0.0f;

			// Check if same type of Card is owned
			List<eRobotCardName> ownedCardList = SecureData.PlayerGameData.Instance.OwnedRobotCardNameList;
			List<PlayerRobotCardInfo> currentTeam = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList;

			eRobotCardTypes conditionCardType = eRobotCardTypes.GOLD;
			if( condition == eSmartSystemConditions.SILVER_CONDITION)
			{
				conditionCardType = eRobotCardTypes.SILVER;
			}

			// The owned-card remedy is skipped once subConditionChecked holds this condition, so
			// it is offered at most once.
			if( !subConditionChecked.ContainsKey(condition) && ownedCardList != null)
			{
				foreach( eRobotCardName robot in ownedCardList)
				{
					PlayerRobotCardInfo robotInfo = GameProgressionController.Instance.GetOwnedRobotCardInfo( robot );
					if( robotInfo != null && robotInfo.RobotCardType == conditionCardType)
					{
						
						bool bAvailableInTeam = false;
						if( currentTeam != null)
						{
							foreach( PlayerRobotCardInfo info in currentTeam)
							{
								if( info.m_eRobotName == robot)
								{
									bAvailableInTeam = true;
									break;
								}
							}
						}

						if( !bAvailableInTeam )
						{
							float stat = robotInfo.CurrentAPS.Stats;
							// Keeps the highest CurrentAPS.Stats. Because the comparison is strict
							// and starts from 0, ties keep the earlier card and a card with 0
							// stats is not picked.
							if( stat > level )
							{
								level = stat;
								gracdeRobotCardName = robotInfo.m_eRobotName;
							}
						}

						
					}
				}
			}

			if( gracdeRobotCardName != eRobotCardName.none )
			{
				currentCondition = condition;
				subCondition = eSmartSystemSubConditions.CARD_AVAILABLE;
				
				robotName = gracdeRobotCardName;
				cardName = gracdeRobotCardName.ToString();
				subConditionChecked.Add( condition ,1);
				bConditionPerformed = true;
			}
			else
			{
				// Check if same type of Card is for sale 
				level = 0.0f;
				gracdeRobotCardName = eRobotCardName.none;

				List<SecureData.ShopData.ShopItemData> onSaleItem = SecureData.ShopData.Instance.GetDiscountedItems( eProductCategory.ROBOT_CARD );
				if( onSaleItem != null && onSaleItem.Count > 0)
				{
					foreach( SecureData.ShopData.ShopItemData item in onSaleItem )
					{
						// Shop item names are parsed as robot names. Matching is by the basic card
						// type and basic Stats, not by owned data.
						eRobotCardName activeRobot =(eRobotCardName) eRobotCardName.Parse( typeof(eRobotCardName), item.m_ItemName );
						StructRobotBasicInfo info = GameProgressionController.Instance.GetRobotCardBasicInfo( activeRobot );

						if( info != null && info.cardType == conditionCardType)
						{
							float robotStat = info.Stats;
							if( robotStat > level )
							{
								level = robotStat;
								gracdeRobotCardName = info.robotName;
							}
						}
					}
				}
				
				
				if( gracdeRobotCardName != eRobotCardName.none )
				{
					currentCondition = condition;
					subCondition = eSmartSystemSubConditions.BUY_CARD_ON_SALE;
					robotName = gracdeRobotCardName;
					cardName = gracdeRobotCardName.ToString();
					bConditionPerformed = true;
				}
				else
				{
					currentCondition = condition;
					subCondition = eSmartSystemSubConditions.BUY_GACHA_PACK;
					robotName = eRobotCardName.none;
					// Picks the ePackCardID value 0 for gold and 1 for silver. Its name is stored
					// as cardName so that ShowPopUp can look up the shop item.
					ePackCardID packId = (ePackCardID) (condition == eSmartSystemConditions.GOLD_CONDITION? 0:1 );
					cardName = packId.ToString();
					bConditionPerformed = true;
				}
			}
			break;
		
		case eSmartSystemConditions.SYNERGY_CONDITION:
			
			eRobotCardName useableSynergyRobot = eRobotCardName.none;
			float useableSynergyLevel = 0.0f;
			// Starts at the team size. The loops below reset it for every matching skill and
			// lower it by one for each team robot in that skill's list. After the loops it holds
			// the number of team robots missing from the last matching skill's list.
			int unmatchedSynergyCount = playerRobots.Count;

			// Gathers the synergy skills that the team matches. Team robots missing from a skill's
			// robot list are collected once each, across all skills.
			List<SkillInfo>synergyAvailableInfo = PassiveSkills.Instance.GetAllMatchingSynergyInfo( playerRobots );
			List<eRobotCardName> unmatchedPlayerRobots  = new List<eRobotCardName>();

			if( synergyAvailableInfo != null && synergyAvailableInfo.Count > 0 )
			{

				foreach( SkillInfo info in synergyAvailableInfo)
				{
					// With team [A,B,C] and a single skill listing [A,B,X], the count ends at 1
					// and the unmatched list is [C]. If a second skill listed [C,Y], the count
					// would end at 2 and the list would be [C,A,B].
					unmatchedSynergyCount = playerRobots.Count;
					foreach( eRobotCardName robot in playerRobots )
					{

					    // Check if effect robot is here in team already.
					    bool bRobotFound = false;

						foreach (eRobotCardName robotInSynergyList in info.robotList)
						{
							if (robot == robotInSynergyList)
							{
								unmatchedSynergyCount--;
								bRobotFound = true;
								break;
							}
						}


						if(!bRobotFound && !unmatchedPlayerRobots.Contains(robot) )
						{
							unmatchedPlayerRobots.Add( robot );
						}

					}

				}
			}

			// When the team is in every matching skill's list, or no skill matches, the list stays
			// empty and no suggestion is made.
			if( unmatchedPlayerRobots.Count > 0 )
			{

				// Select max strength from player robot;
				useableSynergyRobot = GetStrongestOwnedCard( unmatchedPlayerRobots );

				// The owned-card remedy needs exactly one team robot missing from the last
				// matching skill. It is offered once per condition.
				if( useableSynergyRobot != eRobotCardName.none && unmatchedSynergyCount == 1 && !subConditionChecked.ContainsKey(condition) )
				{
					currentCondition = condition;
					subCondition = eSmartSystemSubConditions.CARD_AVAILABLE;
					robotName = useableSynergyRobot;
					cardName = useableSynergyRobot.ToString();
					bConditionPerformed = true;
					subConditionChecked.Add( condition ,1);
				}
				else
				{
					// If card is not available then select max stregth from robots available in shop.

					useableSynergyLevel = 0.0f;
					useableSynergyRobot = eRobotCardName.none;
					
					foreach( eRobotCardName robot in unmatchedPlayerRobots )
					{
						// check for card owned
						if( !SecureData.PlayerGameData.Instance.IsCardOwned( eProductCategory.ROBOT_CARD, robot.ToString() ) ) 
						{
							StructRobotBasicInfo info = GameProgressionController.Instance.GetRobotCardBasicInfo( robot );
							if( info != null )
							{
								float robotStat = info.Stats;
								if( robotStat > useableSynergyLevel )
								{
									useableSynergyLevel = robotStat;
									useableSynergyRobot = info.robotName;
								}
							}
						}
					}
					
					if( useableSynergyRobot != eRobotCardName.none && unmatchedSynergyCount == 1 )
					{

						currentCondition = condition;
						subCondition = eSmartSystemSubConditions.BUY_CARD;
						robotName = useableSynergyRobot;
						cardName = useableSynergyRobot.ToString();
						bConditionPerformed = true;
					}
					else
					{
						// Else do the condition for buy synergy pack.
						currentCondition = condition;
						// The pack remedy leaves cardName null, so the purchase and popup event
						// handlers ignore this suggestion. Its popup closes through
						// NavigateToSynergyPacks.
						subCondition = eSmartSystemSubConditions.BUY_SYNERGY_PACK;
						robotName = eRobotCardName.none;
						cardName = null;
						bConditionPerformed = true;
					}

				}

				unmatchedPlayerRobots.Clear();
				unmatchedPlayerRobots = null;

			}

			break;

		case eSmartSystemConditions.PROMOTE_CONDITION:

			eRobotCardName upgradableCard = eRobotCardName.none;
			float upgradableCardLevel = 0.0f;

			// Check for Duplicate card
			foreach( eRobotCardName playerRobot in playerRobots )
			{
				// Check if card is duplicate.
				if( SecureData.PlayerGameData.Instance.GetRobotCardQuantity( playerRobot ) >  1 )
				{
					// Check max strength card.
					PlayerRobotCardInfo cardInfo = GameProgressionController.Instance.GetOwnedRobotCardInfo( playerRobot );

					if( cardInfo != null)
					{
						float cardStat = cardInfo.CurrentAPS.Stats;

						if( cardStat > upgradableCardLevel)
						{
							upgradableCardLevel = cardStat;
							upgradableCard = cardInfo.m_eRobotName;
						}
					}
				}

			}

			if( upgradableCard != eRobotCardName.none && !subConditionChecked.ContainsKey(condition) )
			{
				currentCondition = condition;
				subCondition = eSmartSystemSubConditions.CARD_AVAILABLE;
				robotName = upgradableCard;
				cardName = upgradableCard.ToString();
				bConditionPerformed = true;
				subConditionChecked.Add( condition ,1);
			}
			else
			{

				// Show buy card on sale.
				upgradableCard = eRobotCardName.none;
				upgradableCardLevel = 0.0f;


				foreach( eRobotCardName playerRobot in playerRobots )
				{
					// Check if card is on sale.
					if( SecureData.ShopData.Instance.IsItemDiscounted( playerRobot.ToString() ) )
					{
						// Check max strength card.
						PlayerRobotCardInfo cardInfo = GameProgressionController.Instance.GetOwnedRobotCardInfo( playerRobot );
						
						if( cardInfo != null)
						{
							float cardStat = cardInfo.CurrentAPS.Stats;
							
							if( cardStat > upgradableCardLevel)
							{
								upgradableCardLevel = cardStat;
								upgradableCard = cardInfo.m_eRobotName;
							}
						}
					}
					
				}

				if( upgradableCard != eRobotCardName.none  )
				{
					currentCondition = condition;
					subCondition = eSmartSystemSubConditions.BUY_CARD_ON_SALE;
					robotName = upgradableCard;
					cardName = upgradableCard.ToString();
					bConditionPerformed = true;
				}

				else
				{
					// Buy strongest card.
					upgradableCard = GetStrongestOwnedCard( playerRobots );
					
					if( upgradableCard != eRobotCardName.none )
					{
						currentCondition = condition;
						subCondition = eSmartSystemSubConditions.BUY_CARD;
						robotName = upgradableCard;
						cardName = upgradableCard.ToString();
						bConditionPerformed = true;
					}
				}



			}
			break;
		
		case eSmartSystemConditions.SUPPORT_CONDITION:
			
			eRobotCardName validRobot = eRobotCardName.none;
			eSupportCardID requiredSupportCard = eSupportCardID.None;
			float validRobotLevel = 0.0f;

			// Each list starts with the whole team. A robot is removed from a list when it owns a
			// support card of that kind, judged by a substring in the card id.
			List<eRobotCardName> robotsNeedsSupportCardDamage = new List<eRobotCardName>();
			List<eRobotCardName> robotsNeedsSupportCardHealth = new List<eRobotCardName>();
			List<eRobotCardName> robotsNeedsSupportCardRegen = new List<eRobotCardName>();

			// Add playerrobot to all lists.
			foreach(eRobotCardName robot in  playerRobots)
			{
				robotsNeedsSupportCardDamage.Add( robot );
				robotsNeedsSupportCardHealth.Add( robot );
				robotsNeedsSupportCardRegen.Add( robot );
			}

			//Remove robot from support card needed list which has required card.
			foreach(eRobotCardName robot in playerRobots)
			{
				List<StructSupportCard> supportCardList = SupportCardInfo.Instance.GetOwnedSupportCardListForRobot(robot);

				// Each owned support card removes the robot from the list of its kind.
				if( supportCardList != null )
				{
					foreach(StructSupportCard card in supportCardList)
					{
						string supportCardId = card.SupportCardId.ToString();

						if( supportCardId.Contains( "_DamageCard") )
						{
							robotsNeedsSupportCardDamage.Remove( robot );
						}
						else if( supportCardId.Contains( "_HealthCard") )
						{
							robotsNeedsSupportCardHealth.Remove( robot );
						}
						else if( supportCardId.Contains( "_BatteryRegenCard" ) )
						{
							robotsNeedsSupportCardRegen.Remove( robot );
						}

					}
				}
			}

			// Show popup for item on sale.
			if( robotsNeedsSupportCardDamage.Count > 0 )
			{
				foreach( eRobotCardName robot in robotsNeedsSupportCardDamage)
				{
					string itemName = string.Format("{0}{1}", robot, "_DamageCard");
					if( SecureData.ShopData.Instance.IsItemDiscounted( itemName ))
					{
						PlayerRobotCardInfo cardInfo = GameProgressionController.Instance.GetOwnedRobotCardInfo( robot );
						if( cardInfo != null)
						{
							float cardStat = cardInfo.CurrentAPS.Stats;
							
							if( cardStat > validRobotLevel)
							{
								validRobotLevel = cardStat;
								validRobot = cardInfo.m_eRobotName;
								requiredSupportCard = (eSupportCardID) eSupportCardID.Parse( typeof(eSupportCardID), itemName );
							}
						}
					}
				}
			}
			
			if( validRobot != eRobotCardName.none )
			{
				currentCondition = condition;
				subCondition = eSmartSystemSubConditions.BUY_CARD_ON_SALE;
				robotName = validRobot;
				cardName = requiredSupportCard.ToString();
				bConditionPerformed = true;
			}
			
			else
			{
				// Reset before each later kind, so the check after a failed kind starts fresh.
				// This also makes the buy fallback below run only when no discount was found.
				validRobotLevel = 0.0f;
				validRobot = eRobotCardName.none;
				
				if( robotsNeedsSupportCardHealth.Count > 0 )
				{
					foreach( eRobotCardName robot in robotsNeedsSupportCardHealth)
					{
						string itemName = string.Format("{0}{1}",robot, "_HealthCard");
						if( SecureData.ShopData.Instance.IsItemDiscounted(itemName ))
						{
							PlayerRobotCardInfo cardInfo = GameProgressionController.Instance.GetOwnedRobotCardInfo( robot );
							if( cardInfo != null)
							{
								float cardStat = cardInfo.CurrentAPS.Stats;
								
								if( cardStat > validRobotLevel)
								{
									validRobotLevel = cardStat;
									validRobot = cardInfo.m_eRobotName;
									requiredSupportCard = (eSupportCardID) eSupportCardID.Parse( typeof(eSupportCardID), itemName );
								}
							}
						}
					}
				}
				
				if( validRobot != eRobotCardName.none )
				{
					currentCondition = condition;
					subCondition = eSmartSystemSubConditions.BUY_CARD_ON_SALE;
					robotName = validRobot;
					cardName = requiredSupportCard.ToString();
					bConditionPerformed = true;
				}
				else
				{
					validRobotLevel = 0.0f;
					validRobot = eRobotCardName.none;
					
					if( robotsNeedsSupportCardRegen.Count > 0 )
					{
						foreach( eRobotCardName robot in robotsNeedsSupportCardRegen)
						{
							string itemName = string.Format("{0}{1}",robot, "_BatteryRegenCard");
							if( SecureData.ShopData.Instance.IsItemDiscounted(itemName ))
							{
								PlayerRobotCardInfo cardInfo = GameProgressionController.Instance.GetOwnedRobotCardInfo( robot );
								if( cardInfo != null)
								{
									float cardStat = cardInfo.CurrentAPS.Stats;
									
									if( cardStat > validRobotLevel)
									{
										validRobotLevel = cardStat;
										validRobot = cardInfo.m_eRobotName;
										requiredSupportCard = (eSupportCardID) eSupportCardID.Parse( typeof(eSupportCardID), itemName );
									}
								}
							}
						}
					}
					
					if( validRobot != eRobotCardName.none )
					{
						currentCondition = condition;
						subCondition = eSmartSystemSubConditions.BUY_CARD_ON_SALE;
						robotName = validRobot;
						cardName = requiredSupportCard.ToString();
						bConditionPerformed = true;
					}

				}

			}

			// Show buy card for strongest card for not having any support card.
			if( validRobot == eRobotCardName.none )
			{
				validRobot = GetStrongestOwnedCard( robotsNeedsSupportCardDamage );
				
				if( validRobot != eRobotCardName.none  )
				{
					
					string itemName = string.Format("{0}{1}",validRobot, "_DamageCard");
					requiredSupportCard = (eSupportCardID) eSupportCardID.Parse( typeof(eSupportCardID), itemName );
					
					currentCondition = condition;
					subCondition = eSmartSystemSubConditions.BUY_CARD;
					robotName = validRobot;
					cardName = requiredSupportCard.ToString();
					bConditionPerformed = true;
					
				}
				else
				{
					validRobot = GetStrongestOwnedCard( robotsNeedsSupportCardHealth );
					
					if( validRobot != eRobotCardName.none )
					{

						string itemName = string.Format("{0}{1}",validRobot, "_HealthCard");
						requiredSupportCard = (eSupportCardID) eSupportCardID.Parse( typeof(eSupportCardID), itemName );
						
						currentCondition = condition;
						subCondition = eSmartSystemSubConditions.BUY_CARD;
						robotName = validRobot;
						cardName = requiredSupportCard.ToString();
						bConditionPerformed = true;
					}
					else
					{
						
						validRobot = GetStrongestOwnedCard( robotsNeedsSupportCardRegen );
						if( validRobot != eRobotCardName.none  )
						{
							
							string itemName = string.Format("{0}{1}",validRobot, "_BatteryRegenCard");
							requiredSupportCard = (eSupportCardID) eSupportCardID.Parse( typeof(eSupportCardID), itemName );

							currentCondition = condition;
							subCondition = eSmartSystemSubConditions.BUY_CARD;
							robotName = validRobot;
							cardName = requiredSupportCard.ToString();
							bConditionPerformed = true;
						}
					}
				}
			}

			robotsNeedsSupportCardDamage.Clear();
			robotsNeedsSupportCardDamage = null;
			robotsNeedsSupportCardHealth.Clear();
			robotsNeedsSupportCardHealth = null;
			robotsNeedsSupportCardRegen.Clear();
			robotsNeedsSupportCardRegen = null;

			break;
		
		case eSmartSystemConditions.SP_UPGRADE_CONDITION:
			
			// Starts the search at a combined special power level of 30. Only a robot whose summed
			// damage levels over all power types are below 30 can be picked, and the lowest sum
			// wins.
			int currentSPLevel = (int) Mathf.Floor (30.0f);
			eRobotCardName minSPRobot = eRobotCardName.none;
			
			foreach (eRobotCardName robot in playerRobots) 
			{
				PlayerRobotCardInfo robotInfo = GameProgressionController.Instance.GetOwnedRobotCardInfo (robot);
				
				if (robotInfo != null) 
				{
					int totalCumulativeSPLevel = 0;
					for (int i = 0; i < (int)eSpecialPowerType.MAX; i++) 
					{
						totalCumulativeSPLevel += robotInfo.m_objSpecialPower.GetDamageLevel( (eSpecialPowerType)i );
					}
					
					if (totalCumulativeSPLevel < currentSPLevel) 
					{
						currentSPLevel = totalCumulativeSPLevel;
						minSPRobot = robot;
					}
				}
			}
			
			if (minSPRobot != eRobotCardName.none) 
			{
				currentCondition = condition;
				subCondition = eSmartSystemSubConditions.BUY_CARD;
				robotName = minSPRobot;

				// The sum divided by 10 (integer division) selects the power type. For example, a
				// sum of 17 gives type value 1. A value at or above MAX leaves cardName unchanged.
				eSpecialPowerType spCardToUpgrade = (eSpecialPowerType)Mathf.Floor( currentSPLevel/10 );
				if( (int )spCardToUpgrade < (int )eSpecialPowerType.MAX )
				{
					cardName = spCardToUpgrade.ToString();
				}
				bConditionPerformed = true;
			}
			break;
		}
		
		// The state is saved only after a suggestion fires, which also stores the condition
		// recorded by EvaluateFightLostCondition and the current counters. The status string
		// travels to "smart_system_screen".
		if (bConditionPerformed) 
		{
			Debug.LogError("#### SmartSystem #### bConditionPerformed " + GetCurrentPopupStatus());
			SaveToPrefs();
			MainMenuContoller.Instance.PushScreen( "smart_system_screen", GetCurrentPopupStatus() ,true,true);

		}
	}

	/// <summary>
	/// Returns "condition,subCondition,robot,card", for example
	/// "GOLD_CONDITION,BUY_GACHA_PACK,none,&lt;pack name&gt;", or null while either enum is NONE. A
	/// null cardName gives an empty last field.
	/// </summary>
	public string GetCurrentPopupStatus()
	{

		if (currentCondition != eSmartSystemConditions.NONE && subCondition != eSmartSystemSubConditions.NONE) 
		{
			return string.Format( "{0},{1},{2},{3}", currentCondition,subCondition,robotName, cardName  );
		}

		return null;
	}

	/// <summary>
	/// Returns the robot with the highest CurrentAPS.Stats among those that have owned card info.
	/// It returns none for a null or empty list, or when every candidate has stats of 0 or less.
	/// Ties keep the earlier robot.
	/// </summary>
	eRobotCardName GetStrongestOwnedCard(List<eRobotCardName> robots  )
	{
		
		float highStat = 0.0f;
		eRobotCardName robotName = eRobotCardName.none;
		
		if (robots != null && robots.Count > 0) {
			foreach( eRobotCardName robot in robots)
			{
				PlayerRobotCardInfo robotInfo = GameProgressionController.Instance.GetOwnedRobotCardInfo( robot );
				
				if( robotInfo != null)
				{
					float robotStat = robotInfo.CurrentAPS.Stats;
					
					if( robotStat > highStat )
					{
						highStat = robotStat;
						robotName = robotInfo.m_eRobotName;
					}
				}
			}
		}
		
		return robotName;
	}

	/// <summary>
	/// Reopens IncrementFight for the next fight result.
	/// </summary>
	public void ResetRecentlyChecked()
	{
		bRecentlyChecked = false;
	}

	/// <summary>
	/// Restarts loss counting, ends any cooldown and forgets which conditions were shown, so they
	/// can be picked as new again. subConditionChecked is kept, so spent owned-card remedies stay
	/// spent. Nothing is saved here.
	/// </summary>
	public void Reset()
	{
		bRecentlyChecked = false;
		fightLost = 0;
		cooldownPeriod = -1;
		conditionChecked.Clear();
	}


	/// <summary>
	/// Button callback for owned-card popups that offer the edit team screen. CLOSE sends a "CLOSE"
	/// analytics event and pops the screen. Any other button, when a robot is set, sends the
	/// condition pair, plays a tap sound, opens edit team with that robot and clears the suggestion
	/// without popping.
	/// </summary>
	void NavigateToEditTeam( PopUpController.ButtonType buttonPressed, int btnType)
	{
		if (buttonPressed == PopUpController.ButtonType.CLOSE) 
		{
			// Builds a position label such as "T2C3F5" for tier 2, ladder 3, fight 5. Analytics
			// events join it to the condition and outcome with ";".
			string isTierNo = string.Format ("T{0}C{1}F{2}", (int)GameProgressionController.Instance.CurrentTierNumber
			                                 , GameProgressionController.Instance.CurrentLadderNumber
			                                 , GameProgressionController.Instance.CurrentFightNumber);
			
			ZalreLia.ZalreLiaManager.SendAnalyticsEvent( "Smart_Pop", isTierNo + ";" + currentCondition  + ";" + "CLOSE");
			DismissScreen();
		} 
		else 
		{
			if( robotName != eRobotCardName.none )
			{

				string isTierNo = string.Format ("T{0}C{1}F{2}", (int)GameProgressionController.Instance.CurrentTierNumber
				                                 , GameProgressionController.Instance.CurrentLadderNumber
				                                 , GameProgressionController.Instance.CurrentFightNumber);
				
				ZalreLia.ZalreLiaManager.SendAnalyticsEvent( "Smart_Pop", isTierNo + ";"+currentCondition+";"+subCondition);
				Globals.PlayButtionClickSounds (eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
				
				MainMenuContoller.Instance.PushScreen( "edit_team_screen",robotName, false,true);


				currentCondition = eSmartSystemConditions.NONE;
				subCondition = eSmartSystemSubConditions.NONE;
				cardName = null;
				robotName = eRobotCardName.none;
				
			}
		}
	}

	/// <summary>
	/// Callback for the synergy-pack popup. Unlike the other callbacks, it needs no robot, because
	/// that suggestion carries none. Its other button opens the shop on the synergy packs tab.
	/// </summary>
	void NavigateToSynergyPacks( PopUpController.ButtonType buttonPressed, int btnType)
	{
		if (buttonPressed == PopUpController.ButtonType.CLOSE) 
		{
			string isTierNo = string.Format ("T{0}C{1}F{2}", (int)GameProgressionController.Instance.CurrentTierNumber
			                                 , GameProgressionController.Instance.CurrentLadderNumber
			                                 , GameProgressionController.Instance.CurrentFightNumber);
			
			ZalreLia.ZalreLiaManager.SendAnalyticsEvent( "Smart_Pop", isTierNo + ";" + currentCondition  + ";" + "CLOSE");
			DismissScreen();
		} 
		else 
		{
			string isTierNo = string.Format ("T{0}C{1}F{2}", (int)GameProgressionController.Instance.CurrentTierNumber
			                                 , GameProgressionController.Instance.CurrentLadderNumber
			                                 , GameProgressionController.Instance.CurrentFightNumber);
			
			ZalreLia.ZalreLiaManager.SendAnalyticsEvent( "Smart_Pop", isTierNo + ";"+currentCondition+";"+subCondition);
			Globals.PlayButtionClickSounds (eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
			
			MainMenuContoller.Instance.PushScreen( "shop_screen" ,ShopScreen.ShopType.synergyPacks,false,true);
			
			currentCondition = eSmartSystemConditions.NONE;
			subCondition = eSmartSystemSubConditions.NONE;
			cardName = null;
			robotName = eRobotCardName.none;

		}
	}

	/// <summary>
	/// Callback for promote owned-card and special-power popups. Its other button opens the upgrade
	/// screen with the robotName field.
	/// </summary>
	void NavigateToUpgrade( PopUpController.ButtonType buttonPressed, int btnType)
	{
		if (buttonPressed == PopUpController.ButtonType.CLOSE) 
		{
			string isTierNo = string.Format ("T{0}C{1}F{2}", (int)GameProgressionController.Instance.CurrentTierNumber
			                                 , GameProgressionController.Instance.CurrentLadderNumber
			                                 , GameProgressionController.Instance.CurrentFightNumber);
			
			ZalreLia.ZalreLiaManager.SendAnalyticsEvent( "Smart_Pop", isTierNo + ";" + currentCondition  + ";" + "CLOSE");
			DismissScreen();
		} 
		else 
		{			
			if( robotName != eRobotCardName.none )
			{
				
				string isTierNo = string.Format ("T{0}C{1}F{2}", (int)GameProgressionController.Instance.CurrentTierNumber
				                                 , GameProgressionController.Instance.CurrentLadderNumber
				                                 , GameProgressionController.Instance.CurrentFightNumber);
				
				ZalreLia.ZalreLiaManager.SendAnalyticsEvent( "Smart_Pop", isTierNo + ";"+currentCondition+";"+subCondition);
				Globals.PlayButtionClickSounds (eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
				
				MainMenuContoller.Instance.PushScreen( "upgrade_card_screen", robotName,false,true);

				currentCondition = eSmartSystemConditions.NONE;
				subCondition = eSmartSystemSubConditions.NONE;
				cardName = null;
				robotName = eRobotCardName.none;
				
			}
		}
	}


	/// <summary>
	/// Runs for every successful purchase, and acts only while a suggestion with a cardName is
	/// pending. It sends analytics and closes the suggestion screen.
	/// </summary>
	void PurchaseSuccessfull(string productId, ePurchaseType purchaseType)
	{
		if (cardName != null) 
		{
			string isTierNo = string.Format ("T{0}C{1}F{2}", (int)GameProgressionController.Instance.CurrentTierNumber
			                                 , GameProgressionController.Instance.CurrentLadderNumber
			                                 , GameProgressionController.Instance.CurrentFightNumber);
			
			ZalreLia.ZalreLiaManager.SendAnalyticsEvent( "Smart_Pop", isTierNo + ";"+currentCondition+";"+subCondition);

			SecureData.ShopData.ShopItemData itemData = SecureData.ShopData.Instance.GetItemData( productId);

			DismissScreen();

		}
	}

	/// <summary>
	/// Closes the suggestion screen after a failed purchase, again only while cardName is set.
	/// </summary>
	void PurchaseFailed(string error)
	{
		if (cardName != null) {
						
			DismissScreen();
		}
	}

	/// <summary>
	/// Global popup handler. Only CLOSE ends the suggestion, and only when cardName is set. Other
	/// buttons are left to the per-popup callbacks.
	/// </summary>
	void PopUpButtonPressed( PopUpController.ButtonType buttonPressed, int btnType )
	{
		if (cardName != null) {
						
			if( buttonPressed == PopUpController.ButtonType.CLOSE )
			{
				
				string isTierNo = string.Format ("T{0}C{1}F{2}", (int)GameProgressionController.Instance.CurrentTierNumber
				                                 , GameProgressionController.Instance.CurrentLadderNumber
				                                 , GameProgressionController.Instance.CurrentFightNumber);
				
				ZalreLia.ZalreLiaManager.SendAnalyticsEvent( "Smart_Pop", isTierNo + ";" + currentCondition  + ";" + "CLOSE");
				DismissScreen();
			}
		}
	}

	/// <summary>
	/// Clearing cardName here is what makes the event handlers above ignore later events until the
	/// next suggestion.
	/// </summary>
	void DismissScreen()
	{
		currentCondition = eSmartSystemConditions.NONE;
		subCondition = eSmartSystemSubConditions.NONE;
		cardName = null;
		robotName = eRobotCardName.none;
		
		MainMenuContoller.Instance.PopScreen ();
	}



	/// <summary>
	/// Shows the popup for a condition and sub-condition pair passed in by the caller, not read
	/// from the fields. Owned-card remedies use an image popup with the card and one button. Shop
	/// remedies look up the shop item by the card name and use the purchase popup. Synergy pack and
	/// special power use a plain message popup. Pairs without a case show nothing.
	/// </summary>
	public void ShowPopUp( eSmartSystemConditions cond, eSmartSystemSubConditions subCond, eRobotCardName robot,  string card )
	{

		if (bShowLogs)
			Debug.LogError ("#### SmartSystem #### ShowPopUp " + cond + " subCond " + subCond + " robot " + robot + " card " + card);

		string robotString = null;
		// The localized robot name in upper case wrapped in [b] tags. It stays null when there is
		// no robot or no basic info.
		if ( robot != eRobotCardName.none ) 
		{
			StructRobotBasicInfo info = GameProgressionController.Instance.GetRobotCardBasicInfo (robot);
			if (info != null) 
			{
				robotString =I2.Loc.ScriptLocalization.Get( info.robotName + "_name").ToUpper();
				robotString = string.Format ("[b]{0}[/b]", robotString );
			}

		}
		 
		switch (cond) 
		{
		case eSmartSystemConditions.GOLD_CONDITION:
		case eSmartSystemConditions.SILVER_CONDITION:
			
			switch (subCond)
			{
			case eSmartSystemSubConditions.CARD_AVAILABLE:
				
				if( robot != eRobotCardName.none )
				{
					
					PopUpController.ButtonMode  btnMode = PopUpController.ButtonMode.WITH_CENTER_BUTTON;
					string title = I2.Loc.ScriptLocalization.Get( cond == eSmartSystemConditions.GOLD_CONDITION ? "ss_gold_available_title" : "ss_silver_available_title");
					string message = string.Format( I2.Loc.ScriptLocalization.Get( cond == eSmartSystemConditions.GOLD_CONDITION ? "ss_gold_available_text" : "ss_silver_available_text") , robotString );
					string []btnTitle = {I2.Loc.ScriptLocalization.Get("edit_team_text").ToUpper() };
					PopUpController.ButtonStates []btnState = { PopUpController.ButtonStates.HIGHLIGHTED };
					int []btnType = { -1};
					Transform cardTransform = Globals.InstantiateBasicRobotCard( robot, null, eCardType.POPUP , false ).transform;
					PopUpController.Instance.ShowImgMsgPopUp(btnMode, title, message, null, null, true, btnTitle, btnState, cardTransform,1.22f, NavigateToEditTeam);
				}
				break;

			case eSmartSystemSubConditions.BUY_CARD_ON_SALE:

				if( robot != eRobotCardName.none && card != null)
				{
					// For gold and silver sale offers, card holds a robot name used as the shop
					// item name. Nothing is shown when no item matches.
					SecureData.ShopData.ShopItemData item = SecureData.ShopData.Instance.GetItemDataFromItemName( card );
					if( item != null)
					{
						string title = I2.Loc.ScriptLocalization.Get( cond == eSmartSystemConditions.GOLD_CONDITION ? "ss_gold_unavailable_sale_title" : "ss_silver_unavailable_sale_title");
						string message = string.Format( I2.Loc.ScriptLocalization.Get(cond == eSmartSystemConditions.GOLD_CONDITION ? "ss_gold_unavailable_sale_text" : "ss_silver_unavailable_sale_text") ,robotString );
						
						SecureData.InAppPurchase.Instance.ShowProductPurchasePopup( item.m_ProductID, ePurchaseType.NONE, null,0, title, message ,false, null );

					}
				}
				break;

			case eSmartSystemSubConditions.BUY_GACHA_PACK:

				if( card != null)
				{
					// card holds the pack id name chosen in CheckCondition.
					SecureData.ShopData.ShopItemData item = SecureData.ShopData.Instance.GetItemDataFromItemName( card );

					if( item != null)
					{
						string title = I2.Loc.ScriptLocalization.Get( cond == eSmartSystemConditions.GOLD_CONDITION ? "ss_gold_unavailable_title" : "ss_silver_unavailable_title");
						string message = I2.Loc.ScriptLocalization.Get(  cond == eSmartSystemConditions.GOLD_CONDITION ? "ss_gold_unavailable_text" : "ss_silver_unavailable_text"  );
						
						SecureData.InAppPurchase.Instance.ShowProductPurchasePopup( item.m_ProductID,ePurchaseType.NONE, null , 0,title, message,false, null );
					}
				}
				break;
			default:
				break;
			}

			break;

		case eSmartSystemConditions.SYNERGY_CONDITION:

			switch (subCond)
			{

			case eSmartSystemSubConditions.CARD_AVAILABLE:

				if( robot != eRobotCardName.none )
				{

					PopUpController.ButtonMode  btnMode = PopUpController.ButtonMode.WITH_CENTER_BUTTON;
					string title = I2.Loc.ScriptLocalization.Get( "ss_synergy_available_title" );
					string message = string.Format( I2.Loc.ScriptLocalization.Get("ss_synergy_available_text"), robotString );
					string []btnTitle = { I2.Loc.ScriptLocalization.Get("edit_team_text").ToUpper() };
					PopUpController.ButtonStates []btnState = { PopUpController.ButtonStates.HIGHLIGHTED };
					int []btnType = { -1};
					Transform cardTransform = Globals.InstantiateBasicRobotCard( robot, null, eCardType.POPUP , false ).transform;
					
					PopUpController.Instance.ShowImgMsgPopUp(btnMode, title, message, null, null, true, btnTitle, btnState, cardTransform,1.22f, NavigateToEditTeam);
				}
				break;

			case eSmartSystemSubConditions.BUY_CARD:
				
				if( robot != eRobotCardName.none && card != null)
				{
					SecureData.ShopData.ShopItemData item = SecureData.ShopData.Instance.GetItemDataFromItemName( card );
					if( item != null)
					{
						string title = I2.Loc.ScriptLocalization.Get("ss_synergy_unavailable_title");
						string message = string.Format( I2.Loc.ScriptLocalization.Get("ss_synergy_unavailable_text") ,robotString );
						
						SecureData.InAppPurchase.Instance.ShowProductPurchasePopup( item.m_ProductID, ePurchaseType.NONE, null, 0, title, message ,false, null );
						
					}
				}
				break;

			case eSmartSystemSubConditions.BUY_SYNERGY_PACK:
				
				// Has no robot or card check, since this suggestion has neither.
				PopUpController.ButtonMode  btnMode1 = PopUpController.ButtonMode.WITH_CENTER_BUTTON;
				string title1 =  I2.Loc.ScriptLocalization.Get( "ss_synergy_unavailable_pack_title" );
				string message1 = I2.Loc.ScriptLocalization.Get( "ss_synergy_unavailable_pack_text" );
				string []btnTitle1 = { I2.Loc.ScriptLocalization.Get("synergy_text").ToUpper() };
				PopUpController.ButtonStates []btnState1 = { PopUpController.ButtonStates.HIGHLIGHTED };
				int []btnType1 = { -1};
				
				PopUpController.Instance.ShowMsgPopUp( btnMode1, title1, message1 , true , btnTitle1, btnState1, NavigateToSynergyPacks);
				break;

			default:
				break;
			}

			break;

		case eSmartSystemConditions.PROMOTE_CONDITION:

			switch (subCond)
			{
			case eSmartSystemSubConditions.CARD_AVAILABLE:
				
				// Unlike the gold, silver and synergy owned-card cases, this one also needs a
				// non-null card. The robot name fills both placeholders of the text.
				if( robot != eRobotCardName.none && card != null )
				{
					
					PopUpController.ButtonMode  btnMode = PopUpController.ButtonMode.WITH_CENTER_BUTTON;
					string title = I2.Loc.ScriptLocalization.Get( "ss_upgrade_available_title" );
					string message = string.Format( I2.Loc.ScriptLocalization.Get( "ss_upgrade_available_text"), robotString, robotString );
					string []btnTitle = { I2.Loc.ScriptLocalization.Get("upgrade_text").ToUpper() };
					PopUpController.ButtonStates []btnState = { PopUpController.ButtonStates.HIGHLIGHTED };
					int []btnType = { -1};
					Transform cardTransform = Globals.InstantiateBasicRobotCard( robot, null, eCardType.POPUP , false ).transform;
					
					PopUpController.Instance.ShowImgMsgPopUp(btnMode, title, message, null, null, true, btnTitle, btnState, cardTransform,1.22f, NavigateToUpgrade);
				}
				break;
				
			case eSmartSystemSubConditions.BUY_CARD_ON_SALE:
				
				if( robot != eRobotCardName.none && card != null)
				{
					SecureData.ShopData.ShopItemData item = SecureData.ShopData.Instance.GetItemDataFromItemName( card );
					if( item != null)
					{
						string title = I2.Loc.ScriptLocalization.Get("ss_upgrade_unavailable_sale_title");
						string message = string.Format(I2.Loc.ScriptLocalization.Get("ss_upgrade_unavailable_sale_text"),robotString,robotString) ;
						
						SecureData.InAppPurchase.Instance.ShowProductPurchasePopup( item.m_ProductID, ePurchaseType.NONE,null, 0, title, message ,false, null );
						
					}
				}
				break;

			case eSmartSystemSubConditions.BUY_CARD:

				if( robot != eRobotCardName.none && card != null)
				{
					SecureData.ShopData.ShopItemData item = SecureData.ShopData.Instance.GetItemDataFromItemName( card );
					if( item != null)
					{
						string title = I2.Loc.ScriptLocalization.Get("ss_upgrade_unavailable_title");
						string message = string.Format( I2.Loc.ScriptLocalization.Get("ss_upgrade_unavailable_text") ,robotString );
						
						SecureData.InAppPurchase.Instance.ShowProductPurchasePopup( item.m_ProductID, ePurchaseType.NONE, null, 0, title, message ,false, null );
						
					}
				}
				break;

			default:
				break;
			}
			
			
			break;

		case eSmartSystemConditions.SUPPORT_CONDITION:

			switch (subCond) 
			{

			case eSmartSystemSubConditions.BUY_CARD_ON_SALE:

				if( robot != eRobotCardName.none && card != null)
				{
					SecureData.ShopData.ShopItemData item = SecureData.ShopData.Instance.GetItemDataFromItemName( card );
					if( item != null)
					{
						string title = I2.Loc.ScriptLocalization.Get("ss_supportcard_unavailable_sale_title");
						// This local shadows the cardName field. It only wraps the support card id
						// in [b] tags for the message.
						string cardName = card;
						cardName = string.Format("[b]{0}[/b]", cardName );
						string message = string.Format( I2.Loc.ScriptLocalization.Get("ss_supportcard_unavailable_sale_text") ,cardName );
						
						SecureData.InAppPurchase.Instance.ShowProductPurchasePopup( item.m_ProductID, ePurchaseType.NONE, null, 0, title, message ,false, null );
						
					}
				}

				break;

			case eSmartSystemSubConditions.BUY_CARD:

				if( robot != eRobotCardName.none && card != null)
				{
					SecureData.ShopData.ShopItemData item = SecureData.ShopData.Instance.GetItemDataFromItemName( card );
					if( item != null)
					{
						string title = I2.Loc.ScriptLocalization.Get("ss_supportcard_unavailable_title");
						string cardName = card;
						cardName = string.Format("[b]{0}[/b]", cardName );
						string message = string.Format( I2.Loc.ScriptLocalization.Get("ss_supportcard_unavailable_text") ,cardName );
						
						SecureData.InAppPurchase.Instance.ShowProductPurchasePopup( item.m_ProductID, ePurchaseType.NONE, null, 0, title, message ,false, null );
						
					}
				}

				break;

			default:
				break;
			}

			break;

		case eSmartSystemConditions.SP_UPGRADE_CONDITION:
			
			// Only BUY_CARD is produced for special power. The power type in card is not used in
			// the text. The button handler reads the robotName field, not this method's robot
			// argument.
			if (subCond != eSmartSystemSubConditions.BUY_CARD)
				return;

			if( robot != eRobotCardName.none && card != null)
			{
				PopUpController.ButtonMode  btnMode = PopUpController.ButtonMode.WITH_CENTER_BUTTON;
				string title = I2.Loc.ScriptLocalization.Get( "ss_special_title" );
				string message = I2.Loc.ScriptLocalization.Get( "ss_special_text" );
				string []btnTitle = { I2.Loc.ScriptLocalization.Get("upgrade_text").ToUpper() };
				PopUpController.ButtonStates []btnState = { PopUpController.ButtonStates.HIGHLIGHTED };
				int []btnType = { -1};

				PopUpController.Instance.ShowMsgPopUp(btnMode, title, message, true, btnTitle, btnState, NavigateToUpgrade);
				
			}
			break;

		default:
			break;
		}
	}





}
