/*
 * Orders a group's IOverrideOrder entries by their place in the Transform hierarchy under the
 * group's canvas. SortOrderSet first builds a tree by walking each target's parent chain up to the
 * canvas, sharing one node per Transform. A depth-first walk then sorts each node's children by
 * sibling index and appends entries to orderList, parents before descendants and descendants
 * before later siblings. Nodes come from a static pool and a static dictionary shared by all
 * instances, so each sort starts by releasing the previous tree.
 */
using UnityEngine;
using System.Collections.Generic;

public class OverrideOrderNodeTree
{
    private static ObjectPool<Node> nodePool = new ObjectPool<Node>(delegate (Node l)
    {
        l.Clear();
    });
    private static Dictionary<Transform, Node> nodeDic = new Dictionary<Transform, Node>();

    /// <summary>
    /// Counts RecursionNode calls during the latest sort and is not read anywhere in this class.
    /// </summary>
    private int recursionCost = 0;

    /// <summary>
    /// 清理缓存
    /// </summary>
    public void Clear()
    {
        foreach (var v in nodeDic)
        {
            nodePool.Release(v.Value);
        }

        nodeDic.Clear();
    }
    /// <summary>
    /// 对OrderGroup 内的数据进行排序
    /// 先把所有数据构造成树结构
    /// 再递归排序
    /// </summary>
    public void SortOrderSet(OverrideOrderGroupItem orderGroup, List<IOverrideOrder> orderList)
    {
        // A null group or an empty set returns without touching orderList or the cached tree.
        if(orderGroup == null || orderGroup.orderSet.Count <= 0)
        {
            return;
        }

        // Without this, nodeDic would hand back nodes holding children and sort flags from the
        // previous sort.
        Clear();

        Transform rootTranform = orderGroup.groupCanvas.transform;
        Node rootNode = TryGetNode(rootTranform);
        foreach(var o in orderGroup.orderSet)
        {
            if(o == null)
            {
                continue;
            }

            var gameObject = o.GetTarget();
            if(null == gameObject || null == gameObject.transform)
            {
                continue;
            }

            BuildTreeNode(o, rootNode);
        }

        recursionCost = 0;
        // orderList is appended to and never cleared here, so the caller decides whether it starts
        // empty.
        RecursionNode(rootNode, orderList);
    }


    /// <summary>
    /// 全递归, 先排序, 再设置到orderList 这样就确认了排序后的OrderList
    /// </summary>
    private void RecursionNode(Node node, List<IOverrideOrder> orderList)
    {
        recursionCost++;

        // Children with sibling indices 3, 0 and 2 are visited in the order 0, 2, 3.
        node.SortChilds();
        
        
        var childList = node.childs;
        foreach(var child in childList)
        {
            // Intermediate nodes that carry no entry add nothing to the list, but they are still
            // descended into.
            if(child.overrideOrder != null)
            {
                orderList.Add(child.overrideOrder);
            }

            if (child.childs.Count > 0)
            {
                RecursionNode(child, orderList);
            }
        }
    }

    /// <summary>
    /// 往上构建父子结构
    /// </summary>
    private void BuildTreeNode(IOverrideOrder overrideOrder, Node rootNode)
    {
        Transform overrideOrderTransform = overrideOrder.GetTarget().transform;
        Node overrideOrderNode = TryGetNode(overrideOrderTransform);
        // If two entries target the same Transform, the later one replaces the earlier on the
        // shared node.
        overrideOrderNode.overrideOrder = overrideOrder;


        Transform curTransform = overrideOrderTransform;
        Node curNode = overrideOrderNode;
        int i = 0;
        while (true)
        {
            curTransform = curTransform.parent;
            var parentNode = TryGetNode(curTransform);
            // TryAddChildNode ignores repeats, so ancestors shared by several entries keep a
            // single link to each child.
            parentNode.TryAddChildNode(curNode);
            curNode = parentNode;

            // The climb ends at the canvas, so the root collects every chain below it.
            if (curTransform == rootNode.transform)
            {
                break;
            }

            // Caps the climb at 500 levels.
            if (++i >= 500)
            {
                break;
            }
        }
    }

    private Node TryGetNode(Transform transform)
    {
        Node node;
        if(!nodeDic.TryGetValue(transform, out node))
        {
            node = nodePool.Get();
            node.transform = transform;
            // Sibling index is read once, when the node is created, and it is the only key used
            // for ordering.
            node.sublingIndex = transform.GetSiblingIndex();
            nodeDic.Add(transform, node);
        }

        return node;
    }

    public class Node
    {
        public Transform transform;
        public IOverrideOrder overrideOrder;
        public int sublingIndex;
        public List<Node> childs = new List<Node>();
        /// <summary>
        /// childSet gives constant-time duplicate checks, while childs keeps a list that can be
        /// sorted.
        /// </summary>
        public HashSet<Node> childSet = new HashSet<Node>();

        /// <summary>
        /// Ensures a node is sorted at most once per tree; Clear resets it for pooled reuse.
        /// </summary>
        private bool isSorted = false;

        public void Clear()
        {
            transform = null;
            overrideOrder = null;
            sublingIndex = 0;
            isSorted = false;
            childs.Clear();
            childSet.Clear();
        }

        public void SortChilds()
        {
            if(isSorted)
            {
                return;
            }

            isSorted = true;
            childs.Sort(SortSublingIndex);
        }

        public void TryAddChildNode(Node node)
        {
            if(childSet.Contains(node))
            {
                return;
            }
            childSet.Add(node);
            childs.Add(node);
        }

        private int SortSublingIndex(Node x, Node y)
        {
            if (x.sublingIndex < y.sublingIndex)
            {
                return -1;
            }
            else if (x.sublingIndex == y.sublingIndex)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
    }
}
