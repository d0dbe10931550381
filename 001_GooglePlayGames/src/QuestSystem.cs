using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the quest sections (one per tier), the active section and its current set, and carries
/// out claiming and skipping of the active set's quests.
/// </summary>
public class QuestSystem
{
	private static QuestSystem instance = null;

	public static QuestSection ActiveSection;
	public static QuestSet ActiveSet;

	public List<QuestSection> m_QuestSections = new List<QuestSection>();

	public static QuestSystem Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new QuestSystem();
			}
			return instance;
		}
	}

	public QuestSection GetQuestSection(int section)
	{
		return m_QuestSections.Find(s => s.Section == section);
	}

	public QuestSet GetQuestSet(int section, float setId)
	{
		QuestSection questSection = GetQuestSection(section);
		if(questSection == null)
		{
			return null;
		}
		return questSection.QuestSets.Find(s => s.Id == setId);
	}

	/// <summary>
	/// Makes the section active with its first set that is not completed (its last set when all
	/// are). An already active section keeps its set unless bRefresh is set.
	/// </summary>
	public void ActivateSection(int section, bool bRefresh = false)
	{
		if(!bRefresh && ActiveSection != null && ActiveSection.Section == section && ActiveSet != null && !ActiveSet.IsCompleted)
		{
			return;
		}

		QuestSection questSection = GetQuestSection(section);
		ActiveSection = questSection;
		ActiveSet = null;
		if(questSection == null || questSection.QuestSets.Count == 0)
		{
			return;
		}

		ActiveSet = questSection.QuestSets.Find(s => !s.IsCompleted);
		if(ActiveSet == null)
		{
			ActiveSet = questSection.QuestSets[questSection.QuestSets.Count - 1];
		}
	}

	/// <summary>
	/// Pays the reward of a quest of the active set that waits for its claim and marks it completed.
	/// </summary>
	public static bool ClaimReward(int questId)
	{
		Quest quest = (ActiveSet != null) ? ActiveSet.GetQuest(questId) : null;
		if(quest == null || quest.State != Quest.QuestState.QuestWaitingForClaim)
		{
			return false;
		}

		QuestRewardData reward = QuestMenuController.ProcessQuestRewardData(quest.RewardData);
		if(reward != null)
		{
			SecureData.Wallet wallet = SecureData.PlayerGameData.Instance.m_Wallet;
			switch(reward.RewardTypes)
			{
				case eRewardTypes.GoldPoint:
					wallet.IncreaseCoinsByValue(reward.Quantity, ePurchaseType.GOLD_POINTS, eProcessType.GRINDED);
					break;
				case eRewardTypes.DigiPoint:
					wallet.IncreaseCoinsByValue(reward.Quantity, ePurchaseType.DIGI_POINTS, eProcessType.GRINDED);
					break;
				case eRewardTypes.EnergyCard:
					wallet.IncreaseEnergyUnitsByValue(reward.Quantity, eProcessType.GRINDED);
					break;
				case eRewardTypes.RobotCard:
					SecureData.PlayerGameData.Instance.IncreaseRobotCardByValue(reward.RobotCardName);
					break;
				case eRewardTypes.SupportCard:
					SecureData.PlayerGameData.Instance.IncreaseSupportCardByValue(reward.SupportCardID);
					break;
				case eRewardTypes.Buff:
					SecureData.PlayerGameData.Instance.IncreaseBuffCardByValue(reward.BuffID);
					break;
				case eRewardTypes.INVALID:
					break;
				default:
					throw new NotImplementedException("J21");
			}
		}

		quest.State = Quest.QuestState.QuestCompleted;
		return true;
	}

	/// <summary>
	/// Skips a quest of the active set for the cost in its skip data ({"FREE":..},
	/// {"GOLD_POINTS":n} or {"DIGI_POINTS":n}); false when the wallet cannot pay.
	/// </summary>
	public static bool Skip(int questId)
	{
		Quest quest = (ActiveSet != null) ? ActiveSet.GetQuest(questId) : null;
		if(quest == null || quest.IsCompleted || quest.IsWaitingForClaim)
		{
			return false;
		}

		Hashtable skipData = string.IsNullOrEmpty(quest.SkipData) ? null : T3Json.jsonDecode(quest.SkipData) as Hashtable;
		if(skipData != null && !skipData.ContainsKey("FREE"))
		{
			SecureData.Wallet wallet = SecureData.PlayerGameData.Instance.m_Wallet;
			if(skipData.ContainsKey("GOLD_POINTS"))
			{
				int cost = Convert.ToInt32(skipData["GOLD_POINTS"].ToString());
				if(wallet.GoldPoint < cost || !wallet.DecreaseCoinsByValue(cost, ePurchaseType.GOLD_POINTS, eProcessType.SPENDED))
				{
					return false;
				}
			}
			else if(skipData.ContainsKey("DIGI_POINTS"))
			{
				int cost = Convert.ToInt32(skipData["DIGI_POINTS"].ToString());
				if(wallet.DigiPoint < cost || !wallet.DecreaseCoinsByValue(cost, ePurchaseType.DIGI_POINTS, eProcessType.SPENDED))
				{
					return false;
				}
			}
		}

		quest.State = Quest.QuestState.QuestSkipped;
		return true;
	}
}
