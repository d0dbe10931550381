/*
 * Static helpers for several jobs. They read the non-blank lines of a Resources text file, check
 * enum names strictly, find a child by name breadth-first and check network reachability. They
 * also write coloured logs, set a layer recursively and restart UITweener animations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Utility
{
	public static string[] GetFileData(string path, bool isLocalFileEncrypted = false)
	{
		string resourcePath = path;
		int dot = resourcePath.LastIndexOf('.');
		// Resources.Load takes paths without an extension, so a dot is cut off only when it comes
		// after the last slash: data/levels.txt becomes data/levels, while a dot that appears only
		// in a folder name is kept.
		if (dot > resourcePath.LastIndexOf('/'))
		{
			resourcePath = resourcePath.Substring(0, dot);
		}
		TextAsset textAsset = Resources.Load<TextAsset>(resourcePath);
		if (textAsset == null || textAsset.text == null)
		{
			Debug.LogWarning("Utility.GetFileData: no data at " + path);
			return new string[0];
		}
		List<string> lines = new List<string>();
		foreach (string line in textAsset.text.Split('\n'))
		{
			// Lines are split on newline and the trailing carriage return is trimmed, so Windows
			// line endings work; blank and whitespace-only lines are dropped.
			string trimmed = line.TrimEnd('\r');
			if (trimmed.Trim().Length > 0)
			{
				lines.Add(trimmed);
			}
		}
		return lines.ToArray();
	}

	public static bool CanParseEnum<T>(string value) where T : struct
	{
		if (string.IsNullOrEmpty(value))
		{
			return false;
		}
		T result;
		// TryParse ignores case and also accepts numeric text such as 99, so IsDefined is what
		// rejects numbers that name no member.
		return Enum.TryParse<T>(value.Trim(), true, out result) && Enum.IsDefined(typeof(T), result);
	}

	public static Transform FindTransform(Transform parent, string name)
	{
		if (parent == null)
		{
			return null;
		}
		// The search is breadth-first and skips the parent itself, so the shallowest match wins.
		// parent.Find then covers slash paths such as a/b, which the plain name comparison does
		// not resolve.
		Transform found = SearchChildren(parent, name);
		if (found != null)
		{
			return found;
		}
		return parent.Find(name);
	}

	private static Transform SearchChildren(Transform parent, string name)
	{
		Queue<Transform> pending = new Queue<Transform>();
		pending.Enqueue(parent);
		while (pending.Count > 0)
		{
			Transform current = pending.Dequeue();
			for (int i = 0; i < current.childCount; i++)
			{
				Transform child = current.GetChild(i);
				if (child.name == name)
				{
					return child;
				}
				pending.Enqueue(child);
			}
		}
		return null;
	}

	public static bool CheckInternetConnection()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public static void DEBUG_LOG(string message, string color)
	{
		Debug.Log("<color=" + color + ">" + message + "</color>");
	}

	public static void ChangeLayer(Transform root, string layerName)
	{
		int layer = LayerMask.NameToLayer(layerName);
		if (root == null || layer < 0)
		{
			return;
		}
		root.gameObject.layer = layer;
		for (int i = 0; i < root.childCount; i++)
		{
			ChangeLayer(root.GetChild(i), layerName);
		}
	}

	public static void ResetTweenToBeginning(Transform root, bool includeChildren)
	{
		if (root == null)
		{
			return;
		}
		UITweener[] tweens = includeChildren ? root.GetComponentsInChildren<UITweener>(true) : root.GetComponents<UITweener>();
		foreach (UITweener tween in tweens)
		{
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}
}
