// Stand-in for Unity's uGUI layout (layout interfaces, LayoutGroup and its stacking groups, ContentSizeFitter,
// LayoutElement, LayoutUtility, LayoutRebuilder), CanvasScaler, GraphicRaycaster and RectOffset: only the members
// this project calls. Layout runs when LayoutRebuilder.ForceRebuildLayoutImmediate is called.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [Serializable]
    public partial class RectOffset
    {
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }
}

namespace UnityEngine.UI
{
    public partial interface ILayoutElement
    {
        void CalculateLayoutInputHorizontal();
        void CalculateLayoutInputVertical();
        float minWidth { get; }
        float preferredWidth { get; }
        float minHeight { get; }
        float preferredHeight { get; }
        int layoutPriority { get; }
    }
    public partial interface ILayoutController { void SetLayoutHorizontal(); void SetLayoutVertical(); }
    public partial interface ILayoutGroup : ILayoutController { }
    public partial interface ILayoutSelfController : ILayoutController { }
    public partial interface ILayoutIgnorer { bool ignoreLayout { get; } }

    public static partial class LayoutUtility
    {
        // The value of the highest-priority enabled layout element that sets it (>= 0); ties take the largest.
        public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue)
        {
            if (rect == null) return 0f;
            float value = defaultValue;
            int priority = int.MinValue;
            foreach (var e in rect.GetComponents<ILayoutElement>())
            {
                if (e is Behaviour b && !b.isActiveAndEnabled) continue;
                int p = e.layoutPriority;
                float v = property(e);
                if (p < priority || v < 0f) continue;
                if (p > priority) { value = v; priority = p; }
                else if (v > value) value = v;
            }
            return value;
        }
        public static float GetMinSize(RectTransform rect, int axis) => axis == 0 ? GetMinWidth(rect) : GetMinHeight(rect);
        public static float GetPreferredSize(RectTransform rect, int axis) => axis == 0 ? GetPreferredWidth(rect) : GetPreferredHeight(rect);
        public static float GetMinWidth(RectTransform rect) => GetLayoutProperty(rect, e => e.minWidth, 0f);
        public static float GetMinHeight(RectTransform rect) => GetLayoutProperty(rect, e => e.minHeight, 0f);
        public static float GetPreferredWidth(RectTransform rect) => Mathf.Max(GetMinWidth(rect), GetLayoutProperty(rect, e => e.preferredWidth, 0f));
        public static float GetPreferredHeight(RectTransform rect) => Mathf.Max(GetMinHeight(rect), GetLayoutProperty(rect, e => e.preferredHeight, 0f));
    }

    public partial class LayoutRebuilder
    {
        LayoutRebuilder(RectTransform rect) { transform = rect; }
        public Transform transform { get; }

        // Inputs bottom-up, then controllers top-down; horizontal first, then vertical.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            // Every active descendant is visited in both passes; Unity stops descending below a
            // rect that has no enabled layout element or group when calculating, or no enabled
            // controller when controlling.
            if (layoutRoot == null) return;
            Calculate(layoutRoot, e => e.CalculateLayoutInputHorizontal());
            Control(layoutRoot, c => c.SetLayoutHorizontal());
            Calculate(layoutRoot, e => e.CalculateLayoutInputVertical());
            Control(layoutRoot, c => c.SetLayoutVertical());
        }
        static bool Live(object c) => !(c is Behaviour b) || b.isActiveAndEnabled;
        static void Calculate(RectTransform rect, Action<ILayoutElement> action)
        {
            foreach (Transform child in rect) if (child is RectTransform r && child.gameObject.activeInHierarchy) Calculate(r, action);
            foreach (var e in rect.GetComponents<ILayoutElement>()) if (Live(e)) action(e);
        }
        static void Control(RectTransform rect, Action<ILayoutController> action)
        {
            foreach (var c in rect.GetComponents<ILayoutSelfController>()) if (Live(c)) action(c);
            foreach (var c in rect.GetComponents<ILayoutGroup>()) if (Live(c)) action(c);
            foreach (Transform child in rect) if (child is RectTransform r && child.gameObject.activeInHierarchy) Control(r, action);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract partial class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
    {
        readonly List<RectTransform> m_RectChildren = new List<RectTransform>();
        Vector2 m_TotalMin, m_TotalPreferred;

        public RectOffset padding { get; set; } = new RectOffset();
        public TextAnchor childAlignment { get; set; }
        protected RectTransform rectTransform => transform as RectTransform;
        protected List<RectTransform> rectChildren => m_RectChildren;

        public virtual void CalculateLayoutInputHorizontal()
        {
            m_RectChildren.Clear();
            foreach (Transform t in transform)
            {
                if (!(t is RectTransform r) || !t.gameObject.activeInHierarchy) continue;
                bool ignore = false;
                foreach (var i in t.GetComponents<ILayoutIgnorer>()) if (i.ignoreLayout && (!(i is Behaviour b) || b.isActiveAndEnabled)) ignore = true;
                if (!ignore) m_RectChildren.Add(r);
            }
        }
        public abstract void CalculateLayoutInputVertical();
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();

        public virtual float minWidth => m_TotalMin.x;
        public virtual float preferredWidth => m_TotalPreferred.x;
        public virtual float minHeight => m_TotalMin.y;
        public virtual float preferredHeight => m_TotalPreferred.y;
        public virtual int layoutPriority => 0;

        protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
        {
            m_TotalMin[axis] = totalMin;
            m_TotalPreferred[axis] = totalPreferred;
        }

        // Anchors the child to the group's top-left and places it pos from that edge along axis.
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            if (rect == null) return;
            rect.anchorMin = Vector2.up;
            rect.anchorMax = Vector2.up;
            var s = rect.sizeDelta;
            s[axis] = size;
            rect.sizeDelta = s;
            var p = rect.anchoredPosition;
            p[axis] = axis == 0 ? pos + size * rect.pivot[axis] : -pos - size * (1f - rect.pivot[axis]);
            rect.anchoredPosition = p;
        }
    }

    // Stacks the children along one axis from the padding's edge, spacing apart.
    public abstract partial class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
        public bool childForceExpandWidth { get; set; } = true;
        public bool childForceExpandHeight { get; set; } = true;
        public bool childControlWidth { get; set; } = true;
        public bool childControlHeight { get; set; } = true;

        /// <summary>
        /// Unlike Unity, childAlignment, childForceExpand and flexible sizes are ignored: a
        /// controlled child gets its preferred size and every child starts at the padding edge,
        /// where Unity would stretch or align it within the group.
        /// </summary>
        float ChildSize(RectTransform c, int axis) => (axis == 0 ? childControlWidth : childControlHeight) ? LayoutUtility.GetPreferredSize(c, axis) : c.sizeDelta[axis];

        protected void CalcAlongAxis(int axis, bool isVertical)
        {
            float pad = axis == 0 ? padding.horizontal : padding.vertical, total = 0f;
            bool along = (axis == 1) == isVertical;
            foreach (var c in rectChildren) total = along ? total + ChildSize(c, axis) : Mathf.Max(total, ChildSize(c, axis));
            if (along && rectChildren.Count > 1) total += spacing * (rectChildren.Count - 1);
            // Min and preferred are set to the same total; Unity sums the children's min sizes for
            // the min.
            SetLayoutInputForAxis(total + pad, total + pad, -1f, axis);
        }

        protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            float pos = axis == 0 ? padding.left : padding.top;
            bool along = (axis == 1) == isVertical;
            foreach (var c in rectChildren)
            {
                float size = ChildSize(c, axis);
                SetChildAlongAxis(c, axis, pos, size);
                if (along) pos += size + spacing;
            }
        }
    }

    public partial class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public override void CalculateLayoutInputHorizontal() { base.CalculateLayoutInputHorizontal(); CalcAlongAxis(0, false); }
        public override void CalculateLayoutInputVertical() => CalcAlongAxis(1, false);
        public override void SetLayoutHorizontal() => SetChildrenAlongAxis(0, false);
        public override void SetLayoutVertical() => SetChildrenAlongAxis(1, false);
    }

    public partial class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public override void CalculateLayoutInputHorizontal() { base.CalculateLayoutInputHorizontal(); CalcAlongAxis(0, true); }
        public override void CalculateLayoutInputVertical() => CalcAlongAxis(1, true);
        public override void SetLayoutHorizontal() => SetChildrenAlongAxis(0, true);
        public override void SetLayoutVertical() => SetChildrenAlongAxis(1, true);
    }

    public abstract partial class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }
    }

    [RequireComponent(typeof(RectTransform))]
    public partial class ContentSizeFitter : UIBehaviour, ILayoutSelfController
    {
        public enum FitMode { Unconstrained = 0, MinSize = 1, PreferredSize = 2 }
        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }
        void Fit(int axis, FitMode fit)
        {
            if (fit == FitMode.Unconstrained) return;
            var rt = (RectTransform)transform;
            rt.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, fit == FitMode.MinSize ? LayoutUtility.GetMinSize(rt, axis) : LayoutUtility.GetPreferredSize(rt, axis));
        }
        public virtual void SetLayoutHorizontal() => Fit(0, horizontalFit);
        public virtual void SetLayoutVertical() => Fit(1, verticalFit);
    }

    public partial class LayoutElement : UIBehaviour, ILayoutElement, ILayoutIgnorer
    {
        public virtual bool ignoreLayout { get; set; }
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth { get; set; } = -1f;
        public virtual float minHeight { get; set; } = -1f;
        public virtual float preferredWidth { get; set; } = -1f;
        public virtual float preferredHeight { get; set; } = -1f;
        public virtual int layoutPriority { get; set; } = 1;
    }

    [RequireComponent(typeof(Canvas))]
    public partial class CanvasScaler : UIBehaviour
    {
        /// <summary>
        /// Stored only: nothing here changes the canvas's scaleFactor, which Unity's CanvasScaler
        /// updates from these settings every frame.
        /// </summary>
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
        public float matchWidthOrHeight { get; set; }
    }

    // Hits the canvas's raycast-target graphics whose rect holds the pointer; later-drawn ones are deeper.
    [RequireComponent(typeof(Canvas))]
    public partial class GraphicRaycaster : BaseRaycaster
    {
        Canvas canvas => GetComponent<Canvas>();
        /// <summary>
        /// For a world-space canvas without a worldCamera Unity uses Camera.main; here that case
        /// gives null.
        /// </summary>
        public override Camera eventCamera => canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var cam = eventCamera;
            var graphics = GetComponentsInChildren<Graphic>();
            for (int i = 0; i < graphics.Length; i++)
            {
                var g = graphics[i];
                if (!g.raycastTarget || !g.isActiveAndEnabled || !RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, eventData.position, cam) || !g.Raycast(eventData.position, cam)) continue;
                // Depth is the index in GetComponentsInChildren and results are not sorted; Unity
                // uses each graphic's canvas draw depth, sorts hits deepest first and also honours
                // blockingObjects and reversed graphics.
                resultAppendList.Add(new RaycastResult { gameObject = g.gameObject, module = this, depth = i });
            }
        }
    }
}
