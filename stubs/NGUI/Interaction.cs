// Stand-in for NGUI's input widgets (buttons, toggles, sliders, event listener, drag and drop, play tween), driven by the host's taps.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	bool mColorKnown;
	Color mDefaultColor = Color.white;
	State mState = State.Normal;

	internal State state
	{
		get { return mState; }
	}

	void CaptureColor()
	{
		if (mColorKnown)
		{
			return;
		}
		mColorKnown = true;
		UIWidget widget = NGUITools.FindOn<UIWidget>(gameObject);
		if (widget != null)
		{
			mDefaultColor = widget.color;
		}
	}

	public virtual void SetState(State state, bool instant)
	{
		CaptureColor();
		mState = state;
		UIWidget widget = NGUITools.FindOn<UIWidget>(gameObject);
		if (widget != null)
		{
			widget.color = state == State.Disabled ? new Color(0.5f, 0.5f, 0.5f, mDefaultColor.a) : mDefaultColor;
		}
	}
}

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public int methodIndex;

	bool mEnabled = true;
	string mNormalSprite;

	public bool isEnabled
	{
		get { return mEnabled && enabled; }
		set
		{
			mEnabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			if (state == State.Normal)
			{
				ShowSprite(value);
			}
		}
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		if (state == State.Normal && !string.IsNullOrEmpty(mNormalSprite))
		{
			ShowSprite(mNormalSprite);
		}
	}

	void ShowSprite(string name)
	{
		UISprite sprite = NGUITools.FindOn<UISprite>(gameObject);
		if (sprite != null && !string.IsNullOrEmpty(name))
		{
			sprite.spriteName = name;
		}
	}

	void OnClick()
	{
		if (!isEnabled)
		{
			return;
		}
		UIButton previous = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = previous;
	}

	internal override string Describe()
	{
		return isEnabled ? "button" : "button disabled";
	}
}

public class UIToggle : MonoBehaviour
{
	static List<UIToggle> sList = new List<UIToggle>();

	public static UIToggle current;

	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mValue;

	public bool value
	{
		get { return mValue; }
		set { Set(value); }
	}

	void OnEnable()
	{
		if (!sList.Contains(this))
		{
			sList.Add(this);
		}
	}

	void OnDisable()
	{
		sList.Remove(this);
	}

	void Set(bool state)
	{
		if (state == mValue)
		{
			return;
		}
		if (state && group != 0)
		{
			UIToggle[] others = sList.ToArray();
			for (int i = 0; i < others.Length; i++)
			{
				if (others[i] != this && others[i] != null && others[i].group == group && others[i].mValue)
				{
					others[i].Set(false);
				}
			}
		}
		mValue = state;
		UIToggle previous = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = previous;
	}

	void OnClick()
	{
		if (!enabled || NGUITools.IsClickBlocked(gameObject))
		{
			return;
		}
		if (group != 0 && mValue)
		{
			return;
		}
		value = !mValue;
	}

	internal override string Describe()
	{
		return mValue ? "toggle true" : "toggle false";
	}
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue)
			{
				return;
			}
			mValue = v;
			UIProgressBar previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}

	internal override string Describe()
	{
		return "value " + mValue.ToString(CultureInfo.InvariantCulture);
	}
}

public class UISlider : UIProgressBar
{
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = NGUITools.FindOn<UIEventListener>(go);
		if (listener == null)
		{
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}

	void OnClick()
	{
		if (onClick != null && !NGUITools.IsClickBlocked(gameObject))
		{
			onClick(gameObject);
		}
	}
}

public class UIDragScrollView : MonoBehaviour
{
}

public class UIDragDropItem : MonoBehaviour
{
	public enum Restriction
	{
		None,
		Horizontal,
		Vertical,
		PressAndHold,
	}

	public Restriction restriction = Restriction.None;
	public bool cloneOnDrag;

	protected Transform mTrans;
	protected Transform mParent;
	protected Collider mCollider;
	protected UIDragScrollView mDragScrollView;
	protected UIGrid mGrid;
	protected UITable mTable;

	protected virtual void Start()
	{
		CacheReferences();
		mParent = mTrans.parent;
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
	}

	void CacheReferences()
	{
		mTrans = transform;
		mCollider = NGUITools.FindOn<Collider>(gameObject);
		mDragScrollView = NGUITools.FindOn<UIDragScrollView>(gameObject);
	}

	internal UIDragDropItem BeginDrag()
	{
		UIDragDropItem item = this;
		if (cloneOnDrag)
		{
			GameObject copy = NGUITools.AddChild(transform.parent != null ? transform.parent.gameObject : null, gameObject);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			item = NGUITools.FindOn<UIDragDropItem>(copy);
			item.cloneOnDrag = true;
		}
		item.CacheReferences();
		item.mParent = item.mTrans.parent;
		item.mGrid = NGUITools.FindInParents<UIGrid>(item.mParent);
		item.mTable = NGUITools.FindInParents<UITable>(item.mParent);
		item.OnDragDropStart();
		return item;
	}

	internal void EndDrag(GameObject surface)
	{
		OnDragDropRelease(surface);
	}

	protected virtual void OnDragDropStart()
	{
		if (mDragScrollView != null)
		{
			mDragScrollView.enabled = false;
		}
		if (mCollider != null)
		{
			mCollider.enabled = false;
		}
		if (mGrid != null)
		{
			mGrid.repositionNow = true;
		}
		if (mTable != null)
		{
			mTable.repositionNow = true;
		}
	}

	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (cloneOnDrag)
		{
			NGUITools.Destroy(gameObject);
			return;
		}
		if (mCollider != null)
		{
			mCollider.enabled = true;
		}
		if (mDragScrollView != null)
		{
			mDragScrollView.enabled = true;
		}
		mTrans.parent = mParent;
		Vector3 pos = mTrans.localPosition;
		pos.z = 0f;
		mTrans.localPosition = pos;
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
		if (mGrid != null)
		{
			mGrid.repositionNow = true;
		}
		if (mTable != null)
		{
			mTable.repositionNow = true;
		}
	}
}

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget { get; set; }

	public void Play(bool forward)
	{
		GameObject target = tweenTarget != null ? tweenTarget : gameObject;
		UITweener[] tweens = target.GetComponents<UITweener>();
		for (int i = 0; i < tweens.Length; i++)
		{
			tweens[i].Play(forward);
		}
	}

	void OnClick()
	{
		if (enabled && !NGUITools.IsClickBlocked(gameObject))
		{
			Play(true);
		}
	}
}
