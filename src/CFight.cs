/*
 * Builds one fight's definition from a row of string fields read at fixed column positions: a game
 * modifier, up to three rewards, XP and coin gains, up to three opponent robots, an arena and a
 * battery cost. The constructor parses everything once, and SetOpponentInfo fills each opponent
 * from a block of 13 consecutive columns. GetFightModifierText later turns the stored modifier
 * text id and parameter into display text.
 */
using System;
using System.Collections.Generic;
using I2.Loc;

public class CFight
{
	public string m_skey;

	public GameModifier m_gameModifier;

	public string m_gameModifierTextId;

	public StructFightInfo m_FightInfo;

	public int m_iNoOfRewards;

	public eArena m_SArena;

	public int m_BatteryRequired;

	public List<CReward> m_rewards = new List<CReward>();

	public CFight(string[] data)
	{
		m_skey = data[0];
		// The modifier is built from columns 1 and 3 joined by a comma, while column 2, which lies
		// between them, is kept apart as the localization id.
		string text = data[1] + "," + data[3];
		m_gameModifier = new GameModifier(text);
		m_gameModifierTextId = data[2].Trim();
		// Reward slots start at columns 4, 9 and 14, five apart. A slot whose condition parses as
		// NONE is skipped, so the list holds zero to three rewards and m_iNoOfRewards equals its
		// count.
		if ((eRewardConditions)Enum.Parse(typeof(eRewardConditions), data[4]) != eRewardConditions.NONE)
		{
			m_rewards.Add(new CReward(data, 0));
		}
		if ((eRewardConditions)Enum.Parse(typeof(eRewardConditions), data[9]) != eRewardConditions.NONE)
		{
			m_rewards.Add(new CReward(data, 1));
		}
		if ((eRewardConditions)Enum.Parse(typeof(eRewardConditions), data[14]) != eRewardConditions.NONE)
		{
			m_rewards.Add(new CReward(data, 2));
		}
		m_iNoOfRewards = m_rewards.Count;
		m_FightInfo = new StructFightInfo();
		m_FightInfo.m_iMaxXPGainInFight = Globals.ConvertToInt(data[19].Trim());
		m_FightInfo.m_iCoinsGain = Globals.ConvertToInt(data[20].Trim());
		// Opponent slots start at columns 21, 34 and 47, which matches the 13-column stride in
		// SetOpponentInfo. A name of none leaves that slot out.
		if ((eRobotCardName)Enum.Parse(typeof(eRobotCardName), data[21]) != eRobotCardName.none)
		{
			StructOpponenetRobotInfo structOpponenetRobotInfo = new StructOpponenetRobotInfo();
			SetOpponentInfo(structOpponenetRobotInfo, 0, data);
			m_FightInfo.m_ListOpponenetRobotInfo.Add(structOpponenetRobotInfo);
		}
		if ((eRobotCardName)Enum.Parse(typeof(eRobotCardName), data[34]) != eRobotCardName.none)
		{
			StructOpponenetRobotInfo structOpponenetRobotInfo2 = new StructOpponenetRobotInfo();
			SetOpponentInfo(structOpponenetRobotInfo2, 1, data);
			m_FightInfo.m_ListOpponenetRobotInfo.Add(structOpponenetRobotInfo2);
		}
		if ((eRobotCardName)Enum.Parse(typeof(eRobotCardName), data[47]) != eRobotCardName.none)
		{
			StructOpponenetRobotInfo structOpponenetRobotInfo3 = new StructOpponenetRobotInfo();
			SetOpponentInfo(structOpponenetRobotInfo3, 2, data);
			m_FightInfo.m_ListOpponenetRobotInfo.Add(structOpponenetRobotInfo3);
		}
		m_FightInfo.m_iNoOfOpponents = m_FightInfo.m_ListOpponenetRobotInfo.Count;
		// The arena sits right after the last opponent block: 2*13+33 = 59 is opponent 2's last
		// column, so the arena is read from 60.
		m_SArena = (eArena)Enum.Parse(typeof(eArena), data[60].ToString().Trim());
		m_BatteryRequired = Globals.ConvertToInt(data[61].Trim());
	}

	private void SetOpponentInfo(StructOpponenetRobotInfo opponentInfo, int opponentNo, string[] data)
	{
		// Each column is at opponentNo*13 plus a fixed offset. For example, opponent 1's level is
		// read from 13+23 = 36.
		opponentInfo.m_eRobotName = (eRobotCardName)Enum.Parse(typeof(eRobotCardName), data[opponentNo * 13 + 21].Trim());
		opponentInfo.m_eCardType = (eRobotCardTypes)Enum.Parse(typeof(eRobotCardTypes), data[opponentNo * 13 + 22].ToString());
		opponentInfo.m_iLevel = Globals.ConvertToInt(data[opponentNo * 13 + 23]);
		// The rank name is parsed, then stored as its enum's integer value.
		opponentInfo.m_iPromotions = (int)Enum.Parse(typeof(eRobotRanks), data[opponentNo * 13 + 24]);
		opponentInfo.m_iHealth = Globals.ConvertToInt(data[opponentNo * 13 + 25]);
		opponentInfo.m_iDamage = Globals.ConvertToInt(data[opponentNo * 13 + 26]);
		opponentInfo.m_iSP1_level = Globals.ConvertToInt(data[opponentNo * 13 + 27]);
		opponentInfo.m_iSP2_level = Globals.ConvertToInt(data[opponentNo * 13 + 28]);
		opponentInfo.m_iSP3_level = Globals.ConvertToInt(data[opponentNo * 13 + 29]);
		opponentInfo.m_tagTypeInitial = (AITaggingController.AI_Type)Enum.Parse(typeof(AITaggingController.AI_Type), data[opponentNo * 13 + 30]);
		opponentInfo.m_tagTypeAfter = (AITaggingController.AI_Type)Enum.Parse(typeof(AITaggingController.AI_Type), data[opponentNo * 13 + 31]);
		opponentInfo.m_eSupportCard_1 = (eOpponentSupportCard)Enum.Parse(typeof(eOpponentSupportCard), data[opponentNo * 13 + 32]);
		opponentInfo.m_eSupportCard_2 = (eOpponentSupportCard)Enum.Parse(typeof(eOpponentSupportCard), data[opponentNo * 13 + 33]);
	}

	public string GetFightModifierText()
	{
		// A zero parameter returns the localized text unchanged. Any other value is substituted
		// into the text as a format argument.
		if (m_gameModifier.param == 0f)
		{
			return ScriptLocalization.Get(m_gameModifierTextId);
		}
		return string.Format(ScriptLocalization.Get(m_gameModifierTextId), m_gameModifier.param);
	}
}
