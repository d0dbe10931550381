/*
 * Runs one quick-time event at a time. A caller picks a definition with RequestQTE, then calls
 * Init with the current animation length, which waits a share of that length before starting.
 * While running, matching swipes passed to ReceiveInputs raise InputPercentage along a difficulty
 * curve, and optional depletion lowers it each frame. The event ends on timeout, on reaching 1, or
 * on a wrong swipe when one input is required. On success it asks the AnimationController to play
 * the structure's action, and the start, stop and first-input events notify listeners such as
 * QTEManager.
 */
using UnityEngine;

public class QTEventManager : MonoBehaviour
{
    //Static
    static QTEventManager instance = null;

    //Animation Curve
    public AnimationCurve m_difficultyCurveSwipe;
    public AnimationCurve m_difficultyCurveTap;
    public AnimationCurve m_difficultyCurveTapDeplete;
    public AnimationCurve m_difficultyCurveLinear;

    //Members
    private int m_requiredInputCount;
    private int m_totalInputCount;
    private float m_inputPercentage;
    private float m_percentDepletionRate;
    private float m_lifeTime;
    private float m_elapsedLifeTime;
    /// <summary>
    /// Progress added per matching input before curve scaling. Init replaces this default of 10
    /// with the structure's ProgressValue.
    /// </summary>
    private float m_progressValue = 10;
    private bool m_shouldUpdate;
    private bool m_result;
    private bool m_shouldDecreasePercentage;
    private bool m_isActive;

    private QTEAnalyser m_QTEAnalyser;
    private QTEStructure m_QTEStructure;
    private AnimationController m_animController;
    private AnimationCurve m_currentCurve;
    private FingerGestures.SwipeDirection m_swipeDirection;

    //Events
    public static event System.Action<string> OnQTEStarted;

    public static event System.Action<string> OnQTEStopped;

    public static event System.Action<string> OnFirstInputReceived;



    public static void Init()
    {
        instance = Instance;
    }

