// Stand-in for Unity's engine: RectTransform, Canvas and UnityEngine.UI.ScrollRect (layout values only, no drawing).
using UnityEngine.Events;

namespace UnityEngine
{
	/// <summary>
	/// Layout values only: rect comes from pivot and sizeDelta alone.
	/// </summary>
	public class RectTransform : Transform
	{
		private Vector2 m_SizeDelta = new Vector2(100f, 100f);

		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition
		{
			get
			{
				Vector3 p = localPosition;
				return new Vector2(p.x, p.y);
			}
			set
			{
				Vector3 p = localPosition;
				localPosition = new Vector3(value.x, value.y, p.z);
			}
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { m_SizeDelta = value; }
		}

		public Rect rect
		{
			get { return new Rect(-pivot.x * m_SizeDelta.x, -pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y); }
		}
	}

	public class Canvas : Behaviour
	{
		/// <summary>
		/// Empty here, whereas Unity rebuilds every canvas layout.
		/// </summary>
		public static void ForceUpdateCanvases()
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class ScrollRect : Behaviour
	{
		public enum MovementType
		{
			Unrestricted = 0,
			Elastic = 1
		}

		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		private readonly ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		public MovementType movementType = MovementType.Elastic;
		public Vector2 velocity;

		public ScrollRectEvent onValueChanged
		{
			get { return m_OnValueChanged; }
		}

		public void StopMovement()
		{
			velocity = Vector2.zero;
		}
	}
}
