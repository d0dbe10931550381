using System;
using System.Collections.Generic;

/// <summary>
/// Rewards for finishing a fight, a ladder or a tier. Each line of FightRewards/fight_rewards.txt is
/// "tier,ladder,fight,catagery,rewardType,robot,supportCard,buff,quantity" with enum names
/// (eTiers, eLadders, eFightNumber, eFightRewardCatagery, eRewardTypes, eRobotCardName,
/// eSupportCardID, eBuffs); '#' lines are comments.
/// </summary>
public class FightRewardSystem
{
	private static FightRewardSystem m_Instance;

	public static FightRewardSystem Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new FightRewardSystem();
			}
			return m_Instance;
		}
	}

	public eFightRewardCatagery m_eCurrentRewardType = eFightRewardCatagery.None;

	private List<StructFightReward> m_AllRewardList = new List<StructFightReward>();
	private Dictionary<eFightRewardCatagery, List<StructFightReward>> m_CatageryRewardList = new Dictionary<eFightRewardCatagery, List<StructFightReward>>();

	private FightRewardSystem()
	{
		foreach (string line in Utility.GetFileData("FightRewards/fight_rewards.txt"))
		{
			if (line.StartsWith("#"))
			{
				continue;
			}
			string[] values = Globals.Split(line, ',', true);
			if (values.Length < 9)
			{
				continue;
			}
			StructFightReward reward = new StructFightReward();
			reward.m_eTierNumber = (eTiers)Enum.Parse(typeof(eTiers), values[0].Trim());
			reward.m_eLadderNumber = (eLadders)Enum.Parse(typeof(eLadders), values[1].Trim());
			reward.m_eFightNumber = (eFightNumber)Enum.Parse(typeof(eFightNumber), values[2].Trim());
			reward.m_eRewardCatagery = (eFightRewardCatagery)Enum.Parse(typeof(eFightRewardCatagery), values[3].Trim());
			reward.m_eRewardType = (eRewardTypes)Enum.Parse(typeof(eRewardTypes), values[4].Trim());
			reward.m_eRobotCardName = (eRobotCardName)Enum.Parse(typeof(eRobotCardName), values[5].Trim());
			reward.m_eSupportCardName = (eSupportCardID)Enum.Parse(typeof(eSupportCardID), values[6].Trim());
			reward.m_eBuffType = (eBuffs)Enum.Parse(typeof(eBuffs), values[7].Trim());
			reward.m_iQuantity = Globals.ConvertToInt(values[8]);
			m_AllRewardList.Add(reward);
		}
	}

	/// <summary>
	/// Collects, per catagery, the rewards of the given fight: fight rewards match tier, ladder and
	/// fight; ladder rewards match tier and ladder on the ladder's last fight; tier rewards match
	/// the tier on its last ladder's last fight. An INVALID_INDEX part matches any number.
	/// </summary>
	public void PopulateAllCatageryRewardList(int tier, int ladder, int fight)
	{
		m_CatageryRewardList.Clear();
		GameProgressionController progression = GameProgressionController.Instance;
		bool isLastFight = fight >= progression.GetCurrentLaddetData().m_iNoOfFights - 1;
		bool isLastLadder = ladder >= progression.GetCurrentTierData().m_iNoOfLadders - 1;
		foreach (StructFightReward reward in m_AllRewardList)
		{
			if (!Matches((int)reward.m_eTierNumber, tier))
			{
				continue;
			}
			bool add = false;
			switch (reward.m_eRewardCatagery)
			{
				case eFightRewardCatagery.FightReward:
					add = Matches((int)reward.m_eLadderNumber, ladder) && Matches((int)reward.m_eFightNumber, fight);
					break;
				case eFightRewardCatagery.LadderReward:
					add = isLastFight && Matches((int)reward.m_eLadderNumber, ladder);
					break;
				case eFightRewardCatagery.TierReward:
					add = isLastFight && isLastLadder;
					break;
			}
			if (add)
			{
				if (!m_CatageryRewardList.ContainsKey(reward.m_eRewardCatagery))
				{
					m_CatageryRewardList[reward.m_eRewardCatagery] = new List<StructFightReward>();
				}
				m_CatageryRewardList[reward.m_eRewardCatagery].Add(reward);
			}
		}
	}

	public bool isThereAnyRewardForThisCatagery(eFightRewardCatagery catagery)
	{
		List<StructFightReward> rewards;
		return m_CatageryRewardList.TryGetValue(catagery, out rewards) && rewards.Count > 0;
	}

	public List<StructFightReward> GetRewardList(eFightRewardCatagery catagery)
	{
		List<StructFightReward> rewards;
		return m_CatageryRewardList.TryGetValue(catagery, out rewards) ? rewards : new List<StructFightReward>();
	}

	/// <summary>
	/// Hands the rewards of that catagery over once: cards and buffs into the player's collection,
	/// gold, digi points and energy into the wallet.
	/// </summary>
	public void ClaimRewards(eFightRewardCatagery catagery)
	{
		SecureData.PlayerGameData data = SecureData.PlayerGameData.Instance;
		foreach (StructFightReward reward in GetRewardList(catagery))
		{
			switch (reward.m_eRewardType)
			{
				case eRewardTypes.RobotCard:
					data.IncreaseRobotCardByValue(reward.m_eRobotCardName, reward.m_iQuantity);
					break;
				case eRewardTypes.SupportCard:
					data.IncreaseSupportCardByValue(reward.m_eSupportCardName, reward.m_iQuantity);
					break;
				case eRewardTypes.Buff:
					data.IncreaseBuffCardByValue(reward.m_eBuffType, reward.m_iQuantity);
					break;
				case eRewardTypes.GoldPoint:
					data.m_Wallet.IncreaseCoinsByValue(reward.m_iQuantity, ePurchaseType.GOLD_POINTS, eProcessType.GRINDED);
					break;
				case eRewardTypes.DigiPoint:
					data.m_Wallet.IncreaseCoinsByValue(reward.m_iQuantity, ePurchaseType.DIGI_POINTS, eProcessType.GRINDED);
					break;
				case eRewardTypes.EnergyCard:
					data.m_Wallet.IncreaseEnergyUnitsByValue(reward.m_iQuantity, eProcessType.GRINDED);
					break;
			}
		}
		m_CatageryRewardList.Remove(catagery);
		data.SaveToPrefs();
	}

	private static bool Matches(int wanted, int actual)
	{
		return wanted < 0 || wanted == actual;
	}
}
