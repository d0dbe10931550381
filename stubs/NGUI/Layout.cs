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
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	/// <summary>
	/// The active children of t, ordered by name.
	/// </summary>
	internal static List<Transform> GetChildList(Transform t)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				list.Add(child);
			}
		}
		// Children are always ordered by name here; NGUI's grid keeps hierarchy order unless its
		// sorting says otherwise.
		list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList(transform);
		return index >= 0 && index < list.Count ? list[index] : null;
	}

	void Update()
	{
		if (repositionNow)
		{
			Reposition();
		}
	}

	/// <summary>
	/// Places the children in cells, maxPerLine to a line (0: one line); a Center pivot centres
	/// the cells on the grid's origin.
	/// </summary>
	public void Reposition()
	{
		repositionNow = false;
		List<Transform> list = GetChildList(transform);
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
		if (pivot != UIWidget.Pivot.Center)
		{
			return;
		}
		float width = (arrangement == Arrangement.Horizontal ? maxX : maxY) * cellWidth;
		float height = (arrangement == Arrangement.Horizontal ? maxY : maxX) * cellHeight;
		for (int i = 0; i < list.Count; i++)
		{
			Vector3 pos = list[i].localPosition;
			list[i].localPosition = new Vector3(pos.x - width * 0.5f, pos.y + height * 0.5f, pos.z);
		}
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
		List<Transform> list = UIGrid.GetChildList(transform);
		float y = 0f;
		for (int i = 0; i < list.Count; i++)
		{
			Vector3 pos = list[i].localPosition;
			list[i].localPosition = new Vector3(pos.x, y, pos.z);
			UIWidget widget = NGUITools.FindOn<UIWidget>(list[i].gameObject);
			// Only the widget on the child itself counts, with no padding; NGUI's table measures
			// the bounds of each child with everything under it.
			y -= widget != null ? widget.height : 0f;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	bool m_HasStart;
	Vector3 m_StartPosition;

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	void Awake()
	{
		RememberStart();
	}

	void RememberStart()
	{
		if (!m_HasStart)
		{
			m_HasStart = true;
			m_StartPosition = transform.localPosition;
		}
	}

	/// <summary>
	/// Here the view goes back to the position it was first seen at, whatever contentPivot is; NGUI
	/// moves the content to the edge that contentPivot names.
	/// </summary>
	public void ResetPosition()
	{
		RememberStart();
		SpringPanel spring = NGUITools.FindOn<SpringPanel>(gameObject);
		if (spring != null)
		{
			spring.enabled = false;
		}
		transform.localPosition = m_StartPosition;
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
		SpringPanel spring = go.GetComponent<SpringPanel>();
		spring.target = pos;
		spring.strength = strength;
		spring.enabled = true;
		return spring;
	}
}
