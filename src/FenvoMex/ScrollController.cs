/*
 * Snaps a horizontally scrolling UI panel so that one of its active children sits at the viewport
 * centre, and reports that child and its index through OnCenterScelect and OnCenterIndex. Start
 * fixes the panel's pivot and position. Setup must then be called to collect the children, and it
 * runs Init 0.1 s later, which turns Update on. Update keeps the panel inside MIN_POSX..MAX_POSX
 * and, once dragging has ended, calls OnCenterUpdate, which picks the target index and starts the
 * LerpToObj coroutine. A set of bool flags shared by all these methods decides which step runs
 * next, and subclasses drive them through StartDrag, EndDrag, Reset and OnDragRelased.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FenvoMex
{
    public class ScrollController : MonoBehaviour
    {
        #region Public Delegates
        /// <summary>
        /// Both callbacks fire together whenever the centred index changes, from OnCenterUpdate or
        /// scrollToIndex, and a null delegate is skipped.
        /// </summary>
        public System.Action<GameObject> OnCenterScelect;
        public System.Action<int> OnCenterIndex;
        #endregion
        #region Private Members

        [SerializeField]
        private RectTransform m_panel;
        [SerializeField]
        private RectTransform m_viewPort;
        [SerializeField]
        private int m_OffSetX = 500;

        [SerializeField]
        private ScrollRect m_scrollrect;
        [SerializeField]
        private List<GameObject> m_gobArr;
        /// <summary>
        /// Interpolation factor for LerpToObj. Mathf.Lerp clamps it to 0..1, so the default of 5
        /// moves the panel to its target in a single step.
        /// </summary>
        [SerializeField]
        private float m_lerp = 5;
        [SerializeField]
        private float[] m_distance;
        private float m_viewPortWidth;
        private float MIN_POSX;
        private float MAX_POSX;
        private bool m_isUpdateReady;
        private bool m_isCoroutineStart;
        private bool m_isDragChange;
        private bool m_isFindMin;
        private bool m_isFirstTime;
        /// <summary>
        /// Set when Update has clamped the panel at an edge. While it is set, Update skips its
        /// normal recentring and OnDragRelased ignores input, until StartDrag or Reset clears it.
        /// </summary>
        private bool m_autoUpdate;
        private bool m_isDragging = true;
        private bool m_isValueChange = true;
        /// <summary>
        /// -10 matches no index, so the first recentring always counts as a change and fires the
        /// callbacks.
        /// </summary>
        protected int m_preObjNum = -10;
        protected int m_minObjNum;
        #endregion

        #region Public Members

        /// <summary>
        /// Half the viewport width. A child is centred when the panel's x equals this value minus
        /// the child's anchored x.
        /// </summary>
        public int distancFromCenterObj;
        public float ContainerHeight { get; set; }
        /// <summary>
        /// Throttle for OnCenterUpdate, which acts only after more than 0.01 s has built up.
        /// Update's edge clamps set it to 2 to force an immediate pass.
        /// </summary>
        private float m_time;
        private float m_moveTo;
        #endregion


        #region Public Properties

        public ScrollRect SRect { get { return m_scrollrect; } }
        public int CurrentSelectedIndex
        {
            get
            {
                return m_minObjNum;
            }
            set
            {
                m_minObjNum = value;
                if (m_minObjNum > m_gobArr.Count - 1)
                {
                    m_minObjNum = 0;
                }
            }
        }

        public bool bIsSnapOver
        {
            get
            {
                return !m_isCoroutineStart;
            }
        }

        private bool IsDragging
        {
            set
            {
                m_isDragging = value;
            }
        }

        #endregion
        /// <summary>
        /// Pivot (0,1) puts the panel's origin at its left edge, so a child's anchored x is its
        /// offset from that edge.
        /// </summary>
        public virtual void Start()
        {
            // set parameters
            m_panel.pivot = new Vector2(0, 1);
            m_panel.localPosition = Vector3.zero;
            m_panel.anchoredPosition = Vector2.zero;
            // With Unrestricted movement the ScrollRect lets the panel pass its content bounds,
            // and Update clamps it to MIN_POSX..MAX_POSX instead.
            m_scrollrect.movementType = ScrollRect.MovementType.Unrestricted;
            m_viewPortWidth = m_viewPort.rect.width;
            distancFromCenterObj = (int)(m_viewPortWidth / 2);
            m_isUpdateReady = false;
            m_isCoroutineStart = false;
            ContainerHeight = m_panel.rect.height;
            m_isFirstTime = true;
        }

        /// <summary>
        /// Steps the selection by one, or with _findMin leaves the choice to MinDis, then stops
        /// inertia and clears m_isValueChange so the next Update recentres. _flag true steps back
        /// and false steps forward. Past either end the index clamps when _Drag is true and wraps
        /// otherwise, e.g. four children, index 0, _flag true, _Drag false gives 3. It returns at
        /// once while the panel is edge-clamped or the ScrollRect is disabled.
        /// </summary>
        protected void OnDragRelased(bool _flag, bool _findMin = false, bool _Drag = true)
        {
            if (m_autoUpdate || m_scrollrect.enabled == false)
            {
                return;
            }
            if (!_findMin)
            {
                if (_flag)
                {
                    m_minObjNum--;
                    if (m_minObjNum < 0)
                    {
                        if (_Drag)
                        {
                            m_minObjNum = 0;
                        }
                        else
                        {
                            m_minObjNum = m_gobArr.Count - 1;
                        }
                    }
                }
                else
                {
                    m_minObjNum++;
                    if (m_minObjNum > m_gobArr.Count - 1)
                    {
                        if (_Drag)
                        {
                            m_minObjNum = m_gobArr.Count - 1;
                        }
                        else
                        {
                            m_minObjNum = 0;
                        }
                    }
                }
            }
            m_isFindMin = _findMin;
            m_scrollrect.StopMovement();
            m_isValueChange = false;
        }

        /// <summary>
        /// Rebuilds the child list from t, or from the panel when t is null, keeping only children
        /// active at call time, in hierarchy order, and seeds m_distance from their anchored x.
        /// </summary>
        public void Setup(Transform t = null)
        {
            if (t == null)
            {
                t = m_panel;
            }
            m_viewPortWidth = m_viewPort.rect.width;
            distancFromCenterObj = (int)(m_viewPortWidth / 2);
            m_gobArr = null;
            m_gobArr = new List<GameObject>();
            for (int i = 0; i < t.childCount; i++)
            {
                if (t.GetChild(i).gameObject.activeSelf)
                {
                    m_gobArr.Add(t.GetChild(i).gameObject);
                }
            }
            m_distance = null;
            m_distance = new float[m_gobArr.Count];
            for (int i = 0; i < m_gobArr.Count; i++)
            {
                m_distance[i] = Mathf.Abs(m_gobArr[i].GetComponent<RectTransform>().anchoredPosition.x);
            }
            // Invoke finds Init by its name string, so the method must keep that name.
            Invoke("Init", 0.1f);
        }

        private void Init()
        {
            if (m_isFirstTime)
            {
                IsDragging = false;
            }
            m_isValueChange = false;
            // Example: a viewport of 1000, an offset of 500 and a panel width of 3000 give
            // MAX_POSX 500 and MIN_POSX -3500.
            MAX_POSX = m_viewPortWidth - m_OffSetX;
            MIN_POSX = -(m_panel.sizeDelta.x + m_viewPortWidth - m_OffSetX);
            m_isUpdateReady = true;
        }

        public virtual void Update()
        {
            if (!m_isUpdateReady)
            {
                return;
            }
            // OnCenterUpdate sets m_isDragging itself, so recentring happens once per release
            // until EndDrag or a snap coroutine clears it again.
            if (!m_isDragging)
            {
                if (m_panel.anchoredPosition.x > MAX_POSX)
                {
                    m_autoUpdate = true;
                    Vector2 _rec = new Vector2(MAX_POSX, m_panel.anchoredPosition.y);
                    m_panel.anchoredPosition = _rec;
                    m_scrollrect.StopMovement();
                    // 2 is above OnCenterUpdate's 0.01 threshold, so clamping at the left bound
                    // recentres on the first child in this same frame.
                    m_time = 2;
                    m_minObjNum = 0;
                    OnCenterUpdate();
                }
                else if (m_panel.anchoredPosition.x < MIN_POSX)
                {
                    m_autoUpdate = true;
                    Vector2 _rec = new Vector2(MIN_POSX, m_panel.anchoredPosition.y);
                    m_panel.anchoredPosition = _rec;
                    m_scrollrect.StopMovement();
                    m_time = 2;
                    m_minObjNum = m_gobArr.Count - 1;
                    OnCenterUpdate();
                }
                else if (((m_isDragging == false) && (m_isValueChange == false)) || m_isFirstTime == true)
                {
                    if (!m_autoUpdate)
                    {
                        OnCenterUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// When a nearest-child search is pending, picks the child with the smallest absolute
        /// world-space x, taking the first one on ties. It then marks a change whenever the index
        /// differs from the last one reported.
        /// </summary>
        private void MinDis()
        {
            if (m_gobArr != null)
            {
                if (m_isFindMin)
                {
                    for (int i = 0; i < m_gobArr.Count; i++)
                    {
                        m_distance[i] = Mathf.Abs(m_gobArr[i].GetComponent<RectTransform>().position.x);
                    }
                    float minDistance = Mathf.Min(m_distance);
                    for (int a = 0; a < m_gobArr.Count; a++)
                    {
                        if (minDistance == m_distance[a])
                        {
                            m_minObjNum = a;
                            break;
                        }
                    }
                    m_isFindMin = false;
                }
                if (m_minObjNum != m_preObjNum)
                {
                    m_isDragChange = true;
                }
            }
        }

        /// <summary>
        /// The target panel x is distancFromCenterObj minus the child's anchored x: a 1000-wide
        /// viewport and a child at 1200 give -700. After acting, m_time is reset to 0 and this
        /// frame's delta is then added, so another 0.01 s must build up before the next pass.
        /// </summary>
        private void OnCenterUpdate()
        {
            if (m_time > 0.01f && (m_gobArr != null) && (m_gobArr.Count > 0))
            {
                MinDis();
                StartCoroutine(LerpToObj(-(m_gobArr[m_minObjNum].GetComponent<RectTransform>().anchoredPosition.x - distancFromCenterObj)));
                IsDragging = true;//keep it at bottom as this method is calling at every update call
                m_isValueChange = true;
                m_isFirstTime = false;
                m_time = 0;
                if ((m_minObjNum != m_preObjNum) || m_isDragChange)
                {
                    if (OnCenterScelect != null)
                    {
                        OnCenterScelect(m_gobArr[m_minObjNum]);
                    }
                    if (OnCenterIndex != null)
                    {
                        OnCenterIndex(m_minObjNum);
                    }
                    m_preObjNum = m_minObjNum;
                    m_isDragChange = false;
                }
            }
            m_time += Time.deltaTime;
        }

        /// <summary>
        /// Moves the panel's x toward pos once per frame until it is within 5 units. Clearing
        /// m_isCoroutineStart in StartDrag or Reset ends the loop early.
        /// </summary>
        private IEnumerator LerpToObj(float pos)
        {
            m_isCoroutineStart = true;
            m_moveTo = m_panel.anchoredPosition.x;

            while (Mathf.Abs(pos - m_moveTo) > 5)
            {
                if (!m_isCoroutineStart)
                {
                    break;
                }
                m_moveTo = Mathf.Lerp(m_panel.anchoredPosition.x, pos, m_lerp);
                Vector2 newPos = new Vector2(m_moveTo, m_panel.anchoredPosition.y);
                m_panel.anchoredPosition = newPos;
                yield return new WaitForEndOfFrame();
            }
            m_isCoroutineStart = false;
            yield return new WaitForEndOfFrame();
        }

        /// <summary>
        /// Hands control to the user: edge clamping and recentring pause, and any running LerpToObj
        /// exits at its next check of m_isCoroutineStart.
        /// </summary>
        protected void StartDrag()
        {
            m_autoUpdate = false;
            IsDragging = true;
            m_isCoroutineStart = false;
            StopCoroutine(LerpToObj(m_moveTo));
        }

        protected void EndDrag()
        {
            IsDragging = false;
            m_isValueChange = false;
        }

        protected void Reset()
        {
            m_autoUpdate = false;
            m_isCoroutineStart = false;
        }

        /// <summary>
        /// Moves the panel toward X, the target's anchored x minus half its width, in 200-unit
        /// steps per frame, with y set to 0. Example: X 1000 starting from x 300 writes -300, -500,
        /// -700, -900 and stops, so the final x can fall short. The nearest-child search requested
        /// at the end makes the next Update snap exactly. With _firstTime it starts one step away,
        /// which takes a single frame.
        /// </summary>
        public IEnumerator SnapToHorzontail(RectTransform target, bool _firstTime = false)
        {
            StartDrag();
            Canvas.ForceUpdateCanvases();
            float X = target.anchoredPosition.x - target.rect.width / 2;
            float _inc = System.Math.Abs(m_panel.anchoredPosition.x);
            if (X > _inc)
            {
                if (_firstTime)
                {
                    _inc = X - 200;
                }
                while (_inc < X)
                {
                    m_panel.anchoredPosition = new Vector2(-_inc, 0);
                    _inc += 200;
                    yield return new WaitForEndOfFrame();
                }
            }
            else
            {
                if (_firstTime)
                {
                    _inc = X + 200;
                }
                while (_inc > X)
                {
                    m_panel.anchoredPosition = new Vector2(-_inc, 0);
                    _inc -= 200;
                    yield return new WaitForEndOfFrame();
                }
            }

            IsDragging = false;
            m_isValueChange = false;
            m_isFindMin = true;
            m_isFirstTime = _firstTime;
        }

        /// <summary>
        /// Works like SnapToHorzontail, but the step is the distance divided by _time /
        /// Time.deltaTime frames: _time 0.5 at a 0.02 s frame gives 25 frames, so 1000 units move
        /// 40 per frame. It does not touch m_isFirstTime.
        /// </summary>
        public IEnumerator SnapToHorzontailInTime(RectTransform target, float _time = 0.01f)
        {
            StartDrag();
            Canvas.ForceUpdateCanvases();
            float _tDiff = _time / Time.deltaTime;
            float X = target.anchoredPosition.x - target.rect.width / 2;
            float _inc = System.Math.Abs(m_panel.anchoredPosition.x);
            float _diff = 100;
            if (X > _inc)
            {
                _diff = (X - _inc) / _tDiff;
                while (_inc < X)
                {
                    m_panel.anchoredPosition = new Vector2(-_inc, 0);
                    _inc += _diff;
                    yield return new WaitForEndOfFrame();
                }
            }
            else
            {
                _diff = (_inc - X) / _tDiff;
                while (_inc > X)
                {
                    m_panel.anchoredPosition = new Vector2(-_inc, 0);
                    _inc -= _diff;
                    yield return new WaitForEndOfFrame();
                }
            }

            IsDragging = false;
            m_isValueChange = false;
            m_isFindMin = true;
        }

        /// <summary>
        /// FirstObj and LasttObj index m_gobArr directly and throw when Setup found no active
        /// children.
        /// </summary>
        public GameObject FirstObj
        {
            get
            {
                return m_gobArr[0];
            }
        }

        public GameObject LasttObj
        {
            get
            {
                return m_gobArr[m_gobArr.Count - 1];
            }
        }

        /// <summary>
        /// Jumps without animation and fires the callbacks here. Storing the index in m_preObjNum
        /// keeps the next OnCenterUpdate from firing them again for the same child.
        /// </summary>
        public void scrollToIndex(int index)
        {
            CurrentSelectedIndex = index;
            float X = -(m_gobArr[m_minObjNum].GetComponent<RectTransform>().anchoredPosition.x - distancFromCenterObj);
            m_panel.anchoredPosition = new Vector2(X, 0);
            m_preObjNum = m_minObjNum;
            m_isDragChange = false;

            if (OnCenterScelect != null)
            {
                OnCenterScelect(m_gobArr[m_minObjNum]);
            }
            if (OnCenterIndex != null)
            {
                OnCenterIndex(m_minObjNum);
            }
        }
    }

}
