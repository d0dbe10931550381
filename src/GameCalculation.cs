using System;
using System.Collections.Generic;

/// <summary>
/// The game's balancing formulas: level-up and promotion factors, special-power damage, XP and
/// coin rewards, and the smart system's settings. The factors come from
/// GameCalculation/game_calculation.txt, one "Key,value,..." line each ('#' lines are comments);
/// the XP needed per level comes from LevelXp/level_xp.txt, one LevelBasedXp "min,max,xp" band a
/// line.
/// </summary>
public class GameCalculation
{
	private static GameCalculation m_Instance;

	public static GameCalculation Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new GameCalculation();
			}
			return m_Instance;
		}
	}

	private List<string[]> m_Rows = new List<string[]>();
	private List<LevelBasedXp> m_LevelXpList = new List<LevelBasedXp>();

	private GameCalculation()
	{
		foreach (string line in Utility.GetFileData("GameCalculation/game_calculation.txt"))
		{
			if (!line.StartsWith("#"))
			{
				m_Rows.Add(Globals.Split(line, ',', true));
			}
		}
		foreach (string line in Utility.GetFileData("LevelXp/level_xp.txt"))
		{
			if (!line.StartsWith("#"))
			{
				m_LevelXpList.Add(new LevelBasedXp(line));
			}
		}
	}

	/// <summary>
	/// The values of the row "key,value,..." or, with a qualifier, "key,qualifier,value,...".
	/// </summary>
	private string[] GetRow(string key, string qualifier = null)
	{
		int skip = (qualifier == null) ? 1 : 2;
		foreach (string[] row in m_Rows)
		{
			if (row.Length >= skip && row[0].Trim() == key && (qualifier == null || row[1].Trim() == qualifier))
			{
				string[] values = new string[row.Length - skip];
				Array.Copy(row, skip, values, 0, values.Length);
				return values;
			}
		}
		return new string[0];
	}

	/// <summary>
	/// The index-th number of the row; past its end the row's last number, and 0 for a missing row.
	/// </summary>
	private float GetValue(string[] row, int index)
	{
		if (row.Length == 0)
		{
			return 0f;
		}
		return Globals.ConvertToFloat(row[Math.Max(0, Math.Min(index, row.Length - 1))]);
	}

	#region robot stats
	/// <summary>
	/// Share of the base stats added by each level up, per card type and rank.
	/// </summary>
	public float GetLevelUpMulFac(eRobotRanks rank, eRobotCardTypes cardType)
	{
		return GetValue(GetRow("LevelUpMulFac", cardType.ToString()), (int)rank);
	}

	/// <summary>
	/// Extra factor on the damage added by the level up to this level.
	/// </summary>
	public float GetLevelUpDamageMulFac(int level)
	{
		return GetValue(GetRow("LevelUpDamageMulFac"), level - 1);
	}

	/// <summary>
	/// Factor on health and damage when the card is promoted to this rank (1 for Normal).
	/// </summary>
	public float GetPromotionMulFac(eRobotRanks rank, eRobotCardTypes cardType)
	{
		return GetValue(GetRow("PromotionMulFac", cardType.ToString()), (int)rank);
	}
	/// <summary>
	/// Base stats raised by every level step from 2 to the given level, then by every promotion
	/// from Elite1 up to the given rank.
	/// </summary>
	private APS ApplyLevelsAndRanks(APS baseAPS, eRobotCardTypes cardType, int level, eRobotRanks rank)
	{
		APS aps = new APS(baseAPS.Armor, baseAPS.Power);
		float levelUpFac = GetLevelUpMulFac(eRobotRanks.Normal, cardType);
		for (int i = 2; i <= level; i++)
		{
			aps.Armor += baseAPS.Armor * levelUpFac;
			aps.Power += baseAPS.Power * levelUpFac * GetLevelUpDamageMulFac(i);
		}
		for (int i = 1; i <= (int)rank; i++)
		{
			aps.Armor = aps.Armor * GetPromotionMulFac((eRobotRanks)i, cardType);
			aps.Power = aps.Power * GetPromotionMulFac((eRobotRanks)i, cardType);
		}
		return aps;
	}

	public APS GetMaxAPS(SecureData.RobotCardInfo cardInfo)
	{
		if (cardInfo.BaseAPS == null)
		{
			return new APS();
		}
		return ApplyLevelsAndRanks(cardInfo.BaseAPS, cardInfo.RobotCardType, cardInfo.MaxlevelUp, eRobotRanks.Elite5);
	}

	public APS GetAPS(eRobotCardName robotName, int level, eRobotRanks rank)
	{
		SecureData.RobotCardInfo cardInfo = new SecureData.RobotCardInfo(robotName.ToString(), true);
		if (cardInfo.BaseAPS == null)
		{
			return new APS();
		}
		return ApplyLevelsAndRanks(cardInfo.BaseAPS, cardInfo.RobotCardType, level, rank);
	}

	/// <summary>
	/// XP to reach this level: the band of LevelXp/level_xp.txt that holds it, else the last band.
	/// </summary>
	public int GetXpRequiredForLevelUp(int level)
	{
		foreach (LevelBasedXp band in m_LevelXpList)
		{
			if (level >= band.m_iMinLevel && level <= band.m_iMaxLevel)
			{
				return band.m_iXp;
			}
		}
		return (m_LevelXpList.Count > 0) ? m_LevelXpList[m_LevelXpList.Count - 1].m_iXp : 0;
	}
	#endregion

	#region special powers
	public int GetUnlockLevel(eSpecialPowerType specialPower, eRobotCardTypes cardType)
	{
		return (int)GetValue(GetRow("SPUnlockLevel", cardType.ToString()), (int)specialPower);
	}

	/// <summary>
	/// Minimum and maximum damage of a special power at a damage level (0 to 10): [min, max]. The
	/// row "SPDamage,SP_n,min,max,perLevel" gives power x min and power x max, each raised by
	/// perLevel for every damage level.
	/// </summary>
	public float[] GetSP_MinMaxDamage(float power, eSpecialPowerType specialPower, int damageLevel)
	{
		string[] row = GetRow("SPDamage", specialPower.ToString());
		float levelFac = 1f + GetValue(row, 2) * damageLevel;
		return new float[] { power * GetValue(row, 0) * levelFac, power * GetValue(row, 1) * levelFac };
	}
	#endregion

	#region fight rewards
	public int GetCoinsEarnedForFight(bool bGameWon)
	{
		if (!bGameWon)
		{
			return 0;
		}
		StructFightInfo fightInfo = GameProgressionController.Instance.GetCurrentFightData();
		return (fightInfo != null) ? fightInfo.m_iCoinsGain : 0;
	}

	/// <summary>
	/// The tier's ladder bonus ("LadderBonusCoins" by tier), paid for winning a ladder's last fight.
	/// </summary>
	public int GetBonousCoinsEarnedForLadder(bool bGameWon)
	{
		GameProgressionController progression = GameProgressionController.Instance;
		if (!bGameWon || Globals.CurrentGameMode == eGameModes.CHALLENGES || progression.CurrentFightNumber != progression.NoOfFightsInCurrentLadder - 1)
		{
			return 0;
		}
		return (int)GetValue(GetRow("LadderBonusCoins"), (int)progression.CurrentTierNumber);
	}
	#endregion

	#region smart system
	public List<SmartSystem.eSmartSystemConditions> GetSmartSystemPriorities
	{
		get
		{
			List<SmartSystem.eSmartSystemConditions> priorities = new List<SmartSystem.eSmartSystemConditions>();
			foreach (string name in GetRow("SmartSystemPriorities"))
			{
				priorities.Add((SmartSystem.eSmartSystemConditions)Enum.Parse(typeof(SmartSystem.eSmartSystemConditions), name.Trim()));
			}
			return priorities;
		}
	}

	public int GetFightLostInRow
	{
		get { return (int)GetValue(GetRow("FightLostInRow"), 0); }
	}

	public int GetCooldownPeriod
	{
		get { return (int)GetValue(GetRow("CooldownPeriod"), 0); }
	}
	#endregion
}
