/*
 * Receives the four drag-phase pointer callbacks from the event system. It hands each one to
 * PassEventDown from the PassEvent base, paired with the ExecuteEvents delegate of the same
 * interface, so every drag phase is forwarded the same way.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Nirvana;

public class PassDragEvent : PassEvent, IBeginDragHandler,IEndDragHandler, IDragHandler ,IInitializePotentialDragHandler
{
    public void OnBeginDrag(PointerEventData eventData)
    {
        PassEventDown <IBeginDragHandler>(eventData, ExecuteEvents.beginDragHandler);
    }

    public void OnDrag(PointerEventData eventData)
    {
        PassEventDown <IDragHandler>(eventData, ExecuteEvents.dragHandler);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        PassEventDown <IEndDragHandler>(eventData, ExecuteEvents.endDragHandler);
    }

    /// <summary>
    /// The event system sends this on press, before a drag begins, so forwarding it keeps the whole
    /// drag sequence intact downstream.
    /// </summary>
    public void OnInitializePotentialDrag(PointerEventData eventData)
    {
        PassEventDown <IInitializePotentialDragHandler>(eventData, ExecuteEvents.initializePotentialDrag);
    }
}
