/*
 * Builds a slash-separated path from the topmost ancestor down to the given transform, so a Button
 * under Panel under Canvas gives "Canvas/Panel/Button".
 */
using System.Text;
using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// 返回从根节点到当前节点的层级名称
    /// </summary>
    /// <param name="root"></param>
    /// <returns></returns>
    public static string GetHierarchyName(this Transform root)
    {
        var sb = new StringBuilder();
        while (root.parent)
        {
            sb.Insert(0, "/" + root.name);
            root = root.parent;
        }
        sb.Insert(0, root.name);
        return sb.ToString();
    }
}
