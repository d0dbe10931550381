/*
 * Describes one reward as a plain mutable record: where it applies (tier, ladder, fight), what
 * kind of reward it is, and the quantity, attempt count and multipliers attached to it. The
 * constructor gives every field a sentinel or default. ToString formats a subset of the fields,
 * and PrintData writes that text to the Unity console.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
public class AdmonetizationRewardStructure
{
	public eTiers m_eTierNumber;
	public eLadders m_eLadderNumber;
	public eFightNumber m_eFightNumber;
	
	public eRewardTypes m_eRewardType;
	public eRobotCardName m_eRobotCardName;
	public eSupportCardID m_eSupportCardName;
	public eFightRewardID m_eFightRewardID;
	public eBuffs m_eBuffType;

	public int m_Attempts;
	public string m_ScreenNames;

	/// <summary>
	/// ObscuredInt keeps the quantity encoded in memory while still converting to and from int, so
	/// the -1 set below reads back as -1.
	/// </summary>
	public ObscuredInt m_iQuantity;
	public List<eRobotCardName> m_RobotNameList;
	public bool m_NeedToChkAllRobots;

	public eRobotStatus m_eRobotStatus;//for bounty rewards //other 
	public eRobotCardTypes m_eRobotCardTypes; // for random robot (Ladder fight)
	public eSupportCardType m_eSupportCardType; // for random robot (Ladder fight)
	public float m_fCoinMultiplier;//bounty coin multiplier
	public float m_fDamageMultiplier;//bounty Damage multiplier

	/// <summary>
	/// Enum fields start at INVALID_INDEX or None and the quantity starts at -1, so callers can
	/// tell unset values apart. The robot card type starts at bronze rather than a none value, and
	/// both multipliers stay at 0.
	/// </summary>
	public AdmonetizationRewardStructure()
	{
		m_eTierNumber = eTiers.INVALID_INDEX;
		m_eLadderNumber = eLadders.INVALID_INDEX;
		m_eFightNumber = eFightNumber.INVALID_INDEX;

		m_eRewardType = eRewardTypes.None;
		m_eRobotCardName = eRobotCardName.none;
		m_eSupportCardName = eSupportCardID.None;
		m_eFightRewardID = eFightRewardID.None;

		m_iQuantity = -1;
		m_RobotNameList = null;
		m_NeedToChkAllRobots = false;

		m_eRobotStatus = eRobotStatus.None;
		m_eRobotCardTypes = eRobotCardTypes.bronze;
		m_eSupportCardType = eSupportCardType.None;
		m_eBuffType = eBuffs.NONE;
		m_Attempts = 0;
		m_ScreenNames = string.Empty;
	}
	
	override public string ToString()
	{
		// Only eight fields are printed. The robot list, attempts, screen names, status and
		// multipliers are left out.
		return string.Format("m_eTierNumber {0} m_eLadderNumber {1} m_eFightNumber {2}  m_eRewardType {3} m_eRobotCardName {4} m_eSupportCardName {5} m_iQuantity {6} m_eBuffType {7}",
		                     m_eTierNumber,m_eLadderNumber,m_eFightNumber,m_eRewardType,m_eRobotCardName,m_eSupportCardName,m_iQuantity,m_eBuffType);	
	}

	public void PrintData()
	{
		UnityEngine.Debug.Log(ToString());	
	}
}
