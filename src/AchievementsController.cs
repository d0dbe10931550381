/*
 * Holds the static list of achievements and the rules for progress and reward claims. Init first
 * reads the platform ids, then parses achievementData.txt into at most 30 Achievement objects, and
 * each one restores its saved state from prefs. The list is indexed by the ACHIEVEMENTS enum
 * value, so rows must be in enum order. Lookups, progress updates and claims check the index
 * against the list count and do nothing when it is out of range. ClaimReward pays the oldest
 * unclaimed level and advances pendingReward, which AchievementPanel reads to choose what to show.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AchievementsController {
	public static List<Achievement> achievements;
	public static List<ACHIEVEMENTS> recentAchievementsAccomplished;
	/// <summary>
	/// Filled by LoadGameCenterIds from the third comma field of each id file line.
	/// </summary>
	public static List<string> gameCenterAchievementIds = new List<string>();
	public static List<string> gameCenterLeaderboardIds = new List<string>();
	/// <summary>
	/// Set by ClearPrevMissions when a saved key was found. Cleared by ResetAllMissions and
	/// SetUserMissionsUnlocked.
	/// </summary>
	public static bool bPrevMissionAvailable = false;

	public static void ClearInstance(){
		
	}

	/// <summary>
	/// Nulls the list as well as emptying it; GetRecentMissionsAccomplished treats null as zero.
	/// </summary>
	public static void ClearRecentMissionsAccomplished(){
		if (recentAchievementsAccomplished != null) {
			recentAchievementsAccomplished.Clear ();
			recentAchievementsAccomplished = null;
		}
	}
	public static int GetRecentMissionsAccomplished(){
		if (recentAchievementsAccomplished != null)
			return recentAchievementsAccomplished.Count;
		return 0;
	}

	/// <summary>
	/// A finalizer on an instance that empties the static lists, so it runs when any instance is
	/// collected.
	/// </summary>
	~AchievementsController(){
		if (recentAchievementsAccomplished != null) {
			recentAchievementsAccomplished.Clear ();
			recentAchievementsAccomplished = null;
		}
		if (achievements != null) {
			achievements.Clear ();
			achievements = null;
		}
	}

	public static void Init(){
		LoadGameCenterIds ();

		string[] data = Utility.GetFileData("AchievementData/achievementData.txt", true);
		if (achievements == null)
			achievements = new List<Achievement> ();
		// Emptied after creation so that a second Init replaces the entries instead of adding to
		// them.
		achievements.Clear ();

		for (int i = 0; i < data.Length; i++) {
			string s = data [i];
			if ((!s.StartsWith ("#")) && s.Trim() != string.Empty) { // do not load comment text from the file
				// Only the first 30 data rows are loaded; later rows are skipped.
				if(achievements.Count >= 30) continue;
				string[] temp = s.Split(',');
				Achievement achievement = new Achievement(); 
				achievement.name = "" + temp[0];
				// Enum.Parse throws if the name is not an ACHIEVEMENTS member (the match is
				// case-sensitive).
				achievement.missionId = (ACHIEVEMENTS)Enum.Parse (typeof(ACHIEVEMENTS), achievement.name);
				ReadAchievementInfo(achievement,temp);
				achievements.Add(achievement);
			}
		}
	}

    public static void LoadGameCenterIds() {
        gameCenterAchievementIds.Clear();
        gameCenterLeaderboardIds.Clear();
        //file data achievement ids
        foreach (string item in Utility.GetFileData("AchievementData/achievement_ids.txt")) {
            if ((!item.StartsWith("#")) && item.Trim() != string.Empty) {
                string[] data = item.Split(',');
                // Any line with fewer than three fields throws here.
                gameCenterAchievementIds.Add(data[2].Trim());
            }
        }
        foreach (string item in Utility.GetFileData("AchievementData/leaderboard_ids.txt")) {
            if ((!item.StartsWith("#")) && item.Trim() != string.Empty) {
                string[] data = item.Split(',');
                gameCenterLeaderboardIds.Add(data[2].Trim());
            }
        }
    }

	/// <summary>
	/// Row layout: name, three targets (each optionally "target;extra"), three rewards, coin type.
	/// For example "X,10,25;boss,50,100,200,300,GoldPoint" gives targets 10/25/50, extraTargets[1]
	/// "boss" and rewards 100/200/300. LoadFromPrefs runs last so that saved progress sits on top
	/// of the file values.
	/// </summary>
	public static void ReadAchievementInfo(Achievement achievement, string[] data){ // get string values from csv file and converts it into proper variables
		achievement.name = data [0];
		for (int i = 0; i < 3; i++) {
			string[] temp = data[1+i].Split(';');
			achievement.levelTargets [i] = Convert.ToInt32 (temp[0]);
			if(temp.Length > 1)
			{
				achievement.extraTargets[i] = temp[1].ToString();
			}
		}
		achievement.levelRewards [0] = Convert.ToInt32 (data [4]);
		achievement.levelRewards [1] = Convert.ToInt32 (data [5]);
		achievement.levelRewards [2] = Convert.ToInt32 (data [6]);
		achievement.coinType = (eRewardTypes)Enum.Parse (typeof(eRewardTypes), data[7]);
		achievement.LoadFromPrefs ();
	}

	public static Achievement GetAchievementInfo(ACHIEVEMENTS index){
		if (achievements != null && achievements.Count > (int)index) {
			return achievements [(int)index];
		}
		return null;
	}

	/// <summary>
	/// Passes progress, extra target and level straight to the achievement, then clears
	/// bPrevMissionAvailable.
	/// </summary>
	public static void SetAchievementProgress(ACHIEVEMENTS index, int progress, string extraTarget = null, LEVEL level = LEVEL.NONE){
		if (achievements != null && achievements.Count > (int)index) {
			achievements [(int)index].UpdateAchievementInfoWRTProgress (progress, extraTarget, level);
			SetUserMissionsUnlocked ();
		}
	}

	public static void ClaimReward(ACHIEVEMENTS index){
		if (achievements != null && achievements.Count > (int)index) {
			Achievement achievement = achievements [(int)index];
			// Nothing is paid when pendingReward is -1, whether the achievement is finished or
			// simply has no level reached.
			bool isMissionCompleted = achievement.pendingReward == -1 && achievement.curlevel == LEVEL.LEVEL_3;
			if (achievement.pendingReward != -1 && !isMissionCompleted) {
				if (achievement.coinType == eRewardTypes.GoldPoint) {
                    if(RGGameOfWhalesManager.IsGameOfWhalesEnable) {
                        Dictionary<string, long> achievementConversionDic = new Dictionary<string, long>();
                        achievementConversionDic.Add("GOLD_POINTS", achievement.GetPendingReward());
                        achievementConversionDic.Add("ACHIEVEMENT", -1);
                        RGGameOfWhalesManager.Converting("ACHIEVEMENT_SCREEN", achievementConversionDic);
                    }
                    // Pays into the wallet, then sends the claimed amount and the new gold balance
                    // to analytics.
                    SecureData.PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue (achievement.GetPendingReward (), ePurchaseType.GOLD_POINTS, eProcessType.GRINDED);
					ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Claim_Reward", index.ToString()+";;;;;;;;;;Source","2",
						achievement.GetPendingReward().ToString(), SecureData.PlayerGameData.Instance.m_Wallet.GoldPoint.ToString());
				}
				else if (achievement.coinType == eRewardTypes.DigiPoint) {
                    if(RGGameOfWhalesManager.IsGameOfWhalesEnable) {
                        Dictionary<string, long> achievementConversionDic = new Dictionary<string, long>();
                        achievementConversionDic.Add("DIGI_POINTS", achievement.GetPendingReward());
                        achievementConversionDic.Add("ACHIEVEMENT", -1);
                        RGGameOfWhalesManager.Converting("ACHIEVEMENT_SCREEN", achievementConversionDic);
                    }
                    SecureData.PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue (achievement.GetPendingReward (), ePurchaseType.DIGI_POINTS, eProcessType.GRINDED);
					ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Claim_Reward", index.ToString()+";;;;;;;;;;Source","3",
						achievement.GetPendingReward().ToString(), SecureData.PlayerGameData.Instance.m_Wallet.DigiPoint.ToString());
				}
				// Pays one level per claim. With (int)curlevel 2 and pendingReward 0 the claim
				// pays level 0 and sets pending to 1, the next claim pays 1 and sets 2, and the
				// third claim pays 2 and sets -1. Anything beyond 2 also returns to -1.
				if ((int)achievement.curlevel != achievement.pendingReward) { // if player tries to complete all levels in same time, then claim only one level reward and ask the player to finish other levels
					achievement.pendingReward++;
					if(achievement.pendingReward > 2){
						achievement.pendingReward = -1;
					}
				} else {
					achievement.pendingReward = -1;
				}
				// Saved right away so that a claimed level is not paid again after a restart.
				achievement.SaveToPrefs ();
				SetUserMissionsUnlocked ();
			}
		}
	}

	public static int GetNoOfAchievementCompleted(){
		int noOfCompletion = 0;
		// Needs Init to have run; achievements is not checked for null here.
		for (int i = 0; i < achievements.Count; i++) {
			if(achievements[i].IsCompleted())
				noOfCompletion++;
		}
		return noOfCompletion;
	}

	public static int GetNoOfUnclaimedReward(){ // gets how many rewards are not claimed yet
		int noOfRewards = 0;
		for (int i = 0; i < achievements.Count; i++) {
			if (!achievements[i].IsCompleted() && achievements[i].pendingReward != -1) {
				if ((int)achievements[i].curlevel != achievements[i].pendingReward) {
					// Counts every level from pendingReward up to curlevel, e.g. curlevel 2 and
					// pending 0 give 3 rewards.
					noOfRewards += ((int)achievements[i].curlevel - achievements[i].pendingReward + 1);
				}
				else{
					noOfRewards += 1;
				}
			}
		}
		return noOfRewards;
	}

	public static bool IsMissionCompleted(ACHIEVEMENTS index){
		if (achievements != null && achievements.Count > (int)index) {
			Achievement achievement = achievements [(int)index];
			return achievement.pendingReward == -1 && achievement.curlevel == LEVEL.LEVEL_3;
		}
		return false;
	}

	/// <summary>
	/// Deletes only the saved prefs keys; the loaded objects keep their current values.
	/// </summary>
	public static void ClearPrevMissions(){
		if (achievements != null && achievements.Count > 0) {
			for (int i = 0; i < achievements.Count; i++) {
				Achievement achievement = achievements [i];
				if (achievement != null) {
					string prefsKey = "ACHIEVEMENT_" + achievement.name;
					if (PlayerPrefs.HasKey (prefsKey)) {
						PlayerPrefs.DeleteKey (prefsKey);
						bPrevMissionAvailable = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Resets the loaded objects only; nothing is saved to prefs here.
	/// </summary>
	public static void ResetAllMissions(){
		bPrevMissionAvailable = false;
		if (achievements != null && achievements.Count > 0) {
			for (int i = 0; i < achievements.Count; i++) {
				Achievement achievement = achievements [i];
				if (achievement != null) {
					achievement.curPrgress = 0;
					achievement.curlevel = LEVEL.NONE;
					achievement.levelCompletion = 0;
					achievement.pendingReward = -1;
				}
			}
		}
        if (recentAchievementsAccomplished != null) {
            recentAchievementsAccomplished.Clear();
            recentAchievementsAccomplished = null;
        }
    }

	public static void SetUserMissionsUnlocked(){
		bPrevMissionAvailable = false;
	}
}
