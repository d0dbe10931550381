/*
 * Keeps a robot's damage level and description for each power in a list whose position equals the
 * eSpecialPowerType value, plus the highest unlocked type. The unlock value and the levels are
 * persisted under a key built from the robot name; descriptions are not. The constructor does not
 * load; LoadFromPrefs must be called separately.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.Storage;
using UnityEngine;

/// <summary>
/// The three special powers of a robot card and the highest one unlocked.
/// </summary>
public class SpecialPower
{
	public class SpecialPowerInfo
	{
		public eSpecialPowerType SpecialPowerType;
		public int DamageLevel;
		public string Description;

		public SpecialPowerInfo(eSpecialPowerType type)
		{
			SpecialPowerType = type;
		}
	}

	private string m_strRobotName;
	private eSpecialPowerType m_eMaxSPUnlockLevel = eSpecialPowerType.SP_1;
	public List<SpecialPowerInfo> SpecialPowerInfoList = new List<SpecialPowerInfo>();

	public SpecialPower(string robotName)
	{
		m_strRobotName = robotName;
		// Entry i gets type i, so list position and type value stay equal. AddData and
		// GetDamageLevel index by that value.
		for (int i = 0; i < 3; i++)
		{
			SpecialPowerInfoList.Add(new SpecialPowerInfo((eSpecialPowerType)i));
		}
	}

	public eSpecialPowerType MaxSPUnlockLevel
	{
		get { return m_eMaxSPUnlockLevel; }
		set { m_eMaxSPUnlockLevel = value; }
	}

	public void AddData(eSpecialPowerType type, int level, string description)
	{
		int index = (int)type;
		if (index < 0)
		{
			return;
		}
		// For index 4 with three entries, entries 3 and 4 are added at level 0 before entry 4 is
		// set.
		while (SpecialPowerInfoList.Count <= index)
		{
			SpecialPowerInfoList.Add(new SpecialPowerInfo((eSpecialPowerType)SpecialPowerInfoList.Count));
		}
		SpecialPowerInfoList[index].DamageLevel = level;
		SpecialPowerInfoList[index].Description = description;
	}

	public int GetDamageLevel(eSpecialPowerType type)
	{
		int index = (int)type;
		// An out-of-range type reads as level 0 instead of throwing.
		if (index < 0 || index >= SpecialPowerInfoList.Count)
		{
			return 0;
		}
		return SpecialPowerInfoList[index].DamageLevel;
	}

	public void PrintData()
	{
		Debug.Log("MaxSPUnlockLevel : " + m_eMaxSPUnlockLevel);
		foreach (SpecialPowerInfo info in SpecialPowerInfoList)
		{
			Debug.Log(info.SpecialPowerType + " level " + info.DamageLevel + " : " + info.Description);
		}
	}

	private string PrefsKey
	{
		get { return "SP_" + m_strRobotName; }
	}

	/// <summary>
	/// Stored as "unlock|level1|level2|level3".
	/// </summary>
	public void SaveToPrefs()
	{
		// Example: unlock 1 with levels 2, 0 and 5 gives "1|2|0|5".
		string data = ((int)m_eMaxSPUnlockLevel).ToString();
		foreach (SpecialPowerInfo info in SpecialPowerInfoList)
		{
			data += "|" + info.DamageLevel;
		}
		ObscuredPrefs.SetString(PrefsKey, data);
	}

	public void LoadFromPrefs()
	{
		string data = ObscuredPrefs.GetString(PrefsKey, string.Empty);
		if (string.IsNullOrEmpty(data))
		{
			return;
		}
		string[] parts = data.Split('|');
		int value;
		if (int.TryParse(parts[0], out value))
		{
			m_eMaxSPUnlockLevel = (eSpecialPowerType)value;
		}
		// Stored levels beyond the list's length are ignored, since the list is not grown here. A
		// level that does not parse keeps its current value.
		for (int i = 1; i < parts.Length && i - 1 < SpecialPowerInfoList.Count; i++)
		{
			if (int.TryParse(parts[i], out value))
			{
				SpecialPowerInfoList[i - 1].DamageLevel = value;
			}
		}
	}
}
