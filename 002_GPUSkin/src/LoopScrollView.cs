/*
 * Turns a ScrollRect into an endlessly scrolling list that reuses a fixed pool of item objects and
 * can snap to whole cells. Awake builds the content and an inner loopRoot with a layout group,
 * then sizes the strip and instantiates the pool. Each Update checks how far the view has moved
 * past the strip's middle. It recycles cells from one end to the other, shifting loopRoot by one
 * cell so nothing visibly jumps, and reports each reused object with its new data index through
 * flushAction. Update also samples scroll speed, and once a drag or a Move tween ends and motion
 * slows, Snap tweens to the nearest cell.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;


[RequireComponent(typeof(ScrollRect))]
public class LoopScrollView : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// snapTweenTime is the snap tween's duration; startSnapSpeed is the sampled speed, in content
    /// units per second, below which Update fires a pending snap.
    /// </summary>
    public float snapTweenTime = 0.2f;
    public float startSnapSpeed = 400f;

    public bool isVertical;                    //滚动框方向
    /// <summary>
    /// Receives each object and the data index it now shows; the index is unbounded in both
    /// directions, so it can be negative or exceed any data count.
    /// </summary>
    public System.Action<GameObject, int> flushAction;
    public bool isPage;

    [HideInInspector]
    public int childCount;                          // 需要实例化的节点数量比显示的节点数量多两个
    [HideInInspector]
    public int showChildCount;                      // 显示节点数量

    [HideInInspector]
    public float moveDistance;                      // 拖动总距离

    private float childSize;                        // 单cell尺寸
    private float viewSize;                         // 可视区域尺寸
    /// <summary>
    /// Content position and time of the last speed sample; speed is the signed change per second
    /// between samples.
    /// </summary>
    private float lastPos;
    private float speed;
    private float lastCalSpeedTime;

    [HideInInspector]
    public int firstGoIndex;                        // 当前第一个节点下标

    /// <summary>
    /// Set when a drag ends or the last Move tween finishes; cleared by a new drag, a new Move, or
    /// when the snap fires.
    /// </summary>
    private bool needSnap;

    public GameObject childItemPrefab;
    [HideInInspector]
    public bool drapping;

    [HideInInspector]
    public GameObject loopRoot;
    private RectTransform loopRootRect;

    private ScrollRect scrollRect;

    [HideInInspector]
    public LinkedList<GameObject> goLinkedList;

    private HorizontalOrVerticalLayoutGroup contentGroup;
    private HashSet<DG.Tweening.Tweener> moveTweenerSet;
    #region 初始化
    void Awake()
    {
        goLinkedList = new LinkedList<GameObject>();
        moveTweenerSet = new HashSet<DG.Tweening.Tweener>();
        scrollRect = GetComponent<ScrollRect>();
        scrollRect.vertical = isVertical;
        scrollRect.horizontal = !isVertical;
        // Unrestricted lets the content move past its nominal bounds, which endless scrolling
        // needs; recycling is what keeps items in view.
        scrollRect.movementType = ScrollRect.MovementType.Unrestricted;

        if (scrollRect.content == null)
        {
            scrollRect.content = new GameObject("content", typeof(RectTransform)).GetComponent<RectTransform>();
            scrollRect.content.anchorMax = new Vector2(0, 1);
            scrollRect.content.anchorMin = new Vector2(0, 1);
            scrollRect.content.SetParent(scrollRect.viewport, false);
        }

        scrollRect.content.pivot = new Vector2(0, 1);

        if (loopRoot == null)
        {
            loopRoot = new GameObject("loopRoot(auto)", typeof(RectTransform));
            loopRoot.transform.SetParent(scrollRect.content, false);
        }

        loopRootRect = loopRoot.GetComponent<RectTransform>();

        if (isVertical)
            contentGroup = loopRoot.GetOrAddComponent<VerticalLayoutGroup>();
        else
            contentGroup = loopRoot.GetOrAddComponent<HorizontalLayoutGroup>();

        // Size control is off so each item keeps the prefab's size, which the recycling math
        // treats as one childSize step.
        contentGroup.childForceExpandWidth = false;
        contentGroup.childControlWidth = false;
        contentGroup.childForceExpandHeight = false;
        contentGroup.childControlHeight = false;

        // Runs in Awake, so the viewport and prefab rects must already have their final size along
        // the scroll axis.
        InitContnet();
    }
    #endregion

    void Update()
    {
        // Combines content and loopRoot offsets, so curPos drops by one cell each time a cell is
        // recycled; horizontal values are negated so forward scrolling is positive on both axes.
        float curPos = 0;
        if (isVertical)
        {
            curPos = scrollRect.content.anchoredPosition.y + loopRootRect.anchoredPosition.y;
        }
        else
        {
            curPos = -(scrollRect.content.anchoredPosition.x + loopRootRect.anchoredPosition.x);
        }

        // curPos - revertPos equals 2 * (curPos - moveDistance / 2). Example: moveDistance 450,
        // childSize 100, curPos 420 gives 420 - 30 = 390, above 200, so floor(390 / 200) = 1 cell
        // moves to the bottom and curPos becomes 320.
        float revertPos = moveDistance - curPos;

        if (curPos - revertPos > childSize * 2)
        {
            int moveCount = Mathf.FloorToInt((curPos - revertPos) / childSize / 2);
            for (int i = 0; i < moveCount; i++)
            {
                MoveCellToBottom();
            }
        }

        if (revertPos - curPos > childSize * 2)
        {
            int moveCount = Mathf.FloorToInt((revertPos - curPos) / childSize / 2);
            for (int i = 0; i < moveCount; i++)
            {
                MoveCellToTop();
            }
        }

        // Speed is sampled every 0.05 s of unscaled time and divided by that nominal interval;
        // only its magnitude is used.
        if(Time.unscaledTime - lastCalSpeedTime > 0.05f)
        {
            lastCalSpeedTime = Time.unscaledTime;
            if (isVertical)
            {
                speed = (lastPos - scrollRect.content.anchoredPosition.y) / 0.05f;
                lastPos = scrollRect.content.anchoredPosition.y;
            }
            else
            {
                speed = (lastPos - scrollRect.content.anchoredPosition.x) / 0.05f;
                lastPos = scrollRect.content.anchoredPosition.x;
            }
        }

        // The snap waits until the user has released and motion has slowed, so it does not cut
        // inertia short; needSnap is cleared first so it fires once.
        if (Mathf.Abs(speed) < startSnapSpeed && needSnap && !drapping)
        {
            needSnap = false;
            Snap();
        }
    }

    #region 节点移动
    /// <summary>
    /// Moves the last object to the front of both the list and the sibling order, so the layout
    /// group places it first. It raises loopRoot by one cell so the other items keep their screen
    /// positions, then fills the object with index firstGoIndex - 1.
    /// </summary>
    private void MoveCellToTop()
    {
        GameObject go = goLinkedList.Last.Value;
        goLinkedList.RemoveLast();
        go.transform.SetAsFirstSibling();
        goLinkedList.AddFirst(go);

        Vector2 pos = loopRootRect.anchoredPosition;
        if (isVertical)
        {
            pos.y += childSize;
        }
        else
        {
            pos.x -= childSize;
        }

        firstGoIndex--;
        loopRootRect.anchoredPosition = pos;
        FlushItem(go, firstGoIndex);
    }

    /// <summary>
    /// With childCount 10 and firstGoIndex 0, the index becomes 1 and the moved object is filled
    /// with index 10, the slot after the previous last one (9).
    /// </summary>
    private void MoveCellToBottom()
    {
        GameObject go = goLinkedList.First.Value;
        goLinkedList.RemoveFirst();
        go.transform.SetAsLastSibling();
        goLinkedList.AddLast(go);

        Vector2 pos = loopRootRect.anchoredPosition;
        if (isVertical)
        {
            pos.y -= childSize;
        }
        else
        {
            pos.x += childSize;
        }

        firstGoIndex++;
        loopRootRect.anchoredPosition = pos;
        FlushItem(go, firstGoIndex + childCount - 1);
    }

    public float GetChildSize()
    {
        return isVertical
            ? childItemPrefab.GetComponent<RectTransform>().rect.height
            : childItemPrefab.GetComponent<RectTransform>().rect.width;
    }

    public float GetViewSize()
    {
        return isVertical
            ? scrollRect.viewport.rect.height
            : scrollRect.viewport.rect.width;
    }
    #endregion
    #region 节点刷新
    /// <summary>
    /// Example: viewport 550, cell 100, no spacing or padding gives showChildCount 6, childCount
    /// 10, total 1000 and moveDistance 450. Both loopRoot and content get the full length, so
    /// ScrollRect's normalized range covers moveDistance.
    /// </summary>
    private void InitContnet()
    {
        childSize = GetChildSize();
        viewSize = GetViewSize();

        showChildCount = Mathf.CeilToInt(viewSize / childSize);

        childCount = showChildCount + 4;

        var total = childCount * childSize + (childCount - 1) * contentGroup.spacing + (isVertical ? contentGroup.padding.vertical : contentGroup.padding.horizontal);
        moveDistance = total - viewSize;

        for (int i = 0; i < childCount; i++)
        {
            // Items are not filled here; FlushAllChild fills them once a listener is set.
            var item = GameObject.Instantiate(childItemPrefab);
            item.GetOrAddComponent<LayoutElement>();
            item.name += i;
            item.transform.SetParent(loopRootRect, false);
            goLinkedList.AddLast(item);
        }

        {
            var tmp = loopRootRect.sizeDelta;
            if (isVertical)
                tmp.y = total;
            else
                tmp.x = total;
            loopRootRect.sizeDelta = tmp;
        }

        {
            var tmp = scrollRect.content.sizeDelta;
            if (isVertical)
                tmp.y = total;
            else
                tmp.x = total;
            scrollRect.content.sizeDelta = tmp;
        }
    }

    private void FlushItem(GameObject go, int index)
    {
        if(flushAction!=null)
            flushAction(go, index);
    }
    #endregion
    #region 分页
    /// <summary>
    /// Rounds the normalized position to whole cell steps. Example: step 100 / 450 ≈ 0.222 and
    /// position 0.5 gives 2.25, rounded to 2, so the target is about 0.444.
    /// </summary>
    public float GetNearestPagePos()
    {
        int curPageIndex = 0;
        if (isVertical)
        {
            curPageIndex = Mathf.RoundToInt((1 - scrollRect.verticalNormalizedPosition) / GetSingleChildNormalizePos());
            return 1 - curPageIndex * GetSingleChildNormalizePos();
        }
        else
        {
            curPageIndex = Mathf.RoundToInt(scrollRect.horizontalNormalizedPosition / GetSingleChildNormalizePos());
        }
        return curPageIndex * GetSingleChildNormalizePos();
    }

    public float GetSingleChildNormalizePos()
    {
        return (childSize) / moveDistance;
    }
    #endregion

    #region 外部接口
    /// <summary>
    /// Replaces any previous listener rather than adding to it.
    /// </summary>
    public void AddFlushListener(Action<GameObject, int> action)
    {
        flushAction = action;
    }

    /// <summary>
    /// Does nothing before Awake has created the list.
    /// </summary>
    public void FlushAllChild()
    {
        if (goLinkedList == null)
            return;
        var node = goLinkedList.First;
        var index = firstGoIndex;
        while (node != null)
        {
            FlushItem(node.Value, index++);
            node = node.Next;
        }
    }

    /// <summary>
    /// Tweens the normalized position by stepCount cell steps. needSnap is cleared so Update cannot
    /// snap mid-tween; each tween's callback removes it from moveTweenerSet, and only the last to
    /// finish re-arms the snap.
    /// </summary>
    public void Move(float stepCount = 1, float duration = 0.3f, Action callback = null)
    {
        if (scrollRect == null) return;
        needSnap = false;
        if (isVertical)
        {
            var startPos = scrollRect.verticalNormalizedPosition;
            var tweener = scrollRect.DoVerticalPositionAction(startPos, startPos + GetSingleChildNormalizePos() * stepCount, duration,
                    t =>
                    {
                        moveTweenerSet.Remove(t);
                        if (moveTweenerSet.Count <= 0)
                            needSnap = true;
                        callback?.Invoke();
                    });
            moveTweenerSet.Add(tweener);
        }
        else
        {
            var startPos = scrollRect.horizontalNormalizedPosition;
            var tweener = scrollRect.DoHorizontalPositionAction(startPos, startPos + GetSingleChildNormalizePos() * stepCount, duration,
                    t =>
                    {
                        moveTweenerSet.Remove(t);
                        if (moveTweenerSet.Count <= 0)
                            needSnap = true;
                        callback?.Invoke();
                    });
            moveTweenerSet.Add(tweener);
        }
    }
    #endregion

    #region 事件监听
    public void OnBeginDrag(PointerEventData eventData)
    {
        needSnap = false;
        drapping = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        needSnap = true;
        drapping = false;
    }

    /// <summary>
    /// With isPage false nothing happens, and the list stays where inertia left it.
    /// </summary>
    public void Snap()
    {
        if (isPage)
        {
            if (isVertical)
            {
                var startPos = scrollRect.verticalNormalizedPosition;
                scrollRect.DoVerticalPosition(startPos, GetNearestPagePos(), snapTweenTime, null);
            }
            else
            {
                var startPos = scrollRect.horizontalNormalizedPosition;
                scrollRect.DoHorizontalPosition(startPos, GetNearestPagePos(), snapTweenTime, null);
            }
        }
    }
    #endregion
}
