/*
 * Turns the ScrollRect on this object into a pager of SetPageCount equal pages. Releasing a drag
 * glides to the nearest page; JumpToPage glides to a page and JumpToPageImmidate snaps to it.
 * JumpToPageEvent fires each time a jump is started. Pages run left to right (horizontal) or top
 * to bottom (vertical).
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ListViewPageScroll : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    [SerializeField] private float smoothTime = 0.15f;

    private ScrollRect scrollRect;
    private int pageCount = 1;
    private int nowPage;
    private bool moving;

    public event Action JumpToPageEvent;

    private ScrollRect Scroll => scrollRect != null ? scrollRect : (scrollRect = GetComponent<ScrollRect>());

    private float Position
    {
        get { return Scroll.horizontal ? Scroll.horizontalNormalizedPosition : 1f - Scroll.verticalNormalizedPosition; }
        set
        {
            if (Scroll.horizontal) Scroll.horizontalNormalizedPosition = value;
            else Scroll.verticalNormalizedPosition = 1f - value;
        }
    }

    private float PagePosition(int page) => pageCount > 1 ? (float)page / (pageCount - 1) : 0f;

    public void SetPageCount(int count)
    {
        pageCount = Mathf.Max(1, count);
        nowPage = Mathf.Clamp(nowPage, 0, pageCount - 1);
    }

    public int GetNowPage()
    {
        return nowPage;
    }

    public void JumpToPage(int page)
    {
        nowPage = Mathf.Clamp(page, 0, pageCount - 1);
        moving = true;
        JumpToPageEvent?.Invoke();
    }

    public void JumpToPageImmidate(int page)
    {
        nowPage = Mathf.Clamp(page, 0, pageCount - 1);
        moving = false;
        Position = PagePosition(nowPage);
        JumpToPageEvent?.Invoke();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        moving = false;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        JumpToPage(Mathf.RoundToInt(Mathf.Clamp01(Position) * (pageCount - 1)));
    }

    private void Update()
    {
        if (!moving) return;
        float target = PagePosition(nowPage);
        float pos = Mathf.Lerp(Position, target, Mathf.Clamp01(Time.deltaTime / smoothTime));
        if (Mathf.Abs(pos - target) < 0.001f)
        {
            pos = target;
            moving = false;
        }
        Position = pos;
    }
}
