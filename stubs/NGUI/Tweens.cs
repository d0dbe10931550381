// Stand-in for NGUI's tweens: they run over frames on Time.deltaTime, apply the end value and then call onFinished.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The play direction of a tween. Its values are those of AnimationOrTween.Direction, which the game
/// assembly holds, so it compares equal to that enum's members.
/// </summary>
public struct TweenDirection
{
	readonly int m_Value;

	internal TweenDirection(int value)
	{
		m_Value = value;
	}

	public override bool Equals(object obj)
	{
		Enum e = obj as Enum;
		return e != null && m_Value == Convert.ToInt32(e);
	}

	public override int GetHashCode()
	{
		return m_Value;
	}

	public static bool operator ==(TweenDirection a, Enum b)
	{
		return a.Equals(b);
	}

	public static bool operator !=(TweenDirection a, Enum b)
	{
		return !a.Equals(b);
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		PingPong,
	}

	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool m_Started;
	float m_StartTime;
	float m_Factor;
	float m_Sign = 1f;

	float amountPerDelta
	{
		get { return duration > 0f ? m_Sign / duration : m_Sign * 1000f; }
	}

	public TweenDirection direction
	{
		get { return new TweenDirection(m_Sign < 0f ? -1 : 1); }
	}

	void Update()
	{
		float now = Time.time;
		if (!m_Started)
		{
			m_Started = true;
			m_StartTime = now + delay;
		}
		if (now < m_StartTime)
		{
			return;
		}
		// Here Time.deltaTime drives the tween, so time scale applies, and the factor passes on
		// unshaped; NGUI's tweens by default ignore time scale and shape the factor with their
		// ease-in-out animation curve.
		m_Factor += amountPerDelta * Time.deltaTime;
		if (style == Style.PingPong)
		{
			if (m_Factor > 1f)
			{
				m_Factor = 1f - (m_Factor - Mathf.Floor(m_Factor));
				m_Sign = -m_Sign;
			}
			else if (m_Factor < 0f)
			{
				m_Factor = -m_Factor;
				m_Factor -= Mathf.Floor(m_Factor);
				m_Sign = -m_Sign;
			}
		}
		if (style == Style.Once && (duration <= 0f || m_Factor >= 1f || m_Factor <= 0f))
		{
			m_Factor = Mathf.Clamp01(m_Factor);
			OnUpdate(m_Factor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
		{
			OnUpdate(m_Factor, false);
		}
	}

	public void AddOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Add(onFinished, del);
	}

	public void AddOnFinished(EventDelegate del)
	{
		EventDelegate.Add(onFinished, del);
	}

	public void RemoveOnFinished(EventDelegate del)
	{
		EventDelegate.Remove(onFinished, del);
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward)
	{
		m_Sign = forward ? 1f : -1f;
		if (!enabled)
		{
			m_Started = false;
		}
		enabled = true;
	}

	public void ResetToBeginning()
	{
		m_Started = false;
		m_Factor = m_Sign < 0f ? 1f : 0f;
		OnUpdate(m_Factor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	internal static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		// Here the tween must already be on go; NGUI's Begin adds it when it is missing.
		T comp = go.GetComponent<T>();
		comp.m_Started = false;
		comp.m_Factor = 0f;
		comp.m_Sign = 1f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		Vector3 value = from * (1f - factor) + to * factor;
		if (worldSpace)
		{
			transform.position = value;
		}
		else
		{
			transform.localPosition = value;
		}
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		if (duration <= 0f)
		{
			comp.OnUpdate(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIRect rect = NGUITools.FindOn<UIRect>(gameObject);
		if (rect != null)
		{
			rect.alpha = Mathf.Lerp(from, to, factor);
		}
	}
}

public class TweenHeight : UITweener
{
	public int from = 100;
	public int to = 100;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget widget = NGUITools.FindOn<UIWidget>(gameObject);
		if (widget != null)
		{
			widget.height = Mathf.RoundToInt(from * (1f - factor) + to * factor);
		}
	}
}

/// <summary>
/// Counts a number from one value to another and shows it in the UILabel on the same object.
/// </summary>
public class TweenCounter : UITweener
{
	public int from;
	public int to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UILabel label = NGUITools.FindOn<UILabel>(gameObject);
		if (label != null)
		{
			label.text = Mathf.RoundToInt(from * (1f - factor) + to * factor).ToString();
		}
	}
}

public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		// With from unset nothing moves here; NGUI tweens from where the object stood when the
		// tween started.
		if (from == null || to == null)
		{
			return;
		}
		transform.position = from.position * (1f - factor) + to.position * factor;
		// Euler angles are blended here; NGUI's TweenTransform slerps between the two rotations.
		transform.rotation = Quaternion.Euler(from.rotation.eulerAngles * (1f - factor) + to.rotation.eulerAngles * factor);
		transform.localScale = from.localScale * (1f - factor) + to.localScale * factor;
	}
}
