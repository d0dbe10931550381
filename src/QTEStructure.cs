/// <summary>
/// Holds one quick-time event definition as plain get/set properties with no validation.
/// QTEAnalyser fills one per CSV row, and QTEventManager reads the key, swipe direction, lifetime,
/// progress value, start delay, action and curve name.
/// </summary>
public class QTEStructure
{
    /// <summary>
    /// The key defaults to empty, which QTEAnalyser.AddQTE rejects.
    /// </summary>
    private string m_QTEKey = string.Empty;
    private FingerGestures.SwipeDirection m_swipeDirection;
    private float m_lifeTime;
    private float m_progressValue;
    private bool m_depletionStatus;
    private float m_depletionRate;
    private float m_timeToInit;
    private eCharacterState m_action;
    private string m_curveType;

    public string QTEKey
    {
        get
        {
            return m_QTEKey;
        }
        set
        {
            m_QTEKey = value;
        }
    }

    public FingerGestures.SwipeDirection SwipeDirection
    {
        get
        {
            return m_swipeDirection;
        }
        set
        {
            m_swipeDirection = value;
        }
    }
    
    /// <summary>
    /// Seconds counted by QTEventManager.Update; a value of 0 or less means the event never times
    /// out, unless Init passes its own lifetime.
    /// </summary>
    public float LifeTime
    {
        get
        {
            return m_lifeTime;
        }
        set
        {
            m_lifeTime = value;
        }
    }

    public float ProgressValue
    {
        get
        {
            return m_progressValue;
        }
        set
        {
            m_progressValue = value;
        }
    }

    public bool DepletionStatus
    {
        get
        {
            return m_depletionStatus;
        }
        set
        {
            m_depletionStatus = value;
        }
    }

    public float DepletionRate
    {
        get
        {
            return m_depletionRate;
        }
        set
        {
            m_depletionRate = value;
        }
    }

    /// <summary>
    /// A percentage of an animation's length: 50 with a 2-second animation delays the start by 1
    /// second.
    /// </summary>
    public float TimeToInit
    {
        get
        {
            return m_timeToInit;
        }
        set
        {
            m_timeToInit = value;
        }
    }

    public eCharacterState Action
    {
        get
        {
            return m_action;
        }
        set
        {
            m_action = value;
        }
    }

    public string CurveType
    {
        get
        {
            return m_curveType;
        }
        set
        {
            m_curveType = value;
        }
    }
}
