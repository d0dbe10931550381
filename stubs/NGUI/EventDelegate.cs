// Stand-in for NGUI's EventDelegate: a callback list entry, by delegate or by target and method name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;
	MonoBehaviour mTarget;
	string mMethodName;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName))
		{
			return false;
		}
		for (Type type = mTarget.GetType(); type != null; type = type.BaseType)
		{
			MethodInfo method = type.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(mTarget, null);
				return true;
			}
		}
		Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
		return false;
	}

	public override bool Equals(object obj)
	{
		EventDelegate other = obj as EventDelegate;
		if (other != null)
		{
			if (mCallback != null || other.mCallback != null)
			{
				return Equals(mCallback, other.mCallback);
			}
			return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
		}
		Callback call = obj as Callback;
		if (call != null)
		{
			return Equals(mCallback, call);
		}
		return false;
	}

	public override int GetHashCode()
	{
		if (mCallback != null)
		{
			return mCallback.GetHashCode();
		}
		return mMethodName == null ? 0 : mMethodName.GetHashCode();
	}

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
