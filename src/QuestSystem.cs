using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the quest sections (one per tier) from QuestData/quest_data.txt, the active section and
/// its current set, counts the QuestTarget events for the playing tier's set, and carries out
/// claiming and skipping. Quest states are kept in PlayerPrefs under "QUEST_&lt;section&gt;_&lt;set&gt;_&lt;id&gt;".
/// </summary>
public class QuestSystem
{
	public const string QuestDataPath = "QuestData/quest_data.txt";

	private static QuestSystem instance = null;

	public static QuestSection ActiveSection;
	public static QuestSet ActiveSet;

	public static event Action<QuestSection, QuestSet> OnSectionActivated;
	public static event Action<QuestSection> OnSectionCompletedEvent;
	public static event Action<QuestSection, QuestSet> OnSetActivatedEvent;
	public static event Action<QuestSection, QuestSet> OnSetCompletedEvent;
	public static event Action<QuestSection, QuestSet, Quest> OnQuestProgressEvent;
	public static event Action<QuestSection, QuestSet, Quest> OnQuestCompletedEvent;
	public static event Action<QuestSection, QuestSet, Quest> OnQuestReadyForClaimEvent;

	public List<QuestSection> m_QuestSections = new List<QuestSection>();

	private QuestSystem()
	{
		LoadQuestData();
		QuestTarget.OnFightEndEvent += (player, opponent, result) =>
		{
			if(result != QuestTarget.Result.None)
			{
				AddProgress("FIGHT_END");
			}
		};
		QuestTarget.OnRobotRankUpEvent += (robot, rank) => AddProgress("RANK_UP");
		QuestTarget.OnUnlockSPEvent += (robot, sp) => AddProgress("UNLOCK_SP");
		QuestTarget.OnUpgradeSPEvent += (robot, sp, level) => AddProgress("UPGRADE_SP");
	}

	/// <summary>
	/// Lines "Section|Set|NPC|Id|TextId|Event|Target|Reward|Skip"; '#' lines are comments.
	/// </summary>
	private void LoadQuestData()
	{
		foreach(string line in Utility.GetFileData(QuestDataPath))
		{
			if(line.StartsWith("#"))
			{
				continue;
			}
			string[] columns = line.Split('|');
			Quest quest = new Quest();
			quest.Section = Convert.ToInt32(columns[0].Trim());
			quest.Set = Convert.ToSingle(columns[1].Trim(), System.Globalization.CultureInfo.InvariantCulture);
			quest.Id = Convert.ToInt32(columns[3].Trim());
			quest.TextId = columns[4].Trim();
			quest.TargetEvent = columns[5].Trim();
			quest.Target = Convert.ToInt32(columns[6].Trim());
			quest.RewardData = columns[7].Trim();
			quest.SkipData = columns[8].Trim();
			quest.LoadState();

			QuestSection section = GetQuestSection(quest.Section);
			if(section == null)
			{
				section = new QuestSection();
				section.Section = quest.Section;
				m_QuestSections.Add(section);
			}
			QuestSet set = section.QuestSets.Find(s => s.Id == quest.Set);
			if(set == null)
			{
				set = new QuestSet();
				set.Id = quest.Set;
				set.Section = quest.Section;
				set.NPCName = columns[2].Trim();
				section.QuestSets.Add(set);
			}
			set.QuestList.Add(quest);
		}
	}

	/// <summary>
	/// Counts one event for each active quest of the playing tier's set that targets it (its section
	/// made the active one again, whichever tier the quest panel showed); a quest that reaches its
	/// target waits for its claim.
	/// </summary>
	private void AddProgress(string targetEvent)
	{
		if(instance != this)
		{
			return;
		}
		ActivateSection((int)SecureData.PlayerGameData.Instance.m_PlayingTier);
		if(ActiveSet == null)
		{
			return;
		}
		foreach(Quest quest in ActiveSet.QuestList)
		{
			if(quest.State != Quest.QuestState.QuestActive || quest.TargetEvent != targetEvent)
			{
				continue;
			}
			quest.CurrentValue++;
			if(quest.CurrentValue >= quest.Target)
			{
				quest.State = Quest.QuestState.QuestWaitingForClaim;
			}
			quest.SaveState();
			if(OnQuestProgressEvent != null)
			{
				OnQuestProgressEvent(ActiveSection, ActiveSet, quest);
			}
			if(quest.IsWaitingForClaim && OnQuestReadyForClaimEvent != null)
			{
				OnQuestReadyForClaimEvent(ActiveSection, ActiveSet, quest);
			}
		}
	}

	/// <summary>
	/// Saves a claimed or skipped quest and announces it; when that finishes the set, announces the
	/// set (and the section when it is done too) and moves on to the next set.
	/// </summary>
	private static void QuestDone(Quest quest)
	{
		quest.SaveState();
		QuestSection section = ActiveSection;
		QuestSet set = ActiveSet;
		if(OnQuestCompletedEvent != null)
		{
			OnQuestCompletedEvent(section, set, quest);
		}
		if(!set.IsCompleted)
		{
			return;
		}
		if(OnSetCompletedEvent != null)
		{
			OnSetCompletedEvent(section, set);
		}
		if(section.IsCompleted)
		{
			if(OnSectionCompletedEvent != null)
			{
				OnSectionCompletedEvent(section);
			}
			return;
		}
		Instance.ActivateSection(section.Section, true);
	}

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
		foreach(Quest quest in ActiveSet.QuestList)
		{
			if(quest.State == Quest.QuestState.QuestInactive)
			{
				quest.State = Quest.QuestState.QuestActive;
				quest.SaveState();
			}
		}
		if(OnSectionActivated != null)
		{
			OnSectionActivated(ActiveSection, ActiveSet);
		}
		if(OnSetActivatedEvent != null)
		{
			OnSetActivatedEvent(ActiveSection, ActiveSet);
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
				case eRewardTypes.SynergyPack:
					SkillInfo skillInfo = PassiveSkills.Instance.GetSkillInfo(reward.SynergyPack);
					if(skillInfo != null && skillInfo.robotList != null)
					{
						foreach(eRobotCardName robot in skillInfo.robotList)
						{
							SecureData.PlayerGameData.Instance.IncreaseRobotCardByValue(robot);
						}
					}
					break;
				case eRewardTypes.Pack:
					SecureData.StructPackInfo packInfo = reward.PackCardID.ToString().Contains("GACHA_PACK")
						? GachaSystem.Instance.GetGachaItems(reward.PackCardID, reward.Gacha_Pack_Pch_Type)
						: GameProgressionController.Instance.GetPackCardBasicInfo(reward.PackCardID);
					foreach(SecureData.StructPackItem content in packInfo.m_objPackContentsList)
					{
						SecureData.InAppPurchase.GrantPackContent(content);
					}
					break;
				case eRewardTypes.CoinMultiplier:
					GameProgressionController.Instance.m_AdMonetisationCoinBonus = 1f + reward.Quantity / 100f;
					break;
				case eRewardTypes.DamageMultiplier:
					GameProgressionController.Instance.m_AdMonetisationDamageMultiplier = 1f + reward.Quantity / 100f;
					break;
			}
			SecureData.PlayerGameData.Instance.SaveToPrefs();
		}

		quest.State = Quest.QuestState.QuestCompleted;
		QuestDone(quest);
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
		QuestDone(quest);
		return true;
	}
}
