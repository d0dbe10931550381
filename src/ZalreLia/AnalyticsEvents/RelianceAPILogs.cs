/*
 * Writes tagged debug lines, as "[tag] message", only while ZalreLia debug logging is on.
 */
using UnityEngine;
using ZalreLia.Utilities;

namespace ZalreLia.AnalyticsEvents
{
	public static class RelianceAPILogs
	{
		public static void Log(string tag, string message)
		{
			if (ZalreLiaLogs.DebugLogEnabled)
			{
				Debug.Log("[" + tag + "] " + message);
			}
		}
	}
}
