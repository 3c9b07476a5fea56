/*
 * Resets a pooled UI node to match its template. This covers active state, anchored position,
 * scale, rotation and, for Text, content and font size, for the root and every RectTransform under
 * it. Template values are read once per template object and kept in static dictionaries keyed by
 * instance id, along with each template root's RectTransform list. They stay until OnGameStop
 * clears them, so later edits to a template are not seen. The component itself only forwards its
 * own enable and disable events to one registered pair of callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class NodePrefabElement
{
    public GameObject prefab;
    public NodePrefabElement(GameObject prefab = null)
    {
        this.prefab = prefab;
    }
}
public class NodePrefabList : MonoBehaviour
{
    GameObject nodeRoot;
    public List<NodePrefabElement> nodeList = new List<NodePrefabElement>();
    Action onEnableCallback;
    Action onDisableCallback;
    void OnEnable()
    {
        if (onEnableCallback != null) onEnableCallback();
    }

    void OnDisable()
    {
        if (onDisableCallback != null) onDisableCallback();
    }

    /// <summary>
    /// Replaces both callbacks; a null one leaves that event silent.
    /// </summary>
    public void RegisterEnableCallback(Action enableCllback, Action disableCallback)
    {
        onEnableCallback = enableCllback;
        onDisableCallback = disableCallback;
    }

    public void UnRegisterEnableCallback()
    {
        onEnableCallback = null;
        onDisableCallback = null;
    }

    struct NodePrefabAttrCacheStruct
    {
        public bool activeSelf;
        public Vector2 anchoredPosition;
        public Vector3 localScale;
        public Quaternion localRotation;
        public string text;
        public int fontSize;
    }

    private static Dictionary<int, NodePrefabAttrCacheStruct> nodePrefabAttrCacheDic = null;
    private static Dictionary<int, List<RectTransform>> nodeRectListCacheDic = null;

    private static Dictionary<int, NodePrefabAttrCacheStruct> NodePrefabAttrCacheDic
    {
        get {
            if(nodePrefabAttrCacheDic == null)
            {
                nodePrefabAttrCacheDic = new Dictionary<int, NodePrefabAttrCacheStruct> { };
            }
            return nodePrefabAttrCacheDic;
        }
    }

    private static Dictionary<int, List<RectTransform>> NodeRectListCacheDic
    {
        get
        {
            if (nodeRectListCacheDic == null)
            {
                nodeRectListCacheDic = new Dictionary<int, List<RectTransform>>();
            }
            return nodeRectListCacheDic;
        }
    }

    /// <summary>
    /// Drops both caches; they are rebuilt on the next reset.
    /// </summary>
    public static void OnGameStop()
    {
        nodePrefabAttrCacheDic = null;
        nodeRectListCacheDic = null;
    }

    // 重置node
    public static void ResetNode(GameObject node, GameObject nodePrefab)
    {
        // Node and template objects are paired by position in GetComponentsInChildren order, which
        // includes inactive objects and the root itself, so the node must share the template's
        // hierarchy shape. Node objects beyond the template's count are left as they are.
        ResetGo(node, nodePrefab);

        List<RectTransform> prefabRectList;
        int prefabInstanceId = nodePrefab.GetInstanceID();
        if (!NodeRectListCacheDic.TryGetValue(prefabInstanceId, out prefabRectList))
        {
            prefabRectList = new List<RectTransform> { };
            nodePrefab.GetComponentsInChildren<RectTransform>(true, prefabRectList);
            NodeRectListCacheDic.Add(prefabInstanceId, prefabRectList);
        }

        
        // A pooled temporary list, released after the loop, avoids allocating a list on every
        // call.
        var nodeRectList = ListPool<RectTransform>.Get();
        node.GetComponentsInChildren<RectTransform>(true, nodeRectList);

        for (int i=  0; i < nodeRectList.Count; ++i)
        {
            if(i >= prefabRectList.Count)
            {
                break;
            }
            var nodeGo = nodeRectList[i].gameObject;
            var prefabGo = prefabRectList[i].gameObject;
            ResetGo(nodeGo, prefabGo);
        }
        ListPool<RectTransform>.Release(nodeRectList);
    }

    /// <summary>
    /// Both objects must have a RectTransform; a template object's values are captured only the
    /// first time it is seen.
    /// </summary>
    private static void ResetGo(GameObject go, GameObject goPrefab)
    {
        int prefabInstanceId = goPrefab.GetInstanceID();
        NodePrefabAttrCacheStruct prefabAttrCahce;
        if (!NodePrefabAttrCacheDic.TryGetValue(prefabInstanceId, out prefabAttrCahce))
        {
            prefabAttrCahce = new NodePrefabAttrCacheStruct { };
            prefabAttrCahce.activeSelf = goPrefab.activeSelf;
            var prefabRectTrans = goPrefab.GetComponent<RectTransform>();
            prefabAttrCahce.anchoredPosition = prefabRectTrans.anchoredPosition;
            prefabAttrCahce.localScale = prefabRectTrans.localScale;
            prefabAttrCahce.localRotation = prefabRectTrans.localRotation;
            Text prefabText = goPrefab.GetComponent<Text>();
            if(prefabText != null)
            {
                prefabAttrCahce.text = prefabText.text;
                prefabAttrCahce.fontSize = prefabText.fontSize;
            }
            NodePrefabAttrCacheDic.Add(prefabInstanceId, prefabAttrCahce);
        }

        go.SetActive(prefabAttrCahce.activeSelf);
        var rectTrans = go.GetComponent<RectTransform>();
        rectTrans.anchoredPosition = prefabAttrCahce.anchoredPosition;
        rectTrans.localScale = prefabAttrCahce.localScale;
        rectTrans.localRotation = prefabAttrCahce.localRotation;
        Text text = go.GetComponent<Text>();
        if(text != null)
        {
            text.fontSize = prefabAttrCahce.fontSize;
            text.text = prefabAttrCahce.text;
        }
    }

    public void InstantiateAllNodeInEditor()
    {
    }

    public void DestroyAllNodeInEditor()
    {
    }
}
