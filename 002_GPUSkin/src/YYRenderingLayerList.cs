/*
 * Layer-mask bit, role and per-quality material types used in serialized effect and scene data.
 */
using System;
using UnityEngine;

public enum YYRenderingLayerMask
{
    /// <summary>
    /// A single bit, 1 &lt;&lt; 15 or 32768, so it can be tested against a mask with a bitwise AND.
    /// </summary>
    HighPriorityLoad = 1 << 15
}

public enum RoleType
{
    Man = 0,
    Woman = 1,
}

/// <summary>
/// One entry holds a separate material for each quality level and for UI, plus a flag for shadow
/// casting.
/// </summary>
[Serializable]
public struct RenderItem
{
    /// <summary>
    /// 高画质材质
    /// </summary>
    public Material highMaterial;
    /// <summary>
    /// 中画质材质
    /// </summary>
    public Material midMaterial;
    /// <summary>
    /// 低画质材质
    /// </summary>
    public Material lowMaterial;
    /// <summary>
    /// UI画质材质
    /// </summary>
    public Material uiMaterial;
    /// <summary>
    /// 该材质是否不产生阴影
    /// </summary>
    public bool notCastShadow;
}

[Serializable]
public struct ObjActiveDisItem
{
    public GameObject obj;
    public int dis;
}
