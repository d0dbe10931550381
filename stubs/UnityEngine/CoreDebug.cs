// Stand-in for Unity's engine: Debug logging to standard error (headless).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild
		{
			// This is always true here, whereas Unity gives false in release players.
			get { return true; }
		}

		private static void Write(string level, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.Error.WriteLine(level.Length == 0 ? text : level + ": " + text);
		}

		public static void Log(object message)
		{
			Write("", message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning", message);
		}

		public static void LogError(object message)
		{
			Write("Error", message);
		}

		public static void LogException(Exception exception)
		{
			Write("Exception", exception);
		}
	}
}
