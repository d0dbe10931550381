// Stand-in for FingerGestures' gesture sample: tap, long tap and swipe recognition from Input (headless); a swipe sends "OnSwipe" with its direction to the object.
using UnityEngine;

public class BasicGesturesSample : MonoBehaviour
{
	public float m_longTapTime = 0.5f;
	public float m_swipeMinDistance = 50f;

	public bool IsLongTap;
	public bool IsDualLongTap;
	public bool IsTap;
	public bool IsSwipe;
	public bool ShouldRecordTap;

	bool m_pressed;
	Vector2 m_startPosition;
	Vector2 m_lastPosition;
	float m_startTime;

	void Update()
	{
		IsTap = false;
		IsSwipe = false;

		int fingers;
		Vector2 position;
		if (Input.touchCount > 0)
		{
			fingers = Input.touchCount;
			position = Input.touches[0].position;
		}
		else if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
		{
			fingers = Input.GetMouseButton(0) ? 1 : 0;
			position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
		else
		{
			fingers = 0;
			position = m_lastPosition;
		}

		bool down = fingers > 0 && !(Input.touchCount > 0 && IsReleased(Input.touches[0].phase));
		if (down && !m_pressed)
		{
			m_pressed = true;
			m_startPosition = position;
			m_startTime = Time.time;
		}
		m_lastPosition = position;

		if (down)
		{
			bool held = Time.time - m_startTime >= m_longTapTime && (position - m_startPosition).magnitude < m_swipeMinDistance;
			IsLongTap = held;
			IsDualLongTap = held && fingers >= 2;
			return;
		}

		if (m_pressed)
		{
			m_pressed = false;
			Vector2 delta = position - m_startPosition;
			if (delta.magnitude >= m_swipeMinDistance)
			{
				IsSwipe = true;
				gameObject.SendMessage("OnSwipe", Direction(delta), SendMessageOptions.DontRequireReceiver);
			}
			else if (!IsLongTap)
			{
				IsTap = true;
			}
		}
		IsLongTap = false;
		IsDualLongTap = false;
	}

	static FingerGestures.SwipeDirection Direction(Vector2 delta)
	{
		if (Mathf.Abs(delta.x) >= Mathf.Abs(delta.y))
		{
			return delta.x > 0f ? FingerGestures.SwipeDirection.Right : FingerGestures.SwipeDirection.Left;
		}
		return delta.y > 0f ? FingerGestures.SwipeDirection.Up : FingerGestures.SwipeDirection.Down;
	}

	static bool IsReleased(TouchPhase phase)
	{
		return phase == TouchPhase.Ended || phase == TouchPhase.Canceled;
	}
}
