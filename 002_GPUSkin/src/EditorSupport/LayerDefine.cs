/*
 * Looks up the Walkable layer index once at class load and exposes its one-bit mask.
 */
using UnityEngine;

namespace EditorSupport{
    
public static class LayerDefine
{
    public static readonly int Walkable = UnityEngine.LayerMask.NameToLayer ("Walkable");
}

public static class LayerMask{
    
    public static readonly int Walkable = 1 << LayerDefine.Walkable;
}
}
