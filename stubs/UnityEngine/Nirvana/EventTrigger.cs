// Stand-in for Unity's EventTrigger and AxisEventData (UnityEngine.EventSystems): the handler methods
// Nirvana.EventTriggerListener overrides and its Lua wrap calls. The base handlers do nothing.
namespace UnityEngine.EventSystems
{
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
