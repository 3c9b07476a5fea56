/*
 * Maps an attach-point index to a Transform: the first entry whose indexs array holds the index
 * wins, and an empty path means this object itself.
 */
using GPUSkin;
using UnityEngine;

// 角色挂点表: 按挂点索引找到挂点Transform(path相对于本节点)
public class ActorAttachment : MonoBehaviour
{
    public AttachPointNodeInfo[] attachPoints;

    public Transform GetAttachPoint(int index)
    {
        if (attachPoints == null)
        {
            return null;
        }
        foreach (var node in attachPoints)
        {
            if (node != null && node.indexs != null && System.Array.IndexOf(node.indexs, index) >= 0)
            {
                // A path that names no child gives null, the same result as no match.
                return string.IsNullOrEmpty(node.path) ? transform : transform.Find(node.path);
            }
        }
        return null;
    }
}
