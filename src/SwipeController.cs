/*
 * Turns touch input inside a screen-space rectangle into an eSwipeState value each frame, for a
 * camera-mounted controller. InitSwipeController or ReDefineSwipeController project two world
 * points, offset from a look-at position along the camera's right and up axes, into screen
 * corners, and they enable processing. Update then calls ProcessInputForSwipe, which reads up to
 * two touches and, depending on which ones fall inside the rectangle, hands off to the pinch,
 * single-touch swipe or reset handlers. These handlers advance one shared state field. TAP,
 * END_SWIPE and PINCH_END last one processed frame before reverting to NO_INPUT. Other components
 * read the result through GetSwipeState.
 */
using UnityEngine;

public class SwipeController : MonoBehaviour 
{
	[SerializeField]
	public Vector3 m_Vec3LookAtPos;
	[SerializeField]
	protected float 	m_fleftOffset;	
	[SerializeField]
	protected float 	m_fbottomOffset;
	[SerializeField]
	protected float 	m_frightOffset;
	[SerializeField]
	protected float 	m_ftopOffset;
	/// <summary>
	/// World-space corners of the input area; the LB/RT pair below holds their screen projections,
	/// which CheckInputInRange tests against.
	/// </summary>
	[SerializeField]
	protected Vector3	m_Vect3_LB;
	[SerializeField]
	protected Vector3	m_Vect3_RT;
	/// <summary>
	/// CheckInputInRange assumes LB is the lower-left corner on screen; if the projection flips it,
	/// no point passes the test.
	/// </summary>
	[SerializeField]
	protected Vector2	m_Vect2_LB;
	[SerializeField]
	protected Vector2	m_Vect2_RT;
	[SerializeField]
	protected Touch		m_objFirstTouchHandler;
	[SerializeField]
	protected Touch		m_objSecondTouchHandler;
	[SerializeField]
	private bool		m_bIsFirstTouch;
	[SerializeField]
	private bool		m_bIsSecondTouch;
	[SerializeField]
	protected eSwipeState m_eSwipeState;
	[SerializeField]
	protected Vector2	m_Vect2_FirstTouchCurrentPos;
	[SerializeField]
	protected Vector2	m_Vect2_MouseInputStartPos;
	[SerializeField]
	protected Vector2	m_Vect2_MouseInputPosPrevFrame;
	[SerializeField]
	protected Vector2	m_Vect2_SwipePositionDelta;
	[SerializeField]
	protected float		m_fSwipeDeltaTime;
	[SerializeField]
	protected Vector2	m_Vect2_SwipeVelocity;
	[SerializeField]
	protected float 	TapTimer;
	/// <summary>
	/// A press counts as a tap only if the accumulated swipe time stays at or below this many
	/// seconds.
	/// </summary>
	[SerializeField]
	protected float 	MaxTapDuration = 0.2f;
	[SerializeField]
	protected Vector2 	m_Vect2_PinchSeparationCurrent;
	[SerializeField]
	protected Vector2 	m_Vect2_PinchSeparationStart;
	/// <summary>
	/// Minimum change in finger separation, in pixels, that counts as one zoom step. Start sets it.
	/// </summary>
	[SerializeField]
	protected float 	m_fPinchZoomThreshold;
	[SerializeField]
	protected float 	m_fPinchEndTimerValue;
	/// <summary>
	/// After a pinch ends, taps are suppressed until m_fPinchEndTimerValue counts down from this
	/// value (2 seconds by default) to zero.
	/// </summary>
	[SerializeField]
	protected float 	m_fPinchEndTimerMax = 2.0f;
	[SerializeField]
	private bool		m_bIsSwipeControllerEnabled;

	[SerializeField]
	private Rect		m_RectDisplay = new Rect(100f,100f,300f,300f);
	
	protected eSwipeState SwipeState
	{
		get
		{
			return m_eSwipeState;
		}
		set
		{
			m_eSwipeState = value;
		}
	}
	// Use this for initialization
	protected virtual void Start () 
	{
		// This is 4% of the screen width; for example, 1080 px gives 43.2 px. A subclass
		// overriding Start without calling the base leaves it at 0, so any separation change
		// becomes a zoom step.
		m_fPinchZoomThreshold = 0.04f * Screen.width;
	}
	
