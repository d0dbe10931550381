/*
 * Loads two tables of ad-watch rewards from text files when the object is built: one for players
 * who have never spent money and one for players who have. It then answers which reward a given
 * tier, ladder, fight and attempt count earns. IsAdmonetisationRewardAvailablity picks the table
 * through IsPaidUser and returns the first row that fits. Before returning it, the method fills in
 * any card the file left open by drawing at random from the player's robot collection, and stores
 * the row as m_activeReward. ProcessReward then grants that row through PlayerGameData, or sets a
 * multiplier on GameProgressionController, and saves. Rows are shared objects, so a card chosen
 * once stays on its row.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using SecureData;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using static Globals;

/// <summary>
/// Plain C# class with no base type, so it needs no scene object and lives as long as the static
/// instance holds it.
/// </summary>
public class AdmonetizationRewardSystem
{
    /// <summary>
    /// Filled on the first read of Instance, which builds the object and therefore reads both
    /// reward files at that moment.
    /// </summary>
    private static AdmonetizationRewardSystem instance = null;
    public static AdmonetizationRewardSystem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AdmonetizationRewardSystem();
            }
            return instance;
        }
    }

    //List of grind and paid algo rewards
    private List<AdmonetizationRewardStructure>[] m_AdMonetizationRewardList = new List<AdmonetizationRewardStructure>[2];
    /// <summary>
    /// Holds one eTiers per table, taken from that file's WATCH_VIDEO_TIER row: slot 0 comes from
    /// the grind file and slot 1 from the paid file. A file without that row leaves its slot at
    /// eTiers' zero value, and a second such row overwrites the first.
    /// </summary>
    public eTiers[] m_ButtonApperanceData = new eTiers[2];

    /// <summary>
    /// Set by IsAdmonetisationRewardAvailablity to the row it returned, with any open card already
    /// chosen. A lookup that finds nothing leaves the previous value in place.
    /// </summary>
    public AdmonetizationRewardStructure m_activeReward;

    public eFightRewardCatagery m_eCurrentRewardType;

    /// <summary>
    /// Both tables are read here, so a parse error in either file surfaces as an exception from the
    /// constructor, and so from the first Instance access.
    /// </summary>
    public AdmonetizationRewardSystem()
    {
        ReadData();
        ReadProbabiltyRewardData();
    }

    /// <summary>
    /// Touches Instance so the files load at a moment the caller chooses, rather than on the first
    /// reward lookup.
    /// </summary>
    public static void Init()
    {
        instance = Instance;
    }

    #region Public methods

    /// <summary>
    /// Counts the player as paid only when Globals.UserSpentValue is above zero. Zero or negative
    /// spend selects the grind table (index 0); anything positive selects the paid table (index 1).
    /// </summary>
    public bool IsPaidUser()
    {
        if (Globals.UserSpentValue > 0f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the watch-video tier of whichever table the player currently falls into, so the
    /// answer changes as soon as spend rises above zero.
    /// </summary>
    public eTiers GetButtonAppearnce()
    {
        int index = 0;
        if (IsPaidUser())
        {
            index = 1;
        }
        else
        {
            index = 0;
        }

        return m_ButtonApperanceData[index];
    }
    #endregion --Public methods--


    #region Private methods

    /// <summary>
    /// Creates or empties both lists before loading, so a second call replaces rows instead of
    /// appending duplicates. The order of the two calls fixes grind rows at index 0 and paid rows
    /// at index 1.
    /// </summary>
    private void ReadData()
    {
        if (m_AdMonetizationRewardList[0] == null)
        {
            m_AdMonetizationRewardList[0] = new List<AdmonetizationRewardStructure>();
        }
        else
        {
            m_AdMonetizationRewardList[0].Clear();
        }

        if (m_AdMonetizationRewardList[1] == null)
        {
            m_AdMonetizationRewardList[1] = new List<AdmonetizationRewardStructure>();
        }
        else
        {
            m_AdMonetizationRewardList[1].Clear();
        }
        ReadData("Admonetization/AdMonetizationGrindData.txt", 0);
        ReadData("Admonetization/AdMonetizationPaidData.txt", 1);
    }

    private void ReadProbabiltyRewardData()
    {

    }

    /// <summary>
    /// Parses one comma-separated reward file into the list at index. Columns are: 0 reward ID, 1
    /// screen names, 2 minimum attempts, 3 tier, 4 ladder, 5 fight, 6 reward type, 7 a card name,
    /// amount or multiplier depending on type, 8 support card type, 9 robot status, 10 robot card
    /// type or any, 11 a colon-separated robot list or all. Enum.Parse is case-sensitive and throws
    /// on an unknown name, and a short row throws when indexed, so one bad line stops the whole
    /// load.
    /// </summary>
    private void ReadData(string file_name, int index)
    {
        string[] fileData = Utility.GetFileData(file_name, true);

        foreach (string line in fileData)
        {
            // Checked before the comment test because #EOF also begins with '#'. Every line after
            // it is ignored.
            if (line.Trim() == "#EOF")
            {
                break;
            }

            // Blank lines are skipped. The '#' test runs on the untrimmed line, so only a '#' in
            // the first column marks a comment.
            if (line.Trim() == string.Empty || line.StartsWith("#"))
            {
                continue;
            }

            // A row containing WATCH_VIDEO_TIER anywhere sets the button tier from its second
            // column and is not added as a reward.
            if (line.Trim().Contains("WATCH_VIDEO_TIER"))
            {
                string[] stringSplitted = line.Split(',');

                m_ButtonApperanceData[index] = (eTiers)Enum.Parse(typeof(eTiers), stringSplitted[1].Trim());

            }
            else
            {
                string[] stringSplitted = line.Split(',');
                AdmonetizationRewardStructure dataStructure = new AdmonetizationRewardStructure();

                dataStructure.m_eFightRewardID = (eFightRewardID)Enum.Parse(typeof(eFightRewardID), stringSplitted[0].Trim());
                dataStructure.m_ScreenNames = stringSplitted[1].Trim();
                // m_Attempts is the minimum attempt count at which
                // CheckAdmonetisationRewardAvailablity may return this row.
                dataStructure.m_Attempts = Convert.ToInt32(stringSplitted[2].Trim());
                // Tier, ladder and fight may be INVALID_INDEX, which
                // CheckAdmonetisationRewardAvailablity treats as a wildcard in certain
                // combinations.
                dataStructure.m_eTierNumber = (eTiers)Enum.Parse(typeof(eTiers), stringSplitted[3].Trim());
                dataStructure.m_eLadderNumber = (eLadders)Enum.Parse(typeof(eLadders), stringSplitted[4].Trim());
                dataStructure.m_eFightNumber = (eFightNumber)Enum.Parse(typeof(eFightNumber), stringSplitted[5].Trim());
                dataStructure.m_eRewardType = (eRewardTypes)Enum.Parse(typeof(eRewardTypes), stringSplitted[6].Trim());

                switch (dataStructure.m_eRewardType)
                {
                    case eRewardTypes.RobotCard:
                        // None in column 7 leaves the robot open, to be drawn later by
                        // updateRewardData from the pool in column 11. Any other value in column 7
                        // names the fixed card.
                        if (stringSplitted[7].Trim().Equals("None"))
                        {
                            string[] robotList = stringSplitted[11].Trim().Split(':');
                            if (robotList != null && robotList.Length > 0)
                            {
                                // Only a single entry spelled exactly all means any owned robot.
                                // Any other list, for example three colon-separated names, becomes
                                // a pool of those three names.
                                if (robotList.Length == 1 && robotList[0].Equals("all"))
                                {
                                    dataStructure.m_NeedToChkAllRobots = true; 
                                }
                                else
                                {
                                    dataStructure.m_NeedToChkAllRobots = false;
                                    dataStructure.m_RobotNameList = new List<eRobotCardName>();
                                    foreach (string robotName in robotList)
                                    {
                                        dataStructure.m_RobotNameList.Add((eRobotCardName)Enum.Parse(typeof(eRobotCardName), robotName.Trim()));
                                    }
                                }
                            }
                        }
                        else
                        {
                            dataStructure.m_eRobotCardName = (eRobotCardName)Enum.Parse(typeof(eRobotCardName), stringSplitted[7].Trim());
                        }
                        // Card rewards always grant one card, because column 7 held a name, not a
                        // count.
                        dataStructure.m_iQuantity = 1;
                        break;

                    case eRewardTypes.SupportCard:
                        // With None, the concrete support card is derived later. Column 9 gives
                        // which robots qualify (owned, unowned or promoted), column 10 narrows the
                        // robot list (bronze, silver, gold or any), and column 8 picks the card
                        // kind (damage, health or battery regeneration).
                        if (stringSplitted[7].Trim().Equals("None"))
                        {
                            dataStructure.m_eRobotStatus = (eRobotStatus)Enum.Parse(typeof(eRobotStatus), stringSplitted[9].Trim());
                            if(stringSplitted[10].Trim().Equals("any"))
                            {
                                // For support cards this flag means the card type was any, so
                                // updateRewardData draws from the whole collection instead of a
                                // bronze, silver or gold list.
                                dataStructure.m_NeedToChkAllRobots = true;
                            }
                            else
                            {
                                dataStructure.m_eRobotCardTypes = (eRobotCardTypes)Enum.Parse(typeof(eRobotCardTypes), stringSplitted[10].Trim());
                            }
                            
                            dataStructure.m_eSupportCardType = (eSupportCardType)Enum.Parse(typeof(eSupportCardType), stringSplitted[8].Trim());
                        }
                        else
                        {
                            dataStructure.m_eSupportCardName = (eSupportCardID)Enum.Parse(typeof(eSupportCardID), stringSplitted[7].Trim());
                        }
                        dataStructure.m_iQuantity = 1;
                        break;
                    case eRewardTypes.EnergyCard:
                        // Energy and point rewards read their amount from column 7; for example,
                        // 50 grants 50 units.
                        dataStructure.m_iQuantity = Convert.ToInt32(stringSplitted[7].Trim());
                        break;
                    case eRewardTypes.DigiPoint:
                        dataStructure.m_iQuantity = Convert.ToInt32(stringSplitted[7].Trim());
                        break;
                    case eRewardTypes.GoldPoint:
                        dataStructure.m_iQuantity = Convert.ToInt32(stringSplitted[7].Trim());
                        break;
                    case eRewardTypes.Buff:
                        dataStructure.m_eBuffType = (eBuffs)Enum.Parse(typeof(eBuffs), stringSplitted[7].Trim());
                        dataStructure.m_iQuantity = 1;
                        break;
                    case eRewardTypes.CoinMultiplier:
                        // InvariantCulture makes a value such as 1.5 parse with a dot on every
                        // device locale. Multiplier rows leave m_iQuantity unset.
                        dataStructure.m_fCoinMultiplier = (float)(Convert.ToDouble(stringSplitted[7].Trim(), CultureInfo.InvariantCulture));
                        break;
                    case eRewardTypes.DamageMultiplier:
                        dataStructure.m_fDamageMultiplier = (float)(Convert.ToDouble(stringSplitted[7].Trim(), CultureInfo.InvariantCulture));
                        break;
                }

                // Rows keep file order, and that order decides precedence in
                // CheckAdmonetisationRewardAvailablity.
                m_AdMonetizationRewardList[index].Add(dataStructure);

            }
        }

    }

    /// <summary>
    /// Logs every row of one table as a single message, with one ToString result per line.
    /// </summary>
    void print(int index = 0)
    {
        if (m_AdMonetizationRewardList != null)
        {
            string finalString = string.Empty;
            for (int i = 0; i < m_AdMonetizationRewardList[index].Count; i++)
            {
                finalString += m_AdMonetizationRewardList[index][i].ToString() + "\n";
            }
            Debug.Log(finalString);
        }
    }

    /// <summary>
    /// Returns a new list of the rows in one table whose tier, ladder and fight all equal the
    /// arguments exactly. Unlike CheckAdmonetisationRewardAvailablity, it ignores m_Attempts and
    /// wildcard rows and does not choose open cards. The list is new, but the rows in it are the
    /// shared table objects.
    /// </summary>
    public List<AdmonetizationRewardStructure> GetRewardList(eTiers tierNo, eLadders ladderNo, eFightNumber fightNo, int index)
    {
        if (m_AdMonetizationRewardList != null)
        {
            List<AdmonetizationRewardStructure> tempList = new List<AdmonetizationRewardStructure>();

            for (int i = 0; i < m_AdMonetizationRewardList[index].Count; i++)
            {
                if (tierNo == m_AdMonetizationRewardList[index][i].m_eTierNumber &&
                    ladderNo == m_AdMonetizationRewardList[index][i].m_eLadderNumber &&
                    fightNo == m_AdMonetizationRewardList[index][i].m_eFightNumber)
                {
                    tempList.Add(m_AdMonetizationRewardList[index][i]);
                }
            }
            return tempList;
        }
        return null;
    }

    /// <summary>
    /// Grants one resolved row to the player and saves. updateRewardData must run first
    /// (IsAdmonetisationRewardAvailablity does this), because an open card row otherwise still
    /// carries a none name here. Cards and buffs always add one; energy and points add m_iQuantity,
    /// counted as grinded.
    /// </summary>
    public void ProcessReward(AdmonetizationRewardStructure reward)
    {
        switch (reward.m_eRewardType)
        {
            case eRewardTypes.RobotCard:
                PlayerGameData.Instance.IncreaseRobotCardByValue(reward.m_eRobotCardName, 1);
                break;
            case eRewardTypes.SupportCard:
                PlayerGameData.Instance.IncreaseSupportCardByValue(reward.m_eSupportCardName, 1);
                break;
            case eRewardTypes.EnergyCard:
                PlayerGameData.Instance.m_Wallet.IncreaseEnergyUnitsByValue(reward.m_iQuantity, eProcessType.GRINDED);
                break;
            case eRewardTypes.GoldPoint:
                PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue(reward.m_iQuantity, ePurchaseType.GOLD_POINTS, eProcessType.GRINDED);
                break;
            case eRewardTypes.DigiPoint:
                PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue(reward.m_iQuantity, ePurchaseType.DIGI_POINTS, eProcessType.GRINDED);
                break;
            case eRewardTypes.Buff:
                PlayerGameData.Instance.IncreaseBuffCardByValue(reward.m_eBuffType, 1);
                break;

            // Multipliers are assigned, not added, so a new multiplier reward replaces any earlier
            // one on GameProgressionController.
            case eRewardTypes.CoinMultiplier:

                GameProgressionController.Instance.m_AdMonetisationCoinBonus = reward.m_fCoinMultiplier;
                break;

            case eRewardTypes.DamageMultiplier:

                GameProgressionController.Instance.m_AdMonetisationDamageMultiplier = reward.m_fDamageMultiplier;
                break;
        }
        // Runs after every reward type, including the two multiplier cases.
        PlayerGameData.Instance.SaveToPrefs();
    }

    /// <summary>
    /// Fills in the card a row left open in the file, writing the choice onto the row object
    /// itself. That object is the one held in the loaded table, so the name stays set, and later
    /// lookups of the same row skip the draw and return the same card. Only robot card and support
    /// card rows are touched.
    /// </summary>
    public void updateRewardData(AdmonetizationRewardStructure rewardData)
    {
        switch (rewardData.m_eRewardType)
        {
            case eRewardTypes.RobotCard:
                // Only rows whose robot is still none are resolved; rows with a fixed name from
                // the file pass through unchanged.
                if (rewardData.m_eRobotCardName == eRobotCardName.none)
                {
                    if(rewardData.m_NeedToChkAllRobots)
                    {
                        if (GameProgressionController.Instance.OwnedRobotCardNameList != null)
                        {
                            int randomValue = 0;

                            // Random.Range with int arguments excludes the upper bound, so this
                            // draws evenly among the owned robots.
                            randomValue = UnityEngine.Random.Range(0, GameProgressionController.Instance.OwnedRobotCardNameList.Count);

                            if (randomValue >= GameProgressionController.Instance.OwnedRobotCardNameList.Count)
                                randomValue = 0;
                            rewardData.m_eRobotCardName = GameProgressionController.Instance.OwnedRobotCardNameList[randomValue];
                        }
                    }
                    else
                    {
                        // Prefers robots from the file's pool that the player does not own yet. If
                        // the player owns all of them, for example three of three, any pool member
                        // is drawn instead.
                        List<eRobotCardName> tempList = new List<eRobotCardName>();
                        for(int i = 0; i < rewardData.m_RobotNameList.Count; i++)
                        {
                            if (!GameProgressionController.Instance.OwnedRobotCardNameList.Contains(rewardData.m_RobotNameList[i]))
                            {
                                tempList.Add(rewardData.m_RobotNameList[i]);
                            }
                        }

                        if(tempList.Count > 0)
                        {
                            int randomIndex = UnityEngine.Random.Range(0, tempList.Count);
                            rewardData.m_eRobotCardName = tempList[randomIndex];
                        }
                        else
                        {
                            int randomIndex = UnityEngine.Random.Range(0, rewardData.m_RobotNameList.Count);
                            rewardData.m_eRobotCardName = rewardData.m_RobotNameList[randomIndex];
                        }
                        
                    }
                }
                break;
            case eRewardTypes.SupportCard:


                // Support card rows first resolve a robot, then build the card name from that
                // robot and the row's support type.
                if (rewardData.m_eSupportCardName == eSupportCardID.None)
                {
                    if (rewardData.m_NeedToChkAllRobots)
                    {
                        switch (rewardData.m_eRobotStatus)
                        {
                            // Promoted means an owned robot with RobotRank above zero. With no
                            // such robot, the card name stays None.
                            case eRobotStatus.promoted:
                                List<eRobotCardName> tempList = new List<eRobotCardName>();
                                eRobotCardName robotName = eRobotCardName.none;
                                if (GameProgressionController.Instance.OwnedRobotCardNameList != null)
                                {
                                    for (int i = 0; i < GameProgressionController.Instance.OwnedRobotCardNameList.Count; i++)
                                    {
                                        if(GameProgressionController.Instance.GetOwnedRobotCardInfo(GameProgressionController.Instance.OwnedRobotCardNameList[i]).RobotRank > 0)
                                        {
                                            tempList.Add(GameProgressionController.Instance.OwnedRobotCardNameList[i]);
                                        }
                                    }

                                    if (tempList.Count > 0)
                                    {
                                        int randomIndex = UnityEngine.Random.Range(0, tempList.Count);
                                        robotName = tempList[randomIndex];
                                        string cardName = string.Empty;
                                        switch (rewardData.m_eSupportCardType)
                                        {
                                            case eSupportCardType.Damage:
                                                // The card's enum member name is the lower-cased
                                                // robot name plus a suffix per support type, and
                                                // Enum.Parse must find that exact member. A support
                                                // type outside these three leaves the string empty,
                                                // and the parse then throws.
                                                cardName = robotName.ToString().ToLower() + "_DamageCard";
                                                break;
                                            case eSupportCardType.Health:
                                                cardName = robotName.ToString().ToLower() + "_HealthCard";
                                                break;
                                            case eSupportCardType.Battery_Regeneration:
                                                cardName = robotName.ToString().ToLower() + "_BatteryRegenCard";
                                                break;
                                        }
                                        rewardData.m_eSupportCardName = (eSupportCardID)Enum.Parse(typeof(eSupportCardID), cardName);
                                    }
                                }
                                break;
                            case eRobotStatus.owned:
                                // Nothing is chosen when the player owns no robot, so the card
                                // name stays None.
                                if (GameProgressionController.Instance.OwnedRobotCardNameList.Count == 0)
                                    break;
                                int index = UnityEngine.Random.Range(0, GameProgressionController.Instance.OwnedRobotCardNameList.Count);
                                robotName = GameProgressionController.Instance.OwnedRobotCardNameList[index];
                                string cardname = string.Empty;
                                switch (rewardData.m_eSupportCardType)
                                {
                                    case eSupportCardType.Damage:
                                        cardname = robotName.ToString().ToLower() + "_DamageCard";
                                        break;
                                    case eSupportCardType.Health:
                                        cardname = robotName.ToString().ToLower() + "_HealthCard";
                                        break;
                                    case eSupportCardType.Battery_Regeneration:
                                        cardname = robotName.ToString().ToLower() + "_BatteryRegenCard";
                                        break;
                                }
                                rewardData.m_eSupportCardName = (eSupportCardID)Enum.Parse(typeof(eSupportCardID), cardname);
                                break;
                            case eRobotStatus.unowned:
                                List<eRobotCardName> ownList = new List<eRobotCardName>();
                                eRobotCardName robot = eRobotCardName.none;
                                if (GameProgressionController.Instance.OwnedRobotCardNameList != null)
                                {
                                    // Walks the robot enum values 0 through 47 and keeps those the
                                    // player does not own.
                                    for (int i = 0; i < 48; i++)
                                    {
                                        if (!GameProgressionController.Instance.OwnedRobotCardNameList.Contains((eRobotCardName)i))
                                        {
                                            ownList.Add((eRobotCardName)i);
                                        }
                                    }

                                    // When every one of those values is owned, no robot is picked
                                    // and the card name stays None.
                                    if (ownList.Count > 0)
                                    {
                                        int randomIndex = UnityEngine.Random.Range(0, ownList.Count);
                                        robot = ownList[randomIndex];
                                        string cardName = string.Empty;
                                        switch (rewardData.m_eSupportCardType)
                                        {
                                            case eSupportCardType.Damage:
                                                cardName = robot.ToString().ToLower() + "_DamageCard";
                                                break;
                                            case eSupportCardType.Health:
                                                cardName = robot.ToString().ToLower() + "_HealthCard";
                                                break;
                                            case eSupportCardType.Battery_Regeneration:
                                                cardName = robot.ToString().ToLower() + "_BatteryRegenCard";
                                                break;
                                        }
                                        rewardData.m_eSupportCardName = (eSupportCardID)Enum.Parse(typeof(eSupportCardID), cardName);
                                    }
                                }
                                break;
                        }
                    }
                    else
                    {
                        eRobotCardName tempRobotCard = eRobotCardName.none;
                        // For a bronze, silver or gold row, the robot comes from
                        // GameProgressionController's list for that type. Any other card type
                        // leaves tempRobotCard at none, and nothing is set.
                        switch (rewardData.m_eRobotCardTypes)
                        {
                            case eRobotCardTypes.bronze:
                                tempRobotCard = GetRobotNameToGiveSupportCard(GameProgressionController.Instance.m_objBronzeRobotList, rewardData);
                                break;
                            case eRobotCardTypes.silver:
                                tempRobotCard = GetRobotNameToGiveSupportCard(GameProgressionController.Instance.m_objSilverRobotList, rewardData);
                                break;
                            case eRobotCardTypes.gold:
                                tempRobotCard = GetRobotNameToGiveSupportCard(GameProgressionController.Instance.m_objGoldRobotList, rewardData);
                                break;
                        }

                        // Skipped when no robot came back, which leaves the card name None.
                        if (tempRobotCard != eRobotCardName.none)
                        {
                            string finalString = string.Empty;
                            switch (rewardData.m_eSupportCardType)
                            {
                                case eSupportCardType.Damage:
                                    finalString = tempRobotCard.ToString().ToLower() + "_DamageCard";
                                    break;
                                case eSupportCardType.Health:
                                    finalString = tempRobotCard.ToString().ToLower() + "_HealthCard";
                                    break;
                                case eSupportCardType.Battery_Regeneration:
                                    finalString = tempRobotCard.ToString().ToLower() + "_BatteryRegenCard";
                                    break;
                            }

                            rewardData.m_eSupportCardName = (eSupportCardID)Enum.Parse(typeof(eSupportCardID), finalString);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Picks a robot from one card-type list according to the row's robot status, falling back to
    /// the whole list when no robot meets that status. Promoted falls back twice: first to owned
    /// robots in the list, then to the whole list. Example: four robots, one owned at rank 0;
    /// promoted finds none, owned finds that one, and it is returned. A status outside the three
    /// cases returns none.
    /// </summary>
    public eRobotCardName GetRobotNameToGiveSupportCard(List<eRobotCardName> robotList, AdmonetizationRewardStructure rewardData)
    {
        List<eRobotCardName> tempList = new List<eRobotCardName>();
        eRobotCardName retRobotCard = eRobotCardName.none;
        switch (rewardData.m_eRobotStatus)
        {
            case eRobotStatus.owned:
                tempList.Clear();
                for (int i = 0; i < robotList.Count; i++)
                {
                    if (GameProgressionController.Instance.OwnedRobotCardNameList.Contains(robotList[i]))
                    {
                        tempList.Add(robotList[i]);
                    }
                }

                if (tempList.Count > 0)
                {
                    int randomIndex = UnityEngine.Random.Range(0, tempList.Count);
                    retRobotCard = tempList[randomIndex];
                }
                else
                {
                    int randomIndex = UnityEngine.Random.Range(0, robotList.Count);
                    retRobotCard = robotList[randomIndex];
                }
                break;
            case eRobotStatus.unowned:
                tempList.Clear();
                for (int i = 0; i < robotList.Count; i++)
                {
                    if (!GameProgressionController.Instance.OwnedRobotCardNameList.Contains(robotList[i]))
                    {
                        tempList.Add(robotList[i]);
                    }
                }

                if (tempList.Count > 0)
                {
                    int randomIndex = UnityEngine.Random.Range(0, tempList.Count);
                    retRobotCard = tempList[randomIndex];
                }
                else
                {
                    int randomIndex = UnityEngine.Random.Range(0, robotList.Count);
                    retRobotCard = robotList[randomIndex];
                }
                break;
            case eRobotStatus.promoted:
                tempList.Clear();
                for (int i = 0; i < robotList.Count; i++)
                {
                    if (GameProgressionController.Instance.OwnedRobotCardNameList.Contains(robotList[i]))
                    {
                        if (GameProgressionController.Instance.GetOwnedRobotCardInfo(robotList[i]).RobotRank > 0)
                        {
                            tempList.Add(robotList[i]);
                        }
                    }
                }
                if (tempList.Count > 0)
                {
                    int randomIndex = UnityEngine.Random.Range(0, tempList.Count);
                    retRobotCard = tempList[randomIndex];
                }
                else
                {
                    tempList.Clear();
                    for (int i = 0; i < robotList.Count; i++)
                    {
                        if (GameProgressionController.Instance.OwnedRobotCardNameList.Contains(robotList[i]))
                        {
                            tempList.Add(robotList[i]);
                        }
                    }
                    if (tempList.Count > 0)
                    {
                        int randomIndex = UnityEngine.Random.Range(0, tempList.Count);
                        retRobotCard = tempList[randomIndex];
                    }
                    else
                    {
                        int randomIndex = UnityEngine.Random.Range(0, robotList.Count);
                        retRobotCard = robotList[randomIndex];
                    }
                }
                break;
        }

        return retRobotCard;
    }

    /// <summary>
    /// Scans the table for the player's spend group in file order and returns the first row that
    /// fits the fight and needs no more attempts than given. A row fits exactly, or with
    /// INVALID_INDEX acting as a wildcard for: tier; tier and ladder; all three; ladder; ladder and
    /// fight; or fight alone. A row with only tier and fight wild matches none of these branches.
    /// The first fitting row wins, not the most specific one, so specific rows must come before
    /// wildcard rows in the file.
    /// </summary>
    AdmonetizationRewardStructure CheckAdmonetisationRewardAvailablity(eTiers tier, eLadders ladder, eFightNumber fightNo, int attempt)
    {
        int index = 0;
        if (IsPaidUser())
        {
            index = 1;
        }
        else
        {
            index = 0;
        }

        for (int j = 0; j < m_AdMonetizationRewardList[index].Count; j++)
        {
            if (m_AdMonetizationRewardList[index][j].m_eTierNumber == tier && m_AdMonetizationRewardList[index][j].m_eLadderNumber == ladder && m_AdMonetizationRewardList[index][j].m_eFightNumber == fightNo)
            {
                // m_Attempts is a minimum: with attempt 3, a row needing 2 is returned, while a
                // row needing 5 is passed over in favour of later rows.
                if (m_AdMonetizationRewardList[index][j].m_Attempts <= attempt)
                {
                    return m_AdMonetizationRewardList[index][j];
                }
            }
            //tier = -1
            else if (m_AdMonetizationRewardList[index][j].m_eTierNumber == eTiers.INVALID_INDEX && m_AdMonetizationRewardList[index][j].m_eLadderNumber == ladder && m_AdMonetizationRewardList[index][j].m_eFightNumber == fightNo)
            {
                if (m_AdMonetizationRewardList[index][j].m_Attempts <= attempt)
                {
                    return m_AdMonetizationRewardList[index][j];
                }
            }
            //tier = -1 and ladder = -1
            else if (m_AdMonetizationRewardList[index][j].m_eTierNumber == eTiers.INVALID_INDEX && m_AdMonetizationRewardList[index][j].m_eLadderNumber == eLadders.INVALID_INDEX && m_AdMonetizationRewardList[index][j].m_eFightNumber == fightNo)
            {
                if (m_AdMonetizationRewardList[index][j].m_Attempts <= attempt)
                {
                    return m_AdMonetizationRewardList[index][j];
                }
            }
            //tier, ladder = -1 and fightNo = -1
            else if (m_AdMonetizationRewardList[index][j].m_eTierNumber == eTiers.INVALID_INDEX && m_AdMonetizationRewardList[index][j].m_eLadderNumber == eLadders.INVALID_INDEX && m_AdMonetizationRewardList[index][j].m_eFightNumber == eFightNumber.INVALID_INDEX)
            {
                if (m_AdMonetizationRewardList[index][j].m_Attempts <= attempt)
                {
                    return m_AdMonetizationRewardList[index][j];
                }
            }
            //ladder = -1
            else if (m_AdMonetizationRewardList[index][j].m_eTierNumber == tier && m_AdMonetizationRewardList[index][j].m_eLadderNumber == eLadders.INVALID_INDEX  && m_AdMonetizationRewardList[index][j].m_eFightNumber == fightNo)
            {
                if (m_AdMonetizationRewardList[index][j].m_Attempts <= attempt)
                {
                    return m_AdMonetizationRewardList[index][j];
                }
            }
            //ladder & fightNo = -1
            else if (m_AdMonetizationRewardList[index][j].m_eTierNumber == tier && m_AdMonetizationRewardList[index][j].m_eLadderNumber == eLadders.INVALID_INDEX && m_AdMonetizationRewardList[index][j].m_eFightNumber == eFightNumber.INVALID_INDEX)
            {
                if (m_AdMonetizationRewardList[index][j].m_Attempts <= attempt)
                {
                    return m_AdMonetizationRewardList[index][j];
                }
            }
            //fightNo = -1
            else if (m_AdMonetizationRewardList[index][j].m_eTierNumber == tier && m_AdMonetizationRewardList[index][j].m_eLadderNumber == ladder && m_AdMonetizationRewardList[index][j].m_eFightNumber == eFightNumber.INVALID_INDEX)
            {
                if (m_AdMonetizationRewardList[index][j].m_Attempts <= attempt)
                {
                    return m_AdMonetizationRewardList[index][j];
                }
            }
        }
        // Null when no row fits, including when every fitting row needs more attempts than given.
        return null;
    }

    /// <summary>
    /// Entry point taking plain ints: it casts them to the enums, finds the row, resolves its open
    /// card, and records the row as m_activeReward before returning it. The returned object is the
    /// shared table row, so any change a caller makes to it stays on that row.
    /// </summary>
    public AdmonetizationRewardStructure IsAdmonetisationRewardAvailablity(int tier, int ladder, int fightNo, int attempt)
    {
        AdmonetizationRewardStructure rewardData = CheckAdmonetisationRewardAvailablity((eTiers)tier, (eLadders)ladder, (eFightNumber)fightNo, attempt);
        if(rewardData != null)
        {
            updateRewardData(rewardData);
            m_activeReward = rewardData;
            return rewardData;
        }
        return null;
    }
    #endregion --Private methods--

}
