/*
 * Event trigger whose UI events go to delegates added from code or Lua. Each Add*Listener call
 * appends one delegate to that event; the event system then calls them in the order added. Drag
 * events can also be fed in by hand (OnBeginDrag/OnDrag/OnEndDrag/OnDrop), as the Lua side does to
 * forward a drag from another widget.
 */
using UnityEngine.EventSystems;

namespace Nirvana
{
    public sealed class EventTriggerListener : EventTrigger
    {
        /// <summary>
        /// One delegate type per event-data class, so Lua and code listeners receive the concrete
        /// data without casting.
        /// </summary>
        public delegate void PointerEventDelegate(PointerEventData eventData);
        public delegate void BaseEventDelegate(BaseEventData eventData);
        public delegate void AxisEventDelegate(AxisEventData eventData);

        /// <summary>
        /// These events are private, so listeners can only be added through the Add methods below.
        /// Nothing in this class removes one.
        /// </summary>
        private event PointerEventDelegate PointerClick;
        private event PointerEventDelegate PointerDown;
        private event PointerEventDelegate PointerUp;
        private event PointerEventDelegate PointerEnter;
        private event PointerEventDelegate PointerExit;
        private event PointerEventDelegate BeginDrag;
        private event PointerEventDelegate Drag;
        private event PointerEventDelegate EndDrag;
        private event PointerEventDelegate Drop;
        private event AxisEventDelegate Move;

        /// <summary>
        /// Each call appends to a multicast delegate. Adding the same delegate twice makes it run
        /// twice per event, in the order added.
        /// </summary>
        public void AddPointerClickListener(PointerEventDelegate call) { PointerClick += call; }
        public void AddPointerDownListener(PointerEventDelegate call) { PointerDown += call; }
        public void AddPointerUpListener(PointerEventDelegate call) { PointerUp += call; }
        public void AddPointerEnterListener(PointerEventDelegate call) { PointerEnter += call; }
        public void AddPointerExitListener(PointerEventDelegate call) { PointerExit += call; }
        public void AddBeginDragListener(PointerEventDelegate call) { BeginDrag += call; }
        public void AddDragListener(PointerEventDelegate call) { Drag += call; }
        public void AddEndDragListener(PointerEventDelegate call) { EndDrag += call; }
        public void AddDropListener(PointerEventDelegate call) { Drop += call; }
        public void AddMoveListener(AxisEventDelegate call) { Move += call; }

        /// <summary>
        /// These overrides do not call the base EventTrigger handlers, so entries in the
        /// inspector's triggers list do not run for these events. With no listener, the
        /// null-conditional makes each event a no-op.
        /// </summary>
        public override void OnPointerClick(PointerEventData eventData) { PointerClick?.Invoke(eventData); }
        public override void OnPointerDown(PointerEventData eventData) { PointerDown?.Invoke(eventData); }
        public override void OnPointerUp(PointerEventData eventData) { PointerUp?.Invoke(eventData); }
        public override void OnPointerEnter(PointerEventData eventData) { PointerEnter?.Invoke(eventData); }
        public override void OnPointerExit(PointerEventData eventData) { PointerExit?.Invoke(eventData); }
        /// <summary>
        /// These are public, so Lua can call them directly to forward a drag begun on another
        /// widget. The listeners see exactly the event data passed in.
        /// </summary>
        public override void OnBeginDrag(PointerEventData eventData) { BeginDrag?.Invoke(eventData); }
        public override void OnDrag(PointerEventData eventData) { Drag?.Invoke(eventData); }
        public override void OnEndDrag(PointerEventData eventData) { EndDrag?.Invoke(eventData); }
        public override void OnDrop(PointerEventData eventData) { Drop?.Invoke(eventData); }
        /// <summary>
        /// Move carries navigation axis data, hence its own delegate type. Events not overridden
        /// here, such as scroll, select or submit, still go through the base EventTrigger.
        /// </summary>
        public override void OnMove(AxisEventData eventData) { Move?.Invoke(eventData); }
    }
}
