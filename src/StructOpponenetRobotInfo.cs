/// <summary>
/// One opponent robot of a fight, as a fight data row gives it (13 columns per opponent).
/// </summary>
public class StructOpponenetRobotInfo
{
	public eRobotCardName m_eRobotName = eRobotCardName.none;
	public eRobotCardTypes m_eCardType = eRobotCardTypes.bronze;
	public int m_iLevel;
	public int m_iPromotions;
	public int m_iHealth;
	public int m_iDamage;
	public int m_iSP1_level;
	public int m_iSP2_level;
	public int m_iSP3_level;
	public AITaggingController.AI_Type m_tagTypeInitial;
	public AITaggingController.AI_Type m_tagTypeAfter;
	public eOpponentSupportCard m_eSupportCard_1 = eOpponentSupportCard.None;
	public eOpponentSupportCard m_eSupportCard_2 = eOpponentSupportCard.None;
}
