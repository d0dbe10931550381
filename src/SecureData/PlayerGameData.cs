/*
 * Keeps the player's progress and card inventory in one instance that is created on first read of
 * Instance, loads itself from ObscuredPrefs in its constructor, and writes everything back through
 * SaveToPrefs. Card counts live in dictionaries keyed by enum. For robot and support cards, a
 * parallel owned list records each card with a nonzero count, in the order it was first gained;
 * the shared Increase and Decrease helpers keep the list and the counts in step. Every public
 * increase, and every decrease that succeeds, saves all data at once. The temp buff methods change
 * only an in-memory copy and never save.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;

namespace SecureData
{
	/// <summary>
	/// Everything the player owns and how far they got: wallet, robot, support and buff cards,
	/// synergy packs, settings, and the tier / ladder / fight being played and unlocked. Created
	/// from prefs on first use; SaveToPrefs writes it back, and every change of a card count is
	/// saved at once.
	/// </summary>
	public class PlayerGameData
	{
		/// <summary>
		/// Each key holds one ObscuredPrefs string. Renaming a key leaves the data stored under the
		/// old name unread.
		/// </summary>
		private const string PROGRESS_KEY = "PGD_PROGRESS";
		private const string ROBOTS_KEY = "PGD_ROBOT_CARDS";
		private const string SUPPORT_KEY = "PGD_SUPPORT_CARDS";
		private const string BUFFS_KEY = "PGD_BUFF_CARDS";
		private const string SYNERGY_KEY = "PGD_SYNERGY_PACKS";
		private const string ACTIVE_SYNERGY_KEY = "PGD_ACTIVE_SYNERGY";

		private static PlayerGameData m_Instance;

		public static PlayerGameData Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new PlayerGameData();
				}
				return m_Instance;
			}
		}

		public Wallet m_Wallet;
		public SettingData m_SettingData;
		public TauntData m_TauntData;

		public ObscuredInt m_PlayingTier;
		public ObscuredInt m_PlayingLadder;
		public ObscuredInt m_CurrentFight;
		public ObscuredInt m_UnlockedTier;
		public ObscuredInt m_UnlockedLadder;
		public ObscuredInt m_LastFightOfLastUnlockedLaddder;
		public ObscuredInt m_MaxTierCompleted;

		public ePassiveSkills ActivePlayerSynergy = ePassiveSkills.None;

		/// <summary>
		/// The properties below return these live lists, so a caller can change them directly. Such
		/// changes bypass the counts and are not stored until SaveToPrefs runs. Buffs have no owned
		/// list, and the synergy list has no counts.
		/// </summary>
		private List<eRobotCardName> m_OwnedRobotCardNameList = new List<eRobotCardName>();
		private List<eSupportCardID> m_OwnSupportCardNameList = new List<eSupportCardID>();
		private List<ePassiveSkills> m_OwnedSynergyList = new List<ePassiveSkills>();
		private Dictionary<eRobotCardName, int> m_RobotCardCount = new Dictionary<eRobotCardName, int>();
		private Dictionary<eSupportCardID, int> m_SupportCardCount = new Dictionary<eSupportCardID, int>();
		private Dictionary<eBuffs, int> m_BuffCardCount = new Dictionary<eBuffs, int>();
		/// <summary>
		/// The working copy of the buff counts. It stays empty until CopyBuffArray runs, and after
		/// that it holds whatever that call copied and the temp methods changed.
		/// </summary>
		private Dictionary<eBuffs, int> m_TempBuffCardCount = new Dictionary<eBuffs, int>();

		/// <summary>
		/// SettingData's constructor loads its own prefs. LoadFromPrefs runs here after the three
		/// objects exist and fills only this class's own fields.
		/// </summary>
		private PlayerGameData()
		{
			m_Wallet = new Wallet();
			m_SettingData = new SettingData();
			m_TauntData = new TauntData();
			LoadFromPrefs();
		}

		#region OWNED CARDS
		public List<eRobotCardName> OwnedRobotCardNameList
		{
			get { return m_OwnedRobotCardNameList; }
		}

		public List<eSupportCardID> OwnSupportCardNameList
		{
			get { return m_OwnSupportCardNameList; }
		}

		public List<ePassiveSkills> OwnedSynergyList
		{
			get { return m_OwnedSynergyList; }
		}

		public int GetRobotCardQuantity(eRobotCardName name)
		{
			return GetCount(m_RobotCardCount, name);
		}

		/// <summary>
		/// A value of zero or less is ignored by Increase, but SaveToPrefs still runs.
		/// </summary>
		public void IncreaseRobotCardByValue(eRobotCardName name, int value = 1)
		{
			Increase(m_RobotCardCount, m_OwnedRobotCardNameList, name, value);
			SaveToPrefs();
		}

		public bool DecreaseRobotCardByValue(eRobotCardName name, int value)
		{
			// The && short-circuits, so Saved, and therefore the write to prefs, runs only when
			// Decrease succeeds. Saved returns true so that it fits inside this expression.
			return Decrease(m_RobotCardCount, m_OwnedRobotCardNameList, name, value) && Saved();
		}

		public int GetSupportCardQuantity(eSupportCardID id)
		{
			return GetCount(m_SupportCardCount, id);
		}

		public void IncreaseSupportCardByValue(eSupportCardID id, int value = 1)
		{
			Increase(m_SupportCardCount, m_OwnSupportCardNameList, id, value);
			SaveToPrefs();
		}

		public bool DecreaseSupportCardByValue(eSupportCardID id, int value)
		{
			return Decrease(m_SupportCardCount, m_OwnSupportCardNameList, id, value) && Saved();
		}

		public int GetBuffCardQuantity(eBuffs buff)
		{
			return GetCount(m_BuffCardCount, buff);
		}

		public void IncreaseBuffCardByValue(eBuffs buff, int value = 1)
		{
			Increase(m_BuffCardCount, null, buff, value);
			SaveToPrefs();
		}

		public bool DecreaseBuffCardByValue(eBuffs buff, int value)
		{
			return Decrease(m_BuffCardCount, null, buff, value) && Saved();
		}

		/// <summary>
		/// True when the player owns at least one card of that name: a robot card, support card,
		/// buff or synergy pack, by category.
		/// </summary>
		public bool IsCardOwned(eProductCategory category, string name)
		{
			switch (category)
			{
				case eProductCategory.ROBOT_CARD:
					eRobotCardName robot;
					// Enum.TryParse also accepts numeric text. A name that matches no member makes
					// this false rather than throwing.
					return Enum.TryParse(name, out robot) && GetRobotCardQuantity(robot) > 0;
				case eProductCategory.SUPPORT_CARD:
					eSupportCardID support;
					return Enum.TryParse(name, out support) && GetSupportCardQuantity(support) > 0;
				case eProductCategory.BUFF:
					eBuffs buff;
					return Enum.TryParse(name, out buff) && GetBuffCardQuantity(buff) > 0;
				case eProductCategory.SYNERGY_PACK:
					ePassiveSkills skill;
					// Synergy packs have no count, so ownership means membership in the list.
					return Enum.TryParse(name, out skill) && m_OwnedSynergyList.Contains(skill);
			}
			return false;
		}
		#endregion

		#region BUFFS BEING PLACED
		/// <summary>
		/// Starts a working copy of the buff counts, which the edit-buff screen changes while buffs
		/// are dragged into and out of the fight slots.
		/// </summary>
		public void CopyBuffArray()
		{
			// The values are ints, so the copy is independent: changes made through the temp
			// methods never touch m_BuffCardCount or the saved data.
			m_TempBuffCardCount = new Dictionary<eBuffs, int>(m_BuffCardCount);
		}

		public int temp_GetBuffCardQuantity(eBuffs buff)
		{
			return GetCount(m_TempBuffCardCount, buff);
		}

		public void temp_IncreaseBuffCardByValue(eBuffs buff, int value)
		{
			Increase(m_TempBuffCardCount, null, buff, value);
		}

		public bool temp_DecreaseBuffCardByValue(eBuffs buff, int value)
		{
			// Works only on the copy and does not save.
			return Decrease(m_TempBuffCardCount, null, buff, value);
		}
		#endregion

		#region PROGRESS
		/// <summary>
		/// True when the fight being played is the furthest one unlocked.
		/// </summary>
		public bool IsPlayingLatestUnlockFight()
		{
			// All three of tier, ladder and fight must match; being on the furthest ladder at an
			// earlier fight gives false.
			return m_PlayingTier == m_UnlockedTier && m_PlayingLadder == m_UnlockedLadder && m_CurrentFight == m_LastFightOfLastUnlockedLaddder;
		}

		/// <summary>
		/// A reward amount from outside the game (ad, server) must be positive.
		/// </summary>
		public static bool IsValidReward(eRewardTypes rewardType, int quantity)
		{
			// For example, quantity 0 or a reward type of None both give false.
			return rewardType != eRewardTypes.None && quantity > 0;
		}
		#endregion

		#region COUNT HELPERS
		private static int GetCount<T>(Dictionary<T, int> counts, T key)
		{
			int count;
			return counts.TryGetValue(key, out count) ? count : 0;
		}

		private static void Increase<T>(Dictionary<T, int> counts, List<T> owned, T key, int value)
		{
			// A zero or negative value changes nothing. This keeps every stored count positive and
			// keeps cards out of the owned list unless at least one is held.
			if (value <= 0)
			{
				return;
			}
			int count = GetCount(counts, key) + value;
			counts[key] = count;
			if (owned != null && !owned.Contains(key))
			{
				owned.Add(key);
			}
		}

		/// <summary>
		/// Fails and changes nothing when fewer than value cards are owned.
		/// </summary>
		private static bool Decrease<T>(Dictionary<T, int> counts, List<T> owned, T key, int value)
		{
			int count = GetCount(counts, key);
			// For example, with 3 owned, a value of 5 fails and leaves everything as it was. A
			// value of 3 succeeds and drops the card from the dictionary and the owned list, so
			// its quantity then reads 0. A negative value always fails.
			if (value < 0 || count < value)
			{
				return false;
			}
			count -= value;
			if (count > 0)
			{
				counts[key] = count;
			}
			else
			{
				// Removing the key, rather than storing 0, keeps zero entries out of the
				// dictionary and out of the saved string.
				counts.Remove(key);
				if (owned != null)
				{
					owned.Remove(key);
				}
			}
			return true;
		}

		/// <summary>
		/// Counts are stored as "name:count;name:count" in the order the cards were first owned.
		/// </summary>
		private static string CountsToString<T>(Dictionary<T, int> counts, List<T> order)
		{
			List<string> entries = new List<string>();
			// Robot and support cards are written in owned-list order. Buffs, which pass null, are
			// written in the dictionary's own key order. Two cards held 2 and 1 give
			// "name:2;name:1".
			IEnumerable<T> keys = order != null ? order : counts.Keys;
			foreach (T key in keys)
			{
				entries.Add(key + ":" + GetCount(counts, key));
			}
			return string.Join(";", entries);
		}

		private static void CountsFromString<T>(string data, Dictionary<T, int> counts, List<T> owned) where T : struct
		{
			// Clearing first makes a load replace the current counts rather than add to them.
			counts.Clear();
			if (owned != null)
			{
				owned.Clear();
			}
			if (string.IsNullOrEmpty(data))
			{
				return;
			}
			foreach (string entry in data.Split(';'))
			{
				string[] parts = entry.Split(':');
				T key;
				int count;
				// Entries without exactly one colon, or with an unknown name or a non-numeric
				// count, are skipped. Counts of zero or less are dropped by Increase. A name that
				// appears twice adds up: 2 and 3 load as 5.
				if (parts.Length == 2 && Enum.TryParse(parts[0], out key) && int.TryParse(parts[1], out count))
				{
					Increase(counts, owned, key, count);
				}
			}
		}
		#endregion

		#region SAVE AND LOAD
		private bool Saved()
		{
			SaveToPrefs();
			return true;
		}

		public void SaveToPrefs()
		{
			// LoadFromPrefs reads these back by position, so this order and the count of seven
			// must match it.
			int[] progress =
			{
				m_PlayingTier, m_PlayingLadder, m_CurrentFight, m_UnlockedTier, m_UnlockedLadder,
				m_LastFightOfLastUnlockedLaddder, m_MaxTierCompleted
			};
			ObscuredPrefs.SetString(PROGRESS_KEY, string.Join(",", Array.ConvertAll(progress, p => p.ToString())));
			ObscuredPrefs.SetString(ROBOTS_KEY, CountsToString(m_RobotCardCount, m_OwnedRobotCardNameList));
			ObscuredPrefs.SetString(SUPPORT_KEY, CountsToString(m_SupportCardCount, m_OwnSupportCardNameList));
			ObscuredPrefs.SetString(BUFFS_KEY, CountsToString(m_BuffCardCount, null));
			// Synergy packs are stored as names only, joined by ';'.
			ObscuredPrefs.SetString(SYNERGY_KEY, string.Join(";", m_OwnedSynergyList.ConvertAll(s => s.ToString())));
			ObscuredPrefs.SetString(ACTIVE_SYNERGY_KEY, ActivePlayerSynergy.ToString());
			m_Wallet.SaveToPrefs();
			m_SettingData.SaveToPrefs();
			m_TauntData.SaveToPrefs();
		}

		private void LoadFromPrefs()
		{
			// A missing key gives an empty string, which splits into one field. The length check
			// then fails and progress keeps its zero defaults. A field that fails to parse becomes
			// 0, because TryParse sets its out value to 0.
			string[] progress = ObscuredPrefs.GetString(PROGRESS_KEY, string.Empty).Split(',');
			if (progress.Length == 7)
			{
				int[] values = new int[7];
				for (int i = 0; i < 7; i++)
				{
					int.TryParse(progress[i], out values[i]);
				}
				m_PlayingTier = values[0];
				m_PlayingLadder = values[1];
				m_CurrentFight = values[2];
				m_UnlockedTier = values[3];
				m_UnlockedLadder = values[4];
				m_LastFightOfLastUnlockedLaddder = values[5];
				m_MaxTierCompleted = values[6];
			}
			CountsFromString(ObscuredPrefs.GetString(ROBOTS_KEY, string.Empty), m_RobotCardCount, m_OwnedRobotCardNameList);
			CountsFromString(ObscuredPrefs.GetString(SUPPORT_KEY, string.Empty), m_SupportCardCount, m_OwnSupportCardNameList);
			CountsFromString(ObscuredPrefs.GetString(BUFFS_KEY, string.Empty), m_BuffCardCount, null);
			m_OwnedSynergyList.Clear();
			foreach (string entry in ObscuredPrefs.GetString(SYNERGY_KEY, string.Empty).Split(';'))
			{
				ePassiveSkills skill;
				// An empty field from splitting an empty string fails to parse. None and repeated
				// names are also left out.
				if (Enum.TryParse(entry, out skill) && skill != ePassiveSkills.None && !m_OwnedSynergyList.Contains(skill))
				{
					m_OwnedSynergyList.Add(skill);
				}
			}
			ePassiveSkills active;
			// When nothing was saved, parsing the empty string fails and ActivePlayerSynergy keeps
			// its None initializer.
			if (Enum.TryParse(ObscuredPrefs.GetString(ACTIVE_SYNERGY_KEY, string.Empty), out active))
			{
				ActivePlayerSynergy = active;
			}
		}
		#endregion
	}
}
