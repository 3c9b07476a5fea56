/*
 * Gives this UI object a canvas of its own whose sorting order OverrideOrderGroupMgr assigns, so
 * it draws in hierarchy order among the other overriding parts of its group. ResetRootCanvas
 * re-finds the group after the object moves to another canvas.
 */
using UnityEngine;

public class UIOverrideOrder : MonoBehaviour, IOverrideOrder
{
    private Canvas canvas;

    public GameObject GetTarget()
    {
        return gameObject;
    }

    public void ResetRootCanvas()
    {
        if (isActiveAndEnabled) OverrideOrderGroupMgr.Instance.AddOverrideOrder(this);
    }

    public void SetOverrideOrder(int order, int orderInterval, int maxOrder, bool enabledBloom, out int incOrder)
    {
        if (canvas == null) canvas = gameObject.GetOrAddComponent<Canvas>();
        canvas.overrideSorting = true;
        canvas.sortingOrder = Mathf.Min(order, maxOrder);
        incOrder = 1;
    }

    private void OnEnable()
    {
        OverrideOrderGroupMgr.Instance.AddOverrideOrder(this);
    }

    private void OnDisable()
    {
        OverrideOrderGroupMgr.Instance.RemoveOverrideOrder(this);
    }
}
