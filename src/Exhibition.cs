/*
 * Holds one exhibition tied to a server timer id: two robots, a level fraction, a tier, a reward,
 * a prepone cost, an arena and a state. The usual path is ReadyForPrepone or Fight, then
 * Intransit, Claim and Completed. Each state change is saved to ObscuredPrefs under
 * "Exhibition_<timerId>" as a "!!!"-separated string, and reaching Completed deletes that key
 * instead. The static Set methods perform the allowed transitions and raise the static events that
 * DailyExhibitionSystem listens to. Both constructors build RobotCardInfo objects levelled from
 * the stored fraction.
 */
using System;
using UnityEngine;
using ZalreLia;
using SecureData;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;

public class Exhibition
{
    #region Private Variables

    /// <summary>
    /// -1 means unset, and SaveToPrefs, LoadFromPrefs and GetExhibition all skip that value.
    /// </summary>
    private long timerId = -1;
    /// <summary>
    /// Starts as None; a change away from None does not raise OnExhibitionStateChangedEvent.
    /// </summary>
    private ExhibitionState state = ExhibitionState.None;
    private eTiers difficulty = eTiers.INVALID_INDEX;
    private eRobotCardName player = eRobotCardName.none;
    private eRobotCardName opponent = eRobotCardName.none;
    private eArena arena;

    private int reward;
    /// <summary>
    /// Prepone cost captured when the exhibition was created.
    /// </summary>
    private int prepone;
    
    private float levelPerc;

    /// <summary>
    /// Built by PrepareRobotCardInfo; IsValid requires both.
    /// </summary>
    private RobotCardInfo playerCardInfo;
    private RobotCardInfo opponentCardInfo;
    
    #endregion

    #region Enumeration

    /// <summary>
    /// The integer values are stored in the saved string, so renumbering them changes how existing
    /// records load. Quests shares the value 0, so it reads back as ReadyForPrepone.
    /// </summary>
    public enum ExhibitionState
    {
        None = -1,
        ReadyForPrepone = 0,
        Fight = 1,
        Intransit = 2,
        Claim = 3,
        Completed = 4,
        Quests = ReadyForPrepone
    }

    #endregion

    #region EventHandlers

    public static event Action<Exhibition> OnExhibitionStateChangedEvent;

    public static event Action<Exhibition> OnExhibitionClaimEvent;
    public static event Action<Exhibition> OnExhibitionIntransitEvent;
    public static event Action<Exhibition> OnExhibitionCanceledEvent;

    #endregion

    #region PublicFunctions

    /// <summary>
    /// Restores an exhibition from prefs; if no record exists, the fields keep their defaults and
    /// both robots stay none.
    /// </summary>
    public Exhibition(long tmrId)
    {
        timerId = tmrId;
        LoadFromPrefs();
        PrepareRobotCardInfo();
    }
    
    /// <summary>
    /// Creates a new exhibition and saves it immediately under its timer id.
    /// </summary>
    public Exhibition(long tmrId, eRobotCardName plyr, eRobotCardName oppn, 
                      float lvlPerc, eTiers diff, int rwd, int pre, ExhibitionState initialState)
    {
        timerId = tmrId;
        state = initialState;
        player = plyr;
        opponent = oppn;
        levelPerc = lvlPerc;
        difficulty = diff;
        reward = rwd;
        prepone = pre;
        eArena[] arenaArr = {eArena.temple_ruined, eArena.garage_arena, eArena.hoover_dam, eArena.asian_palace,
                            eArena.rooftop, eArena.aircraft_carrier, eArena.iron_factory, eArena.subway, eArena.dojo};
        // Random.Range with int arguments excludes the upper bound, so any of the nine arenas can
        // be chosen.
        arena = arenaArr[UnityEngine.Random.Range(0, arenaArr.Length)];
        SaveToPrefs();
        PrepareRobotCardInfo();
    }
    
    /// <summary>
    /// The finalizer runs at an arbitrary time on another thread, possibly after another copy has
    /// completed the record, so it does not save: every change is saved when it is made.
    /// </summary>
    ~Exhibition()
    {
        Clear();
    }
    #endregion

    #region GetterSetters

    /// <summary>
    /// Setting the same value does nothing. Otherwise the new state is saved, and reaching
    /// Completed then deletes the key, since SaveToPrefs skips Completed. After that comes the log
    /// and the change event.
    /// </summary>
    public ExhibitionState State
    {
        get
        {
            return state;
        }
        set
        {
            if(state != value)
            {
                ExhibitionState oldState = state;
                state = value;
                SaveToPrefs();
                if(state == ExhibitionState.Completed)
                {
                    Reset();
                }
                if(DailyExhibitionSystem.bShowLogs)
                {
                    Utility.DEBUG_LOG("### DE State " + state + " timerId " + timerId, "#FFFFFF");
                }
                
                if(oldState != ExhibitionState.None)
                {
                    if(OnExhibitionStateChangedEvent != null)
                    {
                        OnExhibitionStateChangedEvent(this);
                    }
                }
            }
        }
    }

    public bool IsWaitingForClaim
    {
        get
        {
            return (state == ExhibitionState.Claim);
        }
    }

