// Stand-in for Unity's engine: Debug logging to standard error (headless).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild
		{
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

		public static void Log(object message, Object context)
		{
			Write("", message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning", message);
		}

		public static void LogWarning(object message, Object context)
		{
			Write("Warning", message);
		}

		public static void LogError(object message)
		{
			Write("Error", message);
		}

		public static void LogError(object message, Object context)
		{
			Write("Error", message);
		}

		public static void LogException(Exception exception)
		{
			Write("Exception", exception);
		}

		public static void LogException(Exception exception, Object context)
		{
			Write("Exception", exception);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
			{
				Write("Assertion failed", "");
			}
		}

		public static void Assert(bool condition, object message)
		{
			if (!condition)
			{
				Write("Assertion failed", message);
			}
		}
	}
}
