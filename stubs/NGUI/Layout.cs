// Stand-in for NGUI's layout (grid, table, scroll view, spring panel): children are ordered by name and placed in cells.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
		CellSnap,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	internal List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform trans = transform;
		for (int i = 0; i < trans.childCount; i++)
		{
			Transform child = trans.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				list.Add(child);
			}
		}
		list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index >= 0 && index < list.Count ? list[index] : null;
	}

	void Update()
	{
		if (repositionNow)
		{
			Reposition();
		}
	}

	public void Reposition()
	{
		repositionNow = false;
		List<Transform> list = GetChildList();
		if (arrangement == Arrangement.CellSnap)
		{
			for (int i = 0; i < list.Count; i++)
			{
				Vector3 pos = list[i].localPosition;
				if (cellWidth > 0f)
				{
					pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
				}
				if (cellHeight > 0f)
				{
					pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
				}
				list[i].localPosition = pos;
			}
			return;
		}
		int x = 0;
		int y = 0;
		int maxX = 0;
		int maxY = 0;
		for (int i = 0; i < list.Count; i++)
		{
			Vector3 pos = list[i].localPosition;
			list[i].localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, 0f - cellHeight * y, pos.z) : new Vector3(cellWidth * y, 0f - cellHeight * x, pos.z);
			maxX = Math.Max(maxX, x);
			maxY = Math.Max(maxY, y);
			x++;
			if (maxPerLine > 0 && x >= maxPerLine)
			{
				x = 0;
				y++;
			}
		}
		if (pivot == UIWidget.Pivot.TopLeft || list.Count == 0)
		{
			return;
		}
		Vector2 offset = PivotOffset(pivot);
		float width = (arrangement == Arrangement.Horizontal ? maxX : maxY) * cellWidth;
		float height = (arrangement == Arrangement.Horizontal ? maxY : maxX) * cellHeight;
		float dx = -offset.x * width;
		float dy = (1f - offset.y) * height;
		for (int i = 0; i < list.Count; i++)
		{
			Vector3 pos = list[i].localPosition;
			list[i].localPosition = new Vector3(pos.x + dx, pos.y + dy, pos.z);
		}
	}

	internal static Vector2 PivotOffset(UIWidget.Pivot pivot)
	{
		float x = 0.5f;
		float y = 0.5f;
		if (pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.BottomLeft)
		{
			x = 0f;
		}
		else if (pivot == UIWidget.Pivot.TopRight || pivot == UIWidget.Pivot.Right || pivot == UIWidget.Pivot.BottomRight)
		{
			x = 1f;
		}
		if (pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.TopRight)
		{
			y = 1f;
		}
		else if (pivot == UIWidget.Pivot.BottomLeft || pivot == UIWidget.Pivot.Bottom || pivot == UIWidget.Pivot.BottomRight)
		{
			y = 0f;
		}
		return new Vector2(x, y);
	}
}

public class UITable : MonoBehaviour
{
	public bool keepWithinPanel;
	public bool repositionNow;

	void Update()
	{
		if (repositionNow)
		{
			Reposition();
		}
	}

	void Reposition()
	{
		repositionNow = false;
		List<Transform> list = new List<Transform>();
		Transform trans = transform;
		for (int i = 0; i < trans.childCount; i++)
		{
			Transform child = trans.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				list.Add(child);
			}
		}
		list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		float y = 0f;
		for (int i = 0; i < list.Count; i++)
		{
			Vector3 pos = list[i].localPosition;
			list[i].localPosition = new Vector3(pos.x, y, pos.z);
			UIWidget widget = NGUITools.FindOn<UIWidget>(list[i].gameObject);
			y -= widget != null ? widget.height : 0f;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	bool mHasStart;
	Vector3 mStartPosition;

	public UIPanel panel
	{
		get
		{
			UIPanel p = NGUITools.FindOn<UIPanel>(gameObject);
			return p != null ? p : gameObject.AddComponent<UIPanel>();
		}
	}

	void Awake()
	{
		RememberStart();
	}

	void RememberStart()
	{
		if (!mHasStart)
		{
			mHasStart = true;
			mStartPosition = transform.localPosition;
		}
	}

	public void ResetPosition()
	{
		RememberStart();
		SpringPanel spring = NGUITools.FindOn<SpringPanel>(gameObject);
		if (spring != null)
		{
			spring.enabled = false;
		}
		transform.localPosition = mStartPosition;
	}
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	void Update()
	{
		Vector3 pos = transform.localPosition;
		float step = 1f - Mathf.Exp(-strength * Time.deltaTime);
		Vector3 next = pos + (target - pos) * step;
		if ((target - next).sqrMagnitude < 0.0001f)
		{
			next = target;
			enabled = false;
		}
		transform.localPosition = next;
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel spring = NGUITools.FindOn<SpringPanel>(go);
		if (spring == null)
		{
			spring = go.AddComponent<SpringPanel>();
		}
		spring.target = pos;
		spring.strength = strength;
		spring.enabled = true;
		return spring;
	}
}
