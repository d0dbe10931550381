/*
 * Writes to the Unity console with a "ZalreLia: " prefix; Log is silenced when DebugLogEnabled is
 * false, while LogImportant and LogException always write.
 */
using System;
using UnityEngine;

namespace ZalreLia.Utilities
{
	public static class ZalreLiaLogs
	{
		public static bool DebugLogEnabled = true;

		public static void Log(string message)
		{
			if (DebugLogEnabled)
			{
				Debug.Log("ZalreLia: " + message);
			}
		}

		public static void LogImportant(string message)
		{
			Debug.Log("ZalreLia: " + message);
		}

		public static void LogException(Exception exception)
		{
			Debug.LogException(exception);
		}
	}
}
