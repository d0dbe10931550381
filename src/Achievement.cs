using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One achievement with three levels: targets, rewards and optional extra targets per level, the
/// progress towards the next level, the level reached and the first level whose reward is not
/// claimed yet (-1 for none). Saved in PlayerPrefs under "ACHIEVEMENT_&lt;name&gt;".
/// </summary>
public class Achievement
{
	public static event Action<ACHIEVEMENTS> missionAccomplished;
	public static event Action<ACHIEVEMENTS> achievementUpdated;

	public string name;
	public ACHIEVEMENTS missionId;
	public int[] levelTargets = new int[3];
	public int[] levelRewards = new int[3];
	public string[] extraTargets = new string[3];
	public eRewardTypes coinType;

	public int curPrgress = 0;
	public LEVEL curlevel = LEVEL.NONE;
	public int levelCompletion = 0;
	public int pendingReward = -1;

	string PrefsKey
	{
		get { return "ACHIEVEMENT_" + name; }
	}

	/// <summary>
	/// The level being worked towards: the one after the level reached, or the last level.
	/// </summary>
	public int TargetLevel()
	{
		return Mathf.Min((int)curlevel + 1, 2);
	}

	public bool IsCompleted()
	{
		return curlevel == LEVEL.LEVEL_3 && pendingReward == -1;
	}

	public int GetPendingReward()
	{
		if(pendingReward < 0 || pendingReward > 2)
		{
			return 0;
		}
		return levelRewards[pendingReward];
	}

	/// <summary>
	/// Adds progress towards the next level, or towards the given level while it is not reached
	/// (levels may be reached out of turn). Reaching it raises the level, queues the reward of the
	/// first level not yet claimed and announces the mission; otherwise the update is announced.
	/// </summary>
	public void UpdateAchievementInfoWRTProgress(int progress, string extraTarget, LEVEL level)
	{
		int target = (level != LEVEL.NONE) ? (int)level : (int)curlevel + 1;
		if(target <= (int)curlevel || target > 2)
		{
			return;
		}
		if(!string.IsNullOrEmpty(extraTargets[target]) && !IsExtraTargetMet(extraTargets[target], extraTarget))
		{
			return;
		}

		curPrgress += progress;
		if(curPrgress >= levelTargets[target])
		{
			if(pendingReward == -1)
			{
				pendingReward = (int)curlevel + 1;
			}
			curlevel = (LEVEL)target;
			levelCompletion = target + 1;
			curPrgress = 0;
			if(AchievementsController.recentAchievementsAccomplished == null)
			{
				AchievementsController.recentAchievementsAccomplished = new List<ACHIEVEMENTS>();
			}
			AchievementsController.recentAchievementsAccomplished.Add(missionId);
			SaveToPrefs();
			if(missionAccomplished != null)
			{
				missionAccomplished(missionId);
			}
		}
		else
		{
			SaveToPrefs();
			if(achievementUpdated != null)
			{
				achievementUpdated(missionId);
			}
		}
	}

	/// <summary>
	/// The "$"-joined values of the event (robot health left, robot names) against the level's
	/// extra target: a number is the highest value any may reach, a name one of them must be.
	/// </summary>
	static bool IsExtraTargetMet(string required, string values)
	{
		if(string.IsNullOrEmpty(values))
		{
			return false;
		}
		string[] items = values.Split('$');
		float limit;
		if(float.TryParse(required, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out limit))
		{
			foreach(string item in items)
			{
				float value;
				if(!float.TryParse(item, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) || value > limit)
				{
					return false;
				}
			}
			return true;
		}
		return Array.Exists(items, item => string.Equals(item.Trim(), required, StringComparison.OrdinalIgnoreCase));
	}

	/// <summary>
	/// Stored as "progress|level|levelCompletion|pendingReward".
	/// </summary>
	public void SaveToPrefs()
	{
		PlayerPrefs.SetString(PrefsKey, curPrgress + "|" + (int)curlevel + "|" + levelCompletion + "|" + pendingReward);
		PlayerPrefs.Save();
	}

	public void LoadFromPrefs()
	{
		if(!PlayerPrefs.HasKey(PrefsKey))
		{
			return;
		}

		string[] values = PlayerPrefs.GetString(PrefsKey).Split('|');
		if(values.Length < 4)
		{
			return;
		}
		curPrgress = Convert.ToInt32(values[0]);
		curlevel = (LEVEL)Convert.ToInt32(values[1]);
		levelCompletion = Convert.ToInt32(values[2]);
		pendingReward = Convert.ToInt32(values[3]);
	}
}