    /// <summary>
    /// Lazily finds a GameObject named QTEManager, or instantiates the QTEvents/QTEManager resource
    /// and gives it that name, then caches its QTEventManager component. The static Init only
    /// forces this lookup.
    /// </summary>
    public static QTEventManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject manager = null;
                manager = GameObject.Find("QTEManager");
                if (manager == null)
                {
                    GameObject managerObj = Instantiate(AssetBundles.LoadResource("QTEvents/QTEManager") as GameObject);
                    managerObj.name = "QTEManager";
                    instance = managerObj.GetComponent<QTEventManager>();
                }
                else
                {
                    instance = manager.GetComponent<QTEventManager>();
                }
            }
            return instance;
        }
    }


    public bool Result
    {
        get
        {
            return m_result;
        }
    }

    public int TotalInputCount
    {
        get
        {
            return m_totalInputCount;
        }
    }


    public float InputPercentage
    {
        get
        {
            return m_inputPercentage;
        }
    }

    public bool IsActive
    {
        get
        {
            return m_isActive;
        }
    }

    public QTEAnalyser QTEventAnalyser
    {
        get
        {
            return m_QTEAnalyser;
        }
        set
        {
            m_QTEAnalyser = value;
        }
    }

    public QTEStructure QTEStructure
    {
        get
        {
            return m_QTEStructure;
        }
    }

    /// <summary>
    /// The analyser is built here unless one was assigned through QTEventAnalyser first. RequestQTE
    /// therefore needs Start to have run or an analyser to be assigned.
    /// </summary>
    void Start()
    {
        if (m_QTEAnalyser == null)
        {
            m_QTEAnalyser = new QTEAnalyser();
            m_QTEAnalyser.Init(this);
        }
    }

    public void Init(AnimationController a_animCont)
    {
        m_animController = a_animCont;
    }

    /// <summary>
    /// Stores the looked-up structure, possibly null, as the current one that Init and the events
    /// use.
    /// </summary>
    public QTEStructure RequestQTE(string a_value)
    {
        m_QTEStructure = m_QTEAnalyser.RequestQTE(a_value);
        return m_QTEStructure;
    }

    /// <summary>
    /// Requires RequestQTE to have returned a structure. A lifeTime of -1 keeps the structure's
    /// LifeTime; any other value overrides it. Reset runs first, so IsActive is true from here even
    /// while the start is still delayed.
    /// </summary>
    public void Init(float a_currentAnimLength, float lifeTime = -1, int count = -1)
    {
        Reset();
        // Random keys are swapped for one of four directional structures here, so this must come
        // before the direction, progress and curve are read.
        AnalyzeDirection(m_QTEStructure.QTEKey);
        m_swipeDirection = m_QTEStructure.SwipeDirection;
        // Only the value 1 is checked later: it makes any wrong non-None swipe fail the event. The
        // default of -1 never does.
        m_requiredInputCount = count;
        m_progressValue = m_QTEStructure.ProgressValue;
        m_currentCurve = GetCurve(m_QTEStructure.CurveType.Trim());

        if (lifeTime != -1)
        {
            m_lifeTime = lifeTime;
        }
        else
        {
            m_lifeTime = m_QTEStructure.LifeTime;
        }

        CalculateTimeToStart(a_currentAnimLength);
    }

    /// <summary>
    /// Must be called after Init, because Init's Reset turns depletion off.
    /// </summary>
    public void InitProgressDepletion(bool a_shouldDepleteProgress, float a_depletionRatePerFrame)
    {
        m_shouldDecreasePercentage = a_shouldDepleteProgress;
        m_percentDepletionRate = a_depletionRatePerFrame;
    }

    private void Reset()
    {
        m_result = false;
        m_shouldDecreasePercentage = false;
        m_isActive = true;
        m_totalInputCount = 0;
        m_inputPercentage = 0;
    }

    private void AnalyzeDirection(string a_QTEKey)
    {
        if (a_QTEKey == "QTESwipeRand")
        {
            // Random.Range with ints excludes 100, so rand is 0 to 99 and each branch covers 25
            // values: 0 to 24 left, 25 to 49 right, 50 to 74 up, 75 to 99 down.
            int rand = Random.Range(0, 100);
            string qteKey;
            if (rand < 25)
            {
                qteKey = "QTELeft";
            }
            else if (rand >= 25 && rand < 50)
            {
                qteKey = "QTERight";
            }
            else if (rand >= 50 && rand < 75)
            {
                qteKey = "QTEUp";
            }
            else
            {
                qteKey = "QTEDown";
            }

            m_QTEStructure = m_QTEAnalyser.RequestQTE(qteKey);
        }
        else if (a_QTEKey == "QTESpecialRand")
        {
            int rand = Random.Range(0, 100);
            string qteKey;
            if (rand < 25)
            {
                qteKey = "QTESpecialLeft";
            }
            else if (rand >= 25 && rand < 50)
            {
                qteKey = "QTESpecialRight";
            }
            else if (rand >= 50 && rand < 75)
            {
                qteKey = "QTESpecialUp";
            }
            else
            {
                qteKey = "QTESpecialDown";
            }

            m_QTEStructure = m_QTEAnalyser.RequestQTE(qteKey);
        }
    }

    private void CalculateTimeToStart(float a_animLength)
    {
        // TimeToInit is a percentage of the animation length: 40 with a 1.5 second animation waits
        // 0.6 seconds.
        float timeToWait = a_animLength * (m_QTEStructure.TimeToInit / 100.0F);
        Invoke("StartTheProcess", timeToWait);
    }

    private void StartTheProcess()
    {
        m_shouldUpdate = true;
        m_elapsedLifeTime = Time.realtimeSinceStartup;
        m_elapsedLifeTime = 0;

        // SwipeInputBuffer stays locked for the event's duration. UnblockBuffer releases it after
        // exit.
        SwipeInputBuffer.Instance.ShouldLockBuffer = true;

        // Listeners receive the key of the structure chosen in Init, which may be one of the
        // randomised ones.
        if (OnQTEStarted != null)
        {
            OnQTEStarted(m_QTEStructure.QTEKey);
        }
    }

    /// <summary>
    /// Nothing runs until StartTheProcess sets m_shouldUpdate. A lifetime of 0 or less disables the
    /// timeout, leaving completion or a wrong swipe to end the event.
    /// </summary>
    void Update()
    {
        if (!m_shouldUpdate)
        {
            return;
        }

        if (m_lifeTime > 0)
        {
            m_elapsedLifeTime += Time.deltaTime;

            if (m_elapsedLifeTime >= m_lifeTime)
            {
                ExitQTE();
            }
        }

        CalculateInputs();

        CalculateProgressDepletion();
    }

    private void ExitQTE()
    {
        // Makes repeated exits harmless: the timeout and the completion check can both fire in one
        // Update, and the structure is cleared at the end of the first exit.
        if (m_QTEStructure == null)
        {
            return;
        }

        m_isActive = false;
        m_shouldUpdate = false;

        // Success means progress had reached 1 at exit. A timeout at, say, 0.9 leaves Result
        // false, and no action runs.
        if (m_inputPercentage >= 1 )
        {
            m_result = true;
        }

        if (m_result)
        {
            m_animController.ExecuteQTE(m_QTEStructure.Action);
        }

        // Unlocking is deferred through Invoke and skipped if a new event has been set up by then,
        // since Init's Reset sets IsActive again.
        Invoke("UnblockBuffer", 0);
        
        if (OnQTEStopped != null)
        {
            OnQTEStopped(m_QTEStructure.QTEKey);
        }
        
        // Cleared only after listeners have run, so they can still read QTEStructure during
        // OnQTEStopped.
        m_QTEStructure = null;
    }


    void UnblockBuffer()
    {
        if (!IsActive) 
        {
            SwipeInputBuffer.Instance.ShouldLockBuffer = false;
        }
    }

    public void ForceStopQTE()
    {
    }

    public void ReceiveInputs(FingerGestures.SwipeDirection a_swipeDirection)
    {
      
        if (!m_shouldUpdate)
        {
            return;
        }

        // Each matching swipe adds the progress value times the curve value at the current
        // progress. With progress 0.2, a progress value of 0.1 and a curve value of 0.5, progress
        // becomes 0.25. The result is capped at 1.
        if (a_swipeDirection == m_swipeDirection)
        {
            float preInputPercentage = m_inputPercentage;

            m_inputPercentage += m_progressValue * GetCurveValue(m_inputPercentage);
            
            if (m_inputPercentage >= 1)
            {
                m_inputPercentage = 1;
            }

            // Fires only on a step up from exactly 0, so if depletion brings progress back to 0,
            // the event can fire again.
            if(preInputPercentage == 0)
            {
                if (OnFirstInputReceived != null)
                {
                    OnFirstInputReceived(m_QTEStructure.QTEKey);
                }
            }
        }
        else if (m_requiredInputCount == 1 && a_swipeDirection != FingerGestures.SwipeDirection.None)
        {
            // With a single required input, any other real swipe fails the event at once and stops
            // the QTE animation.
            ExitQTE();
            m_animController.StopQTE();
        }
       
    }

    private void CalculateInputs()
    {
        if (m_inputPercentage >= 1)
        {
            ExitQTE();
        }
    }

    private void CalculateProgressDepletion()
    {
        if (!m_shouldDecreasePercentage)
        {
            return;
        }

        // Depletion is applied per frame, not per second: a rate of 0.01 removes 0.6 of progress
        // over 60 frames, floored at 0.
        m_inputPercentage -= m_percentDepletionRate;

        if (m_inputPercentage < 0)
        {
            m_inputPercentage = 0;
        }
    }

    /// <summary>
    /// Matches exact names after the trim in Init; anything unrecognised uses the linear curve.
    /// </summary>
    private AnimationCurve GetCurve(string a_curve)
    {
        if (a_curve == "Swipe")
        {
            return m_difficultyCurveSwipe;
        }
        else if (a_curve == "Tap")
        {
            return m_difficultyCurveTap;
        }
        else if (a_curve == "TabDep")
        {
            return m_difficultyCurveTapDeplete;
        }
        else
        {
            return m_difficultyCurveLinear;
        }
    }

    private float GetCurveValue(float a_progress)
    {
        return m_currentCurve.Evaluate(a_progress);
    }
}
