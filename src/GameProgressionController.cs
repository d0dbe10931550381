/*
 * Loads one tier's fights from a text asset into ladders and serves the current fight, its
 * opponents and the player's team through a single lazily created instance. The current tier and
 * ladder start from the saved player data. GetCurrentTierData loads the tier on first use, and
 * GetCurrentLaddetData then picks the ladder from it, which is why LoadTierData clears the cached
 * ladder. Every fight lookup for the current fight goes through GetCurrentFight, which in
 * challenge mode reads the active challenge instead of the ladder. Robot basic info, owned card
 * info, the robot lists by card type and the pack contents are built on first request and kept for
 * later calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One circuit (ladder) of a tier: its fights, energy cost and arena.
/// </summary>
public class StructLadderInfo
{
	/// <summary>
	/// LoadTierData keeps this equal to m_ListFights.Count after every added fight.
	/// </summary>
	public int m_iNoOfFights;
	/// <summary>
	/// Energy cost and arena come from the ladder's first fight only; ladders added as padding keep
	/// 0 and eArena.none.
	/// </summary>
	public int m_iEnergyCost;
	public eArena m_eArena = eArena.none;
	/// <summary>
	/// Parallel to m_ListFights: entry i is the m_FightInfo of fight i.
	/// </summary>
	public List<StructFightInfo> m_ListFightInfo = new List<StructFightInfo>();
	public List<CFight> m_ListFights = new List<CFight>();
}

/// <summary>
/// Ladders sit at the index of their eLadders value, with empty ladders filling any gaps.
/// </summary>
public class StructTierInfo
{
	public int m_iNoOfLadders;
	public List<StructLadderInfo> m_ListLadderInfo = new List<StructLadderInfo>();
}

/// <summary>
/// Tiers, ladders and fights of the career, the teams of the current fight and the robot data the
/// screens show. A tier's fights come from TierData/&lt;eTiers&gt;.txt: a header line, then one fight
/// per line in the CFight column layout, whose first column names the ladder (an eLadders name).
/// Pack contents come from PackData/pack_info.txt, one "packId,category,itemName,quantity" a line.
/// </summary>
public class GameProgressionController
{
	/// <summary>
	/// Cap used when SetupPlayerAndOppontRobotcardInfo fills the player's team.
	/// </summary>
	public const int TEAM_SIZE = 3;

	private static GameProgressionController m_Instance;

	/// <summary>
	/// Created on the first get, so the constructor reads the saved tier and ladder at that moment.
	/// </summary>
	public static GameProgressionController Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new GameProgressionController();
			}
			return m_Instance;
		}
	}

	public PlaylistController m_controller;
	public eTiers m_TempSelectedTier = eTiers.INVALID_INDEX;
	public bool IsEqualizeActive;
	public float m_AdMonetisationCoinBonus;
	public float m_AdMonetisationDamageMultiplier;
	public List<eSupportCardID> BoostSupportCardNameList = new List<eSupportCardID>();
	/// <summary>
	/// The player's team; SetupPlayerAndOppontRobotcardInfo prunes and fills it, and synergy and
	/// gain lookups read it.
	/// </summary>
	public List<PlayerRobotCardInfo> m_objCurrentPlayerRobotCardInfoList = new List<PlayerRobotCardInfo>();
	/// <summary>
	/// Opponents of the current fight, replaced on each SetupPlayerAndOppontRobotcardInfo call and
	/// read by GetOpponentCardInfo and GetCurrentOpponentSynergy.
	/// </summary>
	public List<SecureData.RobotCardInfo> m_objCurrentOpponentRobotCardInfiList = new List<SecureData.RobotCardInfo>();

	/// <summary>
	/// Null means not loaded yet; the getters below fill it on the next request.
	/// </summary>
	private StructTierInfo m_CurrentTierData;
	/// <summary>
	/// Points into m_CurrentTierData, so it must be dropped whenever the tier is reloaded.
	/// </summary>
	private StructLadderInfo m_CurrentLadderData;
	private eTiers m_eCurrentTier;
	private int m_iCurrentLadder;
	/// <summary>
	/// Only GetChallengeOpponentList replaces this, and only for the selected challenge fight.
	/// </summary>
	private List<SecureData.RobotCardInfo> m_ChallengeOpponentList = new List<SecureData.RobotCardInfo>();
	private Dictionary<eRobotCardName, StructRobotBasicInfo> m_RobotBasicInfo = new Dictionary<eRobotCardName, StructRobotBasicInfo>();
	private Dictionary<eRobotCardName, PlayerRobotCardInfo> m_OwnedRobotCardInfo = new Dictionary<eRobotCardName, PlayerRobotCardInfo>();
	private Dictionary<ePackCardID, SecureData.StructPackInfo> m_PackInfo;
	private List<eRobotCardName> m_AllRobotList;
	private List<eRobotCardName> m_BronzeRobotList;
	private List<eRobotCardName> m_SilverRobotList;
	private List<eRobotCardName> m_GoldRobotList;

	private GameProgressionController()
	{
		m_eCurrentTier = (eTiers)(int)SecureData.PlayerGameData.Instance.m_PlayingTier;
		m_iCurrentLadder = (int)SecureData.PlayerGameData.Instance.m_PlayingLadder;
	}

	#region tiers, ladders, fights
	public eTiers CurrentTierNumber
	{
		get { return m_eCurrentTier; }
	}

	public int CurrentLadderNumber
	{
		get { return m_iCurrentLadder; }
	}

	/// <summary>
	/// Read from the saved data on every call rather than cached here.
	/// </summary>
	public int CurrentFightNumber
	{
		get { return (int)SecureData.PlayerGameData.Instance.m_CurrentFight; }
	}

	/// <summary>
	/// May load the tier file and pick the ladder if neither is cached yet.
	/// </summary>
	public int NoOfFightsInCurrentLadder
	{
		get { return GetCurrentLaddetData().m_iNoOfFights; }
	}

	public void LoadTierData(eTiers tier)
	{
		StructTierInfo tierInfo = new StructTierInfo();
		string[] lines = Utility.GetFileData("TierData/" + tier + ".txt");
		// Starts at 1 to skip the header row.
		for (int i = 1; i < lines.Length; i++)
		{
			string[] columns = Globals.Split(lines[i], ',', true);
			// A blank line splits to one empty column, so the first row with no ladder name ends
			// reading; any rows after it are ignored.
			if (columns[0].Trim() == string.Empty)
			{
				break;
			}
			// Enum.Parse throws on a name that is not an eLadders value.
			eLadders ladder = (eLadders)Enum.Parse(typeof(eLadders), columns[0].Trim());
			// Pads the list so a ladder's index equals its enum value; for example, a first row
			// naming the ladder with value 2 adds empty ladders 0, 1 and 2.
			while (tierInfo.m_ListLadderInfo.Count <= (int)ladder)
			{
				tierInfo.m_ListLadderInfo.Add(new StructLadderInfo());
			}
			CFight fight = new CFight(columns);
			StructLadderInfo target = tierInfo.m_ListLadderInfo[(int)ladder];
			if (target.m_ListFights.Count == 0)
			{
				target.m_iEnergyCost = fight.m_BatteryRequired;
				target.m_eArena = fight.m_SArena;
			}
			target.m_ListFights.Add(fight);
			target.m_ListFightInfo.Add(fight.m_FightInfo);
			target.m_iNoOfFights = target.m_ListFights.Count;
		}
		// The count includes padded ladders that received no fights.
		tierInfo.m_iNoOfLadders = tierInfo.m_ListLadderInfo.Count;
		m_CurrentTierData = tierInfo;
		m_eCurrentTier = tier;
		// The old ladder belongs to the previous tier, so it is cleared for GetCurrentLaddetData
		// to pick again from the new one.
		m_CurrentLadderData = null;
	}

	public void UpdateCurrentLadderData(int ladder)
	{
		m_iCurrentLadder = ladder;
		StructTierInfo tierInfo = GetCurrentTierData();
		// An out-of-range ladder gives an empty ladder instead of null, so callers see zero fights
		// rather than failing.
		m_CurrentLadderData = (ladder >= 0 && ladder < tierInfo.m_ListLadderInfo.Count) ? tierInfo.m_ListLadderInfo[ladder] : new StructLadderInfo();
	}

	public StructTierInfo GetCurrentTierData()
	{
		if (m_CurrentTierData == null)
		{
			LoadTierData(m_eCurrentTier);
		}
		return m_CurrentTierData;
	}

	public StructLadderInfo GetCurrentLaddetData()
	{
		if (m_CurrentLadderData == null)
		{
			UpdateCurrentLadderData(m_iCurrentLadder);
		}
		return m_CurrentLadderData;
	}

	/// <summary>
	/// Returns null for a null ladder or an index outside its fights.
	/// </summary>
	private CFight GetFight(StructLadderInfo ladderInfo, int fight)
	{
		if (ladderInfo == null || fight < 0 || fight >= ladderInfo.m_ListFights.Count)
		{
			return null;
		}
		return ladderInfo.m_ListFights[fight];
	}

	private CFight GetCurrentFight()
	{
		// In challenge mode the fight comes from the active challenge at the selected index, not
		// from the ladder.
		if (Globals.CurrentGameMode == eGameModes.CHALLENGES)
		{
			CChallenge challenge = Categories.Instance.GetActiveChallengeData();
			int fight = Categories.Instance.m_iCurrentSelectedFight;
			return (challenge != null && fight >= 0 && fight < challenge.m_fights.Count) ? challenge.m_fights[fight] : null;
		}
		return GetFight(GetCurrentLaddetData(), CurrentFightNumber);
	}

	public StructFightInfo GetCurrentFightData()
	{
		CFight fight = GetCurrentFight();
		// A missing fight yields a new default StructFightInfo instead of null.
		return (fight != null) ? fight.m_FightInfo : new StructFightInfo();
	}

	/// <summary>
	/// Returns the fight's modifier only when its type matches the one asked for; otherwise null,
	/// even if the fight has a different modifier.
	/// </summary>
	public GameModifier GetGameModifier(eGameModifiers modifierType)
	{
		CFight fight = GetCurrentFight();
		if (fight != null && fight.m_gameModifier != null && fight.m_gameModifier.type == modifierType)
		{
			return fight.m_gameModifier;
		}
		return null;
	}

	public bool AreGameModifiersPresent()
	{
		CFight fight = GetCurrentFight();
		// A modifier left at NONE, such as one whose type name failed to parse, counts as absent.
		return fight != null && fight.m_gameModifier != null && fight.m_gameModifier.type != eGameModifiers.NONE;
	}
	#endregion

	#region teams
	private SecureData.RobotCardInfo CreateOpponentCardInfo(StructOpponenetRobotInfo info)
	{
		SecureData.RobotCardInfo cardInfo = new SecureData.RobotCardInfo(info.m_eRobotName.ToString(), true);
		cardInfo.m_eRobotName = info.m_eRobotName;
		cardInfo.RobotCardType = info.m_eCardType;
		cardInfo.CurrentLevel = info.m_iLevel;
		cardInfo.NoOfPromotionsDone = info.m_iPromotions;
		// The rank is the promotion count cast to eRobotRanks, so 2 promotions gives the rank with
		// value 2.
		cardInfo.RobotRank = (eRobotRanks)info.m_iPromotions;
		cardInfo.SetInitialAPS(new APS(info.m_iHealth, info.m_iDamage));
		cardInfo.m_tagTypeInitial = info.m_tagTypeInitial;
		cardInfo.m_tagTypeAfter = info.m_tagTypeAfter;
		int[] spLevels = { info.m_iSP1_level, info.m_iSP2_level, info.m_iSP3_level };
		// Copies the three special power levels into as many slots as the card has, up to three.
		for (int i = 0; i < spLevels.Length && i < cardInfo.m_objSpecialPower.SpecialPowerInfoList.Count; i++)
		{
			cardInfo.m_objSpecialPower.SpecialPowerInfoList[i].DamageLevel = spLevels[i];
		}
		return cardInfo;
	}

	private StructOpponentTeam CreateOpponentTeam(StructFightInfo fightInfo)
	{
		StructOpponentTeam team = new StructOpponentTeam();
		// A null fight gives an empty team.
		if (fightInfo != null)
		{
			foreach (StructOpponenetRobotInfo info in fightInfo.m_ListOpponenetRobotInfo)
			{
				team.m_objOpponentRobotTeamList.Add(CreateOpponentCardInfo(info));
			}
		}
		return team;
	}

	public StructOpponentTeam GetOpponetRobotList(int fight)
	{
		CFight fightData = GetFight(GetCurrentLaddetData(), fight);
		return CreateOpponentTeam((fightData != null) ? fightData.m_FightInfo : null);
	}

	public StructOpponentTeam GetOpponentList(int ladder, int fight)
	{
		StructTierInfo tierInfo = GetCurrentTierData();
		// Any ladder of the current tier; an out-of-range ladder or fight gives an empty team.
		StructLadderInfo ladderInfo = (ladder >= 0 && ladder < tierInfo.m_ListLadderInfo.Count) ? tierInfo.m_ListLadderInfo[ladder] : null;
		CFight fightData = GetFight(ladderInfo, fight);
		return CreateOpponentTeam((fightData != null) ? fightData.m_FightInfo : null);
	}

	public StructOpponentTeam GetChallengeOpponentList(int fight)
	{
		CChallenge challenge = Categories.Instance.GetActiveChallengeData();
		StructFightInfo fightInfo = (challenge != null && fight >= 0 && fight < challenge.m_fights.Count) ? challenge.m_fights[fight].m_FightInfo : null;
		StructOpponentTeam team = CreateOpponentTeam(fightInfo);
		// Caches the team for GetChallengeOpponentCardInfo only when the requested fight is the
		// selected one.
		if (fight == Categories.Instance.m_iCurrentSelectedFight)
		{
			m_ChallengeOpponentList = new List<SecureData.RobotCardInfo>(team.m_objOpponentRobotTeamList);
		}
		return team;
	}

	/// <summary>
	/// The player's team keeps the robots chosen on the edit team screen that are still owned and
	/// is filled up to three from the owned robots; the opponents are those of the given fight of
	/// the current ladder.
	/// </summary>
	public void SetupPlayerAndOppontRobotcardInfo(int fight)
	{
		// Drops team members the player no longer owns.
		m_objCurrentPlayerRobotCardInfoList.RemoveAll(info => !OwnedRobotCardNameList.Contains(info.m_eRobotName));
		List<eRobotCardName> owned = OwnedRobotCardNameList;
		// Fills up in owned-list order until the team has three; with owned [A, B, C] and A
		// already in the team, B and C are added.
		for (int i = 0; i < owned.Count && m_objCurrentPlayerRobotCardInfoList.Count < TEAM_SIZE; i++)
		{
			PlayerRobotCardInfo cardInfo = GetOwnedRobotCardInfo(owned[i]);
			// The name check keeps a robot from being added twice.
			if (cardInfo != null && !m_objCurrentPlayerRobotCardInfoList.Exists(info => info.m_eRobotName == cardInfo.m_eRobotName))
			{
				m_objCurrentPlayerRobotCardInfoList.Add(cardInfo);
			}
		}
		m_objCurrentOpponentRobotCardInfiList = GetOpponetRobotList(fight).m_objOpponentRobotTeamList;
	}

	public SecureData.RobotCardInfo GetOpponentCardInfo(eRobotCardName robotName)
	{
		// List.Find gives null when no opponent has that name.
		return m_objCurrentOpponentRobotCardInfiList.Find(info => info.m_eRobotName == robotName);
	}

	public SecureData.RobotCardInfo GetChallengeOpponentCardInfo(eRobotCardName robotName)
	{
		return m_ChallengeOpponentList.Find(info => info.m_eRobotName == robotName);
	}

	private List<eRobotCardName> GetTeamNames(IEnumerable<SecureData.RobotCardInfo> team)
	{
		List<eRobotCardName> names = new List<eRobotCardName>();
		foreach (SecureData.RobotCardInfo info in team)
		{
			names.Add(info.m_eRobotName);
		}
		return names;
	}

	public ePassiveSkills GetCurrentPlayerSynergy()
	{
		ePassiveSkills active = SecureData.PlayerGameData.Instance.ActivePlayerSynergy;
		// With no saved synergy, none applies.
		if (active == ePassiveSkills.None)
		{
			return ePassiveSkills.None;
		}
		// The saved synergy counts only if the current team still forms it.
		List<ePassiveSkills> formed = PassiveSkills.Instance.GetMatchingSkills(PassiveSkills.AppliedOn.Player_Team, GetTeamNames(m_objCurrentPlayerRobotCardInfoList.ConvertAll(info => (SecureData.RobotCardInfo)info)));
		return formed.Contains(active) ? active : ePassiveSkills.None;
	}

	public ePassiveSkills GetCurrentOpponentSynergy()
	{
		List<ePassiveSkills> formed = PassiveSkills.Instance.GetMatchingSkills(PassiveSkills.AppliedOn.Player_Team, GetTeamNames(m_objCurrentOpponentRobotCardInfiList));
		// The opponent's synergy is the first skill its team forms, matched on the same
		// Player_Team setting.
		return (formed.Count > 0) ? formed[0] : ePassiveSkills.None;
	}

	/// <summary>
	/// The largest boost of that support-card type over the player's team, as a fraction.
	/// </summary>
	public float GetGainPercenrtage(eSupportCardType type)
	{
		// Starts at 0, so an empty team gives 0; members' boosts are not added, only the highest
		// is kept.
		float gain = 0f;
		foreach (PlayerRobotCardInfo info in m_objCurrentPlayerRobotCardInfoList)
		{
			gain = Mathf.Max(gain, SupportCardInfo.Instance.GetBoostPercentageForRobot(info.m_eRobotName, type));
		}
		return gain;
	}
	#endregion

	#region robots and packs
	public List<eRobotCardName> OwnedRobotCardNameList
	{
		get { return SecureData.PlayerGameData.Instance.OwnedRobotCardNameList; }
	}

	public PlayerRobotCardInfo GetOwnedRobotCardInfo(eRobotCardName robotName)
	{
		// Unowned robots give null; owned ones get a card info built on first request and reused
		// afterwards.
		if (!OwnedRobotCardNameList.Contains(robotName))
		{
			return null;
		}
		PlayerRobotCardInfo cardInfo;
		if (!m_OwnedRobotCardInfo.TryGetValue(robotName, out cardInfo))
		{
			cardInfo = new PlayerRobotCardInfo(robotName.ToString());
			m_OwnedRobotCardInfo[robotName] = cardInfo;
		}
		return cardInfo;
	}

	public StructRobotBasicInfo GetRobotCardBasicInfo(eRobotCardName robotName)
	{
		StructRobotBasicInfo info;
		// Built once per robot and cached; the display name is the robot name plus "_name".
		if (!m_RobotBasicInfo.TryGetValue(robotName, out info))
		{
			SecureData.RobotCardInfo cardInfo = new SecureData.RobotCardInfo(robotName.ToString(), true);
			info = new StructRobotBasicInfo();
			info.robotName = robotName;
			info.displayName = robotName + "_name";
			info.cardType = cardInfo.RobotCardType;
			info.level = cardInfo.CurrentLevel;
			info.MaxLevel = cardInfo.MaxlevelUp;
			// Health and damage stay at their defaults when the card has no base APS.
			if (cardInfo.BaseAPS != null)
			{
				info.health = cardInfo.BaseAPS.Armor;
				info.damage = cardInfo.BaseAPS.Power;
			}
			m_RobotBasicInfo[robotName] = info;
		}
		return info;
	}

	/// <summary>
	/// The robots that have a robot info file, by card type.
	/// </summary>
	private void BuildRobotLists()
	{
		// Built once; later calls keep the first result.
		if (m_AllRobotList != null)
		{
			return;
		}
		m_AllRobotList = new List<eRobotCardName>();
		m_BronzeRobotList = new List<eRobotCardName>();
		m_SilverRobotList = new List<eRobotCardName>();
		m_GoldRobotList = new List<eRobotCardName>();
		// Every enum value below max is checked, each through GetRobotCardBasicInfo, which also
		// fills that cache.
		for (int i = 0; i < (int)eRobotCardName.max; i++)
		{
			eRobotCardName robotName = (eRobotCardName)i;
			StructRobotBasicInfo info = GetRobotCardBasicInfo(robotName);
			// Robots with no positive max level are left out of every list.
			if (info.MaxLevel <= 0)
			{
				continue;
			}
			m_AllRobotList.Add(robotName);
			// Card types other than bronze, silver and gold appear only in the full list.
			switch (info.cardType)
			{
				case eRobotCardTypes.bronze:
					m_BronzeRobotList.Add(robotName);
					break;
				case eRobotCardTypes.silver:
					m_SilverRobotList.Add(robotName);
					break;
				case eRobotCardTypes.gold:
					m_GoldRobotList.Add(robotName);
					break;
			}
		}
	}

	/// <summary>
	/// Each list getter builds all four lists on first access.
	/// </summary>
	public List<eRobotCardName> m_objAllRobotList
	{
		get { BuildRobotLists(); return m_AllRobotList; }
	}

	public List<eRobotCardName> m_objBronzeRobotList
	{
		get { BuildRobotLists(); return m_BronzeRobotList; }
	}

	public List<eRobotCardName> m_objSilverRobotList
	{
		get { BuildRobotLists(); return m_SilverRobotList; }
	}

	public List<eRobotCardName> m_objGoldRobotList
	{
		get { BuildRobotLists(); return m_GoldRobotList; }
	}

	public SecureData.StructPackInfo GetPackCardBasicInfo(ePackCardID packId)
	{
		// The pack file is read once, on the first request.
		if (m_PackInfo == null)
		{
			m_PackInfo = new Dictionary<ePackCardID, SecureData.StructPackInfo>();
			foreach (string line in Utility.GetFileData("PackData/pack_info.txt"))
			{
				// Lines starting with "#" and lines with fewer than four columns are skipped.
				if (line.StartsWith("#"))
				{
					continue;
				}
				string[] columns = Globals.Split(line, ',', true);
				if (columns.Length < 4)
				{
					continue;
				}
				ePackCardID id = (ePackCardID)Enum.Parse(typeof(ePackCardID), columns[0].Trim());
				SecureData.StructPackInfo packInfo;
				// Several lines with the same pack id add items to one pack.
				if (!m_PackInfo.TryGetValue(id, out packInfo))
				{
					packInfo = new SecureData.StructPackInfo();
					packInfo.packId = id;
					m_PackInfo[id] = packInfo;
				}
				SecureData.StructPackItem item = new SecureData.StructPackItem();
				item.categoryName = (eProductCategory)Enum.Parse(typeof(eProductCategory), columns[1].Trim());
				item.itemName = columns[2].Trim();
				// A value like "2.7" falls back to float parsing and becomes 2.
				item.quantity = Globals.ConvertToInt(columns[3]);
				packInfo.m_objPackContentsList.Add(item);
			}
		}
		SecureData.StructPackInfo result;
		// An unknown pack id gives a new empty pack, which is not stored.
		if (!m_PackInfo.TryGetValue(packId, out result))
		{
			result = new SecureData.StructPackInfo();
			result.packId = packId;
		}
		return result;
	}
	#endregion
}
