using UnityEngine;

/// <summary>
/// 静态合批统计器
/// </summary>
public class StaticBatchStatistics : MonoBehaviour
{
    /// <summary>
    /// 旧Render总的三角数
    /// </summary>
    public int triangleCount = 0;
    /// <summary>
    /// 老Render数量
    /// </summary>
    public int oldRendererCount = 0;
    /// <summary>
    /// 静态合批后的Render数量
    /// </summary>
    public int batchRendererCount = 0;

    /// <summary>
    /// PBR旧Render总的三角数
    /// </summary>
    public int pbrTriangleCount = 0;
    /// <summary>
    /// PBR老Render数量
    /// </summary>
    public int pbrOldRendererCount = 0;
    /// <summary>
    /// PBR静态合批后的Render数量
    /// </summary>
    public int pbrBatchRendererCount = 0;

    /// <summary>
    /// Resets only the non-PBR counters; the PBR counters keep adding up.
    /// </summary>
    public void Clear()
    {
        triangleCount = 0;
        oldRendererCount = 0;
        batchRendererCount = 0;
    }
}
