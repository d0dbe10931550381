// Stand-in for NGUI's EventDelegate: a callback list entry, by delegate or by target and method name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	Callback m_Callback;
	MonoBehaviour m_Target;
	string m_MethodName;

	public EventDelegate(Callback call)
	{
		m_Callback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		m_Target = target;
		m_MethodName = methodName;
	}

	/// <summary>
	/// Here only parameterless methods are found by name; NGUI's EventDelegate also calls methods
	/// that take the parameters set on it.
	/// </summary>
	public bool Execute()
	{
		if (m_Callback != null)
		{
			m_Callback();
			return true;
		}
		if (m_Target == null || string.IsNullOrEmpty(m_MethodName))
		{
			return false;
		}
		for (Type type = m_Target.GetType(); type != null; type = type.BaseType)
		{
			MethodInfo method = type.GetMethod(m_MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(m_Target, null);
				return true;
			}
		}
		Debug.LogError("EventDelegate: " + m_Target.GetType().Name + " has no method " + m_MethodName + "()");
		return false;
	}

	public override bool Equals(object obj)
	{
		EventDelegate other = obj as EventDelegate;
		if (other != null)
		{
			if (m_Callback != null || other.m_Callback != null)
			{
				return Equals(m_Callback, other.m_Callback);
			}
			return ReferenceEquals(m_Target, other.m_Target) && m_MethodName == other.m_MethodName;
		}
		Callback call = obj as Callback;
		if (call != null)
		{
			return Equals(m_Callback, call);
		}
		return false;
	}

	public override int GetHashCode()
	{
		if (m_Callback != null)
		{
			return m_Callback.GetHashCode();
		}
		return m_MethodName == null ? 0 : m_MethodName.GetHashCode();
	}

	/// <summary>
	/// There are no one-shot entries here; NGUI's Execute drops each one-shot delegate from the
	/// list after running it.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		EventDelegate[] copy = list.ToArray();
		for (int i = 0; i < copy.Length; i++)
		{
			if (copy[i] != null)
			{
				copy[i].Execute();
			}
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null || callback == null)
		{
			return null;
		}
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null && list[i].Equals(callback))
			{
				return list[i];
			}
		}
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null || ev == null)
		{
			return;
		}
		for (int i = 0; i < list.Count; i++)
		{
			if (ev.Equals(list[i]))
			{
				return;
			}
		}
		list.Add(ev);
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null || ev == null)
		{
			return false;
		}
		for (int i = 0; i < list.Count; i++)
		{
			if (ev.Equals(list[i]))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
