/*
 * Shared helpers for network reachability, directory creation, enum descriptions, lookups in
 * parsed JSON dictionaries, string conversion and reading Resources text. The JSON getters take
 * the dictionaries that Json.Deserialize produces and return the default for a null dictionary, a
 * missing key or a null value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace ZalreLia.Utilities
{
	public static class Util
	{
		public static bool IsNetworkAvailable()
		{
			// Reports only whether Unity sees some network path; it does not check that any server
			// answers.
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		public static void CreateDirectory(string path)
		{
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
		}

		public static string GetDescription(Enum value)
		{
			// Error.E003 gives "Reward already collected". For a value that names no single
			// member, such as (Error)5, ToString gives "5", no field matches, and "5" is returned.
			FieldInfo field = value.GetType().GetField(value.ToString());
			if (field != null)
			{
				DescriptionAttribute description = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
				if (description != null)
				{
					return description.Description;
				}
			}
			return value.ToString();
		}

		public static string GetStringFromJson(Dictionary<string, object> json, string key, string defaultValue)
		{
			object value = GetObjectFromJson(json, key, null);
			// A non-string value is turned into text with ToString, so a long 5 gives "5" and a
			// bool true gives "True".
			return value != null ? value.ToString() : defaultValue;
		}

		public static object GetObjectFromJson(Dictionary<string, object> json, string key, object defaultValue)
		{
			object value;
			if (json != null && json.TryGetValue(key, out value) && value != null)
			{
				return value;
			}
			return defaultValue;
		}

		public static ReturnType ConvertStringTo<ReturnType>(string value, ReturnType defaultValue)
		{
			if (string.IsNullOrEmpty(value))
			{
				return defaultValue;
			}
			try
			{
				Type type = typeof(ReturnType);
				if (type.IsEnum)
				{
					// Enum names parse case-insensitively, so "e003" gives Error.E003; numeric
					// text such as "3" also parses.
					return (ReturnType)Enum.Parse(type, value, true);
				}
				// InvariantCulture makes "1.5" read as 1.5 whatever the device locale; a failed
				// conversion is logged and the default is returned.
				return (ReturnType)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			catch (Exception e)
			{
				ZalreLiaLogs.Log("Util.ConvertStringTo()->>Cannot convert '" + value + "' to " + typeof(ReturnType).Name + ": " + e.Message);
				return defaultValue;
			}
		}

		public static string ReadFileFromResourceFolder(string path)
		{
			string resourcePath = path;
			if (Path.HasExtension(resourcePath))
			{
				// Resources.Load takes a path without an extension, so "Data/config.json" becomes
				// "Data/config"; only the last extension is cut, so "a.b.txt" becomes "a.b".
				resourcePath = resourcePath.Substring(0, resourcePath.Length - Path.GetExtension(resourcePath).Length);
			}
			TextAsset textAsset = Resources.Load(resourcePath) as TextAsset;
			if (textAsset == null)
			{
				ZalreLiaLogs.Log("Util.ReadFileFromResourceFolder()->>File not found: " + path);
				// A missing asset gives an empty string, not null.
				return string.Empty;
			}
			return textAsset.text;
		}
	}
}