	// Update is called once per frame
	protected virtual void Update () 
	{
		// Nothing is processed until Init, ReDefine or StartSwipeController enables the
		// controller.
		if(m_bIsSwipeControllerEnabled)
		{
			ProcessInputForSwipe();
		}
	}
	
	public bool IsSwipeControllerEnabled
	{
		get
		{
			return m_bIsSwipeControllerEnabled;
		}
	}
	public void StartSwipeController()
	{
		m_bIsSwipeControllerEnabled = true;
	}
	public void StopSwipeController()
	{
		m_bIsSwipeControllerEnabled = false;
	}
	/// <summary>
	/// Reuses the stored look-at position and the camera's current orientation without re-aiming.
	/// Like InitSwipeController, it requires a Camera on the same GameObject and re-enables
	/// processing.
	/// </summary>
	public void ReDefineSwipeController(float fleftOffset,float fbottomOffset,float frightOffset, float ftopOffset)
	{
		m_fleftOffset 		= 	fleftOffset;	
		m_fbottomOffset 	=	fbottomOffset;
		m_frightOffset 		=	frightOffset;
		m_ftopOffset 		=	ftopOffset;
	 	
		// Offsets run along the camera's right and up axes. For example, left -2, bottom -1, right
		// 2 and top 1 give a 4 by 2 unit area centred on the look-at point.
		m_Vect3_LB = m_Vec3LookAtPos + transform.right * fleftOffset 	+ transform.up * fbottomOffset;
		m_Vect3_RT = m_Vec3LookAtPos + transform.right * frightOffset 	+ transform.up * ftopOffset;
		
		m_Vect2_LB = (Vector2)GetComponent<Camera>().WorldToScreenPoint( m_Vect3_LB );
		m_Vect2_RT = (Vector2)GetComponent<Camera>().WorldToScreenPoint( m_Vect3_RT );
		
		m_bIsSwipeControllerEnabled = true; 	
	}
	/// <summary>
	/// One-frame result states are cleared first, so a TAP set last frame is visible for exactly
	/// one processed frame.
	/// </summary>
	private void ProcessInputForSwipe()
	{	
		if(SwipeState == eSwipeState.TAP || SwipeState == eSwipeState.END_SWIPE || SwipeState == eSwipeState.PINCH_END )
		{
			SwipeState = eSwipeState.NO_INPUT;
		}
		m_bIsFirstTouch = false;
		m_bIsSecondTouch = false;
		// This counts down the tap-suppression window that was started when a pinch ended,
		// clamping it at zero.
		if(m_fPinchEndTimerValue>0f)
		{
			m_fPinchEndTimerValue -=Time.deltaTime;
		}
		else
		{
			m_fPinchEndTimerValue = 0f;
		}
		// With no touches, none of the handlers run, so a state such as IN_SWIPE is kept as it is
		// until touches return. Touches after the second are ignored.
		if(Input.touchCount>0)
		{
			for(int i =0; i<Input.touchCount; i++)
			{
				if(i == 0)
				{
					m_bIsFirstTouch = true;
					m_objFirstTouchHandler = Input.touches[i];
				}
				else if(i == 1)
				{
					m_bIsSecondTouch = true;
					m_objSecondTouchHandler = Input.touches[i];
				}
			}
			// If both touches are inside, it is a pinch. If only one is inside, that one drives
			// the swipe, and if neither is, everything is reset.
			if(m_bIsFirstTouch)
			{
				if(CheckInputInRange(m_objFirstTouchHandler.position))
				{
					if(m_bIsSecondTouch)
					{
						if(CheckInputInRange(m_objSecondTouchHandler.position))
						{
							HandlePinchProcessing();
						}
						else
						{
							HandleSwipeProcessingFirstTouch();
						}
					}
					else
					{
						HandleSwipeProcessingFirstTouch();
					}
				}
				else
				{
					if(m_bIsSecondTouch)
					{
						if(CheckInputInRange(m_objSecondTouchHandler.position))
						{
							HandleSwipeProcessingSecondTouch();
						}
						else
						{
							HandleNoTouchInput();
						}
					}
					else
					{
						HandleNoTouchInput();
					}
				}
			}
			else
			{
				if(m_bIsSecondTouch)
				{
					if(CheckInputInRange(m_objSecondTouchHandler.position))
					{
						HandleSwipeProcessingSecondTouch();
					}
					else
					{
						HandleNoTouchInput();
					}
				}
				else
				{
					HandleNoTouchInput();
				}
			}
		}
	}
	/// <summary>
	/// LookAt runs before the corners are computed so that transform.right and transform.up reflect
	/// the new orientation; swapping these steps would build the area from the old axes.
	/// </summary>
	protected void InitSwipeController(Vector3 LookAtPos ,float fleftOffset,float fbottomOffset,float frightOffset, float ftopOffset)
	{
		m_Vec3LookAtPos = LookAtPos;
		transform.LookAt(LookAtPos);
		m_fleftOffset 		= 	fleftOffset;	
		m_fbottomOffset 	=	fbottomOffset;
		m_frightOffset 		=	frightOffset;
		m_ftopOffset 		=	ftopOffset;
	 	
		m_Vect3_LB = LookAtPos + transform.right * fleftOffset 	+ transform.up * fbottomOffset;
		m_Vect3_RT = LookAtPos + transform.right * frightOffset 	+ transform.up * ftopOffset;
		
		m_Vect2_LB = (Vector2)GetComponent<Camera>().WorldToScreenPoint( m_Vect3_LB );
		m_Vect2_RT = (Vector2)GetComponent<Camera>().WorldToScreenPoint( m_Vect3_RT );
		
		m_bIsSwipeControllerEnabled = true; 
		

	}
	/// <summary>
	/// Bounds are inclusive on all four edges.
	/// </summary>
	private bool CheckInputInRange(Vector2 Pos)
	{
		if(Pos.x>= m_Vect2_LB.x && Pos.x<= m_Vect2_RT.x && Pos.y>= m_Vect2_LB.y && Pos.y<= m_Vect2_RT.y)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Lifting or cancelling either finger ends the pinch, clears the separations and starts the
	/// tap-suppression timer.
	/// </summary>
	private void HandlePinchProcessing()
	{
		if(m_objFirstTouchHandler.phase == TouchPhase.Ended || m_objFirstTouchHandler.phase == TouchPhase.Canceled)
		{
			m_Vect2_PinchSeparationCurrent = Vector2.zero;
			m_Vect2_PinchSeparationStart = Vector2.zero;
			m_eSwipeState = eSwipeState.PINCH_END;
			m_fPinchEndTimerValue = m_fPinchEndTimerMax;
		}
		if(m_objSecondTouchHandler.phase == TouchPhase.Ended || m_objSecondTouchHandler.phase == TouchPhase.Canceled)
		{
			m_Vect2_PinchSeparationCurrent = Vector2.zero;
			m_Vect2_PinchSeparationStart = Vector2.zero;
			m_eSwipeState = eSwipeState.PINCH_END;
			m_fPinchEndTimerValue = m_fPinchEndTimerMax;
		}
		// A new pinch starts only from no-input or swipe states, recording the initial finger
		// separation as the baseline.
		if(m_objSecondTouchHandler.phase == TouchPhase.Began)
		{
			if(m_eSwipeState == eSwipeState.NO_INPUT || m_eSwipeState == eSwipeState.START_SWIPE || m_eSwipeState == eSwipeState.IN_SWIPE)
			{
				
				m_Vect2_PinchSeparationCurrent = m_objSecondTouchHandler.position - m_objFirstTouchHandler.position;
				m_Vect2_PinchSeparationStart = m_Vect2_PinchSeparationCurrent;
				m_eSwipeState = eSwipeState.PINCH_START;
			}
		}
		if(m_objSecondTouchHandler.phase == TouchPhase.Stationary || m_objSecondTouchHandler.phase == TouchPhase.Moved)
		{
			// If a second finger is already down while the first is swiping, the swipe is
			// converted into a pinch, using the current separation as its baseline.
			if(m_eSwipeState == eSwipeState.IN_SWIPE)
			{
				m_Vect2_PinchSeparationStart = m_objSecondTouchHandler.position - m_objFirstTouchHandler.position;
				m_eSwipeState = eSwipeState.PINCH_START;
			}
			if(m_eSwipeState == eSwipeState.PINCH_START || m_eSwipeState == eSwipeState.PINCH_CONTINUE || m_eSwipeState == eSwipeState.PINCH_ZOOM_IN || m_eSwipeState == eSwipeState.PINCH_ZOOM_OUT)
			{
				m_Vect2_PinchSeparationCurrent = m_objSecondTouchHandler.position - m_objFirstTouchHandler.position;
				// The baseline moves after each step, so a steady spread produces repeated steps.
				// For example, with a threshold of 43.2, a baseline of 200 and a current
				// separation of 250, the difference is 50, which gives PINCH_ZOOM_OUT and a new
				// baseline of 250. A difference of 30 gives PINCH_CONTINUE.
				if(m_Vect2_PinchSeparationCurrent.magnitude - m_Vect2_PinchSeparationStart.magnitude> m_fPinchZoomThreshold)
				{
					m_Vect2_PinchSeparationStart = m_Vect2_PinchSeparationCurrent;
					m_eSwipeState = eSwipeState.PINCH_ZOOM_OUT;
				}
				else if(m_Vect2_PinchSeparationCurrent.magnitude - m_Vect2_PinchSeparationStart.magnitude< -m_fPinchZoomThreshold)
				{
					m_Vect2_PinchSeparationStart = m_Vect2_PinchSeparationCurrent;
					m_eSwipeState = eSwipeState.PINCH_ZOOM_IN;
				}
				else
				{
					m_eSwipeState = eSwipeState.PINCH_CONTINUE;
				}
			}
		}
	}
	
	/// <summary>
	/// Drives the single-finger swipe state machine from the first touch's phase. The later phase
	/// checks see any state that an earlier block set during the same call.
	/// </summary>
	private void HandleSwipeProcessingFirstTouch()
	{
		if(m_objFirstTouchHandler.phase == TouchPhase.Began)
		{
			if(m_eSwipeState == eSwipeState.NO_INPUT || m_eSwipeState == eSwipeState.PINCH_END)
			{
				m_Vect2_SwipePositionDelta = Vector2.zero;
				m_fSwipeDeltaTime = 0;
				m_Vect2_SwipeVelocity = Vector2.zero;
				TapTimer = 0f;
				m_eSwipeState = eSwipeState.START_SWIPE;
			}
		}
		if(m_objFirstTouchHandler.phase == TouchPhase.Stationary  || m_objFirstTouchHandler.phase == TouchPhase.Moved)
		{
			// A finger left resting after a pinch, or one that was down before tracking began,
			// starts a fresh swipe here instead of continuing an old one.
			if(m_eSwipeState == eSwipeState.NO_INPUT || m_eSwipeState == eSwipeState.PINCH_END || m_eSwipeState == eSwipeState.PINCH_CONTINUE || m_eSwipeState == eSwipeState.PINCH_ZOOM_IN || m_eSwipeState == eSwipeState.PINCH_ZOOM_OUT)
			{
				m_Vect2_SwipePositionDelta = Vector2.zero;
				m_fSwipeDeltaTime = 0;
				m_Vect2_SwipeVelocity = Vector2.zero;
				m_eSwipeState = eSwipeState.START_SWIPE;
			}
			else if(m_eSwipeState == eSwipeState.START_SWIPE || m_eSwipeState == eSwipeState.IN_SWIPE)
			{
				m_Vect2_SwipePositionDelta = m_objFirstTouchHandler.deltaPosition;
				m_fSwipeDeltaTime = m_objFirstTouchHandler.deltaTime;
				// The velocity is in pixels per second, taken from the touch's own frame delta;
				// TapTimer only accumulates on Moved or Stationary frames of a swipe.
				m_Vect2_SwipeVelocity = m_Vect2_SwipePositionDelta  /m_fSwipeDeltaTime;
				m_eSwipeState = eSwipeState.IN_SWIPE;
				TapTimer +=Time.deltaTime;
			}
		}
		if(m_objFirstTouchHandler.phase == TouchPhase.Ended || m_objFirstTouchHandler.phase == TouchPhase.Canceled)
		{
			if(m_eSwipeState == eSwipeState.START_SWIPE || m_eSwipeState == eSwipeState.IN_SWIPE)
			{
				m_Vect2_SwipePositionDelta = m_objFirstTouchHandler.deltaPosition;
				m_fSwipeDeltaTime = m_objFirstTouchHandler.deltaTime;
				m_Vect2_SwipeVelocity = m_Vect2_SwipePositionDelta  /m_fSwipeDeltaTime;
				// A tap requires a short hold, an expired pinch-suppression timer and a single tap
				// count. For example, 0.15 s gives TAP and 0.25 s gives END_SWIPE with the 0.2
				// default.
				if(TapTimer <= MaxTapDuration && m_fPinchEndTimerValue<=0 && m_objFirstTouchHandler.tapCount == 1)
				{
					m_eSwipeState = eSwipeState.TAP;
					TapTimer = 0f;
				}
				else
				{
					m_eSwipeState = eSwipeState.END_SWIPE;
					TapTimer = 0f;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Mirrors the first-touch handler for the second touch, and is used when only the second
	/// finger is inside the area.
	/// </summary>
	private void HandleSwipeProcessingSecondTouch()
	{
		if(m_objSecondTouchHandler.phase == TouchPhase.Began)
		{
			if(m_eSwipeState == eSwipeState.NO_INPUT || m_eSwipeState == eSwipeState.PINCH_END)
			{
				m_Vect2_SwipePositionDelta = Vector2.zero;
				m_fSwipeDeltaTime = 0;
				m_Vect2_SwipeVelocity = Vector2.zero;
				TapTimer = 0f;
				m_eSwipeState = eSwipeState.START_SWIPE;
			}
		}
		if(m_objSecondTouchHandler.phase == TouchPhase.Stationary  || m_objSecondTouchHandler.phase == TouchPhase.Moved)
		{
			if(m_eSwipeState == eSwipeState.NO_INPUT || m_eSwipeState == eSwipeState.PINCH_END || m_eSwipeState == eSwipeState.PINCH_CONTINUE || m_eSwipeState == eSwipeState.PINCH_ZOOM_IN || m_eSwipeState == eSwipeState.PINCH_ZOOM_OUT)
			{
				m_Vect2_SwipePositionDelta = Vector2.zero;
				m_fSwipeDeltaTime = 0;
				m_Vect2_SwipeVelocity = Vector2.zero;
				m_eSwipeState = eSwipeState.START_SWIPE;
			}
			else if(m_eSwipeState == eSwipeState.START_SWIPE || m_eSwipeState == eSwipeState.IN_SWIPE)
			{
				m_Vect2_SwipePositionDelta = m_objSecondTouchHandler.deltaPosition;
				m_fSwipeDeltaTime = m_objSecondTouchHandler.deltaTime;
				m_Vect2_SwipeVelocity = m_Vect2_SwipePositionDelta  /m_fSwipeDeltaTime;
				m_eSwipeState = eSwipeState.IN_SWIPE;
				TapTimer +=Time.deltaTime;
			}
		}
		if(m_objSecondTouchHandler.phase == TouchPhase.Ended || m_objSecondTouchHandler.phase == TouchPhase.Canceled)
		{
			if(m_eSwipeState == eSwipeState.START_SWIPE || m_eSwipeState == eSwipeState.IN_SWIPE)
			{
				m_Vect2_SwipePositionDelta = m_objSecondTouchHandler.deltaPosition;
				m_fSwipeDeltaTime = m_objSecondTouchHandler.deltaTime;
				m_Vect2_SwipeVelocity = m_Vect2_SwipePositionDelta  /m_fSwipeDeltaTime;
				if(TapTimer <= MaxTapDuration && m_fPinchEndTimerValue<=0 && m_objSecondTouchHandler.tapCount == 1)
				{
					m_eSwipeState = eSwipeState.TAP;
					TapTimer = 0f;
				}
				else
				{
					m_eSwipeState = eSwipeState.END_SWIPE;
					TapTimer = 0f;
				}
			}
		}
	}
	

	/// <summary>
	/// Resets motion and pinch data but leaves TapTimer and the pinch-end timer alone.
	/// </summary>
	private void HandleNoTouchInput()
	{
		m_Vect2_SwipePositionDelta = Vector2.zero;
		m_fSwipeDeltaTime = 0;
		m_Vect2_SwipeVelocity = Vector2.zero;
		m_Vect2_PinchSeparationCurrent = Vector2.zero;
		m_Vect2_PinchSeparationStart = Vector2.zero;
		m_eSwipeState = eSwipeState.NO_INPUT;
	}
	
	/// <summary>
	/// Mouse equivalent of the single-touch swipe. The velocity uses the frame time, and a tap also
	/// requires release at exactly the press position.
	/// </summary>
	private void HandleMouseClicks()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(CheckInputInRange(Input.mousePosition))
			{
				if(SwipeState == eSwipeState.NO_INPUT)
				{
					m_Vect2_MouseInputPosPrevFrame = Input.mousePosition;
					m_Vect2_MouseInputStartPos = Input.mousePosition;
					m_Vect2_SwipePositionDelta = Vector2.zero;
					m_fSwipeDeltaTime = 0;
					m_Vect2_SwipeVelocity = Vector2.zero;
					SwipeState = eSwipeState.START_SWIPE;
					TapTimer =0f;
				}
			}
			else
			{
				m_Vect2_MouseInputPosPrevFrame = Vector2.zero;
				m_Vect2_SwipePositionDelta = Vector2.zero;
				m_fSwipeDeltaTime = 0;
				m_Vect2_SwipeVelocity = Vector2.zero;
				SwipeState = eSwipeState.NO_INPUT;
			}
		}
		if(Input.GetMouseButton(0))
		{
			if(CheckInputInRange(Input.mousePosition))
			{
				if(SwipeState == eSwipeState.NO_INPUT)
				{
					m_Vect2_MouseInputPosPrevFrame = Vector2.zero;
					m_Vect2_MouseInputStartPos = Input.mousePosition;
					m_fSwipeDeltaTime = 0;
					m_Vect2_SwipePositionDelta = Vector2.zero;
					m_Vect2_SwipeVelocity = Vector2.zero;
					SwipeState = eSwipeState.START_SWIPE;
				}
				else if(SwipeState == eSwipeState.START_SWIPE || SwipeState == eSwipeState.IN_SWIPE)
				{
					m_Vect2_SwipePositionDelta = (Vector2)Input.mousePosition - m_Vect2_MouseInputPosPrevFrame;
					m_Vect2_MouseInputPosPrevFrame = Input.mousePosition;
					m_fSwipeDeltaTime = Time.deltaTime;
					m_Vect2_SwipeVelocity = m_Vect2_SwipePositionDelta  /m_fSwipeDeltaTime;
					TapTimer +=Time.deltaTime;
					SwipeState = eSwipeState.IN_SWIPE;
				}
			}
			else
			{
				m_Vect2_MouseInputPosPrevFrame = Vector2.zero;
				m_Vect2_SwipePositionDelta = Vector2.zero;
				m_fSwipeDeltaTime = 0;
				m_Vect2_SwipeVelocity = Vector2.zero;
				SwipeState = eSwipeState.NO_INPUT;
			}
			
		}
		if(Input.GetMouseButtonUp(0))
		{
			if(CheckInputInRange(Input.mousePosition))
			{
				if(SwipeState == eSwipeState.START_SWIPE || SwipeState == eSwipeState.IN_SWIPE)
				{
					m_Vect2_SwipePositionDelta = (Vector2)Input.mousePosition - m_Vect2_MouseInputPosPrevFrame;
					m_Vect2_SwipePositionDelta = Input.mousePosition;
					m_fSwipeDeltaTime = Time.deltaTime;
					m_Vect2_SwipeVelocity = m_Vect2_SwipePositionDelta  /m_fSwipeDeltaTime;
					if(TapTimer <= MaxTapDuration && m_Vect2_MouseInputStartPos == (Vector2)Input.mousePosition)
					{
						SwipeState = eSwipeState.TAP;
						TapTimer = 0f;
					}
					else
					{
						SwipeState = eSwipeState.END_SWIPE;
						TapTimer = 0f;
					}
				}
			}
			else
			{
				m_Vect2_MouseInputPosPrevFrame = Vector2.zero;
				m_Vect2_SwipePositionDelta = Vector2.zero;
				m_fSwipeDeltaTime = 0;
				m_Vect2_SwipeVelocity = Vector2.zero;
				SwipeState = eSwipeState.NO_INPUT;
			}
		}
	}
	
	/// <summary>
	/// One-frame states are cleared at the start of the next processed frame, so a reader polling
	/// less than once per frame can miss a TAP or an END_SWIPE.
	/// </summary>
	public eSwipeState GetSwipeState()
	{
		return SwipeState;
	}
	
}
