using System;
using CodeStage.AntiCheat.Storage;

/// <summary>
/// A robot's battery: spent units come back one at a time, or all at once with FillFullBattery. The level and the time of the last regained unit are kept in prefs.
/// </summary>
public class RobotBattery
{
	private const int MAX_BATTERY_LEVEL = 10;
	private const int SECONDS_PER_UNIT = 600;

	public static event Action<eRobotCardName, int> EnergyChanged;

	private eRobotCardName m_eRobotName;
	private int m_iLevel;
	private long m_lLastUpdateTicks;

	public RobotBattery(eRobotCardName robotName)
	{
		m_eRobotName = robotName;
		m_iLevel = MAX_BATTERY_LEVEL;
		m_lLastUpdateTicks = DateTime.UtcNow.Ticks;
		LoadFromPrefs();
	}

	public int MaxBatteryLevel
	{
		get { return MAX_BATTERY_LEVEL; }
	}

	public int Level
	{
		get
		{
			Regenerate();
			return m_iLevel;
		}
	}

	/// <summary>
	/// The fraction of the battery filled, 0 to 1.
	/// </summary>
	public float LevelFilled
	{
		get { return (float)Level / MAX_BATTERY_LEVEL; }
	}

	public void FillFullBattery()
	{
		Regenerate();
		SetLevel(MAX_BATTERY_LEVEL);
	}

	/// <summary>
	/// Spends units for a fight; a full battery starts regaining from now.
	/// </summary>
	public void UseBattery(int units)
	{
		Regenerate();
		if (m_iLevel >= MAX_BATTERY_LEVEL)
		{
			m_lLastUpdateTicks = DateTime.UtcNow.Ticks;
		}
		SetLevel(Math.Max(0, m_iLevel - units));
	}

	/// <summary>
	/// Time left until the next unit comes back, as "mm:ss"; empty when the battery is full.
	/// </summary>
	public string WaitTime()
	{
		Regenerate();
		if (m_iLevel >= MAX_BATTERY_LEVEL)
		{
			return string.Empty;
		}
		TimeSpan elapsed = TimeSpan.FromTicks(DateTime.UtcNow.Ticks - m_lLastUpdateTicks);
		TimeSpan left = TimeSpan.FromSeconds(SecondsPerUnit()) - elapsed;
		if (left < TimeSpan.Zero)
		{
			left = TimeSpan.Zero;
		}
		return string.Format("{0:00}:{1:00}", (int)left.TotalMinutes, left.Seconds);
	}

	/// <summary>
	/// A battery regeneration support card boosted for the fight shortens the time per unit by its boost.
	/// </summary>
	private double SecondsPerUnit()
	{
		float boost = SupportCardInfo.Instance.GetBoostPercentageForRobot(m_eRobotName, eSupportCardType.Battery_Regeneration);
		return SECONDS_PER_UNIT / (1.0 + Math.Max(0f, boost));
	}

	private void Regenerate()
	{
		if (m_iLevel >= MAX_BATTERY_LEVEL)
		{
			return;
		}
		long unitTicks = (long)(SecondsPerUnit() * TimeSpan.TicksPerSecond);
		long elapsed = DateTime.UtcNow.Ticks - m_lLastUpdateTicks;
		if (unitTicks <= 0 || elapsed < unitTicks)
		{
			return;
		}
		long units = elapsed / unitTicks;
		m_lLastUpdateTicks += units * unitTicks;
		SetLevel((int)Math.Min(MAX_BATTERY_LEVEL, m_iLevel + units));
	}

	private void SetLevel(int level)
	{
		bool changed = level != m_iLevel;
		m_iLevel = level;
		SaveToPrefs();
		if (changed && EnergyChanged != null)
		{
			EnergyChanged(m_eRobotName, m_iLevel);
		}
	}

	private string PrefsKey
	{
		get { return "BATTERY_" + m_eRobotName; }
	}

	private void SaveToPrefs()
	{
		ObscuredPrefs.SetInt(PrefsKey, m_iLevel);
		ObscuredPrefs.SetLong(PrefsKey + "_TIME", m_lLastUpdateTicks);
	}

	private void LoadFromPrefs()
	{
		if (!ObscuredPrefs.HasKey(PrefsKey))
		{
			return;
		}
		m_iLevel = Math.Max(0, Math.Min(MAX_BATTERY_LEVEL, ObscuredPrefs.GetInt(PrefsKey, MAX_BATTERY_LEVEL)));
		m_lLastUpdateTicks = ObscuredPrefs.GetLong(PrefsKey + "_TIME", DateTime.UtcNow.Ticks);
	}
}
