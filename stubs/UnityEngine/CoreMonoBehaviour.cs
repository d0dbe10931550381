// Stand-in for Unity's engine: Component, Behaviour and MonoBehaviour with their lifecycle (headless).
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return m_gameObject == null ? null : m_gameObject.transform; }
		}

		internal override string GetObjectName()
		{
			return m_gameObject == null ? base.GetObjectName() : m_gameObject.name;
		}

		internal override void SetObjectName(string value)
		{
			if (m_gameObject == null)
			{
				base.SetObjectName(value);
			}
			else
			{
				m_gameObject.name = value;
			}
		}

		internal virtual string Describe()
		{
			return null;
		}

		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return m_gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_gameObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return m_gameObject.GetComponentsInChildren(type);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
				{
					return;
				}
				m_enabled = value;
				OnEnabledChanged();
			}
		}

		internal virtual void OnEnabledChanged()
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_enabledState;
		internal bool m_started;

		internal override void OnEnabledChanged()
		{
			RefreshLifecycle();
		}

		internal void RefreshLifecycle()
		{
			if (m_isDestroyed || m_gameObject == null)
			{
				return;
			}
			bool live = m_gameObject.IsLive;
			if (live && !m_awoken)
			{
				m_awoken = true;
				EngineLoop.CallLifecycle(this, "Awake");
				if (m_isDestroyed)
				{
					return;
				}
				live = m_gameObject.IsLive;
			}
			bool shouldEnable = live && m_enabled && m_awoken;
			if (shouldEnable && !m_enabledState)
			{
				m_enabledState = true;
				EngineLoop.CallLifecycle(this, "OnEnable");
			}
			else if (!shouldEnable && m_enabledState)
			{
				m_enabledState = false;
				EngineLoop.CallLifecycle(this, "OnDisable");
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				throw new ArgumentNullException("routine");
			}
			return EngineLoop.StartCoroutine(this, routine);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			EngineLoop.StopCoroutine(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			EngineLoop.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineLoop.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			EngineLoop.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			EngineLoop.CancelInvoke(this, methodName);
		}
	}
}
