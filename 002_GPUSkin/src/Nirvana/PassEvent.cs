/*
 * Base for widgets that let a pointer event through to what lies beneath them. PassEventDown
 * raycasts at the event's position and hands the event to the first object below this one (in
 * raycast order) that handles T.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Nirvana
{
    public class PassEvent : MonoBehaviour
    {
        private static readonly List<RaycastResult> results = new List<RaycastResult>();

        protected void PassEventDown<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler
        {
            var eventSystem = EventSystem.current;
            if (eventSystem == null)
            {
                return;
            }
            results.Clear();
            eventSystem.RaycastAll(data, results);
            var hits = results.ToArray();
            results.Clear();
            foreach (var hit in hits)
            {
                var target = hit.gameObject;
                if (target == null || target == gameObject)
                {
                    continue;
                }
                if (ExecuteEvents.Execute(target, data, function))
                {
                    break;
                }
            }
        }
    }
}
