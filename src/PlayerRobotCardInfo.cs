using System;
using System.Collections.Generic;
using System.Globalization;
using CodeStage.AntiCheat.Storage;

/// <summary>
/// A robot card the player owns: the card data read from its robot info file, plus the player's
/// level, XP, rank, special power upgrades and battery, kept in prefs under the robot's name.
/// </summary>
public class PlayerRobotCardInfo : SecureData.RobotCardInfo
{
	private float m_fCurrentXP;
	private RobotBattery m_objEnergy;

	public PlayerRobotCardInfo(string name) : base(name, true)
	{
		m_objEnergy = new RobotBattery(m_eRobotName);
		LoadFromPrefs();
	}

	public RobotBattery Energy
	{
		get { return m_objEnergy; }
	}

	public float CurrentXP
	{
		get { return m_fCurrentXP; }
		set { m_fCurrentXP = value; }
	}

	/// <summary>
	/// Spare copies of this card: every owned copy after the first can be spent on a promotion.
	/// </summary>
	public int ExtraCards
	{
		get { return Math.Max(0, SecureData.PlayerGameData.Instance.GetRobotCardQuantity(m_eRobotName) - 1); }
	}

	/// <summary>
	/// True when the player owns a support card of this type that works for this robot.
	/// </summary>
	public bool isPlayerHaveThisTypeOfCard(eSupportCardType type)
	{
		List<StructSupportCard> cards = SupportCardInfo.Instance.GetOwnedSupportCardListForRobot(m_eRobotName);
		foreach (StructSupportCard card in cards)
		{
			if (card.SupportCardType == type)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when a boost card of this type chosen for the fight works for this robot.
	/// </summary>
	public bool isThisCardBoosted(eSupportCardType type)
	{
		foreach (eSupportCardID id in GameProgressionController.Instance.BoostSupportCardNameList)
		{
			StructSupportCard card = SupportCardInfo.Instance.GetSupportCardDetail(id);
			if (card != null && card.SupportCardType == type && card.IsForRobot(m_eRobotName))
			{
				return true;
			}
		}
		return false;
	}

	private string PrefsKey
	{
		get { return "ROBOT_" + m_strRobotName; }
	}

	/// <summary>
	/// Stored as "level|xp|rank|promotions|armor|power"; special powers are saved with them.
	/// </summary>
	public void SaveToPrefs()
	{
		string data = string.Join("|", new string[]
		{
			((int)m_iCurrentLevel).ToString(CultureInfo.InvariantCulture),
			m_fCurrentXP.ToString(CultureInfo.InvariantCulture),
			((int)m_eRobotRank).ToString(CultureInfo.InvariantCulture),
			((int)m_iNoOfPromotionsDone).ToString(CultureInfo.InvariantCulture),
			m_objAPS != null ? m_objAPS.Armor.ToString(CultureInfo.InvariantCulture) : "0",
			m_objAPS != null ? m_objAPS.Power.ToString(CultureInfo.InvariantCulture) : "0"
		});
		ObscuredPrefs.SetString(PrefsKey, data);
		m_objSpecialPower.SaveToPrefs();
	}

	private void LoadFromPrefs()
	{
		m_objSpecialPower.LoadFromPrefs();
		string data = ObscuredPrefs.GetString(PrefsKey, string.Empty);
		if (string.IsNullOrEmpty(data))
		{
			return;
		}
		string[] parts = data.Split('|');
		if (parts.Length < 6)
		{
			return;
		}
		m_iCurrentLevel = int.Parse(parts[0], CultureInfo.InvariantCulture);
		m_fCurrentXP = float.Parse(parts[1], CultureInfo.InvariantCulture);
		RobotRank = (eRobotRanks)int.Parse(parts[2], CultureInfo.InvariantCulture);
		m_iNoOfPromotionsDone = int.Parse(parts[3], CultureInfo.InvariantCulture);
		if (m_objAPS != null)
		{
			m_objAPS.Armor = float.Parse(parts[4], CultureInfo.InvariantCulture);
			m_objAPS.Power = float.Parse(parts[5], CultureInfo.InvariantCulture);
		}
	}
}
