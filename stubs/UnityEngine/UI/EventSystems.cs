// Stand-in for Unity's UnityEngine.EventSystems: EventSystem, event data, the handler interfaces, ExecuteEvents,
// the input modules and raycast results; only the members this project calls.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public partial class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() => isActiveAndEnabled;
        protected virtual void OnRectTransformDimensionsChange() { }
    }

    public partial class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> s_systems = new List<EventSystem>();
        public static EventSystem current => s_systems.Count > 0 ? s_systems[0] : null;

        internal static readonly HashSet<int> s_unusedStopOptimize = new HashSet<int>();
        internal static bool s_useRaycastStopOptimize;
        public static void UnUseRycastStopOptimizeInEasyTouchSwipe(int touchId) => s_unusedStopOptimize.Add(touchId);
        public static void SetIsUseRaycastStopOptimize(bool value) => s_useRaycastStopOptimize = value;

        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        protected override void OnEnable() { base.OnEnable(); s_systems.Add(this); }
        protected override void OnDisable() { s_systems.Remove(this); base.OnDisable(); }

        // Asks every active raycaster, then sorts the hits front to back.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var r in BaseRaycaster.s_all.ToArray())
                if (r && r.IsActive()) r.Raycast(eventData, raycastResults);
            raycastResults.Sort((a, b) => b.depth.CompareTo(a.depth));
        }
    }

    public partial class BaseEventData
    {
        protected readonly EventSystem m_EventSystem;
        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
        public bool used { get; private set; }
        public void Use() => used = true;
        public GameObject selectedObject { get => m_EventSystem?.currentSelectedGameObject; set => m_EventSystem?.SetSelectedGameObject(value); }
    }

    public partial class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public InputButton button { get; set; }
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public GameObject pointerClick { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public bool dragging { get; set; }
        public bool eligibleForClick { get; set; }
        public int clickCount { get; set; }
        public float clickTime { get; set; }
        public Vector2 scrollDelta { get; set; }
        public Camera enterEventCamera => pointerCurrentRaycast.module?.eventCamera;
        public Camera pressEventCamera => pointerPressRaycast.module?.eventCamera;
    }

    public partial struct RaycastResult
    {
        public GameObject gameObject;
        public BaseRaycaster module;
        public float distance;
        public float index;
        public int depth;
        public Vector3 worldPosition;
        public Vector2 screenPosition;
        public bool isValid => module != null && gameObject != null;
    }

    public partial interface IEventSystemHandler { }
    public partial interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public partial interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public partial interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public partial interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public partial interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public partial interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public partial interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public partial interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public partial interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public partial interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public partial interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }

    public static partial class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        static Action s_trackClick;
        public static void SetTrackClickActoin(Action action) => s_trackClick = action;

        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, e) => { h.OnPointerClick((PointerEventData)e); s_trackClick?.Invoke(); };
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, e) => h.OnPointerDown((PointerEventData)e);
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, e) => h.OnPointerUp((PointerEventData)e);
        public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag { get; } = (h, e) => h.OnInitializePotentialDrag((PointerEventData)e);
        public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = (h, e) => h.OnBeginDrag((PointerEventData)e);
        public static EventFunction<IDragHandler> dragHandler { get; } = (h, e) => h.OnDrag((PointerEventData)e);
        public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, e) => h.OnEndDrag((PointerEventData)e);
        public static EventFunction<ISubmitHandler> submitHandler { get; } = (h, e) => h.OnSubmit(e);

        // Calls the function on every enabled component of target that implements T; true when one handled it.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null) return false;
            bool handled = false;
            foreach (var c in target.GetComponents<T>())
            {
                if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                try { functor(c, eventData); } catch (Exception e) { Debug.LogException(e); }
                handled = true;
            }
            return handled;
        }

        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            for (var t = root != null ? root.transform : null; t != null; t = t.parent)
                if (Execute(t.gameObject, eventData, callbackFunction)) return t.gameObject;
            return null;
        }
    }

    public abstract partial class BaseRaycaster : UIBehaviour
    {
        internal static readonly List<BaseRaycaster> s_all = new List<BaseRaycaster>();
        public abstract Camera eventCamera { get; }
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
        protected override void OnEnable() { base.OnEnable(); s_all.Add(this); }
        protected override void OnDisable() { s_all.Remove(this); base.OnDisable(); }
    }

    public partial class BaseInput : UIBehaviour
    {
        public virtual bool touchSupported => Input.touchSupported;
        public virtual int touchCount => Input.touchCount;
        public virtual Touch GetTouch(int index) => Input.GetTouch(index);
    }

    public abstract partial class BaseInputModule : UIBehaviour
    {
        BaseInput m_DefaultInput;
        public BaseInput inputOverride { get; set; }
        public BaseInput input => inputOverride != null ? inputOverride : (m_DefaultInput ??= GetComponent<BaseInput>() ?? gameObject.AddComponent<BaseInput>());
    }

    public partial class StandaloneInputModule : BaseInputModule { }
}
