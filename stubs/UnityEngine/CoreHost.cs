// Stand-in for Unity's engine: the host side (scene table, frames, taps, keys, swipes, screen text) for Player and tests.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<string> OpenedUrls = new List<string>();

		public static bool QuitRequested { get; internal set; }

		public static Exception LastException { get; private set; }

		public static int ExceptionCount { get; private set; }

		public static float FrameTime
		{
			get { return EngineLoop.FrameStep; }
		}

		static partial void ResetExtra();

		internal static void RecordException(Exception e)
		{
			LastException = e;
			ExceptionCount++;
		}

		public static void LoadScene(string name)
		{
			SceneLoading.Load(name);
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				WWW.WaitForInFlight();
				EngineLoop.Step();
			}
		}

		public static void RunSeconds(float s)
		{
			int frames = (int)Math.Ceiling(s / EngineLoop.FrameStep - 0.0001f);
			RunFrames(Math.Max(1, frames));
		}

		private static bool IsShown(GameObject go)
		{
			if (!go.activeInHierarchy)
			{
				return false;
			}
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				if (t.localScale.x == 0f || t.localScale.y == 0f)
				{
					return false;
				}
			}
			return true;
		}

		public static GameObject FindPath(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}
			string clean = path.Trim().Trim('/');
			GameObject suffixMatch = null;
			foreach (GameObject go in SceneRegistry.AllLiveObjects())
			{
				if (!IsShown(go))
				{
					continue;
				}
				string full = SceneRegistry.PathOf(go);
				if (full == clean)
				{
					return go;
				}
				if (suffixMatch == null && full.EndsWith("/" + clean, StringComparison.Ordinal))
				{
					suffixMatch = go;
				}
			}
			return suffixMatch;
		}

		public static void Tap(string path)
		{
			GameObject target = FindPath(path);
			if (target == null && path != null && GUI.s_Buttons.Contains(path.Trim()))
			{
				GUI.s_Pressed = path.Trim();
				RunFrames(1);
				return;
			}
			if (target == null)
			{
				throw new InvalidOperationException("no active object at " + path);
			}
			EngineLoop.QueueHostAction(() =>
			{
				if (target && IsShown(target))
				{
					target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				}
			});
			RunFrames(1);
		}

		public static void Back()
		{
			Input.Queue(() => Input.PressKey(KeyCode.Escape));
			Input.Queue(() => Input.ReleaseKey(KeyCode.Escape));
			RunFrames(1);
		}

		public static void Swipe(string dir)
		{
			Vector2 d;
			switch ((dir ?? "").Trim().ToLowerInvariant())
			{
				case "left":
					d = new Vector2(-1f, 0f);
					break;
				case "right":
					d = new Vector2(1f, 0f);
					break;
				case "up":
					d = new Vector2(0f, 1f);
					break;
				case "down":
					d = new Vector2(0f, -1f);
					break;
				default:
					throw new ArgumentException("swipe direction must be left, right, up or down: " + dir);
			}
			Vector2 centre = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
			const float distance = 300f;
			const int steps = 5;
			Input.Queue(() => Input.SetPointer(centre, TouchPhase.Began));
			for (int i = 1; i < steps; i++)
			{
				Vector2 p = centre + d * (distance * i / steps);
				Input.Queue(() => Input.SetPointer(p, TouchPhase.Moved));
			}
			Vector2 end = centre + d * distance;
			Input.Queue(() => Input.SetPointer(end, TouchPhase.Ended));
			RunFrames(steps + 1);
		}

		public static string DescribeScreen()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in SceneRegistry.AllLiveObjects())
			{
				if (!IsShown(go))
				{
					continue;
				}
				sb.Append(SceneRegistry.PathOf(go));
				List<string> parts = new List<string>();
				foreach (Component c in go.m_components.ToArray())
				{
					if (c.m_isDestroyed)
					{
						continue;
					}
					string text = c.Describe();
					if (text != null)
					{
						parts.Add(text);
					}
				}
				if (parts.Count > 0)
				{
					sb.Append(" : ").Append(string.Join(" | ", parts));
				}
				sb.Append('\n');
			}
			foreach (string caption in GUI.s_Buttons)
			{
				sb.Append("GUI button : ").Append(caption).Append('\n');
			}
			return sb.ToString();
		}

		public static void Reset()
		{
			foreach (GameObject root in SceneRegistry.s_roots.ToArray())
			{
				EngineLoop.DestroyNow(root);
			}
			SceneRegistry.s_roots.Clear();
			EngineLoop.ResetState();
			Input.ResetState();
			Resources.ClearCache();
			Application.ResetState();
			Application.ResolveDataPath();
			PlayerPrefs.Reload();
			QuitRequested = false;
			LastException = null;
			ExceptionCount = 0;
			OpenedUrls.Clear();
			GUI.s_Buttons.Clear();
			ResetExtra();
		}
	}
}
