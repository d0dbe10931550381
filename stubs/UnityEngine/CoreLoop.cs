// Stand-in for Unity's engine: frame loop, Time, coroutines, Invoke and deferred Destroy (headless).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return EngineLoop.s_deltaTime; } }
		public static float unscaledDeltaTime { get { return EngineLoop.s_deltaTime; } }
		public static float time { get { return EngineLoop.s_time; } }
		/// <summary>
		/// This is simulated frame time, not the wall-clock time that Unity reports.
		/// </summary>
		public static float realtimeSinceStartup { get { return EngineLoop.s_time; } }
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public virtual void Reset()
		{
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_root;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done;
		internal int m_readyFrame;
		internal float m_readyTime = float.NegativeInfinity;
		internal bool m_endOfFrame;
		internal Coroutine m_waitFor;

		internal Coroutine()
		{
		}

		internal bool IsReady()
		{
			if (m_waitFor != null && !m_waitFor.m_done)
			{
				return false;
			}
			return EngineLoop.s_frameCount >= m_readyFrame && EngineLoop.s_time + EngineLoop.TimeEpsilon >= m_readyTime;
		}

		internal void Advance()
		{
			m_waitFor = null;
			m_endOfFrame = false;
			m_readyTime = float.NegativeInfinity;
			while (!m_done)
			{
				if (m_stack.Count == 0 || !Object.IsAlive(m_owner))
				{
					m_done = true;
					return;
				}
				IEnumerator top = m_stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					EngineLoop.ReportException(e);
					m_done = true;
					return;
				}
				if (m_done)
				{
					return;
				}
				if (!moved)
				{
					m_stack.Pop();
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					m_stack.Push(nested);
					continue;
				}
				int nextFrame = EngineLoop.s_frameCount + 1;
				m_readyFrame = nextFrame;
				WaitForSeconds wfs = y as WaitForSeconds;
				if (wfs != null)
				{
					m_readyTime = EngineLoop.s_time + wfs.m_seconds;
					return;
				}
				if (y is WaitForEndOfFrame)
				{
					m_endOfFrame = true;
					m_readyFrame = EngineLoop.s_inFrame && !EngineLoop.s_inEndOfFrame ? EngineLoop.s_frameCount : nextFrame;
					return;
				}
				Coroutine other = y as Coroutine;
				if (other != null && other != this)
				{
					m_waitFor = other;
					m_readyFrame = 0;
					return;
				}
				return;
			}
		}
	}

	internal sealed class InvokeEntry
	{
		internal MonoBehaviour m_target;
		internal string m_method;
		internal float m_time;
		internal float m_repeat;
	}

	internal static class EngineLoop
	{
		internal const float FrameStep = 1f / 30f;
		internal const float TimeEpsilon = 0.0001f;

		internal static float s_deltaTime;
		internal static float s_time;
		internal static int s_frameCount;
		internal static bool s_inFrame;
		internal static bool s_inEndOfFrame;

		internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		private static readonly List<KeyValuePair<Object, float>> s_pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static Action s_pendingSceneLoad;
		private static readonly List<Action> s_hostActions = new List<Action>();

		internal static void QueueHostAction(Action a)
		{
			s_hostActions.Add(a);
		}

		private static void HostActionPhase()
		{
			Action[] actions = s_hostActions.ToArray();
			s_hostActions.Clear();
			foreach (Action a in actions)
			{
				try
				{
					a();
				}
				catch (Exception e)
				{
					ReportException(e);
				}
			}
		}

		internal static void ResetState()
		{
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_pendingDestroys.Clear();
			s_pendingSceneLoad = null;
			s_hostActions.Clear();
			s_deltaTime = 0f;
			s_time = 0f;
			s_frameCount = 0;
			s_inFrame = false;
			s_inEndOfFrame = false;
		}

		internal static void Register(MonoBehaviour mb)
		{
			s_behaviours.Add(mb);
		}

		internal static void ReportException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
			{
				e = e.InnerException;
			}
			EngineHost.RecordException(e);
			Debug.LogException(e);
		}

		internal static object SafeInvoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				ReportException(e);
				return null;
			}
		}

		private static MethodInfo FindNoArg(Type type, string name)
		{
			foreach (MethodInfo m in Messaging.FindMethods(type, name))
			{
				if (m.GetParameters().Length == 0)
				{
					return m;
				}
			}
			return null;
		}

		internal static void CallLifecycle(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindNoArg(mb.GetType(), name);
			if (m == null)
			{
				return;
			}
			object result = SafeInvoke(mb, m, new object[0]);
			IEnumerator routine = result as IEnumerator;
			if (routine != null && Object.IsAlive(mb))
			{
				StartCoroutine(mb, routine);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.m_owner = owner;
			c.m_root = routine;
			c.m_stack.Push(routine);
			s_coroutines.Add(c);
			c.Advance();
			return c;
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in s_coroutines)
			{
				if (c.m_owner == owner && routine != null && c.m_root == routine)
				{
					c.m_done = true;
				}
			}
		}

		internal static void StopCoroutinesOf(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_coroutines)
			{
				if (c.m_owner == owner)
				{
					c.m_done = true;
				}
			}
		}

		internal static void StopCoroutinesOf(GameObject go)
		{
			foreach (Coroutine c in s_coroutines)
			{
				if (c.m_owner != null && c.m_owner.m_gameObject == go)
				{
					c.m_done = true;
				}
			}
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
		{
			InvokeEntry e = new InvokeEntry();
			e.m_target = target;
			e.m_method = method;
			e.m_time = s_time + Math.Max(0f, delay);
			e.m_repeat = repeat;
			s_invokes.Add(e);
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			s_invokes.RemoveAll(e => e.m_target == target && (method == null || e.m_method == method));
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_pendingDestroys.Add(new KeyValuePair<Object, float>(obj, s_time + Math.Max(0f, delay)));
		}

		private static bool Runs(MonoBehaviour mb)
		{
			return !mb.m_isDestroyed && mb.m_enabledState;
		}

		private static void StartPending()
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (Runs(mb) && !mb.m_started)
				{
					mb.m_started = true;
					CallLifecycle(mb, "Start");
				}
			}
		}

		private static void UpdatePhase(string name)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (Runs(mb) && mb.m_started)
				{
					CallLifecycle(mb, name);
				}
			}
		}

		private static void CoroutinePhase(bool endOfFrame)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_done)
				{
					continue;
				}
				if (!Object.IsAlive(c.m_owner) || !c.m_owner.m_gameObject.IsLive)
				{
					c.m_done = true;
					continue;
				}
				if (c.m_endOfFrame == endOfFrame && c.IsReady())
				{
					c.Advance();
				}
			}
			s_coroutines.RemoveAll(c => c.m_done);
		}

		private static void InvokePhase()
		{
			foreach (InvokeEntry e in s_invokes.ToArray())
			{
				if (e.m_time > s_time + TimeEpsilon || !s_invokes.Contains(e))
				{
					continue;
				}
				if (!Object.IsAlive(e.m_target))
				{
					s_invokes.Remove(e);
					continue;
				}
				if (e.m_repeat > 0f)
				{
					e.m_time += e.m_repeat;
				}
				else
				{
					s_invokes.Remove(e);
				}
				MethodInfo m = FindNoArg(e.m_target.GetType(), e.m_method);
				if (m == null)
				{
					Debug.LogError("Trying to Invoke method: " + e.m_target.GetType().Name + "." + e.m_method + " couldn't be called.");
					continue;
				}
				SafeInvoke(e.m_target, m, new object[0]);
			}
		}

		private static void DestroyPhase()
		{
			List<KeyValuePair<Object, float>> due = new List<KeyValuePair<Object, float>>();
			foreach (KeyValuePair<Object, float> p in s_pendingDestroys)
			{
				if (p.Value <= s_time + TimeEpsilon)
				{
					due.Add(p);
				}
			}
			foreach (KeyValuePair<Object, float> p in due)
			{
				s_pendingDestroys.Remove(p);
				DestroyNow(p.Key);
			}
		}

		internal static void Step()
		{
			s_frameCount++;
			// Every frame advances a fixed 1/30 s, whereas Unity measures the real elapsed time.
			s_deltaTime = FrameStep;
			s_time += s_deltaTime;
			s_inFrame = true;
			s_inEndOfFrame = false;
			try
			{
				Input.BeginFrame();
				StartPending();
				// FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
				// times per frame to keep a fixed timestep.
				UpdatePhase("FixedUpdate");
				StartPending();
				HostActionPhase();
				UpdatePhase("Update");
				CoroutinePhase(false);
				InvokePhase();
				UpdatePhase("LateUpdate");
				GUI.s_Buttons.Clear();
				// OnGUI runs once per frame here, unlike Unity, which calls it several times per
				// frame, once for each GUI event.
				UpdatePhase("OnGUI");
				GUI.s_Pressed = null;
				s_inEndOfFrame = true;
				CoroutinePhase(true);
				DestroyPhase();
				s_behaviours.RemoveAll(mb => mb.m_isDestroyed);
				Action load = s_pendingSceneLoad;
				s_pendingSceneLoad = null;
				if (load != null)
				{
					load();
				}
			}
			finally
			{
				s_inFrame = false;
				s_inEndOfFrame = false;
				Input.EndFrame();
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj))
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyGameObject(go);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				DestroyComponent(c);
				return;
			}
			obj.m_isDestroyed = true;
		}

		private static void DestroyGameObject(GameObject go)
		{
			List<GameObject> nodes = new List<GameObject>();
			go.CollectTree(nodes);
			foreach (GameObject n in nodes)
			{
				foreach (Component c in n.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.m_isDestroyed && mb.m_enabledState)
					{
						mb.m_enabledState = false;
						CallLifecycle(mb, "OnDisable");
					}
				}
			}
			foreach (GameObject n in nodes)
			{
				foreach (Component c in n.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.m_isDestroyed && mb.m_awoken)
					{
						CallLifecycle(mb, "OnDestroy");
					}
				}
			}
			Transform t = go.transform;
			if (t.m_parent != null)
			{
				t.m_parent.m_children.Remove(t);
			}
			else
			{
				SceneRegistry.RemoveRoot(go);
			}
			foreach (GameObject n in nodes)
			{
				n.m_isDestroyed = true;
				foreach (Component c in n.m_components)
				{
					c.m_isDestroyed = true;
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
					{
						ForgetBehaviour(mb);
					}
				}
			}
		}

		private static void DestroyComponent(Component c)
		{
			if (c is Transform)
			{
				Debug.LogError("Destroying the Transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.m_enabledState)
				{
					mb.m_enabledState = false;
					CallLifecycle(mb, "OnDisable");
				}
				if (mb.m_awoken)
				{
					CallLifecycle(mb, "OnDestroy");
				}
				ForgetBehaviour(mb);
			}
			c.m_isDestroyed = true;
			if (c.m_gameObject != null)
			{
				c.m_gameObject.m_components.Remove(c);
			}
		}

		private static void ForgetBehaviour(MonoBehaviour mb)
		{
			StopCoroutinesOf(mb);
			s_invokes.RemoveAll(e => e.m_target == mb);
		}
	}
}
