/*
 * Loads challenge definitions from comma-separated rows, decides whether a challenge is visible
 * and enterable, and judges which per-fight rewards a finished fight has earned. The CChallenge
 * constructor splits one row into fields and reads the challenge's fights from a per-key text file
 * through SetFights. It then parses one ChEntryCondition and four LevelBasedXp entries, and
 * computes visibility from the player's owned robots. ChEntryCondition tests its single
 * requirement against GameProgressionController's current robot list and builds localized text
 * with I2 Localization. CReward reads five-column groups from a fight row. CRewardConditions is a
 * lazily created singleton that compares FightAnalysisData statistics with each reward condition,
 * marks slots in a shared array and records them through ChallengePrefs.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// One entry requirement for a challenge, filled in by the CChallenge constructor;
/// m_eEntryConditionKey decides which of the robot fields below are actually tested and shown.
/// </summary>
public class ChEntryCondition
{
    /// <summary>
    /// eRobotCardName.none works as a wildcard in CheckForRobots and CheckForCombitionRequirement,
    /// but only when the player owns at least one robot.
    /// </summary>
    public eRobotCardName m_RobotName;
    /// <summary>
    /// Minimum rank: it is compared with &lt;=, so any owned rank whose enum value is equal or
    /// higher satisfies it.
    /// </summary>
    public eRobotRanks m_RobotRank;
    /// <summary>
    /// Minimum level, compared with &lt;= against each owned robot's CurrentLevel.
    /// </summary>
    public int m_RobotLevel;
    /// <summary>
    /// eRobotCardTypes.none is a wildcard in the category and combination checks, again only when
    /// at least one robot is owned.
    /// </summary>
    public eRobotCardTypes m_RobotCardTypes;

    public ChEntryConditionRequired m_eEntryConditionKey;
    /// <summary>
    /// Localization key of a format template; which placeholders it must contain depends on the
    /// key, e.g. COMBINATION_REQUIRED fills {0} with the robot name, {1} with the rank text and {2}
    /// with the level.
    /// </summary>
    public string m_sEntryConditionTxtId;
    public string m_sEntryConditionDescTxtId;

    //To Get entry requirement text in case required has not been completed
    public string GetEntryConditionText()
    {
        // Each case builds a secondary localization key from an enum name and inserts its
        // translation into the template: the robot name plus "_name", the card type plus "_card",
        // or the rank name lowercased plus "_text". The level is inserted as a raw number.
        switch (m_eEntryConditionKey)
        {
            case ChEntryConditionRequired.SYNERGY_REQUIRED:
                return I2.Loc.ScriptLocalization.Get(m_sEntryConditionTxtId);
            case ChEntryConditionRequired.ROBOT_REQUIRED:
                return string.Format(I2.Loc.ScriptLocalization.Get(m_sEntryConditionTxtId), I2.Loc.ScriptLocalization.Get(m_RobotName.ToString() + "_name"));
            case ChEntryConditionRequired.CATEGORY_ROBOT_REQUIRED:
                return string.Format(I2.Loc.ScriptLocalization.Get(m_sEntryConditionTxtId), I2.Loc.ScriptLocalization.Get(m_RobotCardTypes.ToString() + "_card"));
            case ChEntryConditionRequired.ROBOT_LEVEL_REQUIRED:
                return string.Format(I2.Loc.ScriptLocalization.Get(m_sEntryConditionTxtId), (m_RobotLevel));
            case ChEntryConditionRequired.ROBOT_RANK_REQUIRED:
                return string.Format(I2.Loc.ScriptLocalization.Get(m_sEntryConditionTxtId), I2.Loc.ScriptLocalization.Get(m_RobotRank.ToString().ToLower() + "_text"));
            case ChEntryConditionRequired.COMBINATION_REQUIRED:
                return string.Format(I2.Loc.ScriptLocalization.Get(m_sEntryConditionTxtId), I2.Loc.ScriptLocalization.Get(m_RobotName.ToString()+"_name"), I2.Loc.ScriptLocalization.Get(m_RobotRank.ToString().ToLower() + "_text"), (m_RobotLevel));
        }
        // A key not handled above yields null, so callers must cope with a missing text.
        return null;
    }

    public string GetEntryConditionDescText()
    {
        // Unlike GetEntryConditionText, the description is a plain localized string with no
        // placeholders filled.
        return I2.Loc.ScriptLocalization.Get(m_sEntryConditionDescTxtId);
    }

    //To check entry condition is fulfiled or not.
    //return INVALID if entry condition input is wrong.
    //return VALID if condition is fulfilled.
    public ChEntryConditionStatus CheckEntryCondition()
    {
        // Unmet synergy, robot and category requirements report GET, while unmet level, rank and
        // combination requirements report INFO. A key not listed falls through to INVALID.
        switch (m_eEntryConditionKey)
        {
            case ChEntryConditionRequired.SYNERGY_REQUIRED:
                {
                    if (ValidatePlayerSynergy())
                        return ChEntryConditionStatus.VALID;
                    else
                        return ChEntryConditionStatus.GET;
                }
            case ChEntryConditionRequired.ROBOT_REQUIRED:
                {
                    if (CheckForRobots())
                        return ChEntryConditionStatus.VALID;
                    else
                        return ChEntryConditionStatus.GET;
                }
            case ChEntryConditionRequired.CATEGORY_ROBOT_REQUIRED:
                {
                    if (CheckForRobotsCategory())
                        return ChEntryConditionStatus.VALID;
                    else
                        return ChEntryConditionStatus.GET;
                }
            case ChEntryConditionRequired.ROBOT_LEVEL_REQUIRED:
                {
                    if (CheckForRobotsLevel())
                        return ChEntryConditionStatus.VALID;
                    else
                        return ChEntryConditionStatus.INFO;
                }
            case ChEntryConditionRequired.ROBOT_RANK_REQUIRED:
                {
                    if (CheckForRank())
                        return ChEntryConditionStatus.VALID;
                    else
                        return ChEntryConditionStatus.INFO;
                }
            case ChEntryConditionRequired.COMBINATION_REQUIRED:
                {
                    if (CheckForCombitionRequirement())
                        return ChEntryConditionStatus.VALID;
                    else
                        return ChEntryConditionStatus.INFO;
                }
        }
        return ChEntryConditionStatus.INVALID;
    }

    /// <summary>
    /// Gathers the names of every owned robot, asks PassiveSkills which of them take part in a
    /// synergy, and counts owned entries (not none) that appear in that answer. Duplicate owned
    /// names are counted once each.
    /// </summary>
    private bool ValidatePlayerSynergy()
    {
       
        int count = 0; 
        List<PlayerRobotCardInfo> OwnedRobot = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList;

        List<eRobotCardName> synergy = new List<eRobotCardName>();
        synergy.Clear();
        for (int i = 0; i < OwnedRobot.Count; i++)
        {
            synergy.Add(OwnedRobot[i].m_eRobotName);
        }

        List<eRobotCardName> listSynergyRobot = PassiveSkills.Instance.GetMatchingSynergyRobots(synergy);

        for (int i = 0; i < synergy.Count; i++)
        {
            if (synergy[i] != eRobotCardName.none && listSynergyRobot.Contains(synergy[i]))
            {
                count++;
            }
        }

        // Only exactly three matches pass; for example, four matching owned robots give count 4
        // and return false.
        if (count == 3)
            return true;

        return false;

    }
    
    /// <summary>
    /// True as soon as any owned robot carries m_RobotName. Because the none wildcard is tested
    /// inside the loop, an empty robot list returns false even when the name is none.
    /// </summary>
    private bool CheckForRobots()
    {
        List<PlayerRobotCardInfo> OwnedRobot = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList;

        for (int i = 0; i < OwnedRobot.Count; i++)
        {
            if (m_RobotName == OwnedRobot[i].m_eRobotName || 
                m_RobotName == eRobotCardName.none)
            {
                return true;
            }
        }

        return false;

    }

    /// <summary>
    /// Same pattern as CheckForRobots, applied to the card type; an empty list returns false even
    /// for the none wildcard.
    /// </summary>
    private bool CheckForRobotsCategory()
    {
        List<PlayerRobotCardInfo> OwnedRobot = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList;

        for (int i = 0; i < OwnedRobot.Count; i++)
        {
            if (m_RobotCardTypes == OwnedRobot[i].RobotCardType || 
                m_RobotCardTypes == eRobotCardTypes.none)
            {
                return true;
            }
        }

        return false;

    }

    /// <summary>
    /// Passes when any single owned robot has a rank at or above m_RobotRank by enum order; an
    /// empty list returns false.
    /// </summary>
    private bool CheckForRank()
    {
        List<PlayerRobotCardInfo> OwnedRobot = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList;

        for (int i = 0; i < OwnedRobot.Count; i++)
        {
            if (m_RobotRank <= (OwnedRobot[i].RobotRank))
            {
               return true;
            }
        }

        return false;

    }

    /// <summary>
    /// Passes when any owned robot's CurrentLevel is at least m_RobotLevel; with m_RobotLevel 5,
    /// one robot at level 5 is enough.
    /// </summary>
    private bool CheckForRobotsLevel()
    {
        List<PlayerRobotCardInfo> OwnedRobot = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList;

        for (int i = 0; i < OwnedRobot.Count; i++)
        {
            if (m_RobotLevel <= OwnedRobot[i].CurrentLevel)
            {
                return true;
            }
        }

        return false;

    }

    /// <summary>
    /// All four tests must hold on the same robot. If robot A has the right name but level 2, and
    /// robot B has level 9, a requirement of that name at level 5 still fails.
    /// </summary>
    private bool CheckForCombitionRequirement()
    {
        List<PlayerRobotCardInfo> OwnedRobot = GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList;
        for (int i = 0; i < OwnedRobot.Count; i++)
        {
            if (m_RobotName == OwnedRobot[i].m_eRobotName || m_RobotName == eRobotCardName.none)
            {
                if (m_RobotCardTypes == OwnedRobot[i].RobotCardType || m_RobotCardTypes == eRobotCardTypes.none)
                {
                    if (m_RobotRank <= (OwnedRobot[i].RobotRank))
                    {
                        if (m_RobotLevel <= OwnedRobot[i].CurrentLevel)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }
}

/// <summary>
/// One challenge built from a single data row, together with the fights read from its own file.
/// </summary>
public class CChallenge
{
	public string m_skey;
	public string m_sCategoryBelongTo;
	/// <summary>
	/// Stored zero-based: a group value of 1 in the row becomes 0.
	/// </summary>
	public int m_iGroup;
	/// <summary>
	/// Holds an eRobotCardName name that CheckVisibility parses; "none" makes the challenge always
	/// visible.
	/// </summary>
	public string m_sVisibilityCondition;
	public string m_sChallengeNameTxtId;

	public List<CFight> m_fights = new List<CFight>();

    public string m_sNewTag;
    public List<ChEntryCondition> m_ChEntryConditions = new List<ChEntryCondition>();

    public string m_sStartTime;
    public string m_sVisibilityTime;
    public string m_sEndTime;
    public List<LevelBasedXp> m_ListLevelBasedXpInfo;

    private bool isEnrtyAllowed;
    private bool isVisible;

	/// <summary>
	/// Assigned only as a side effect of GetRemainingTime, so it stays at its default until that
	/// method has run.
	/// </summary>
	public eChallangeState m_state;//permanent ,active, inactive , expired

	/// <summary>
	/// Only data[0] is used: it is split again on commas, and indices 0 to 19 are read. Column 0 is
	/// the key, 1 the category, 2 the group, 3 the visibility, 4 the name id and 5 the new tag.
	/// Columns 6 to 12 hold the entry condition, 13 to 15 the times and 16 to 19 the level XP. A
	/// short row throws an index error, and an unknown enum name throws from Enum.Parse.
	/// </summary>
	public CChallenge(string[] data)
    {
		data = Globals.Split (data[0], ',', true);
		// The uppercased key also names the fight file, so it must be set before SetFights runs.
		m_skey = data[0].ToUpper().Trim();
		m_sCategoryBelongTo = data[1].ToUpper().Trim();
		m_iGroup = Globals.ConvertToInt(data[2].Trim())-1;
		m_sVisibilityCondition = data[3].Trim();

        // Must follow the m_skey assignment, because SetFights builds the path
        // "challenges/<key>.txt" from it.
        SetFights();

        m_sStartTime = data[13].Trim();
        m_sEndTime = data[14].Trim();
        m_sVisibilityTime = data[15].Trim();

        // Commas separate fields in the row, so times are written with '-' inside the date and '|'
        // between date and time. They are converted here, e.g. the pattern yyyy-MM-dd|HH:mm
        // becomes yyyy/MM/dd HH:mm.
        m_sStartTime = m_sStartTime.Replace('-', '/');
        m_sStartTime = m_sStartTime.Replace('|', ' ');

        m_sEndTime = m_sEndTime.Replace('-', '/');
        m_sEndTime = m_sEndTime.Replace('|', ' ');

        m_sVisibilityTime = m_sVisibilityTime.Replace('-', '/');
        m_sVisibilityTime = m_sVisibilityTime.Replace('|', ' ');

        m_sChallengeNameTxtId = data[4].Trim();

        m_sNewTag = data[5].Trim();
        /*********Entry Conditions ************/

        ChEntryCondition entryCondition1 = new ChEntryCondition();

        // Only one entry condition is read per row, even though the field is a list.
        entryCondition1.m_eEntryConditionKey = (ChEntryConditionRequired)Enum.Parse(typeof(ChEntryConditionRequired), data[6].Trim());
        entryCondition1.m_RobotName = (eRobotCardName)Enum.Parse(typeof(eRobotCardName), data[7].Trim());
        entryCondition1.m_RobotRank = (eRobotRanks)Enum.Parse(typeof(eRobotRanks), data[8].Trim());
        entryCondition1.m_RobotCardTypes = (eRobotCardTypes)Enum.Parse(typeof(eRobotCardTypes), data[9].Trim());
        entryCondition1.m_RobotLevel = Globals.ConvertToInt(data[10].Trim());
        entryCondition1.m_sEntryConditionTxtId = data[11].Trim();
        entryCondition1.m_sEntryConditionDescTxtId = data[12].Trim();

        m_ChEntryConditions.Add(entryCondition1);

        m_ListLevelBasedXpInfo = new List<LevelBasedXp>();
       
        // Inside a field, '|' stands in for the commas that would otherwise split the row; they
        // are restored before the text reaches LevelBasedXp.
        string levelData1 = data[16].Replace('|', ',');
        string levelData2 = data[17].Replace('|', ',');
        string levelData3 = data[18].Replace('|', ',');
        string levelData4 = data[19].Replace('|', ',');

        LevelBasedXp levelXp1 = new LevelBasedXp(levelData1);
        LevelBasedXp levelXp2 = new LevelBasedXp(levelData2);
        LevelBasedXp levelXp3 = new LevelBasedXp(levelData3);
        LevelBasedXp levelXp4 = new LevelBasedXp(levelData4);

        m_ListLevelBasedXpInfo.Add(levelXp1);
        m_ListLevelBasedXpInfo.Add(levelXp2);
        m_ListLevelBasedXpInfo.Add(levelXp3);
        m_ListLevelBasedXpInfo.Add(levelXp4);
        // Visibility is computed once here from the robots owned at construction time. It only
        // changes if CheckVisibility is called again and its result assigned.
        IsVisible = CheckVisibility();

    }
    /// <summary>
    /// The inner loop adds one per reward, so the result is the sum of m_iNoOfRewards over all
    /// fights; fights with 2 and 3 rewards give 5, and a count of zero or less adds nothing.
    /// </summary>
    public int GetRewardsCount(){
		int count = 0;
		for (int i = 0; i < m_fights.Count; i++) {
			for(int j=0; j < m_fights[i].m_iNoOfRewards; j++){
				count += 1;
			}
		}
		return count;
	}

    /// <summary>
    /// A stored flag with no logic of its own; nothing in this class sets it.
    /// </summary>
    public bool IsEnrtyAllowed
    {
        get
        {
            return isEnrtyAllowed;
        }
        set
        {
            isEnrtyAllowed = value;
        }
    }

    public bool IsVisible
    {
        get
        {
            return isVisible;
        }
        set
        {
            isVisible = value;
        }
    }

    /// <summary>
    /// Visible when the parsed name is none, otherwise only when the player owns that robot. The
    /// string is parsed twice, and an unknown name throws.
    /// </summary>
    public bool CheckVisibility()
    {
        if ((eRobotCardName)Enum.Parse(typeof(eRobotCardName), m_sVisibilityCondition) == eRobotCardName.none)
            return true;
        
        if (GameProgressionController.Instance.OwnedRobotCardNameList.Contains((eRobotCardName)Enum.Parse(typeof(eRobotCardName), m_sVisibilityCondition)))
        {
            return true;
        }
        return false;
    }
	public int NoOfFights(){
		return m_fights.Count;
	}

	/// <summary>
	/// Skips element 0 of the file data. For each later element it keeps the text before the first
	/// newline, splits it on commas and builds a CFight. It stops at the first element whose first
	/// field is empty.
	/// </summary>
	public void SetFights(){
        string[] data = Utility.GetFileData ("challenges/" + m_skey + ".txt" , false);
		for (int i = 1; i < data.Length; i++) {
			string[] lineParts = Globals.Split(data[i],  '\n', true);
			string[] fightFields = Globals.Split(lineParts[0], ',', true);
			if(fightFields[0] == string.Empty){
				break;
			}
			CFight fight = new CFight (fightFields);
			m_fights.Add (fight);
		}
	}

    /// <summary>
    /// Checks run in a fixed order. Any "NA" time gives ALWAYS_ACTIVE with empty text; a past end
    /// time gives EXPIRED. A running challenge gives ACTIVE with time until the end; a reached
    /// visibility time gives INACTIVE with time until the start.
    /// </summary>
    public string GetRemainingTime()
    {
       
        string time = string.Empty;

        if (m_sEndTime == "NA" || m_sStartTime == "NA" || m_sVisibilityTime == "NA")
        {
            m_state = eChallangeState.ALWAYS_ACTIVE;
            time = string.Empty;
        }
        else if (TimeUtility.Instance.IsItPast(m_sEndTime))
        {
            m_state = eChallangeState.EXPIRED;
            // This fixed text has four fields, which differs from what GetTimeFormat produces.
            time = "00:00:00:00";
        }
        else
        {
            if (TimeUtility.Instance.IsCurrentlyRunning(m_sStartTime, m_sEndTime))
            {
                m_state = eChallangeState.ACTIVE;
                TimeSpan remainingTime = TimeUtility.Instance.GetRemainingTime(m_sEndTime);
                time = GetTimeFormat(remainingTime);
            }
            else
            {
                // When the start lies ahead and the visibility time is not yet reached, m_state
                // keeps its previous value and an empty string is returned.
                if (TimeUtility.Instance.isFutureChallengeVisible(m_sVisibilityTime))
                {
                    m_state = eChallangeState.INACTIVE;
                    TimeSpan remainingTime = TimeUtility.Instance.GetRemainingTime(m_sStartTime);
                    time = GetTimeFormat(remainingTime);
                }
            }
        }

        return time;
    }

    /// <summary>
    /// Leading zero units are dropped: 1 day 2 h 3 m 4 s gives "01d:02h:03m:04s", 0 days 2 h 3 m 4
    /// s gives "02h:03m:04s", and 0 days 0 h 5 m 7 s gives "05m:07s". Zero hours are still shown
    /// when days are nonzero.
    /// </summary>
    private string GetTimeFormat(TimeSpan t)
    {
        string time = string.Format("{0:D2}d:{1:D2}h:{2:D2}m:{3:D2}s", t.Days, t.Hours, t.Minutes, t.Seconds);

        if (t.Days == 0)
        {
            time = string.Format("{0:D2}h:{1:D2}m:{2:D2}s", t.Hours, t.Minutes, t.Seconds);
            if (t.Hours == 0)
            {
                time = string.Format("{0:D2}m:{1:D2}s", t.Minutes, t.Seconds);
            }
        }
        return time;
    }

    public string GetChallengeNameText()
    {
        return I2.Loc.ScriptLocalization.Get(this.m_sChallengeNameTxtId);
    }
}
/// <summary>
/// One reward of a fight, read from five consecutive columns of the fight row.
/// </summary>
public class CReward
{
    public eRewardConditions m_eCondition;
    public string m_sRewardTextId;
    /// <summary>
    /// Either "NA", a single value, or two values joined by '-', such as "SP1-3" for
    /// USE_SPECIAL_X_Y_TIMES.
    /// </summary>
    public string m_sConditionValue;

