// Stand-in for Unity's RectTransform, RectTransformUtility, Canvas and CanvasGroup: only the members
// this project calls. A RectTransform keeps anchors, pivot and size; its rect follows the parent's rect.
using System;

namespace UnityEngine
{
    public partial class RectTransform
    {
        public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }
        public enum Axis { Horizontal = 0, Vertical = 1 }
        public delegate void ReapplyDrivenProperties(RectTransform driven);

        Vector2 m_anchorMin = new Vector2(0.5f, 0.5f), m_anchorMax = new Vector2(0.5f, 0.5f), m_pivot = new Vector2(0.5f, 0.5f);
        Vector2 m_sizeDelta = new Vector2(100f, 100f);

        Rect ParentRect => parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f);
        // The point in the parent's space that anchoredPosition is measured from.
        Vector2 AnchorReference
        {
            get
            {
                var pr = ParentRect;
                var a = new Vector2(Mathf.Lerp(m_anchorMin.x, m_anchorMax.x, m_pivot.x), Mathf.Lerp(m_anchorMin.y, m_anchorMax.y, m_pivot.y));
                return new Vector2(pr.x + pr.width * a.x, pr.y + pr.height * a.y);
            }
        }

        public Vector2 anchoredPosition
        {
            get { var p = localPosition; return new Vector2(p.x, p.y) - AnchorReference; }
            set { var r = AnchorReference; localPosition = new Vector3(r.x + value.x, r.y + value.y, localPosition.z); }
        }
        public Vector2 anchorMin { get => m_anchorMin; set { var a = anchoredPosition; m_anchorMin = value; anchoredPosition = a; } }
        public Vector2 anchorMax { get => m_anchorMax; set { var a = anchoredPosition; m_anchorMax = value; anchoredPosition = a; } }
        public Vector2 pivot { get => m_pivot; set { var a = anchoredPosition; m_pivot = value; anchoredPosition = a; } }
        public Vector2 sizeDelta { get => m_sizeDelta; set { m_sizeDelta = value; hasChanged = true; } }
        // Lower-left and upper-right corners relative to the anchors.
        public Vector2 offsetMin
        {
            get => anchoredPosition - m_sizeDelta * m_pivot;
            set { var d = value - offsetMin; sizeDelta = m_sizeDelta - d; anchoredPosition += d * (Vector2.one - m_pivot); }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + m_sizeDelta * (Vector2.one - m_pivot);
            set { var d = value - offsetMax; sizeDelta = m_sizeDelta + d; anchoredPosition += d * m_pivot; }
        }

        public Rect rect
        {
            get
            {
                var pr = ParentRect;
                var size = new Vector2(pr.width * (m_anchorMax.x - m_anchorMin.x) + m_sizeDelta.x, pr.height * (m_anchorMax.y - m_anchorMin.y) + m_sizeDelta.y);
                return new Rect(-m_pivot.x * size.x, -m_pivot.y * size.y, size.x, size.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            var pr = ParentRect;
            float parentSize = i == 0 ? pr.width : pr.height;
            var s = m_sizeDelta;
            s[i] = size - parentSize * (m_anchorMax[i] - m_anchorMin[i]);
            sizeDelta = s;
        }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            var r = rect;
            // No check of the array here, so a null or short array throws, where Unity logs an
            // error and returns.
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
        }

        protected override void CopyFrom(Transform src)
        {
            if (src is RectTransform r) { m_anchorMin = r.m_anchorMin; m_anchorMax = r.m_anchorMax; m_pivot = r.m_pivot; m_sizeDelta = r.m_sizeDelta; }
        }
    }

    public static partial class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            // With no camera, the screen point comes back unchanged at z 0, where Unity casts a
            // forward ray from it onto the rect's plane; the two differ for a rect that is rotated
            // or not at z 0.
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, 0f);
            if (cam == null) return true;
            var ray = cam.ScreenPointToRay(new Vector3(screenPoint.x, screenPoint.y, 0f));
            var plane = new Plane(rect.rotation * Vector3.back, rect.position);
            if (!plane.Raycast(ray, out float d)) return false;
            worldPoint = ray.GetPoint(d);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out var w)) return false;
            var l = rect.InverseTransformPoint(w);
            localPoint = new Vector2(l.x, l.y);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
            => ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var p) && rect.rect.Contains(p);
    }

    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public sealed partial class Canvas : Behaviour
    {
        bool m_overrideSorting;
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
        public bool overrideSorting
        {
            get => m_overrideSorting;
            // Turning this on for a nested canvas runs the callback set through UGUIStartup, a
            // hook that Unity's Canvas does not have.
            set { bool was = m_overrideSorting; m_overrideSorting = value; if (value && !was && !isRootCanvas) UI.UGUIStartup.s_createOverrideCanvas?.Invoke(this); }
        }
    }

    public sealed partial class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    public static partial class UGUIStartup
    {
        internal static Action<Canvas> s_createOverrideCanvas;
        public static void SetCreateOverrideCanvasCallback(Action<Canvas> callback) => s_createOverrideCanvas = callback;
    }
}
