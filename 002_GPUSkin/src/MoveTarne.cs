/*
 * A movement direction enum, and an interface that applies sorting-order overrides to a target
 * object.
 */
using UnityEngine;

public enum MoveTypeEnum
{
    LeftToRight,
    RightToLeft,

    TopToDown,
    DownToTop,
}

public interface IOverrideOrder
{
    GameObject GetTarget();
    void SetOverrideOrder(int order, int orderInterval, int maxOrder, bool enabledBloom, out int incOrder);
}
