using System;
using System.Collections.Generic;
using System.Globalization;
using CodeStage.AntiCheat.Storage;

/// <summary>
/// Player statistics that feed the achievements: screens explored, promotions, best special power
/// level, fights, bosses beaten and robot images shared. Kept in prefs by SaveToPrefs.
/// </summary>
public class StatsData
{
	private const string PREFS_KEY = "STATS_DATA";
	private const string SHARED_KEY = "STATS_IMAGE_SHARED";
	private const string REPORTED_KEY = "STATS_IMAGE_SHARED_REPORTED";

	private static StatsData m_Instance;

	public static StatsData Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new StatsData();
			}
			return m_Instance;
		}
	}

	public int ExporeSynergy;
	public int ExporeSynergyBible;
	public int ExporeSpecialSkills;
	public int PromotionCount;
	public int MaxSPLevel;
	public int WonDifferentFight;
	public int DefeatBoss_1_to_3;

	public bool IsPlayerTeamSynergised;
	public bool IsOppTeamSynergised;

	public float FightTime;
	private float[] m_PlayerFightTime = new float[3];

	private List<eRobotCardName> m_ImageSharedRobots = new List<eRobotCardName>();

	private StatsData()
	{
		LoadFromPrefs();
	}

	/// <summary>
	/// Time the player's robot at this team index spent in the last fight.
	/// </summary>
	public float GetPlayerFightTime(int index)
	{
		if (index < 0 || index >= m_PlayerFightTime.Length)
		{
			return 0f;
		}
		return m_PlayerFightTime[index];
	}

	public void SetPlayerFightTime(int index, float fightTime)
	{
		if (index >= 0 && index < m_PlayerFightTime.Length)
		{
			m_PlayerFightTime[index] = fightTime;
		}
	}

	public void AchievementWithLevelID(ACHIEVEMENTS achievement, int progress, string extraTarget = null, LEVEL level = LEVEL.NONE)
	{
		AchievementsController.SetAchievementProgress(achievement, progress, extraTarget, level);
	}

	/// <summary>
	/// Keeps the length of the fight just played with the other stats.
	/// </summary>
	public void AchievementFightCompleted(bool won, float fightTime)
	{
		FightTime = fightTime;
		SaveToPrefs();
	}

	public void AchievementDefeatBoss_1_to_3()
	{
		SaveToPrefs();
	}

	public void AchievementSPUpgrade()
	{
		SaveToPrefs();
	}

	public void AchievementPromotion()
	{
		SaveToPrefs();
	}

	/// <summary>
	/// Counts each robot whose image was shared once.
	/// </summary>
	public void IncreaseImageSharedValue(eRobotCardName robot)
	{
		if (!m_ImageSharedRobots.Contains(robot))
		{
			m_ImageSharedRobots.Add(robot);
			SaveToPrefs();
		}
	}

	public int GetImageSharedCount()
	{
		return m_ImageSharedRobots.Count;
	}

	/// <summary>
	/// Moves the achievement by the robots shared since the last report, so sharing the same
	/// robot again adds nothing.
	/// </summary>
	public void AcheivementFacebookImageSaved(ACHIEVEMENTS achievement, int sharedCount)
	{
		int reported = ObscuredPrefs.GetInt(REPORTED_KEY, 0);
		if (sharedCount > reported)
		{
			ObscuredPrefs.SetInt(REPORTED_KEY, sharedCount);
			AchievementsController.SetAchievementProgress(achievement, sharedCount - reported);
		}
	}

	/// <summary>
	/// Stored as "synergy|bible|skills|promotions|maxsp|wonfights|boss" and the shared robots as
	/// "name;name".
	/// </summary>
	public void SaveToPrefs()
	{
		int[] values = { ExporeSynergy, ExporeSynergyBible, ExporeSpecialSkills, PromotionCount, MaxSPLevel, WonDifferentFight, DefeatBoss_1_to_3 };
		ObscuredPrefs.SetString(PREFS_KEY, string.Join("|", Array.ConvertAll(values, v => v.ToString(CultureInfo.InvariantCulture))));
		ObscuredPrefs.SetString(SHARED_KEY, string.Join(";", m_ImageSharedRobots.ConvertAll(r => r.ToString())));
	}

	private void LoadFromPrefs()
	{
		string[] parts = ObscuredPrefs.GetString(PREFS_KEY, string.Empty).Split('|');
		if (parts.Length == 7)
		{
			int[] values = new int[7];
			for (int i = 0; i < 7; i++)
			{
				int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]);
			}
			ExporeSynergy = values[0];
			ExporeSynergyBible = values[1];
			ExporeSpecialSkills = values[2];
			PromotionCount = values[3];
			MaxSPLevel = values[4];
			WonDifferentFight = values[5];
			DefeatBoss_1_to_3 = values[6];
		}
		foreach (string name in ObscuredPrefs.GetString(SHARED_KEY, string.Empty).Split(';'))
		{
			eRobotCardName robot;
			if (Enum.TryParse(name, out robot) && !m_ImageSharedRobots.Contains(robot))
			{
				m_ImageSharedRobots.Add(robot);
			}
		}
	}
}
