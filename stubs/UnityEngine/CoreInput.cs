// Stand-in for Unity's engine: Input (touches, mouse, keys) as fed by the host program.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		Escape = 27,
		Mouse0 = 323
	}

	public static class Input
	{
		private static readonly List<Touch> s_touches = new List<Touch>();
		private static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();
		private static readonly List<Action> s_queued = new List<Action>();
		private static Vector3 s_mousePosition;

		public static int touchCount
		{
			get { return s_touches.Count; }
		}

		public static Touch[] touches
		{
			get { return s_touches.ToArray(); }
		}

		public static Vector3 mousePosition
		{
			get { return s_mousePosition; }
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_down.Contains(key);
		}

		private static KeyCode MouseKey(int button)
		{
			return KeyCode.Mouse0 + button;
		}

		public static bool GetMouseButton(int button)
		{
			return s_held.Contains(MouseKey(button));
		}

		public static bool GetMouseButtonDown(int button)
		{
			return s_down.Contains(MouseKey(button));
		}

		public static bool GetMouseButtonUp(int button)
		{
			return s_up.Contains(MouseKey(button));
		}

		internal static void Queue(Action frameInput)
		{
			s_queued.Add(frameInput);
		}

		internal static void BeginFrame()
		{
			if (s_queued.Count > 0)
			{
				Action a = s_queued[0];
				s_queued.RemoveAt(0);
				a();
			}
		}

		internal static void EndFrame()
		{
			s_down.Clear();
			s_up.Clear();
			for (int i = s_touches.Count - 1; i >= 0; i--)
			{
				Touch t = s_touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
				{
					s_touches.RemoveAt(i);
				}
				else
				{
					t.phase = TouchPhase.Stationary;
					t.deltaPosition = Vector2.zero;
					s_touches[i] = t;
				}
			}
		}

		internal static void PressKey(KeyCode key)
		{
			s_held.Add(key);
			s_down.Add(key);
		}

		internal static void ReleaseKey(KeyCode key)
		{
			if (s_held.Remove(key))
			{
				s_up.Add(key);
			}
		}

		internal static void SetPointer(Vector2 position, TouchPhase phase)
		{
			Vector2 previous = s_mousePosition;
			s_mousePosition = new Vector3(position.x, position.y, 0f);
			if (phase == TouchPhase.Began)
			{
				PressKey(KeyCode.Mouse0);
				previous = position;
			}
			else if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
			{
				ReleaseKey(KeyCode.Mouse0);
			}
			// Each pointer event also fills a single touch with finger 0, whereas Unity reports no
			// touches for mouse input on desktop.
			Touch t = new Touch();
			t.fingerId = 0;
			t.position = position;
			t.deltaPosition = position - previous;
			t.deltaTime = Time.unscaledDeltaTime;
			// The tap count is always 1, unlike Unity, which counts quick repeated taps.
			t.tapCount = 1;
			t.phase = phase;
			s_touches.RemoveAll(x => x.fingerId == 0);
			s_touches.Insert(0, t);
		}

		internal static void ResetState()
		{
			s_touches.Clear();
			s_held.Clear();
			s_down.Clear();
			s_up.Clear();
			s_queued.Clear();
			s_mousePosition = Vector3.zero;
		}
	}
}
