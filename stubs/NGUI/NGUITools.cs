// Stand-in for NGUI's NGUITools helpers over the headless GameObject hierarchy.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// Takes a GameObject out of its parent at once, so the parent's child count drops in the same
	/// frame, and destroys it at the end of the frame.
	/// </summary>
	public static void Destroy(Object obj)
	{
		if (obj == null)
		{
			return;
		}
		GameObject go = obj as GameObject;
		if (go != null)
		{
			go.transform.parent = null;
		}
		Object.Destroy(obj);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = FindOn<T>(t.gameObject);
			if (comp != null)
			{
				return comp;
			}
		}
		return null;
	}

	/// <summary>
	/// Headless widgets keep no draw state tied to their panel, so a new parent needs no rebuild;
	/// the widgets under the object are only marked for the next layout pass of their grids.
	/// </summary>
	public static void MarkParentAsChanged(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		UIGrid grid = FindInParents<UIGrid>(go.transform.parent);
		if (grid != null)
		{
			grid.repositionNow = true;
		}
	}

	internal static T FindOn<T>(GameObject go) where T : Component
	{
		return go == null ? null : go.FindComponent(typeof(T)) as T;
	}

	internal static bool IsClickBlocked(GameObject go)
	{
		UIButton button = FindOn<UIButton>(go);
		return button != null && !button.isEnabled;
	}
}
