/*
 * Keeps one int flag per tier in memory, filled from an ObscuredPrefs string when the object is
 * built. SetTierIntro changes memory only, until SaveToPrefs writes the whole map back under one
 * key.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.Storage;

namespace SecureData
{
	/// <summary>
	/// Per-tier flags for the tier intro: 0 until the intro has been shown for that tier.
	/// </summary>
	public class TauntData
	{
		private const string PREFS_KEY = "TAUNT_DATA";

		private Dictionary<int, int> m_TierIntro = new Dictionary<int, int>();

		public TauntData()
		{
			LoadFromPrefs();
		}

		public int GetTierIntro(int tier)
		{
			int value;
			// A tier that was never set reads as 0, the same as one whose intro has not been
			// shown.
			return m_TierIntro.TryGetValue(tier, out value) ? value : 0;
		}

		public void SetTierIntro(int tier, int value)
		{
			m_TierIntro[tier] = value;
		}

		/// <summary>
		/// Stored as "tier:value;tier:value".
		/// </summary>
		public void SaveToPrefs()
		{
			List<string> entries = new List<string>();
			foreach (KeyValuePair<int, int> entry in m_TierIntro)
			{
				entries.Add(entry.Key + ":" + entry.Value);
			}
			ObscuredPrefs.SetString(PREFS_KEY, string.Join(";", entries));
		}

		private void LoadFromPrefs()
		{
			string data = ObscuredPrefs.GetString(PREFS_KEY, string.Empty);
			// An absent or empty string splits into one empty entry, which fails the parse and
			// leaves the map empty. Malformed entries are skipped, and a repeated tier keeps its
			// last value.
			foreach (string entry in data.Split(';'))
			{
				string[] parts = entry.Split(':');
				int tier, value;
				if (parts.Length == 2 && int.TryParse(parts[0], out tier) && int.TryParse(parts[1], out value))
				{
					m_TierIntro[tier] = value;
				}
			}
		}
	}
}
