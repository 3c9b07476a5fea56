/*
 * Hands out sorting orders to UI parts that draw with their own order (IOverrideOrder: override
 * canvases, UI effects, UI 3D models). Parts are grouped under the canvas that sets their base
 * order (the nearest parent canvas that is a root or overrides sorting). Lua calls Update each
 * frame: a group whose parts or canvas order changed is re-sorted by hierarchy (parents first,
 * then siblings in order) and its parts receive consecutive orders from the canvas order + 1,
 * within one group interval, with bloom on when the canvas order lies in the UI bloom range.
 */
using System.Collections.Generic;
using UnityEngine;

public class OverrideOrderGroupMgr : Nirvana.Singleton<OverrideOrderGroupMgr>
{
    private readonly Dictionary<Canvas, OverrideOrderGroupItem> groups = new Dictionary<Canvas, OverrideOrderGroupItem>();
    private readonly Dictionary<IOverrideOrder, OverrideOrderGroupItem> partGroups = new Dictionary<IOverrideOrder, OverrideOrderGroupItem>();
    private readonly OverrideOrderNodeTree nodeTree = new OverrideOrderNodeTree();
    private readonly List<IOverrideOrder> orderList = new List<IOverrideOrder>();
    private readonly List<Canvas> invalidGroups = new List<Canvas>();

    private int groupCanvasOrderInterval = 100;
    private short bloomMinOrder = 1;
    private short bloomMaxOrder = 0;

    public static Canvas FindGroupCanvas(Transform transform)
    {
        for (var t = transform.parent; t != null; t = t.parent)
        {
            var canvas = t.GetComponent<Canvas>();
            if (canvas != null && (canvas.isRootCanvas || canvas.overrideSorting)) return canvas;
        }
        return null;
    }

    public void AddOverrideOrder(IOverrideOrder part)
    {
        RemoveOverrideOrder(part);
        var target = part.GetTarget();
        var canvas = target != null ? FindGroupCanvas(target.transform) : null;
        if (canvas == null) return;

        OverrideOrderGroupItem group;
        if (!groups.TryGetValue(canvas, out group))
        {
            group = new OverrideOrderGroupItem { groupCanvas = canvas };
            groups.Add(canvas, group);
        }
        group.orderSet.Add(part);
        group.isDirtry = true;
        partGroups.Add(part, group);
    }

    public void RemoveOverrideOrder(IOverrideOrder part)
    {
        OverrideOrderGroupItem group;
        if (partGroups.TryGetValue(part, out group))
        {
            group.orderSet.Remove(part);
            group.isDirtry = true;
            partGroups.Remove(part);
        }
    }

    public void SetUIBloomOrder(short minOrder, short maxOrder)
    {
        bloomMinOrder = minOrder;
        bloomMaxOrder = maxOrder;
        SetAllDirty();
    }

    public void SetGroupCanvasOrderInterval(int interval)
    {
        groupCanvasOrderInterval = interval;
        SetAllDirty();
    }

    public void Update()
    {
        foreach (var pair in groups)
        {
            var group = pair.Value;
            if (group.IsInvalid())
            {
                invalidGroups.Add(pair.Key);
            }
            else if (group.isDirtry || group.groupCanvas.sortingOrder != group.groupOverrideOrder)
            {
                Refresh(group);
            }
        }

        foreach (var canvas in invalidGroups)
        {
            foreach (var part in groups[canvas].orderSet) partGroups.Remove(part);
            groups.Remove(canvas);
        }
        invalidGroups.Clear();
    }

    public void OnGameStop()
    {
        groups.Clear();
        partGroups.Clear();
        nodeTree.Clear();
        orderList.Clear();
    }

    private void SetAllDirty()
    {
        foreach (var group in groups.Values) group.isDirtry = true;
    }

    private void Refresh(OverrideOrderGroupItem group)
    {
        group.isDirtry = false;
        group.groupOverrideOrder = group.groupCanvas.sortingOrder;
        bool enabledBloom = group.groupOverrideOrder >= bloomMinOrder && group.groupOverrideOrder <= bloomMaxOrder;
        int maxOrder = group.groupOverrideOrder + groupCanvasOrderInterval - 1;
        int order = group.groupOverrideOrder + 1;

        orderList.Clear();
        nodeTree.SortOrderSet(group, orderList);
        foreach (var part in orderList)
        {
            int incOrder;
            part.SetOverrideOrder(order, groupCanvasOrderInterval, maxOrder, enabledBloom, out incOrder);
            order += incOrder;
        }
        orderList.Clear();
    }
}
