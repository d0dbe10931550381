// Stand-in for NGUI's input widgets (buttons, toggles, sliders, event listener, drag and drop, play tween), driven by the host's taps.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Disabled,
	}

	bool m_ColorKnown;
	Color m_DefaultColor = Color.white;
	State m_State = State.Normal;

	internal State state
	{
		get { return m_State; }
	}

	void CaptureColor()
	{
		if (m_ColorKnown)
		{
			return;
		}
		m_ColorKnown = true;
		UIWidget widget = NGUITools.FindOn<UIWidget>(gameObject);
		if (widget != null)
		{
			m_DefaultColor = widget.color;
		}
	}

	/// <summary>
	/// Here the colour is set at once whatever instant says, with a fixed grey for Disabled; NGUI's
	/// button colour tweens to the state's colour over its duration unless instant is true.
	/// </summary>
	public virtual void SetState(State state, bool instant)
	{
		CaptureColor();
		m_State = state;
		UIWidget widget = NGUITools.FindOn<UIWidget>(gameObject);
		if (widget != null)
		{
			widget.color = state == State.Disabled ? new Color(0.5f, 0.5f, 0.5f, m_DefaultColor.a) : m_DefaultColor;
		}
	}
}

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public int methodIndex;

	bool m_Enabled = true;
	string m_NormalSprite;

	/// <summary>
	/// Here this is a flag of the button's own and the collider is never touched; NGUI's isEnabled
	/// reads and sets the enabled state of the button's collider.
	/// </summary>
	public bool isEnabled
	{
		get { return m_Enabled && enabled; }
		set
		{
			m_Enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public string normalSprite
	{
		get { return m_NormalSprite; }
		set
		{
			m_NormalSprite = value;
			if (state == State.Normal)
			{
				ShowSprite(value);
			}
		}
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		if (state == State.Normal && !string.IsNullOrEmpty(m_NormalSprite))
		{
			ShowSprite(m_NormalSprite);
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
	static readonly List<UIToggle> s_List = new List<UIToggle>();

	public static UIToggle current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	public int group;

	bool m_Value;

	public bool value
	{
		get { return m_Value; }
		set
		{
			if (value == m_Value)
			{
				return;
			}
			m_Value = value;
			if (value && group != 0)
			{
				foreach (UIToggle other in s_List.ToArray())
				{
					if (other != this && other != null && other.group == group)
					{
						other.value = false;
					}
				}
			}
			UIToggle previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}

	void Awake()
	{
		s_List.Add(this);
	}

	void OnDestroy()
	{
		s_List.Remove(this);
	}

	void OnClick()
	{
		if (enabled && !NGUITools.IsClickBlocked(gameObject) && !(group != 0 && m_Value))
		{
			value = !m_Value;
		}
	}

	internal override string Describe()
	{
		return m_Value ? "toggle true" : "toggle false";
	}
}

public class UIProgressBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	float m_Value = 1f;

	public float value
	{
		get { return m_Value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == m_Value)
			{
				return;
			}
			m_Value = v;
			EventDelegate.Execute(onChange);
		}
	}

	internal override string Describe()
	{
		return "value " + m_Value.ToString(CultureInfo.InvariantCulture);
	}
}

public class UISlider : UIProgressBar
{
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	/// <summary>
	/// Here this returns null when the object has no listener; NGUI adds one and returns it.
	/// </summary>
	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>();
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
		Vertical,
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
		mTrans = transform;
		mCollider = NGUITools.FindOn<Collider>(gameObject);
		mDragScrollView = NGUITools.FindOn<UIDragScrollView>(gameObject);
		mParent = mTrans.parent;
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
	}

	/// <summary>
	/// The host's drag: the item (or, with cloneOnDrag, a copy made beside it) is picked up and
	/// released over surface, or over nothing when surface is null.
	/// </summary>
	internal void Drag(GameObject surface)
	{
		UIDragDropItem item = this;
		if (cloneOnDrag)
		{
			GameObject clone = Object.Instantiate(gameObject);
			clone.transform.parent = transform.parent;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localScale = transform.localScale;
			item = clone.GetComponent<UIDragDropItem>();
		}
		item.Start();
		item.OnDragDropStart();
		item.OnDragDropRelease(surface);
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

	/// <summary>
	/// The surface is ignored here, so the item always goes back to its first parent; NGUI moves it
	/// under a UIDragDropContainer found above the surface.
	/// </summary>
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
