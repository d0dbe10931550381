/*
 * Runs a single timed daily exhibition fight for the player. Awake reads tuning values from
 * PluginsManager, restores the last timer id, played robots and cooldown count from ObscuredPrefs,
 * and starts ServerTimer. Start then asks ServerTimer for the current timer. Timer updates and
 * expiries arrive as events and drive SetupExhibition, which picks two unplayed robots and builds
 * an Exhibition for the server's current timer id. Claim, prepone and expiry paths then move that
 * Exhibition's state and raise this class's static events for listeners. The played list, timer id
 * and cooldown count are shared state, written by SaveToPrefs each time a new exhibition is set
 * up.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;
using ZalreLia;
using System;
using System.Collections.Generic;
using System.Globalization;
using SecureData;

public class DailyExhibitionSystem : MonoBehaviour
{
    #region Private Variables
    
    /// <summary>
    /// Static flag that gates every Utility.DEBUG_LOG call here and the state log in Exhibition.
    /// </summary>
    public static bool bShowLogs = false;
    /// <summary>
    /// When true, a claim event claims the reward at once, and a claim or an expiry immediately
    /// sets up the next fight.
    /// </summary>
    private bool bAutoMode;
    /// <summary>
    /// Tier passed to each new Exhibition; Awake falls back to Tier5 when the configured name is
    /// missing or is one of the sentinel values.
    /// </summary>
    private eTiers difficulty = eTiers.INVALID_INDEX;
    /// <summary>
    /// Once playedRobotList holds twice this many robots (two per exhibition), the list is cleared
    /// so robots can be picked again; with the default 12 that happens at 24 entries.
    /// </summary>
    private int fights_reset_limit;
    /// <summary>
    /// Reward for the next exhibition; it starts as the first pool entry and is re-rolled from the
    /// pool on every setup.
    /// </summary>
    private int reward;
    /// <summary>
    /// Gold cost of a paid prepone; it grows by preponePerc after each paid prepone and is not
    /// written to prefs, so Awake reloads it from config.
    /// </summary>
    private int preponeCost;
    /// <summary>
    /// Fraction of each robot's max level used by Exhibition, kept in (0, 1] with a default of 0.7.
    /// </summary>
    private float levelPerc;
    private float preponePerc;
    /// <summary>
    /// Counter used by IsSpecialDiscountAvailable; a probability roll happens only once it drops
    /// below zero.
    /// </summary>
    private int coolDownCount;
    /// <summary>
    /// True until the first timer update or expiry after Awake has been handled; that first
    /// callback treats an in-transit exhibition differently.
    /// </summary>
    private bool bFirstTimeCheck = true;
    /// <summary>
    /// Server timer id of the last exhibition that was set up, or -1 for none; persisted under
    /// DE_TimerId.
    /// </summary>
    private long timerId = -1;
    private static DailyExhibitionSystem instance;
    /// <summary>
    /// Robots already used in exhibitions, so they are not repeated; persisted as comma-separated
    /// enum integers.
    /// </summary>
    private List<eRobotCardName> playedRobotList;
    private Exhibition currentExhibition;
    /// <summary>
    /// Pool of possible rewards parsed from config.
    /// </summary>
    private List<int> rewards;
    
    #endregion
    
    #region PublicVariables
    #endregion
    
    #region EventHandlers
    /// <summary>
    /// The bool is true for a newly set up or newly preponed exhibition and false for the routine
    /// refresh sent from OnTimerUpdate.
    /// </summary>
    public static event Action<Exhibition, bool> OnExhibitionAvailableEvent;
    public static event Action<Exhibition> OnExhibitionCompletedEvent;
    public static event Action<Exhibition> OnExhibitionExpiredEvent;
    /// <summary>
    /// Receives the current exhibition, which may be null, along with the error text from
    /// ServerTimer.
    /// </summary>
    public static event Action<Exhibition, string> OnNetworkErrorEvent;
    public static event Action<Exhibition> OnCheckTimeRemainingEvent ;
    #endregion
    
    #region PublicFunctions
    
    /// <summary>
    /// AddComponent runs Awake at once on the new active object, so the instance is set before Init
    /// returns and a second call does nothing.
    /// </summary>
    public static void Init()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject("DailyExhibitionSystem");
            if(obj != null)
            {
                obj.AddComponent<DailyExhibitionSystem>();
            }
        }
    }
    
    #endregion
        
    #region PrivateFunctions
    
    /// <summary>
    /// The first instance survives scene loads and reads its config; any later copy destroys its
    /// own GameObject.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
            
            //  Get params
            rewards = new List<int>();
            // The value is underscore-separated integers, for example "500_1000_1500" gives [500,
            // 1000, 1500]; Convert.ToInt32 throws if any part is not numeric.
            string rewardStr = PluginsManager.GetVariableValue("des_rewards");
            if(!string.IsNullOrEmpty(rewardStr))
            {
                string[] splitArray = rewardStr.Split(new char[] { '_' });
                if(splitArray != null && splitArray.Length > 0)
                {
                    foreach(string currRewardStr in splitArray)
                    {
                        rewards.Add(Convert.ToInt32(currRewardStr));
                    }
                }
            }
            
            // Fallback pool used when the key is missing or empty.
            if(rewards.Count == 0)
            {
                rewards.Add(500);
                rewards.Add(1000);
                rewards.Add(1500);
                rewards.Add(2000);
            }
            reward = rewards[0];
            string levelPercStr = PluginsManager.GetVariableValue("des_level_percentage");
            if(!string.IsNullOrEmpty(levelPercStr))
            {
                // The invariant culture makes "0.7" parse with a dot whatever the device locale
                // is.
                levelPerc = Convert.ToSingle(levelPercStr, CultureInfo.InvariantCulture);
            }
            // This also covers a missing key, because the field starts at 0.
            if(levelPerc <= 0 || levelPerc > 1)
            {
                levelPerc = 0.7f;
            }
            string preponeCostStr = PluginsManager.GetVariableValue("des_prepone_cost");
            if(!string.IsNullOrEmpty(preponeCostStr))
            {
                preponeCost = Convert.ToInt32(preponeCostStr);
            }
            if(preponeCost <= 0)
            {
                preponeCost = 5;
            }

            string preponePercStr = PluginsManager.GetVariableValue("des_prepone_incr_percentage");
            if(!string.IsNullOrEmpty(preponePercStr))
            {
                preponePerc = Convert.ToSingle(preponePercStr, CultureInfo.InvariantCulture);
            }
            if(preponePerc <= 0)
            {
                preponePerc = 0.2f;
            }

            // The config holds the enum name, and CanParseEnum is checked first so Enum.Parse is
            // never given an unknown name.
            string diffStr = PluginsManager.GetVariableValue("des_difficulty_tier");
            if(!string.IsNullOrEmpty(diffStr) && Utility.CanParseEnum<eTiers>(diffStr))
            {
                difficulty = (eTiers)Enum.Parse(typeof(eTiers), diffStr);
            }
            if(difficulty == eTiers.INVALID_INDEX || difficulty == eTiers.MAX_TIERS)
            {
                difficulty = eTiers.Tier5;
            }
            string fightResetStr = PluginsManager.GetVariableValue("des_fights_reset_limit");
            if(!string.IsNullOrEmpty(fightResetStr))
            {
                fights_reset_limit = Convert.ToInt32(fightResetStr);
            }
            if(fights_reset_limit <= 0)
            {
                fights_reset_limit = 12;
            }                                                                        
            playedRobotList = new List<eRobotCardName>();
            // timerId is still -1 here, so LoadFromPrefs reads all three keys.
            LoadFromPrefs();

            bFirstTimeCheck = true;
            // Rebuild the saved exhibition for the restored timer; GetExhibition returns null when
            // no unfinished record exists, which the timer handlers treat as no exhibition.
            if(timerId != -1)
            {
                currentExhibition = Exhibition.GetExhibition(timerId);
                if(currentExhibition != null && currentExhibition.IsOver == true)
                {
                    timerId = -1;
                    currentExhibition = null;
                    string idStr = "DE_TimerId";
                    ObscuredPrefs.DeleteKey(idStr);
                }
            }

            ServerTimer.Init();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    
    // Use this for initialization
    private void Start()
    {
        // The reply comes back through OnTimerUpdate or OnTimerExpired, which are subscribed in
        // OnEnable.
        ServerTimer.Instance.GetCurrentTimerDetails();
    }
    
    private void OnEnable()
    {
        ServerTimer.OnTimerExpiredEvent += OnTimerExpired;
        ServerTimer.OnTimerUpdateEvent += OnTimerUpdate;
        ServerTimer.OnTimerErrorEvent += OnTimerError;
        ServerTimer.OnTimeRemainingCheckEvent += OnTimeRemainingCheck;
        
        Exhibition.OnExhibitionClaimEvent += OnExhibitionClaim;
        Exhibition.OnExhibitionIntransitEvent += OnExhibitionIntransit;
        Exhibition.OnExhibitionCanceledEvent += OnExhibitionCanceled;
    }
    
    /// <summary>
    /// Mirrors OnEnable so that a disabled or destroyed instance, including a duplicate removed in
    /// Awake, stops receiving the static events.
    /// </summary>
    private void OnDisable()
    {
        ServerTimer.OnTimerExpiredEvent -= OnTimerExpired;
        ServerTimer.OnTimerUpdateEvent -= OnTimerUpdate;
        ServerTimer.OnTimerErrorEvent -= OnTimerError;
        ServerTimer.OnTimeRemainingCheckEvent -= OnTimeRemainingCheck;
        
        Exhibition.OnExhibitionClaimEvent -= OnExhibitionClaim;
        Exhibition.OnExhibitionIntransitEvent -= OnExhibitionIntransit;
        Exhibition.OnExhibitionCanceledEvent -= OnExhibitionCanceled;
    }

    #endregion

    #region GetterSetters

    public static DailyExhibitionSystem Instance
    {
        get
        {
            return instance;
        }
    }

    public Exhibition CurrentExhibition
    {
        get
        {
            return currentExhibition;
        }
    }
    #endregion

    /// <summary>
    /// Runs only while no timer id is loaded. For example, a stored played string "3,7,12" appends
    /// the enum values 3, 7 and 12 to playedRobotList.
    /// </summary>
    private void LoadFromPrefs()
    {
        if(timerId == -1)
        {
            string idStr = "DE_TimerId";
            string playedStr = "DE_Played";
            string coolCountStr = "DE_CoolDownCount";
            
            string idPlayed = null;
            if(ObscuredPrefs.HasKey(idStr) == true)
            {
                timerId = ObscuredPrefs.GetLong(idStr);
            }
            
            if(ObscuredPrefs.HasKey(playedStr) == true)
            {
                idPlayed = ObscuredPrefs.GetString(playedStr);
            }
            
            if(ObscuredPrefs.HasKey(coolCountStr) == true)
            {
                coolDownCount = ObscuredPrefs.GetInt(coolCountStr);
            }
            
            if(string.IsNullOrEmpty(idPlayed) == false)
            {
                string[] splitArray = idPlayed.Split(new char[] { ',' });
                if(splitArray != null && splitArray.Length > 0)
                {
                    if(playedRobotList == null)
                    {
                        playedRobotList = new List<eRobotCardName>();
                    }
                    
                    foreach(string str in splitArray)
                    {
                        eRobotCardName card = (eRobotCardName)Convert.ToInt32(str);
                        playedRobotList.Add(card);
                    }
                }
            }
            idPlayed = null;
        }
    }
    
    /// <summary>
    /// Writes only when a timer id exists. The loop puts a comma after every entry except the last,
    /// so [3, 7, 12] becomes "3,7,12", and an empty list deletes the key.
    /// </summary>
    private void SaveToPrefs()
    {
        if(timerId != -1)
        {
            string idStr = "DE_TimerId";
            string playedStr = "DE_Played";
            string coolCountStr = "DE_CoolDownCount";

            string idPlayed = string.Empty;
            if(playedRobotList != null && playedRobotList.Count > 0)
            {
                int counter = 0;
                string formatStr = "{0},";
                foreach(var card in playedRobotList)
                {
                    if(counter >= playedRobotList.Count-1)
                    {
                        formatStr = "{0}";
                    }
                    idPlayed += string.Format(formatStr, (int)card);
                    counter++;
                }
            }
            
            ObscuredPrefs.SetLong(idStr, timerId);
            if(string.IsNullOrEmpty(idPlayed) == false && idPlayed.Length>0)
            {
                ObscuredPrefs.SetString(playedStr, idPlayed);
            }
            else
            {
                ObscuredPrefs.DeleteKey(playedStr);
            }
            
            ObscuredPrefs.SetInt(coolCountStr, coolDownCount);
            
            idPlayed = null;
        }
    }
    
    /// <summary>
    /// Raised by Exhibition.SetExhibitionUnderClaim after the state has become Claim.
    /// </summary>
    private void OnExhibitionClaim(Exhibition e)
    {
        if(bShowLogs)
        {
            Utility.DEBUG_LOG("DES OnExhibitionClaim " + e.TimerId, "#FFFFFF");
        }
        if(bAutoMode == true)
        {
            ClaimReward();
        }
    }
    
    private void OnExhibitionIntransit(Exhibition e)
    {
        if(bShowLogs)
        {
            Utility.DEBUG_LOG("DES OnExhibitionIntransit " + e.TimerId, "#FFFFFF");
        }
    }

    private void OnExhibitionCanceled(Exhibition e)
    {
        if(bShowLogs)
        {
            Utility.DEBUG_LOG("DES OnExhibitionCanceled " + e.TimerId, "#FFFFFF");
        }
    }

    /// <summary>
    /// Does nothing unless the server has a current timer. It searches the gold, silver and bronze
    /// lists in that order, in up to three passes. The first pass takes robots that are ready for
    /// sale, unplayed, not owned and discounted. The second drops the discount check. The third,
    /// run only if the pair is still short, also allows owned robots. The first match becomes the
    /// player and the second the opponent. If no pair is found, only timerId and reward change.
    /// </summary>
    public void SetupExhibition(Exhibition.ExhibitionState state)
    {
        if(ServerTimer.Instance.CurrentTimerId != -1)
        {
            timerId = ServerTimer.Instance.CurrentTimerId;
            eRobotCardName player = eRobotCardName.none;
            eRobotCardName opponent = eRobotCardName.none;
            List<eRobotCardName> checkList = null;
            // The clear happens before picking, so after the limit is reached every robot becomes
            // eligible again.
            if(playedRobotList.Count >= (fights_reset_limit*2))
            {
                playedRobotList.Clear();
            }
            
            // Tier index 0, 1 and 2 map to the gold, silver and bronze lists.
            for(int tier = 0; tier < 3; tier++)
            {
                if(tier == 0)
                {
                    checkList = GameProgressionController.Instance.m_objGoldRobotList;
                }
                else if(tier == 1)
                {
                    checkList = GameProgressionController.Instance.m_objSilverRobotList;
                }
                else
                {
                    checkList = GameProgressionController.Instance.m_objBronzeRobotList;
                }

                if(checkList != null)
                {
                    // First check HXY and disc
                    foreach(eRobotCardName card in checkList)
                    {
                        if(ShopData.Instance.IsReadyForSale(card.ToString()) == true && 
                            playedRobotList.Contains(card) == false && 
                            PlayerGameData.Instance.OwnedRobotCardNameList.Contains(card) == false &&
                            ShopData.Instance.IsItemDiscounted(card.ToString()))                    
                        {
                            if(player == eRobotCardName.none)
                            {
                                player = card;
                            }
                            else if(opponent == eRobotCardName.none)
                            {
                                opponent = card;
                            }
                        }
                        
                        if(player != eRobotCardName.none && opponent != eRobotCardName.none)
                        {
                            break;
                        }
                    }
                    
                    // Check only HXY
                    if(player == eRobotCardName.none || opponent == eRobotCardName.none)
                    {
                        foreach(eRobotCardName card in checkList)
                        {
                            // card != player stops a robot already chosen as player in the first
                            // pass from also being taken as the opponent.
                            if(ShopData.Instance.IsReadyForSale(card.ToString()) == true && 
                                playedRobotList.Contains(card) == false && card != player && 
                                PlayerGameData.Instance.OwnedRobotCardNameList.Contains(card) == false)                  
                            {
                                if(player == eRobotCardName.none)
                                {
                                    player = card;
                                }
                                else if(opponent == eRobotCardName.none)
                                {
                                    opponent = card;
                                }
                            }
                            
                            if(player != eRobotCardName.none && opponent != eRobotCardName.none)
                            {
                                break;
                            }
                        }
                    }
                }
                
                if(player != eRobotCardName.none && opponent != eRobotCardName.none)
                {
                    break;
                }
            }
            
            // The fallback scans every tier again and drops the ownership and discount checks.
            if(player == eRobotCardName.none || opponent == eRobotCardName.none)
            {
                for(int tier = 0; tier < 3; tier++)
                {
                    if(tier == 0)
                    {
                        checkList = GameProgressionController.Instance.m_objGoldRobotList;
                    }
                    else if(tier == 1)
                    {
                        checkList = GameProgressionController.Instance.m_objSilverRobotList;
                    }
                    else
                    {
                        checkList = GameProgressionController.Instance.m_objBronzeRobotList;
                    }
                    
                    if(checkList != null)
                    {
                        foreach(eRobotCardName card in checkList)
                        {
                            if(playedRobotList.Contains(card) == false && card != player && ShopData.Instance.IsReadyForSale(card.ToString()) == true)
                            {
                                if(player == eRobotCardName.none)
                                {
                                    player = card;
                                }
                                else if(opponent == eRobotCardName.none)
                                {
                                    opponent = card;
                                }
                            }
                            
                            if(player != eRobotCardName.none && opponent != eRobotCardName.none)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            // The reward is re-rolled even when no pair is found; Random.Range with int arguments
            // excludes the upper bound, so any index from 0 to Count-1 can be chosen.
            if(rewards != null && rewards.Count > 0)
            {
                reward = rewards[UnityEngine.Random.Range(0,rewards.Count)];
            }

            if(player != eRobotCardName.none && opponent != eRobotCardName.none)
            {
                if(playedRobotList.Contains(player) == false)
                {
                    playedRobotList.Add(player);
                }
                if(playedRobotList.Contains(opponent) == false)
                {
                    playedRobotList.Add(opponent);
                }
                
                // Persists the played list and timer id; the Exhibition constructor then saves its
                // own record.
                SaveToPrefs();

                if(currentExhibition != null)
                {
                    currentExhibition = null;
                }
                
                if(bShowLogs)
                {
                    Utility.DEBUG_LOG("DES SetupExhibition  player " + player.ToString() + " opponent " + opponent.ToString(), "#FFFFFF");
                }
                
                // The new exhibition replaces the previous one, and its timer id is the server's
                // current one.
                currentExhibition = new Exhibition(ServerTimer.Instance.CurrentTimerId, 
                                                   player,
                                                   opponent,
                                                   levelPerc,
                                                   difficulty,
                                                   reward,
                                                   preponeCost,
                                                   state);
                
                if(OnExhibitionAvailableEvent != null)
                {
                    OnExhibitionAvailableEvent(currentExhibition, true);
                }
            }
        }
    }
    
    /// <summary>
    /// Acts only when the current exhibition belongs to an older timer. A pending claim is paid
    /// out; otherwise the exhibition is completed and expired even while in transit, whereas
    /// OnTimerExpired leaves an in-transit one alone after the first check.
    /// </summary>
    public void CheckForInTransistExpiry()
    {
        if(ServerTimer.Instance.CurrentTimerId != -1 && currentExhibition != null && 
           currentExhibition.TimerId != ServerTimer.Instance.CurrentTimerId)
        {
            if(currentExhibition.IsWaitingForClaim == true)
            {
                ClaimReward();
            }
            else
            {
                currentExhibition.State = Exhibition.ExhibitionState.Completed;
                if(OnExhibitionExpiredEvent != null)
                {
                    OnExhibitionExpiredEvent(currentExhibition);
                }
                if(bAutoMode == true)
                {
                    SetupExhibition(Exhibition.ExhibitionState.Fight);
                }
            }
        }
    }
    
    /// <summary>
    /// Pays out only while the exhibition is in Claim state with a positive reward, and returns
    /// false otherwise. Because the state then becomes Completed, a second call credits nothing.
    /// </summary>
    public bool ClaimReward()
    {
        if(currentExhibition != null && 
           currentExhibition.Reward > 0 && 
           currentExhibition.IsWaitingForClaim == true)
        {
            
            // Game of Whales reporting runs only when that integration is enabled and does not
            // affect the payout.
            if (RGGameOfWhalesManager.IsGameOfWhalesEnable)
            {
                Dictionary<string, long> rewardInfo = new Dictionary<string, long>();
                rewardInfo.Add("DIGI_POINTS", currentExhibition.Reward);
                rewardInfo.Add("DAILY_EXIBITION_CLIAM", -1L);
                RGGameOfWhalesManager.Converting("DAILY_EXHIBITION_SCREEN", rewardInfo);
            }
            PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue((ObscuredInt)currentExhibition.Reward, ePurchaseType.DIGI_POINTS, eProcessType.FREE);
            // Completed makes Exhibition delete its saved record, so it cannot be restored and
            // claimed again.
            currentExhibition.State = Exhibition.ExhibitionState.Completed;
            
            if(OnExhibitionCompletedEvent != null)
            {
                OnExhibitionCompletedEvent(currentExhibition);
            }
            ZalreLiaManager.SendAnalyticsEvent("DE_Collect_Reward",
                                                ePurchaseType.DIGI_POINTS.ToString() +
                                                ";;;;;;;;;;Source", "3", currentExhibition.Reward.ToString(),
                                                PlayerGameData.Instance.m_Wallet.DigiPoint.ToString());
            if(bAutoMode == true)
            {
                SetupExhibition(Exhibition.ExhibitionState.Fight);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Moves an exhibition from ReadyForPrepone to Fight. This is free when Globals.bIsFreeToPlay
    /// is set; otherwise it needs at least preponeCost gold, and it returns false without any
    /// change when funds are short.
    /// </summary>
    public bool PreponeExhibition()
    {
        if(currentExhibition != null && currentExhibition.IsInPrepone == true)
        {
            Debug.Log("################## Ad Monetization : Globals.bIsFreeToPlay :  " + Globals.bIsFreeToPlay);
            if(Globals.bIsFreeToPlay)
            {
                currentExhibition.State = Exhibition.ExhibitionState.Fight;
                
                if(OnExhibitionAvailableEvent != null)
                {
                    OnExhibitionAvailableEvent(currentExhibition, true);
                }
                return true;
            }
            else
            {
                if(preponeCost > 0 && (int)PlayerGameData.Instance.m_Wallet.GoldPoint >= preponeCost)
                {
                    
                    if (RGGameOfWhalesManager.IsGameOfWhalesEnable)
                    {
                        Dictionary<string, long> rewardInfo = new Dictionary<string, long>();
                        rewardInfo.Add("GOLD_POINTS", preponeCost);
                        rewardInfo.Add("PREPONE_EXHIBITION", -1L);
                        RGGameOfWhalesManager.Converting("PREPONE_EXHIBITION_SCREEN", rewardInfo);
                    }
                    
                    PlayerGameData.Instance.m_Wallet.DecreaseCoinsByValue((ObscuredInt)preponeCost, ePurchaseType.GOLD_POINTS, eProcessType.SPENDED);
                    currentExhibition.State = Exhibition.ExhibitionState.Fight;
                    
                    if(OnExhibitionAvailableEvent != null)
                    {
                        OnExhibitionAvailableEvent(currentExhibition, true);
                    }
                    
                    // The cost grows by the floor of the percentage; with cost 5 and 0.2 it goes 5
                    // → 6 → 7 → 8, since floor(5×0.2)=1, floor(6×0.2)=1 and floor(7×0.2)=1.
                    preponeCost += (int)(Math.Floor(preponeCost * preponePerc));
                    return true;
                }                
            }
        }
        return false;
    }
    
    /// <summary>
    /// With no exhibition, a new one is set up. When the exhibition belongs to an older timer, a
    /// pending claim is paid, and one that is not in transit, or any state on the first callback
    /// since launch, is completed and expired. An in-transit exhibition on a later callback is left
    /// as it is, and one on the current timer is untouched.
    /// </summary>
    private void OnTimerExpired(long expiredTimerId, SecureData.TimerData currentTimer)
    {
        if(currentExhibition == null)
        {
            SetupExhibition(Exhibition.ExhibitionState.Fight);
        }
        else if(currentExhibition.TimerId != ServerTimer.Instance.CurrentTimerId)
        {
            if(currentExhibition.IsWaitingForClaim == true)
            {
                ClaimReward();
            }
            else if(currentExhibition.IsInTransit == false || bFirstTimeCheck == true)
            {
                currentExhibition.State = Exhibition.ExhibitionState.Completed;
                if(OnExhibitionExpiredEvent != null)
                {
                    OnExhibitionExpiredEvent(currentExhibition);
                }
                if(bAutoMode == true)
                {
                    SetupExhibition(Exhibition.ExhibitionState.Fight);
                }
            }
        }
        bFirstTimeCheck = false;
        if(bShowLogs)
        {
            Utility.DEBUG_LOG("DES OnTimerExpired  expiredTimerId " + expiredTimerId + " currentTimer " + currentTimer.ToString(), "#FFFFFF");
        }
    }
    
    /// <summary>
    /// On the first callback after launch, an exhibition saved as in transit is returned to Fight
    /// before listeners are refreshed with the false flag.
    /// </summary>
    private void OnTimerUpdate(SecureData.TimerData currentTimer)
    {
        if(bShowLogs)
        {
            Utility.DEBUG_LOG("DES OnTimerUpdate  currentTimer " + currentTimer.ToString(), "#FFFFFF");
        }

        if(currentExhibition == null)
        {
            SetupExhibition(Exhibition.ExhibitionState.Fight);
        }
        else
        {
            if(bFirstTimeCheck == true)
            {
                if(currentExhibition.IsInTransit == true)
                {
                    currentExhibition.State = Exhibition.ExhibitionState.Fight;
                } 
            }
            
            if(OnExhibitionAvailableEvent != null)
            {
                OnExhibitionAvailableEvent(currentExhibition, false);
            }
        }
        bFirstTimeCheck = false;
    }
    
    /// <summary>
    /// Forwards ServerTimer errors to listeners, and RetryConnection can then re-request the timer.
    /// </summary>
    private void OnTimerError(long timerId, string error)
    {
        if(bShowLogs)
        {
            Utility.DEBUG_LOG("DES OnTimerError  timerId " + timerId + " error " + error, "#FFFFFF");
        }

        if(OnNetworkErrorEvent != null)
        {
            OnNetworkErrorEvent(currentExhibition, error);
        }
    }
    /// <summary>
    /// Relays ServerTimer's remaining-time check to listeners along with the current exhibition.
    /// </summary>
    private void OnTimeRemainingCheck(long timerId)
    {
        if(bShowLogs)
        {
            Utility.DEBUG_LOG("DES OnTimeRemainingCheck  timerId " + timerId, "#FFFFFF");
        }

        if(OnCheckTimeRemainingEvent != null)
        {
            OnCheckTimeRemainingEvent(currentExhibition);
        }
    }

    /// <summary>
    /// Re-requests timer details only after ServerTimer has reported an error.
    /// </summary>
    public void RetryConnection()
    {
        if(ServerTimer.Instance.IsErrorOccured == true)
        {
            ServerTimer.Instance.GetCurrentTimerDetails();
        }
    }

    /// <summary>
    /// Every call decrements the counter, and the roll happens only below zero. With
    /// ExhibitionOfferProbability 25 a roll of 0.25 or less succeeds and resets the counter to
    /// ExhibitionFightDelay; with a delay of 3 the next three calls return false, and the fourth
    /// rolls again. A failed roll leaves the counter negative, so the next call rolls too. The
    /// counter reaches prefs only on the next setup.
    /// </summary>
    public bool IsSpecialDiscountAvailable()
    {
        bool available = false;
        coolDownCount --;
        if(coolDownCount < 0)
        {
            float probability = Globals.ExhibitionOfferProbability/100f;
            available = (UnityEngine.Random.Range(0f, 1f) <= probability);
            if(available == true)
            {
                coolDownCount = Globals.ExhibitionFightDelay;
            }
        }
        return available;
    }
}
