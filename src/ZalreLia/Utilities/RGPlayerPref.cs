/*
 * Wraps Unity PlayerPrefs so that every setter writes to disk at once, and stores booleans as the
 * ints 1 and 0.
 */
using UnityEngine;

namespace ZalreLia.Utilities
{
	public static class RGPlayerPref
	{
		public static bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(key);
		}

		public static string GetString(string key, string defaultValue)
		{
			// The default is returned only for an absent key; a stored empty string comes back as
			// is.
			return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
			PlayerPrefs.Save();
		}

		public static int GetInt(string key, int defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
			PlayerPrefs.Save();
		}

		public static bool GetBool(string key, bool defaultValue)
		{
			// Any non-zero stored int reads as true, so a stored 2 gives true.
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
		}

		public static void SetBool(string key, bool value)
		{
			SetInt(key, value ? 1 : 0);
		}
	}
}
