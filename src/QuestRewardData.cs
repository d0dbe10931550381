/*
 * Holds one quest reward as a plain mutable record: a reward type and quantity plus identifiers
 * for whichever card, pack, skill, buff or purchase type applies. Callers set the properties they
 * need and read them back later; nothing here checks that the fields agree with the reward type.
 */
using UnityEngine;



public class QuestRewardData
{
    #region Private_Variables
    /// <summary>
    /// With no initializer, these three fields start at their type's default value, so Quantity is
    /// 0 until set.
    /// </summary>
    private eRewardTypes rewardType;
    private int quantity;
    private eSupportCardType sptCardType;

    /// <summary>
    /// Each identifier starts at its none value, so identifiers unrelated to the reward type stay
    /// none.
    /// </summary>
    private eRobotCardTypes cardType = eRobotCardTypes.none;
    private eRobotCardName robotCard = eRobotCardName.none;
    private eSupportCardID supportCard = eSupportCardID.None;
    private ePassiveSkills synergyPack = ePassiveSkills.None;
    private ePackCardID pack = ePackCardID.None;
    private eBuffs buff = eBuffs.NONE;
    private ePurchaseType gacha_pack_pch_type = ePurchaseType.NONE;
    #endregion


    #region Properties

    /// <summary>
    /// Each property reads or writes its field directly, without validation.
    /// </summary>
    public eRewardTypes RewardTypes { get { return rewardType; } set { rewardType = value; } }
    public eRobotCardTypes RobotCardTypes { get { return cardType; } set { cardType = value; } }
    public eSupportCardType SupportCardTyp { get { return sptCardType; } set { sptCardType = value; } }
    public eRobotCardName RobotCardName { get { return robotCard; } set { robotCard = value; } }
    public eSupportCardID SupportCardID { get { return supportCard; } set { supportCard = value; } }
    public ePassiveSkills SynergyPack { get { return synergyPack; } set { synergyPack = value; } }
    public ePackCardID PackCardID { get { return pack; } set { pack = value; } }
    public eBuffs BuffID { get { return buff; } set { buff = value; } }
    public ePurchaseType Gacha_Pack_Pch_Type { get { return gacha_pack_pch_type; } set { gacha_pack_pch_type = value; } }
    public int Quantity { get { return quantity; } set { quantity = value; } }

    #endregion

    #region Functionality
    public void PrintData()
    {

    }
    #endregion
}
