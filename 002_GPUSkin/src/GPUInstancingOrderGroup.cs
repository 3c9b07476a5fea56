/*
 * Gives each object name reported by ObjectNameMgr its own base sorting order and adds it to the
 * given renderers, so meshes created by one flow share a band. Bases are handed out as 0, 3, 6 and
 * so on, and both the counter and the name map persist until OnGameStop clears them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GPU Instancing group 统一设置渲染顺序 
/// 针对  同一流程 创建的prefab 统一一个sortingOrder, 别的流程从1南开始算, 不关心
/// </summary>
public static class GPUInstancingOrderGroup
{
    private static int curOrder = 0;
    private static Dictionary<string,int> groupOrder = new Dictionary<string, int>();


    public static void OnGameStop()
    {
        curOrder = 0;
        groupOrder.Clear();
    }

    /// <summary>
    /// 需要重新设置渲染顺序, 把子节点的sortingOrder += groupOrder
    /// </summary>
    public static void RefreshRenderOrder(GameObject gameObject, MeshRenderer[] renderer)
    {
        if(renderer == null)
        {
            return;
        }

        int group = 0;
        bool isAddNewGroup = false;
        string prefabPath = Nirvana.Singleton<ObjectNameMgr>.Instance.GetObjectName(gameObject);
        //new group create
        if (!groupOrder.TryGetValue(prefabPath, out group))
        {
            isAddNewGroup = true;
            group = curOrder;
            groupOrder.Add(prefabPath, curOrder);
        }

        for(int i = 0; i < renderer.Length; i++)
        {
            if (null != renderer[i])
            {
                // Adds to the order the renderer already has, so an existing 1 in group 6 becomes
                // 7.
                renderer[i].sortingOrder = group + renderer[i].sortingOrder;
            }
        }

        //范围是  -30000  -   30000
        if (isAddNewGroup)
        {
            curOrder += 3;
            // Once it reaches 30000 the counter wraps to -30000 and keeps stepping up from there.
            if (curOrder >= 30000)
            {
                curOrder = -30000;
            }
        }

    }


}
