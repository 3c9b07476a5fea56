/*
 * Keeps a UI item drawn above its siblings while it is held. Press moves it to the last index;
 * release, exit or disable restore the index saved in Start; re-entering while held raises it
 * again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PressActivator : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    private bool is_click;
    private int count;
    private int real_index;

    void Start()
    {
        if (count == 0)
        {
            Transform parent = transform.parent;
            // The sibling count is read once. With 5 children, an item at index 1 goes to 4 when
            // pressed and back to 1 on release, and children added later are not counted.
            count = parent.childCount;
        }
        real_index = transform.GetSiblingIndex();
    }

    void OnDisable()
    {
        if (is_click)
        {
            transform.SetSiblingIndex(real_index);
        }
        is_click = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        is_click = true;
        transform.SetSiblingIndex(count - 1);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        is_click = false;
        transform.SetSiblingIndex(real_index);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (is_click)
        {
            transform.SetSiblingIndex(count - 1);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (is_click)
        {
            transform.SetSiblingIndex(real_index);
        }
    }
}