    public bool IsOver
    {
        get
        {
            return (state == ExhibitionState.Completed);
        }
    }
    /// <summary>
    /// Both are aliases of IsOver, so a completed exhibition always counts as claimed.
    /// </summary>
    public bool IsCompleted { get { return IsOver; } }
    public bool IsRewardClaimed { get { return IsOver; } }

    public bool IsInTransit
    {
        get
        {
            return (state == ExhibitionState.Intransit);
        }
    }

    public bool IsActive
    {
        get
        {
            return (state == ExhibitionState.Fight);
        }
    }

    public bool IsInPrepone
    {
        get
        {
            return (state == ExhibitionState.ReadyForPrepone);
        }
    }
    
    public int Reward
    {
        get
        {
            return reward;
        }
    }

    public int Prepone
    {
        get
        {
            return prepone;
        }
    }

    public long TimerId
    {
        get
        {
            return timerId;
        }
    }

    public eTiers TierDifficulty
    {
        get
        {
            return difficulty;
        }
    }

    public eArena Arena
    {
        get
        {
            return arena;
        }
    }

    public bool IsValid
    {
        get
        {
            return (playerCardInfo != null && opponentCardInfo != null);
        }
    }

    public RobotCardInfo PlayerCardInfo
    {
        get
        {
            return playerCardInfo;
        }
    }
    
    public RobotCardInfo OpponentCardInfo
    {
        get
        {
            return opponentCardInfo;
        }
    }
    #endregion

    #region Misc

    /// <summary>
    /// A completed exhibition is never written, so its record does not come back after Reset.
    /// </summary>
    public void SaveToPrefs()
    {
        if(timerId != -1 && state != ExhibitionState.Completed)
        {
            ObscuredString key = "Exhibition_" + timerId;
            ObscuredString data = ToString();

            if (data != null)
            {
                ObscuredPrefs.SetString(key, data);
            }
        }
    }

    /// <summary>
    /// Returns true only when a record exists and Load accepts it.
    /// </summary>
    public bool LoadFromPrefs()
    {
        if(timerId != -1)
        {
            ObscuredString key = "Exhibition_" + timerId;
            if(ObscuredPrefs.HasKey(key) == true)
            {
                ObscuredString dataStr = ObscuredPrefs.GetString(key);
                return Load(dataStr);
            }
        }
        return false;
    }
    
