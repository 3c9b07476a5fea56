/*
 * Passes a click through to the object beneath. OnPointerClick re-raycasts at the pointer and
 * forwards submit and then click to the first hit that differs from the clicked object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// UI 事件穿透组件。需要让第一个身下的但不需要执行操作的组件取消RaycastTarget
/// </summary>
public sealed class PenetratEvent : MonoBehaviour , IPointerClickHandler 
{ 
    public void OnPointerClick(PointerEventData eventData) 
    {
        this.PassEvent(eventData, ExecuteEvents.submitHandler);
        this.PassEvent(eventData, ExecuteEvents.pointerClickHandler);
        
    }

    public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function)
        where T : IEventSystemHandler
    {
        List<RaycastResult> raycast_results = new List<RaycastResult>();
        
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(data, raycast_results);
        
        GameObject current_gameObject = data.pointerCurrentRaycast.gameObject;

        // RaycastAll returns hits sorted front to back. ExecuteEvents.Execute reaches only
        // handlers on that exact GameObject, not its parents, and the break means a single object
        // receives each event.
        for (int i = 0; i < raycast_results.Count; i++)
        {
            if (current_gameObject != raycast_results[i].gameObject)
            {
                ExecuteEvents.Execute(raycast_results[i].gameObject, data, function);

                break;
            }
        }
    }

}
