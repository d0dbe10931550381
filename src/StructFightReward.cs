/*
 * Holds the data for one fight reward: the tier, ladder and fight it belongs to, its category and
 * type, the robot, support card or buff it grants, and a quantity. The constructor sets most
 * fields to a none or invalid value, so a caller fills only the fields its reward needs. ToString
 * and PrintData just write the fields to the Unity log.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

using CodeStage.AntiCheat.ObscuredTypes;
public class StructFightReward 
{
    public eTiers m_eTierNumber;
    public eLadders m_eLadderNumber;
    public eFightNumber m_eFightNumber;
    public eFightRewardCatagery m_eRewardCatagery;
    public eRewardTypes m_eRewardType;
    public eRobotCardName m_eRobotCardName;
    public eSupportCardID m_eSupportCardName;
    public eFightRewardID m_eFightRewardID;
    public eBuffs m_eBuffType;
    public ObscuredInt m_iQuantity;
    public List<eRobotCardName> m_RobotNameList;
    public bool m_NeedToChkAllRobots;

    public eRobotStatus m_eRobotStatus;
    public eRobotCardTypes m_eRobotCardTypes;

    public eSupportCardType m_eSupportCardType;

    
    public StructFightReward()
    {
        m_eTierNumber = eTiers.INVALID_INDEX;
        m_eLadderNumber = eLadders.INVALID_INDEX;
        m_eFightNumber = eFightNumber.INVALID_INDEX;
        m_eRewardCatagery = eFightRewardCatagery.None;
        m_eRewardType = eRewardTypes.None;
        m_eRobotCardName = eRobotCardName.none;
        m_eSupportCardName = eSupportCardID.None;
        m_eFightRewardID = eFightRewardID.None;
        // A quantity of -1 marks it as not set. The plain int becomes an ObscuredInt through
        // implicit conversion.
        m_iQuantity = -1;
        // The list starts out null, so code that reads it must check for null first.
        m_RobotNameList = null;
        m_NeedToChkAllRobots = false;
        m_eRobotStatus = eRobotStatus.None;
        // Card type starts as bronze, not as a none value like the other fields.
        m_eRobotCardTypes = eRobotCardTypes.bronze;
        m_eSupportCardType = eSupportCardType.None;

        m_eBuffType = eBuffs.NONE;
    }

    public override string ToString()
    {
        // The log text leaves out the reward ID, robot list, check flag, robot status, card type
        // and support card type.
        return string.Format("m_eTierNumber {0} m_eLadderNumber {1} m_eFightNumber {2} m_eRewardCatagery {3} m_eRewardType {4} m_eRobotCardName {5} m_eSupportCardName {6} m_iQuantity {7} m_eBuffType {8}",
            m_eTierNumber, m_eLadderNumber, m_eFightNumber, m_eRewardCatagery, m_eRewardType, m_eRobotCardName, m_eSupportCardName, m_iQuantity, m_eBuffType);

    }
    public void PrintData()
    {
        Debug.Log(ToString());
    }
}
