// Stand-in for Unity's engine: PlayerPrefs stored in a text file under Application.persistentDataPath;
// safe to call from other threads (the game's finalizers save through it).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private const string FileName = "playerprefs.txt";
		private static Dictionary<string, object> s_values;

		private static Dictionary<string, object> Values
		{
			get
			{
				if (s_values == null)
				{
					Reload();
				}
				return s_values;
			}
		}

		internal static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, FileName); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal static void Reload()
		{
			s_values = new Dictionary<string, object>();
			string path = FilePath;
			if (!File.Exists(path))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
				{
					continue;
				}
				string key = Unescape(parts[1]);
				string raw = Unescape(parts[2]);
				switch (parts[0])
				{
					case "i":
						int i;
						if (int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
						{
							s_values[key] = i;
						}
						break;
					case "s":
						s_values[key] = raw;
						break;
				}
			}
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					i++;
					char n = s[i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type;
				string raw;
				if (kv.Value is int)
				{
					type = "i";
					raw = ((int)kv.Value).ToString(CultureInfo.InvariantCulture);
				}
				else
				{
					type = "s";
					raw = (string)kv.Value;
				}
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(raw)).Append('\n');
			}
			string path = FilePath;
			string temp = path + ".tmp";
			File.WriteAllText(temp, sb.ToString(), new UTF8Encoding(false));
			File.Move(temp, path, true);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private static void Set(string key, object value)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}
			Values[key] = value;
			Save();
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static void SetString(string key, string value)
		{
			Set(key, value ?? "");
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			if (key != null && Values.TryGetValue(key, out v) && v is int)
			{
				return (int)v;
			}
			return defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static string GetString(string key, string defaultValue)
		{
			object v;
			if (key != null && Values.TryGetValue(key, out v) && v is string)
			{
				return (string)v;
			}
			return defaultValue;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static bool HasKey(string key)
		{
			return key != null && Values.ContainsKey(key);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void DeleteKey(string key)
		{
			if (key != null && Values.Remove(key))
			{
				Save();
			}
		}
	}
}