    /// <summary>
    /// Fields are read in the same order ToString writes them. For example, a string starting
    /// "42!!!1!!!" gives timer id 42 and state Fight.
    /// </summary>
    private bool Load(ObscuredString dataStr)
    {
        if(string.IsNullOrEmpty(dataStr) == false)
        {
            // Split needs a string array to use the three-character "!!!" separator.
            string[] splitArray = new string[]{"!!!"};
            string[] dataArray = ((string)dataStr).Split(splitArray, StringSplitOptions.None);
            if(dataArray != null && dataArray.Length > 1)
            {
                int counter = 0;
                timerId = Convert.ToInt64(dataArray[counter++].Trim());
                state = (ExhibitionState)Convert.ToInt32(dataArray[counter++].Trim());
                player = (eRobotCardName)Convert.ToInt32(dataArray[counter++].Trim());
                opponent = (eRobotCardName)Convert.ToInt32(dataArray[counter++].Trim());
                levelPerc = Convert.ToSingle(dataArray[counter++].Trim());
                difficulty = (eTiers)Convert.ToInt32(dataArray[counter++].Trim());
                reward = Convert.ToInt32(dataArray[counter++].Trim());
                prepone = Convert.ToInt32(dataArray[counter++].Trim());
                arena = (eArena)Convert.ToInt32(dataArray[counter++].Trim());
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Declared with new, so this overload is used only through an Exhibition-typed reference, not
    /// through object.
    /// </summary>
    public new ObscuredString ToString()
    {
        ObscuredString data = null;
        // For example, timer 42, Fight, robots 5 and 9, 0.7, tier 4, reward 1000, prepone 5 and
        // arena 2 give "42!!!1!!!5!!!9!!!0.7!!!4!!!1000!!!5!!!2".
        data = string.Format("{0}!!!{1}!!!{2}!!!{3}!!!{4}!!!{5}!!!{6}!!!{7}!!!{8}", 
                             timerId,
                             (int)state,
                             (int)player,
                             (int)opponent,
                             levelPerc,
                             (int)difficulty,
                             reward,
                             prepone,
                             (int)arena);   
        
        if(data != null)
        {
            return data;
        }
        return string.Empty;
    }
    
    /// <summary>
    /// Returns an in-transit exhibition to Fight; any other state is left unchanged and no event is
    /// raised.
    /// </summary>
    public static void SetExhibitionCancel(Exhibition e)
    {
        if(e.IsInTransit)
        {
            e.State = ExhibitionState.Fight;
            if(OnExhibitionCanceledEvent != null)
            {
                OnExhibitionCanceledEvent(e);
            }
        }
    }
    /// <summary>
    /// Only a Fight exhibition can enter transit.
    /// </summary>
    public static void SetExhibitionInTransist(Exhibition e)
    {
        if(e.IsActive)
        {
            e.State = ExhibitionState.Intransit;
            if(OnExhibitionIntransitEvent != null)
            {
                OnExhibitionIntransitEvent(e);
            }
        }
    }
    
    /// <summary>
    /// Only an in-transit exhibition can move to Claim, and DailyExhibitionSystem hears it through
    /// OnExhibitionClaimEvent.
    /// </summary>
    public static void SetExhibitionUnderClaim(Exhibition e)
    {
        if(e.IsInTransit)
        {
            e.State = ExhibitionState.Claim;
            if(OnExhibitionClaimEvent != null)
            {
                OnExhibitionClaimEvent(e);
            }
        }
    }
    
    /// <summary>
    /// Rebuilds an unfinished exhibition from its saved record. A record stored as Completed has
    /// its key deleted and yields null, as does a missing one.
    /// </summary>
    public static Exhibition GetExhibition(long timerId)
    {
        if(timerId != -1)
        {
            bool isExists = false;
            ObscuredString key = "Exhibition_" + timerId;
            isExists = ObscuredPrefs.HasKey(key);
            if(isExists)
            {
                Exhibition e = new Exhibition(timerId);
                if(e != null)
                {
                    if(e.state != ExhibitionState.Completed)
                    {
                        return e;
                    }
                    else
                    {
                        e.Reset();
                        e = null;
                    }
                }
            }
        }
        return null;
    }
    
    /// <summary>
    /// Each robot's level is (int)(MaxlevelUp × levelPerc), so a max of 30 with 0.5 gives 15. Rank
    /// is set from zero promotions, all three special powers are unlocked at damage level 1, and
    /// both AI tags are NORMAL.
    /// </summary>
    private void PrepareRobotCardInfo()
    {
        if (playerCardInfo == null)
        {
            playerCardInfo = new RobotCardInfo(player.ToString(), true);
        }
        if (opponentCardInfo == null)
        {
            opponentCardInfo = new RobotCardInfo(opponent.ToString(), true);
        }

        APS aps = null;
        if (playerCardInfo != null)
        {
            playerCardInfo.CurrentLevel = (int)(playerCardInfo.MaxlevelUp*levelPerc);
            playerCardInfo.NoOfPromotionsDone = 0;
            playerCardInfo.RobotRank = (eRobotRanks)playerCardInfo.NoOfPromotionsDone;
            // APS is looked up for the player's robot, level and rank.
            aps = GameCalculation.Instance.GetAPS(playerCardInfo.m_eRobotName, playerCardInfo.CurrentLevel, playerCardInfo.RobotRank);
            playerCardInfo.SetInitialAPS(aps);
            playerCardInfo.m_objSpecialPower.MaxSPUnlockLevel = eSpecialPowerType.SP_3;
            playerCardInfo.m_objSpecialPower.SpecialPowerInfoList[0].DamageLevel = 1;
            playerCardInfo.m_objSpecialPower.SpecialPowerInfoList[1].DamageLevel = 1;
            playerCardInfo.m_objSpecialPower.SpecialPowerInfoList[2].DamageLevel = 1;
            playerCardInfo.m_tagTypeInitial = AITaggingController.AI_Type.NORMAL;
            playerCardInfo.m_tagTypeAfter = AITaggingController.AI_Type.NORMAL;
        }
        if (opponentCardInfo != null)
        {
            opponentCardInfo.CurrentLevel = (int)(opponentCardInfo.MaxlevelUp*levelPerc);
            opponentCardInfo.NoOfPromotionsDone = 0;
            opponentCardInfo.RobotRank = (eRobotRanks)opponentCardInfo.NoOfPromotionsDone;
            opponentCardInfo.SetInitialAPS(aps);
            opponentCardInfo.m_objSpecialPower.MaxSPUnlockLevel = eSpecialPowerType.SP_3;
            opponentCardInfo.m_objSpecialPower.SpecialPowerInfoList[0].DamageLevel = 1;
            opponentCardInfo.m_objSpecialPower.SpecialPowerInfoList[1].DamageLevel = 1;
            opponentCardInfo.m_objSpecialPower.SpecialPowerInfoList[2].DamageLevel = 1;
            opponentCardInfo.m_tagTypeInitial = AITaggingController.AI_Type.NORMAL;
            opponentCardInfo.m_tagTypeAfter = AITaggingController.AI_Type.NORMAL;
        }
        aps = null;
    }
    
    /// <summary>
    /// Deletes only the saved record and leaves the fields in memory unchanged.
    /// </summary>
    private void Reset()
    {
        string key = "Exhibition_" + timerId;
        ObscuredPrefs.DeleteKey(key);
    }
    
    /// <summary>
    /// Wipes the fields in memory only and does not touch prefs; the finalizer calls it.
    /// </summary>
    public void Clear()
    {
        timerId = -1;
        reward = 0;
        prepone = 0;
        player = eRobotCardName.none;
        opponent = eRobotCardName.none;
        levelPerc = 0;
        difficulty = eTiers.INVALID_INDEX;
        arena = eArena.none;
        playerCardInfo = null;
        opponentCardInfo = null;
    }
    #endregion
}
