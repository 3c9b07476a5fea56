/*
 * Gathers IOverrideOrder entries under one Canvas with an order value and dirty flag. It is
 * invalid once that canvas is null or destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class OverrideOrderGroupItem
{
    public Canvas groupCanvas;
    public int groupOverrideOrder;
    public HashSet<IOverrideOrder> orderSet = new HashSet<IOverrideOrder>();

    public bool isDirtry;

    public bool IsInvalid()
    {
        return groupCanvas == null;
    }
}
