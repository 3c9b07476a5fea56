/*
 * Forwards pointer clicks through PassEventDown, using the click delegate so they reach click
 * handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Nirvana;

public sealed class PassPointerClickEventX1 : PassEvent, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        PassEventDown<IPointerClickHandler>(eventData, ExecuteEvents.pointerClickHandler);
    }
}
