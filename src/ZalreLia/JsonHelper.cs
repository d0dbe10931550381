/*
 * Wraps Newtonsoft.Json so that empty input gives the default value, and any failure is logged and
 * gives the default or null instead of throwing.
 */
using System;
using Newtonsoft.Json;
using ZalreLia.Utilities;

namespace ZalreLia
{
	public static class JsonHelper
	{
		/// <summary>
		/// With DateParseHandling.None, date-shaped strings stay strings instead of becoming
		/// DateTime values.
		/// </summary>
		private static readonly JsonSerializerSettings m_Settings = new JsonSerializerSettings
		{
			DateParseHandling = DateParseHandling.None
		};

		public static T DeserializeObject<T>(string json)
		{
			if (string.IsNullOrEmpty(json))
			{
				return default(T);
			}
			try
			{
				return JsonConvert.DeserializeObject<T>(json, m_Settings);
			}
			catch (Exception e)
			{
				ZalreLiaLogs.Log("JsonHelper.DeserializeObject()->>" + e.Message);
				return default(T);
			}
		}

		public static string SerializeObject(object obj)
		{
			try
			{
				return JsonConvert.SerializeObject(obj, m_Settings);
			}
			catch (Exception e)
			{
				ZalreLiaLogs.Log("JsonHelper.SerializeObject()->>" + e.Message);
				return null;
			}
		}
	}
}
