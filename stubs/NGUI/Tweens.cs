// Stand-in for NGUI's tweens: they run over frames on Time.deltaTime, apply the end value and then call onFinished.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The play direction of a tween. Its values are those of AnimationOrTween.Direction, which the game
/// assembly holds, so it compares equal to that enum's members.
/// </summary>
public struct TweenDirection : IEquatable<TweenDirection>
{
	readonly int mValue;

	internal TweenDirection(int value)
	{
		mValue = value;
	}

	public bool Equals(TweenDirection other)
	{
		return mValue == other.mValue;
	}

	public override bool Equals(object obj)
	{
		if (obj is TweenDirection)
		{
			return Equals((TweenDirection)obj);
		}
		Enum e = obj as Enum;
		return e != null && mValue == Convert.ToInt32(e);
	}

	public override int GetHashCode()
	{
		return mValue;
	}

	public override string ToString()
	{
		return mValue > 0 ? "Forward" : (mValue < 0 ? "Reverse" : "Toggle");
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
		Loop,
		PingPong,
	}

	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mStartTime;
	float mFactor;
	float mSign = 1f;

	float amountPerDelta
	{
		get { return duration > 0f ? mSign / duration : mSign * 1000f; }
	}

	public TweenDirection direction
	{
		get { return new TweenDirection(mSign < 0f ? -1 : 1); }
	}

	void Update()
	{
		float now = Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = now + delay;
		}
		if (now < mStartTime)
		{
			return;
		}
		mFactor += amountPerDelta * Time.deltaTime;
		if (style == Style.Loop)
		{
			if (mFactor > 1f)
			{
				mFactor -= Mathf.Floor(mFactor);
			}
			else if (mFactor < 0f)
			{
				mFactor += Mathf.Ceil(-mFactor);
			}
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mSign = -mSign;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mSign = -mSign;
			}
		}
		if (style == Style.Once && (duration <= 0f || mFactor >= 1f || mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
		{
			OnUpdate(mFactor, false);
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
		mSign = forward ? 1f : -1f;
		if (!enabled)
		{
			mStarted = false;
		}
		enabled = true;
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mSign < 0f ? 1f : 0f;
		OnUpdate(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	internal static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = NGUITools.FindOn<T>(go);
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mSign = 1f;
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
		if (from == null || to == null)
		{
			return;
		}
		transform.position = from.position * (1f - factor) + to.position * factor;
		transform.rotation = Quaternion.Euler(from.rotation.eulerAngles * (1f - factor) + to.rotation.eulerAngles * factor);
		transform.localScale = from.localScale * (1f - factor) + to.localScale * factor;
	}
}
