/*
 * Turns UI drag events into ScrollController selection changes. When a drag ends, it either steps
 * to the neighbouring child at once or, with m_findMin, waits for the ScrollRect's inertia to
 * settle and then snaps to the nearest child. OnValueChange watches the velocity after release and
 * carries out that delayed release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace FenvoMex
{
    public class SnapController : ScrollController, IBeginDragHandler, IEndDragHandler
    {
        #region Public Members
        /// <summary>
        /// False makes each release step exactly one child in the swipe direction. True waits for
        /// the velocity to settle and then picks the nearest child.
        /// </summary>
        public bool m_findMin;
        private bool m_isMoveLeft;
        private bool m_isDragEnd;
        public float DiffX = 2.0f;
        private Vector2 _preValue = Vector2.zero;
        #endregion

        #region Unity Methods
        #region Public Methods
        public override void Start()
        {
            base.Start();
            SRect.onValueChanged.AddListener(OnValueChange);
        }

        public override void Update()
        {
            base.Update();
        }

        public void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
            m_isDragEnd = false;
            StartDrag();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            m_isDragEnd = true;

            // A release already slower than 5 units/s is handled now. Otherwise m_isDragEnd stays
            // set and OnValueChange finishes it.
            if ((!m_findMin) || (Mathf.Abs(SRect.velocity.x) < 5))
            {
                ToCheckSwipCondition();
                EndDrag();
                OnDragRelased(m_isMoveLeft, m_findMin);
                _preValue = Vector2.zero;
                m_isDragEnd = false;
            }
        }

        /// <summary>
        /// Reset clears edge clamping so OnDragRelased is not ignored, and passing false for _Drag
        /// makes the index wrap at either end.
        /// </summary>
        public void ScrollToNext(bool bMoveLeft)
        {
            m_isDragEnd = true;
            if ((!m_findMin) || (Mathf.Abs(SRect.velocity.x) < 5))
            {
                ToCheckSwipCondition();
                EndDrag();
                Reset();
                OnDragRelased(bMoveLeft, m_findMin, false);
                _preValue = Vector2.zero;
                m_isDragEnd = false;
            }
        }
        #endregion
        #region Private Methods
        private void OnValueChange(Vector2 _vec)
        {
            if (m_findMin && m_isDragEnd)
            {
                ToCheckSwipCondition();
                // Example: a velocity x that falls from 300 to 299 differs by 1, under the default
                // DiffX of 2, so the release counts as settled.
                float _diff = Mathf.Abs(SRect.velocity.x - _preValue.x);
                if (_diff < DiffX)
                {
                    EndDrag();
                    OnDragRelased(m_isMoveLeft, m_findMin);
                    _preValue = Vector2.zero;
                    m_isDragEnd = false;
                }
                else
                {
                    _preValue = SRect.velocity;
                }
            }
        }
        private void ToCheckSwipCondition()
        {
            // A positive x velocity counts as moving left, which makes OnDragRelased step the
            // index back.
            if (SRect.velocity.x > 0)
            {
                m_isMoveLeft = true;
            }
            else
            {
                m_isMoveLeft = false;
            }
        }

        #endregion
        #endregion
        /// <summary>
        /// Marking index 1 as already reported means no callbacks fire for this change.
        /// </summary>
        public void ForceOnDrag()
        {
            m_minObjNum = 1;
            m_preObjNum = m_minObjNum;
        }
    }
}
