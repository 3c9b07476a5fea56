/*
 * Hosts a particle effect inside the UI. The effect's renderers draw at the sorting order
 * OverrideOrderGroupMgr gives this graphic, plus overrideSortingOrder (which also reserves that
 * many orders above it for the effect). SetIsSupportMask turns UI clipping on or off in the
 * effect's materials, so a scroll view mask can cut it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEffect : MaskableGraphic, IOverrideOrder
{
    [SerializeField] private int sortingOrderOffset;

    public int overrideSortingOrder
    {
        get { return sortingOrderOffset; }
        set
        {
            if (sortingOrderOffset == value) return;
            sortingOrderOffset = value;
            if (isActiveAndEnabled) OverrideOrderGroupMgr.Instance.AddOverrideOrder(this);
        }
    }

    public GameObject GetTarget()
    {
        return gameObject;
    }

    public void SetIsSupportMask(bool isSupportMask)
    {
        foreach (var r in GetComponentsInChildren<Renderer>(true))
        {
            foreach (var mat in r.materials)
            {
                if (mat == null) continue;
                if (isSupportMask) mat.EnableKeyword("ENABLE_UI_CLIP");
                else mat.DisableKeyword("ENABLE_UI_CLIP");
            }
        }
    }

    public void SetOverrideOrder(int order, int orderInterval, int maxOrder, bool enabledBloom, out int incOrder)
    {
        int effectOrder = Mathf.Min(order + sortingOrderOffset, maxOrder);
        foreach (var r in GetComponentsInChildren<Renderer>(true))
        {
            r.sortingOrder = effectOrder;
        }
        incOrder = Mathf.Max(0, sortingOrderOffset) + 1;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        OverrideOrderGroupMgr.Instance.AddOverrideOrder(this);
    }

    protected override void OnDisable()
    {
        OverrideOrderGroupMgr.Instance.RemoveOverrideOrder(this);
        base.OnDisable();
    }
}
