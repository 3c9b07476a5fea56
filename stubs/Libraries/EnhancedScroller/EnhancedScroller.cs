// Stand-in for EnhancedScroller (EnhancedUI.EnhancedScroller): only the members this project calls.
// A recycling list on a ScrollRect: the delegate gives the cell count, sizes and views; only cells inside the viewport are active.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
    public delegate void CellViewVisibilityChangedDelegate(EnhancedScrollerCellView cellView);
    public delegate void CellViewWillRecycleDelegate(EnhancedScrollerCellView cellView);
    public delegate void ScrollerScrolledDelegate(EnhancedScroller scroller, Vector2 val, float scrollPosition);
    public delegate void ScrollerSnappedDelegate(EnhancedScroller scroller, int cellIndex, int dataIndex, EnhancedScrollerCellView cellView);
    public delegate void ScrollerScrollingChangedDelegate(EnhancedScroller scroller, bool scrolling);
    public delegate void ScrollerTweeningChangedDelegate(EnhancedScroller scroller, bool tweening);
    public delegate void ScrollerScrollingEndDelegate(EnhancedScroller scroller);
    public delegate void ScrollerSnapJumpToCenterDelegate(EnhancedScroller scroller, int dataIndex);

    public partial interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public partial class EnhancedScrollerCellView : MonoBehaviour
    {
        public string cellIdentifier;
        public int cellIndex, dataIndex;
        public bool active;
        public virtual void RefreshCellView() { }
    }

    public partial class EnhancedScroller : MonoBehaviour
    {
        /// <summary>
        /// Only two tween types exist here, and any type other than immediate moves linearly;
        /// EnhancedScroller also offers eased tweens such as spring and ease-in and ease-out
        /// curves.
        /// </summary>
        public enum TweenType { immediate, linear }

        public float spacing;
        public RectOffset padding = new RectOffset();
        public TweenType snapTweenType;
        public float pivot;
        public CellViewVisibilityChangedDelegate cellViewVisibilityChanged;
        public ScrollerScrollingChangedDelegate scrollerScrollingChanged;
        public ScrollerScrollingEndDelegate scrollerEndScrolled;
        public ScrollerSnapJumpToCenterDelegate snapJumpToCenterScrolled;
        public IEnhancedScrollerDelegate Delegate { get; set; }

        ScrollRect m_scrollRect;
        readonly List<float> m_offsets = new List<float>(), m_sizes = new List<float>();
        readonly List<EnhancedScrollerCellView> m_active = new List<EnhancedScrollerCellView>(), m_recycled = new List<EnhancedScrollerCellView>();
        float m_lastPos = float.NaN, m_tweenFrom, m_tweenTo, m_tweenTime, m_tweenElapsed;
        bool m_scrolling, m_tweening;
        Action m_tweenDone;

        public ScrollRect ScrollRect => m_scrollRect ? m_scrollRect : (m_scrollRect = GetComponent<ScrollRect>());
        public Vector2 Velocity { get => ScrollRect.velocity; set => ScrollRect.velocity = value; }
        public int EndCellViewIndex => m_active.Count == 0 ? 0 : m_active[m_active.Count - 1].dataIndex;

        bool Vertical => ScrollRect.vertical;
        RectTransform Content => ScrollRect.content;
        float ViewSize { get { var r = (ScrollRect.viewport ? ScrollRect.viewport : (RectTransform)ScrollRect.transform).rect; return Vertical ? r.height : r.width; } }
        float Total => m_offsets.Count == 0 ? 0f : m_offsets[m_offsets.Count - 1] + m_sizes[m_sizes.Count - 1] + (Vertical ? padding.bottom : padding.right);
        float MaxPos => Math.Max(0f, Total - ViewSize);
        float ScrollPosition
        {
            get => Vertical ? Content.anchoredPosition.y : -Content.anchoredPosition.x;
            set
            {
                value = Math.Clamp(value, 0f, MaxPos);
                var p = Content.anchoredPosition;
                if (Vertical) p.y = value; else p.x = -value;
                Content.anchoredPosition = p;
            }
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            var cell = m_recycled.Find(c => c && c.cellIdentifier == cellPrefab.cellIdentifier);
            if (cell) m_recycled.Remove(cell);
            else cell = Instantiate(cellPrefab.gameObject).GetComponent<EnhancedScrollerCellView>();
            cell.transform.SetParent(Content, false);
            return cell;
        }

        public void ReloadData(float scrollPositionFactor = 0f)
        {
            Measure();
            RecycleAll();
            ScrollPosition = scrollPositionFactor * MaxPos;
            Refresh();
        }

        public void RefreshAndReloadActiveCellViews(bool keepPosition, float scrollPositionFactor = 0f)
        {
            if (!keepPosition) { ReloadData(scrollPositionFactor); return; }
            float pos = ScrollPosition;
            Measure();
            RecycleAll();
            ScrollPosition = pos;
            Refresh();
        }

        public void RefreshActiveCellViews()
        {
            foreach (var c in m_active) c.RefreshCellView();
        }

        public void ClearAll()
        {
            RecycleAll();
            foreach (var c in m_recycled) if (c) Destroy(c.gameObject);
            m_recycled.Clear();
        }

        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0f, float cellOffset = 0f, bool useSpacing = true, TweenType tweenType = TweenType.immediate, float tweenTime = 0f, Action jumpComplete = null, bool flag = false) =>
            JumpToDataIndexForce(dataIndex, scrollerOffset, cellOffset, useSpacing, tweenType, tweenTime, jumpComplete);

        public void JumpToDataIndexForce(int dataIndex, float scrollerOffset = 0f, float cellOffset = 0f, bool useSpacing = true, TweenType tweenType = TweenType.immediate, float tweenTime = 0f, Action jumpComplete = null)
        {
            if (m_offsets.Count == 0) Measure();
            if (m_offsets.Count == 0) { jumpComplete?.Invoke(); return; }
            int i = Math.Clamp(dataIndex, 0, m_offsets.Count - 1);
            float target = m_offsets[i] - (useSpacing && i > 0 ? spacing : 0f) + m_sizes[i] * cellOffset - ViewSize * scrollerOffset;
            if (tweenType == TweenType.immediate || tweenTime <= 0f)
            {
                ScrollPosition = target;
                Refresh();
                jumpComplete?.Invoke();
                return;
            }
            m_tweenFrom = ScrollPosition;
            m_tweenTo = target;
            m_tweenTime = tweenTime;
            m_tweenElapsed = 0f;
            m_tweenDone = jumpComplete;
            m_tweening = true;
        }

        /// <summary>
        /// The target here is the cell whose start is nearest the scroll position, reached over a
        /// fixed 0.2 seconds; EnhancedScroller picks it from its snap watch and jump offsets and
        /// tweens over snapTweenTime.
        /// </summary>
        public void Snap()
        {
            if (m_offsets.Count == 0) return;
            float pos = ScrollPosition;
            int best = 0;
            for (int i = 1; i < m_offsets.Count; i++) if (Math.Abs(m_offsets[i] - pos) < Math.Abs(m_offsets[best] - pos)) best = i;
            JumpToDataIndex(best, 0f, 0f, true, snapTweenType, 0.2f, () => snapJumpToCenterScrolled?.Invoke(this, best));
        }

        void Measure()
        {
            m_offsets.Clear();
            m_sizes.Clear();
            int n = Delegate != null ? Delegate.GetNumberOfCells(this) : 0;
            float pos = Vertical ? padding.top : padding.left;
            for (int i = 0; i < n; i++)
            {
                if (i > 0) pos += spacing;
                float s = Delegate.GetCellViewSize(this, i);
                m_offsets.Add(pos);
                m_sizes.Add(s);
                pos += s;
            }
            var sd = Content.sizeDelta;
            if (Vertical) sd.y = Total; else sd.x = Total;
            Content.sizeDelta = sd;
        }

        /// <summary>
        /// No cellViewWillRecycle callback is raised before a cell is put aside here, as
        /// EnhancedScroller does; only cellViewVisibilityChanged fires.
        /// </summary>
        void Recycle(EnhancedScrollerCellView c)
        {
            m_active.Remove(c);
            if (!c) return;
            c.active = false;
            c.gameObject.SetActive(false);
            m_recycled.Add(c);
            cellViewVisibilityChanged?.Invoke(c);
        }

        void RecycleAll()
        {
            foreach (var c in m_active.ToArray()) Recycle(c);
        }

        void Refresh()
        {
            if (Delegate == null || !ScrollRect) return;
            float from = ScrollPosition, to = from + ViewSize;
            m_lastPos = from;
            foreach (var c in m_active.ToArray())
                if (c.dataIndex >= m_offsets.Count || m_offsets[c.dataIndex] + m_sizes[c.dataIndex] < from || m_offsets[c.dataIndex] > to) Recycle(c);
            for (int i = 0; i < m_offsets.Count; i++)
            {
                if (m_offsets[i] + m_sizes[i] < from || m_offsets[i] > to || m_active.Exists(c => c.dataIndex == i)) continue;
                var cell = Delegate.GetCellView(this, i, i);
                if (!cell) continue;
                // Cell and data index are always equal here because this stub has no looping; in
                // EnhancedScroller's loop mode one data item can appear under several cell
                // indices.
                cell.dataIndex = cell.cellIndex = i;
                cell.active = true;
                cell.gameObject.SetActive(true);
                var rt = (RectTransform)cell.transform;
                rt.anchoredPosition = Vertical ? new Vector2(0f, -m_offsets[i]) : new Vector2(m_offsets[i], 0f);
                var sd = rt.sizeDelta;
                if (Vertical) sd.y = m_sizes[i]; else sd.x = m_sizes[i];
                rt.sizeDelta = sd;
                m_active.Add(cell);
                cellViewVisibilityChanged?.Invoke(cell);
            }
            m_active.Sort((a, b) => a.dataIndex.CompareTo(b.dataIndex));
        }

        void Update()
        {
            if (!ScrollRect || !Content) return;
            if (m_tweening)
            {
                m_tweenElapsed += Time.unscaledDeltaTime;
                float k = Math.Min(1f, m_tweenElapsed / m_tweenTime);
                ScrollPosition = m_tweenFrom + (m_tweenTo - m_tweenFrom) * k;
                if (k >= 1f) { m_tweening = false; Refresh(); var done = m_tweenDone; m_tweenDone = null; done?.Invoke(); }
            }
            bool scrolling = m_tweening || Velocity != Vector2.zero;
            if (scrolling != m_scrolling)
            {
                m_scrolling = scrolling;
                scrollerScrollingChanged?.Invoke(this, scrolling);
                if (!scrolling) scrollerEndScrolled?.Invoke(this);
            }
            if (ScrollPosition != m_lastPos) Refresh();
        }
    }
}
