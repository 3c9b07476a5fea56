/*
 * Relays pointer clicks on this UI object to delegates registered through AddClickListener, and
 * RemoveAllListeners detaches every registered delegate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Nirvana
{
public class ToggleClickHandler : MonoBehaviour, IPointerClickHandler {
    public delegate void PointerEventDelegate(PointerEventData eventData);

    private event PointerEventDelegate PointerClickEvent;

    public void OnPointerClick(PointerEventData pointerEventData) {
        // The event is null when no listener is attached, so the check avoids invoking nothing.
        if (PointerClickEvent != null) {
            PointerClickEvent(pointerEventData);
        }
    }

    public void AddClickListener(PointerEventDelegate call) {
        PointerClickEvent += call;
    }

    public void RemoveAllListeners() {
        if (PointerClickEvent == null) {
            return;
        }
        // GetInvocationList returns a separate array, so removing delegates inside the loop does
        // not disturb the iteration.
        foreach (var deleate in PointerClickEvent.GetInvocationList()) {
            //using reflection to get the method name.
            var methodInfo = deleate.GetType().GetProperty("Method").GetValue(deleate, null);
            var methodName = (string)methodInfo.GetType().GetProperty("Name").GetValue(methodInfo, null);
            PointerClickEvent -= deleate as PointerEventDelegate;
        }
    }
}
}
