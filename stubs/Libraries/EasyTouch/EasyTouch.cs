// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): only the members this project calls.
// An EasyTouch component reads Input's touches each frame and raises tap, swipe and pinch events.
using System;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public partial class BaseFinger { }

    public partial class Gesture : BaseFinger, ICloneable
    {
        /// <summary>
        /// This stub's Gesture holds only swipeVector, deltaPinch and type; the EasyTouch Gesture
        /// also carries the touch position, finger index, timing and similar data.
        /// </summary>
        public Vector2 swipeVector;
        public float deltaPinch;
        public EasyTouch.EvtType type;
        public object Clone() => MemberwiseClone();
    }

    public partial class EasyTouch : MonoBehaviour
    {
        public enum SwipeDirection { None, Left, Right, Up, Down, Other, All }
        public enum EvtType { None, On_SimpleTap, On_SwipeStart, On_Swipe, On_SwipeEnd, On_Pinch }

        public delegate void EasyTouchIsReadyHandler();
        public delegate void Cancel2FingersHandler(Gesture gesture);
        public delegate void DoubleTap2FingersHandler(Gesture gesture);
        public delegate void DoubleTapHandler(Gesture gesture);
        public delegate void Drag2FingersHandler(Gesture gesture);
        public delegate void DragEnd2FingersHandler(Gesture gesture);
        public delegate void DragEndHandler(Gesture gesture);
        public delegate void DragHandler(Gesture gesture);
        public delegate void DragStart2FingersHandler(Gesture gesture);
        public delegate void DragStartHandler(Gesture gesture);
        public delegate void LongTap2FingersHandler(Gesture gesture);
        public delegate void LongTapEnd2FingersHandler(Gesture gesture);
        public delegate void LongTapEndHandler(Gesture gesture);
        public delegate void LongTapHandler(Gesture gesture);
        public delegate void LongTapStart2FingersHandler(Gesture gesture);
        public delegate void LongTapStartHandler(Gesture gesture);
        public delegate void OverUIElementHandler(Gesture gesture);
        public delegate void PinchEndHandler(Gesture gesture);
        public delegate void PinchHandler(Gesture gesture);
        public delegate void PinchInHandler(Gesture gesture);
        public delegate void PinchOutHandler(Gesture gesture);
        public delegate void SimpleTap2FingersHandler(Gesture gesture);
        public delegate void SimpleTapHandler(Gesture gesture);
        public delegate void Swipe2FingersHandler(Gesture gesture);
        public delegate void SwipeEnd2FingersHandler(Gesture gesture);
        public delegate void SwipeEndHandler(Gesture gesture);
        public delegate void SwipeHandler(Gesture gesture);
        public delegate void SwipeStart2FingersHandler(Gesture gesture);
        public delegate void SwipeStartHandler(Gesture gesture);
        public delegate void TouchCancelHandler(Gesture gesture);
        public delegate void TouchDown2FingersHandler(Gesture gesture);
        public delegate void TouchDownHandler(Gesture gesture);
        public delegate void TouchStart2FingersHandler(Gesture gesture);
        public delegate void TouchStartHandler(Gesture gesture);
        public delegate void TouchUp2FingersHandler(Gesture gesture);
        public delegate void TouchUpHandler(Gesture gesture);
        public delegate void TwistEndHandler(Gesture gesture);
        public delegate void TwistHandler(Gesture gesture);
        public delegate void UIElementTouchUpHandler(Gesture gesture);

        /// <summary>
        /// Only these five events exist here; EasyTouch also raises drag, long-tap, twist and
        /// two-finger events, so the other handler types above go unused.
        /// </summary>
        public static event SimpleTapHandler On_SimpleTap;
        public static event SwipeStartHandler On_SwipeStart;
        public static event SwipeHandler On_Swipe;
        public static event SwipeEndHandler On_SwipeEnd;
        public static event PinchHandler On_Pinch;

        const float SwipeThreshold = 10f;
        Vector2 m_start;
        bool m_swiping;
        float m_pinchDistance = -1f;

        void Update()
        {
            int n = Input.touchCount;
            if (n >= 2)
            {
                m_swiping = false;
                float d = (Input.GetTouch(0).position - Input.GetTouch(1).position).magnitude;
                if (m_pinchDistance >= 0f && d != m_pinchDistance) On_Pinch?.Invoke(new Gesture { type = EvtType.On_Pinch, deltaPinch = d - m_pinchDistance });
                m_pinchDistance = d;
                return;
            }
            m_pinchDistance = -1f;
            if (n == 0) return;
            var t = Input.GetTouch(0);
            var v = t.position - m_start;
            switch (t.phase)
            {
                case TouchPhase.Began:
                    m_start = t.position;
                    m_swiping = false;
                    break;
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    if (!m_swiping && v.magnitude >= SwipeThreshold) { m_swiping = true; On_SwipeStart?.Invoke(new Gesture { type = EvtType.On_SwipeStart, swipeVector = v }); }
                    else if (m_swiping) On_Swipe?.Invoke(new Gesture { type = EvtType.On_Swipe, swipeVector = v });
                    break;
                case TouchPhase.Ended:
                    // A touch that ends before moving 10 pixels from its start raises On_SimpleTap
                    // here however long it was held; EasyTouch reports long taps and double taps
                    // through their own events.
                    if (m_swiping) On_SwipeEnd?.Invoke(new Gesture { type = EvtType.On_SwipeEnd, swipeVector = v });
                    else On_SimpleTap?.Invoke(new Gesture { type = EvtType.On_SimpleTap });
                    m_swiping = false;
                    break;
                case TouchPhase.Canceled:
                    m_swiping = false;
                    break;
            }
        }
    }
}
