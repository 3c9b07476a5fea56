// Stand-in for Unity's UnityEngine.EventSystems: EventSystem, event data, the handler interfaces, ExecuteEvents, EventTrigger,
// the input modules and raycast results; only the members this project calls.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public partial class UIBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Imitates Unity's event system: enabled EventSystems and raycasters register themselves
        /// in static lists, RaycastAll collects hits from the active raycasters, and ExecuteEvents
        /// calls handler interfaces on a GameObject's enabled components.
        /// </summary>
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public partial class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> s_systems = new List<EventSystem>();
        public static EventSystem current => s_systems.Count > 0 ? s_systems[0] : null;

        // Fork members for the fork's raycast-stop optimization, which the stand-in's raycasting does not have.
        public static void UnUseRycastStopOptimizeInEasyTouchSwipe(int touchId) { }
        public static void SetIsUseRaycastStopOptimize(bool value) { }

        protected override void OnEnable() { base.OnEnable(); s_systems.Add(this); }
        protected override void OnDisable() { s_systems.Remove(this); base.OnDisable(); }

        // Asks every active raycaster, then sorts the hits front to back.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var r in BaseRaycaster.s_all.ToArray())
                if (r && r.IsActive()) r.Raycast(eventData, raycastResults);
            // Hits are ordered by depth alone, unlike Unity, which also compares other keys such
            // as the raycasters' cameras, sorting layer, sorting order and distance.
            raycastResults.Sort((a, b) => b.depth.CompareTo(a.depth));
        }
    }

    public partial class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped, unlike Unity, whose event data keeps it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public partial class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public InputButton button { get; set; }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public GameObject pointerClick { get; set; }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public Camera pressEventCamera => pointerPressRaycast.module?.eventCamera;
    }

    public partial struct RaycastResult
    {
        public GameObject gameObject;
        public BaseRaycaster module;
        public int depth;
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
    public partial interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public partial interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }

    public static partial class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        // Fork member: told of every GameObject that a pointer click is executed on.
        static Action<GameObject> s_trackClick;
        public static void SetTrackClickActoin(Action<GameObject> action) => s_trackClick = action;

        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, e) => h.OnPointerClick((PointerEventData)e);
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
            if (handled && (object)functor == pointerClickHandler) s_trackClick?.Invoke(target);
            return handled;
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
        public BaseInput inputOverride { get; set; }
    }

    public partial class StandaloneInputModule : BaseInputModule { }

    // EventTrigger: the handler methods Nirvana.EventTriggerListener overrides and its Lua wrap calls; the base handlers do nothing.
    public partial interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
    public partial interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }

    public partial class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public partial class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler,
        IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler, IMoveHandler, ICancelHandler
    {
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnDrop(PointerEventData eventData) { }
        public virtual void OnMove(AxisEventData eventData) { }
        public virtual void OnCancel(BaseEventData eventData) { }
    }
}