    public eRewardTypes m_eRewardType;
    public string m_sRewardValue;

    /// <summary>
    /// Reward n reads columns n*5+4 to n*5+8: reward 0 uses columns 4 to 8, reward 1 uses 9 to 13
    /// and reward 2 uses 14 to 18. Columns 0 to 3 are not read here.
    /// </summary>
    public CReward(string [] data, int rewardNo)
    {
        m_eCondition = (eRewardConditions)Enum.Parse(typeof(eRewardConditions), data[(rewardNo) * 5 + 4].Trim());
        m_sRewardTextId = data[(rewardNo) * 5 + 5].Trim();
        m_sConditionValue = data[(rewardNo) * 5 + 6].Trim();

        m_eRewardType = (eRewardTypes)Enum.Parse(typeof(eRewardTypes), data[(rewardNo) * 5 + 7].Trim());
        m_sRewardValue = data[(rewardNo) * 5 + 8].Trim();
    }

    /// <summary>
    /// "NA" returns the plain localized text. One '-'-separated part fills {0} and two parts fill
    /// {0} and {1}; three or more parts return null.
    /// </summary>
    public string GetRewardText()
    {
        if (Globals.Equals(m_sConditionValue, "NA"))            
        {
            return I2.Loc.ScriptLocalization.Get(m_sRewardTextId);
        }

        string[] values = Globals.Split(m_sConditionValue, '-',true);

        if (values.Length == 1)
        {
            return (string.Format(I2.Loc.ScriptLocalization.Get(m_sRewardTextId), values[0]));
        }
        else
        {
            if (values.Length == 2)
            {
                return (string.Format(I2.Loc.ScriptLocalization.Get(m_sRewardTextId), values[0], values[1]));
            }
        }
        return null;
    }
}
/// <summary>
/// Singleton created on first access to Instance; it holds the reward results of the current
/// challenge fight.
/// </summary>
public class CRewardConditions
{
    #region singleton
    static CRewardConditions instance;
    public static CRewardConditions Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CRewardConditions();
            }
            return instance;
        }
    }
    #endregion
    /// <summary>
    /// Slot i matches reward i of the current fight. Slots are only ever set to true during
    /// checking, so they keep earlier results until ResetReward clears them.
    /// </summary>
    public bool[] m_RewardCompleted = new bool[3];

    public bool[] m_PreviousRewardCompleted = new bool[3];

    /// <summary>
    /// Clears only m_RewardCompleted. It must run before a new fight is checked, because
    /// checkRewardConditions never sets a slot back to false.
    /// </summary>
    public void ResetReward()
    {
        for (int i = 0; i < m_RewardCompleted.Length; i++)
        {
            m_RewardCompleted[i] = false;
        }
    }

    /// <summary>
    /// Outside CHALLENGES mode the array is returned untouched. Otherwise it reads the active
    /// challenge, the selected fight index and that fight's data from Categories. Each reward's
    /// condition is then compared with FightAnalysisData, and every slot found true is recorded in
    /// ChallengePrefs.
    /// </summary>
    public bool[] checkRewardConditions()
    {
        if (Globals.CurrentGameMode != eGameModes.CHALLENGES)
        {
            return m_RewardCompleted;
        }

        CChallenge challenge = Categories.Instance.GetActiveChallengeData();
        int fightIndex = Categories.Instance.m_iCurrentSelectedFight;
        CFight fight = Categories.Instance.GetChallengeCurrentFightData();
        for (int i = 0; i < fight.m_rewards.Count;i++ )
        {
            // Rewards already won earlier are skipped and their slot is left as it is, so after a
            // reset the array reports only rewards newly earned in this fight.
            if (ChallengePrefs.HasPlayerWonRewardFor(challenge.m_skey, fightIndex, i))
                continue;

            if (fight.m_rewards[i].m_eCondition == eRewardConditions.WIN_FIGHT)
            {
                if (FightAnalysisData.Instance.IsPlayerWon())
                {
                    m_RewardCompleted[i] = true;
                }
            }
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.NO_DAMAGE)
            {
                if (FightAnalysisData.Instance.IsNoDamageTaken())
                {
                    m_RewardCompleted[i] = true;
                }
            } 
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.BLOCK_X_TIMES)
            {
                // At-least thresholds use >=: a value of "5" is met by five or more blocks.
                if (FightAnalysisData.Instance.GetTotalBlocked() >= Globals.ConvertToInt(fight.m_rewards[i].m_sConditionValue))
                {
                    m_RewardCompleted[i] = true;
                }
            }
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.BLOCK_X_TIMES_SUCCESSFULLY)
            {
                if (FightAnalysisData.Instance.GetTotalSuccessfullyBlocked() >= Globals.ConvertToInt(fight.m_rewards[i].m_sConditionValue))
                {
                    m_RewardCompleted[i] = true;
                }
            }
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.USE_HEAVY_ATTACK_FINISH_OPP)
            {
                if (FightAnalysisData.Instance.IsHeavyAttackUsedToFinishOpp())
                {
                    m_RewardCompleted[i] = true;
                }
            }
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.USE_HEAVY_ATTACK_MAX_X)
            {
                // MAX conditions use <=: a value of "2" is met by 0, 1 or 2 heavy attacks, so a
                // fight with no heavy attack also passes.
                if (FightAnalysisData.Instance.GetTotalHeavyAttackUsed() <= Globals.ConvertToInt(fight.m_rewards[i].m_sConditionValue))
                {
                    m_RewardCompleted[i] = true;
                }
            }
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.USE_HEAVY_ATTACK_MIN_X)
            {
                if (FightAnalysisData.Instance.GetTotalHeavyAttackUsed() >= Globals.ConvertToInt(fight.m_rewards[i].m_sConditionValue))
                {
                    m_RewardCompleted[i] = true;
                }
            }
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.USE_LIGHT_ATTACK_FINISH_OPP)
            {
                if (FightAnalysisData.Instance.IsLightAttackUsedToFinishOpp())
                {
                    m_RewardCompleted[i] = true;
                }
            }
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.USE_LIGHT_ATTACK_MAX_X)
            {
                if (FightAnalysisData.Instance.GetTotalLightAttackUsed() <= Globals.ConvertToInt(fight.m_rewards[i].m_sConditionValue))
                {
                    m_RewardCompleted[i] = true;
                }
            }
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.USE_LIGHT_ATTACK_MIN_X)
            {
                if (FightAnalysisData.Instance.GetTotalLightAttackUsed() >= Globals.ConvertToInt(fight.m_rewards[i].m_sConditionValue))
                {
                    m_RewardCompleted[i] = true;
                }
            }
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.MISS_OPP_X_USING_HEAVY_ATTACK)
            {
                if (FightAnalysisData.Instance.GetTotalHeavyMissed() >= Globals.ConvertToInt(fight.m_rewards[i].m_sConditionValue))
                {
                    m_RewardCompleted[i] = true;
                }
            }
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.MISS_OPP_X_USING_LIGHT_ATTACK)
            {
                if (FightAnalysisData.Instance.GetTotalLightMissed() >= Globals.ConvertToInt(fight.m_rewards[i].m_sConditionValue))
                {
                    m_RewardCompleted[i] = true;
                }
            }
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.WIN_FIGHT_IN_X_SECONDS)
            {
                // Needs both a win and a fight time no greater than the integer number of seconds
                // in the value.
                if (FightAnalysisData.Instance.IsPlayerWon() && FightAnalysisData.Instance.m_fFightTime <= Globals.ConvertToInt(fight.m_rewards[i].m_sConditionValue))
                {
                    m_RewardCompleted[i] = true;
                }
            }
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.USE_SPECIAL_X_Y_TIMES)
            {
                // The value names a special move and a count, e.g. "SP1-3" means special move one
                // performed at least three times. The prefix is matched case-insensitively, an
                // unknown prefix leaves the slot unchanged, and a missing count throws.
                string[] val = (Globals.Split(fight.m_rewards[i].m_sConditionValue, '-', true));
                string sp = val[0];

                if (sp.ToUpper() == "SP1")
                {
                    if (FightAnalysisData.Instance.GetSpecialMoveOnePerformed() >= (Globals.ConvertToInt(val[1].Trim())))
                    {
                        m_RewardCompleted[i] = true;
                    }
                }
                else if (sp.ToUpper() == "SP2")
                {
                    if (FightAnalysisData.Instance.GetSpecialMoveTwoPerformed() >= (Globals.ConvertToInt(val[1].Trim())))
                    {
                        m_RewardCompleted[i] = true;
                    }
                }
                else if (sp.ToUpper() == "SP3")
                {
                    if (FightAnalysisData.Instance.GetSpecialMoveThreePerformed() >= (Globals.ConvertToInt(val[1].Trim())))
                    {
                        m_RewardCompleted[i] = true;
                    }
                }
            }
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.USE_SPECIAL_MOVE_X_FINISH_OPP)
            {
                // Here the value is the move name alone, e.g. "SP2", with no count.
                if (fight.m_rewards[i].m_sConditionValue .ToUpper() == "SP1")
                {
                    if (FightAnalysisData.Instance.IsSpecialOneUsedFinishOpp())
                    {
                        m_RewardCompleted[i] = true;
                    }
                }
                else if (fight.m_rewards[i].m_sConditionValue.ToUpper() == "SP2")
                {
                    if (FightAnalysisData.Instance.IsSpecialTwoUsedFinishOpp())
                    {
                        m_RewardCompleted[i] = true;
                    }
                }
                else if (fight.m_rewards[i].m_sConditionValue.ToUpper() == "SP3")
                {
                    if (FightAnalysisData.Instance.IsSpecialThreeUsedFinishOpp())
                    {
                        m_RewardCompleted[i] = true;
                    }
                }
            }
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.FIGHT_WITHOUT_SPECIAL)
            {
                if (FightAnalysisData.Instance.IsFightWithoutSpecial())
                {
                    m_RewardCompleted[i] = true;
                }
            }
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.SURVIVE_X_SECONDS)
            {
                // No win is required; only the fight time is compared with the value.
                if (FightAnalysisData.Instance.m_fFightTime >= Globals.ConvertToInt(fight.m_rewards[i].m_sConditionValue))
                {
                    m_RewardCompleted[i] = true;
                }
            }
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.DEFEAT_OPP_WITH_X_HP)
            {
                // The value is parsed as a float, and FightAnalysisData decides how it compares
                // with the player's remaining health.
                if (FightAnalysisData.Instance.IsPlayerHealthRemainingSatisfy(Globals.ConvertToFloat(fight.m_rewards[i].m_sConditionValue)))
                {
                    m_RewardCompleted[i] = true;
                }
            }
            else if (fight.m_rewards[i].m_eCondition == eRewardConditions.USE_SPECIAL_X_OPP_Y_HP_Remaining)
            {
                // SP1, SP2 and SP3 map to move indices 0, 1 and 2, passed with the health figure
                // after the '-'.
                string[] val = (Globals.Split(fight.m_rewards[i].m_sConditionValue, '-', true));
                string sp = val[0];

                if (sp.ToUpper() == "SP1")
                {
                    if (FightAnalysisData.Instance.IsOppHealthRemainingSPSatisfy(Globals.ConvertToInt(val[1].Trim()), 0))
                    {
                        m_RewardCompleted[i] = true;
                    }
                }
                else if (sp.ToUpper() == "SP2")
                {
                    if (FightAnalysisData.Instance.IsOppHealthRemainingSPSatisfy(Globals.ConvertToInt(val[1].Trim()), 1))
                    {
                        m_RewardCompleted[i] = true;
                    }
                }
                else if (sp.ToUpper() == "SP3")
                {
                    if (FightAnalysisData.Instance.IsOppHealthRemainingSPSatisfy(Globals.ConvertToInt(val[1].Trim()), 2))
                    {
                        m_RewardCompleted[i] = true;
                    }
                }
            }

            // Recording the win lets the HasPlayerWonRewardFor check skip this reward on later
            // fights of the same challenge.
            if (m_RewardCompleted[i])
            {
                ChallengePrefs.ModifyChFtRecord(challenge.m_skey,fightIndex,i);
            }
        }



        return m_RewardCompleted;
    }

    /// <summary>
    /// Counts true slots in the singleton's array; for example [true, false, true] gives 2.
    /// </summary>
    public int RewardRecievedCount()
    {
        int count = 0;
        for (int i = 0; i < Instance.m_RewardCompleted.Length; i++)
        {
            if (Instance.m_RewardCompleted[i])
            {
                count++;
            }
        }
        return count;
    }
}
