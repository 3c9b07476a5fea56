/*
 * Lets a UI element be dragged by the pointer. The element follows the pointer from the drag's
 * start; Resume puts it back where the drag began. When a dragged element is dropped on a UIDrag,
 * that target's drop callback runs with the dragged object and the target object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
{
    public delegate void DropCallBackAction(GameObject dragObject, GameObject dropObject);

    private DropCallBackAction dropCallback;
    private Vector3 startPosition;
    private bool dragging;

    public void ListenDropCallback(DropCallBackAction callback)
    {
        dropCallback = callback;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        startPosition = transform.position;
        dragging = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!dragging) return;
        var rt = transform as RectTransform;
        Vector3 world;
        if (rt != null && RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out world))
        {
            transform.position = world;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        dragging = false;
    }

    public void OnDrop(PointerEventData eventData)
    {
        var dragObject = eventData.pointerDrag;
        if (dragObject != null && dragObject != gameObject) dropCallback?.Invoke(dragObject, gameObject);
    }

    public void Resume()
    {
        dragging = false;
        transform.position = startPosition;
    }
}
