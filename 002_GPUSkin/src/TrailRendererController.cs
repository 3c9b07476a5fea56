using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 剑气控制器
/// </summary>
public class TrailRendererController : MonoBehaviour
{
    /// <summary>
    /// 剑气列表
    /// </summary>
    private List<TrailRendererItem> trailRendererList;

    /// <summary>
    /// 只是为了看到特效Prefab的开关状态
    /// </summary>
    private void OnEnable()
    {

    }

    /// <summary>
    /// 刷新剑气渲染
    /// </summary>
    public void RefreshTrailRender()
    {
        
    }
}

/// <summary>
/// 剑气精灵项
/// </summary>
class TrailRendererItem
{
    /// <summary>
    /// 剑气渲染器
    /// </summary>
    public TrailRenderer renderer;

    /// <summary>
    /// 上次的世界坐标
    /// </summary>
    public Vector3 lastPosition;
}
