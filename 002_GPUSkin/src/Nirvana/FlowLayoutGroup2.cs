/*
 * Arranges the group's children left to right and wraps them into rows, then places each row using
 * the child alignment, spacing and optional per-row left padding. Every layout callback funnels
 * into one SetLayout pass. That pass walks the children, closes a row when the next child would
 * overflow, and then either only measures (input passes) or positions one axis of each row through
 * LayoutRow. The vertical input pass stores the total height that middle alignment relies on
 * later. When a ContentSizeFitter drives the width, rows wrap at a fixed working width instead of
 * the rect's width.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Nirvana
{
    [AddComponentMenu("Nirvana/Layout/Flow Layout Group")]
    public sealed class FlowLayoutGroup2 : LayoutGroup
    {
        public enum RowAnchor {
            Upper,
            Middle,
            Lower,
        }

        /// <summary>
        /// Horizontal gap between children in a row (x) and vertical gap between rows (y).
        /// </summary>
        [SerializeField]
        Vector2 spacing;
        /// <summary>
        /// Places a shorter child inside a taller row; middle or lower child alignment takes
        /// precedence over this setting.
        /// </summary>
        [SerializeField]
        RowAnchor rowAlignment;
        /// <summary>
        /// Wrap width used whenever a ContentSizeFitter fits the horizontal axis, because the rect
        /// width is then an output of this layout.
        /// </summary>
        [SerializeField, Tooltip("Used working for ContentSizeFitter with horizontalFit")]
        float workingRowWidth;
        /// <summary>
        /// Lower bound on the reported minimum width, applied only under horizontal fit.
        /// </summary>
        [SerializeField]
        float minRowWidth;
        /// <summary>
        /// Extra left offset per row, indexed by row number; rows past the array's end get none.
        /// </summary>
        [SerializeField]
        float[] rowPadding;

        ContentSizeFitter contentSizeFitter;
        /// <summary>
        /// Total height from the last vertical input pass; middle alignment centers the rows with
        /// it, so it must be computed before rows are placed.
        /// </summary>
        float layoutHeight;
        /// <summary>
        /// Widest running row width from the latest pass, trailing spacing included.
        /// </summary>
        float maxRowWidth;

        IList<RectTransform> rowList = new List<RectTransform>();

        public Vector2 Spacing { get { return spacing; } }

        public float WorkingRowWidth {
            get { return workingRowWidth; }
        }
        /// <summary>
        /// Width of the final row after the latest pass; RichTextGroup2.Clear resets it.
        /// </summary>
        public float LastRowWidth { get; set; }

        bool IsCenterAlign {
            get { return childAlignment == TextAnchor.LowerCenter || childAlignment == TextAnchor.MiddleCenter || childAlignment == TextAnchor.UpperCenter; }
        }

        bool IsRightAlign {
            get { return childAlignment == TextAnchor.LowerRight || childAlignment == TextAnchor.MiddleRight || childAlignment == TextAnchor.UpperRight; }
        }

        bool IsMiddleAlign {
            get { return childAlignment == TextAnchor.MiddleLeft || childAlignment == TextAnchor.MiddleRight || childAlignment == TextAnchor.MiddleCenter; }
        }

        bool IsLowerAlign {
            get { return childAlignment == TextAnchor.LowerLeft || childAlignment == TextAnchor.LowerRight || childAlignment == TextAnchor.LowerCenter; }
        }

        /// <summary>
        /// Under horizontal fit the vertical measuring pass runs first so maxRowWidth reflects the
        /// current children. The minimum width then becomes the largest of the widest child minimum
        /// plus padding, minRowWidth and that widest row.
        /// </summary>
        public override void CalculateLayoutInputHorizontal() {
            base.CalculateLayoutInputHorizontal();
            if(contentSizeFitter == null) {
                contentSizeFitter = GetComponent<ContentSizeFitter>();
            }
            bool isHorizontalFit = contentSizeFitter != null && contentSizeFitter.horizontalFit != ContentSizeFitter.FitMode.Unconstrained;
            if(isHorizontalFit) {
                CalculateLayoutInputVertical();
            }
            float minWidth = GetGreatestMinimumChildWidth() + padding.left + padding.right;
            if(isHorizontalFit) {
                minWidth = Mathf.Max(new float[] { minWidth, minRowWidth, maxRowWidth });
            }
            SetLayoutInputForAxis(minWidth, -1, -1, 0);
        }

        public override void CalculateLayoutInputVertical() {
            layoutHeight = SetLayout(1, true);
        }

        public override void SetLayoutHorizontal() {
            SetLayout(0, false);
        }

        public override void SetLayoutVertical() {
            SetLayout(1, false);
        }

        public void UpdateLayoutHorizontal() {
            SetLayout(0, true);
        }

        public void UpdateLayoutVertical() {
            SetLayout(1, true);
        }

        private float SetLayout(int axis, bool layoutInput) {
            return SetLayout(axis, layoutInput, rectChildren);
        }

        /// <summary>
        /// Shared row-building pass: axis picks which coordinate LayoutRow sets, and layoutInput
        /// true means measure only. Returns padding plus row heights plus spacing.y between rows.
        /// </summary>
        private float SetLayout(int axis, bool layoutInput, IList<RectTransform> children) {
            float groupHeight = rectTransform.rect.height;
            if(contentSizeFitter == null) {
                contentSizeFitter = GetComponent<ContentSizeFitter>();
            }
            float rowWidth;
            if(contentSizeFitter != null && contentSizeFitter.horizontalFit != ContentSizeFitter.FitMode.Unconstrained) {
                rowWidth = workingRowWidth;
            } else {
                rowWidth = rectTransform.rect.width - padding.left - padding.right;
            }
            float offsetY = IsLowerAlign ? padding.bottom : padding.top;
            LastRowWidth = 0f;
            maxRowWidth = 0f;
            float currentRowWidth = 0;
            float currentRowHeight = 0;
            int realRowIndex = 0;
            for(int i = 0; i < children.Count; i++) {
                // Lower alignment visits children last to first so the last ones fill the bottom
                // row; LayoutRow reverses again to keep the original order within a row.
                int rowChildIndex = IsLowerAlign ? (children.Count - 1 - i) : i;
                RectTransform child = children[rowChildIndex];
                float childWidth = LayoutUtility.GetPreferredSize(child, 0);
                float childHeight = LayoutUtility.GetPreferredSize(child, 1);
                // Clamping lets a child wider than the row still sit alone on its own row.
                childWidth = Mathf.Min(childWidth, rowWidth);
                // Example with rowWidth 100, spacing.x 10 and widths 40, 40, 30: the running width
                // reaches 50, then 100. The third child would make 130, so the first row closes at
                // 90 after dropping its trailing gap.
                if(currentRowWidth + childWidth > rowWidth) {
                    currentRowWidth -= spacing.x;
                    if(!layoutInput) {
                        float offsetX = CalculateRowVerticalOffset(groupHeight, offsetY, currentRowHeight);
                        LayoutRow(rowList, currentRowWidth, currentRowHeight, rowWidth, padding.left, offsetX, axis, realRowIndex++);
                    }
                    rowList.Clear();
                    offsetY += currentRowHeight;
                    offsetY += spacing.y;
                    currentRowHeight = 0;
                    currentRowWidth = 0;
                }
                currentRowWidth += childWidth;
                rowList.Add(child);
                if(childHeight > currentRowHeight) {
                    currentRowHeight = childHeight;
                }
                if(i < children.Count - 1) {
                    currentRowWidth += spacing.x;
                }
                if(maxRowWidth < currentRowWidth) {
                    maxRowWidth = currentRowWidth;
                }
            }

            // The loop never closes the final row, so it is placed here; its maxWidth shrinks by
            // one gap when it holds more than one child.
            if(!layoutInput) {
                float offsetX = CalculateRowVerticalOffset(groupHeight, offsetY, currentRowHeight);
                LayoutRow(rowList, 
                    currentRowWidth,
                    currentRowHeight, 
                    rowWidth - (rowList.Count > 1 ? spacing.x : 0f),
                    padding.left, 
                    offsetX, 
                    axis, 
                    realRowIndex);
            }
            rowList.Clear();
            LastRowWidth = Mathf.Max(currentRowWidth, 0);
            offsetY += currentRowHeight;
            offsetY += IsLowerAlign ? padding.top : padding.bottom;
            if(layoutInput) {
                if(axis == 1) {
                    SetLayoutInputForAxis(offsetY, offsetY, -1, axis);
                }
            }
            return offsetY;
        }

        /// <summary>
        /// Example with groupHeight 200 and row height 30: lower alignment with offsetY 10 gives
        /// 160, measured from the top. Middle alignment with layoutHeight 100 and offsetY 10 gives
        /// 60, which centers the whole block.
        /// </summary>
        private float CalculateRowVerticalOffset(float groupHeight, float offsetY, float currentRowHeight) {
            if(IsLowerAlign) {
                return groupHeight - offsetY - currentRowHeight;
            } else if(IsMiddleAlign) {
                return groupHeight * 0.5f - layoutHeight * 0.5f + offsetY;
            } else {
                return offsetY;
            }
        }

        private void LayoutRow(IList<RectTransform> contents, float rowWidth, float rowHeight, float maxWidth, float offsetX, float offsetY, int axis, int rowIndex) {
            if(rowPadding != null && rowPadding.Length > rowIndex) {
                offsetX += rowPadding[rowIndex];
            }
            float xPos = offsetX;
            // Center and right alignment use sizeDelta.x, which equals the rect width only for
            // unstretched anchors; for example, 300 wide with a 200 row starts 50 in.
            if(IsCenterAlign) {
                RectTransform rTrans = rectTransform;
                xPos += (rTrans.sizeDelta.x - rowWidth) * 0.5f;
            } else if(IsRightAlign) {
                RectTransform rTrans = rectTransform;
                xPos += rTrans.sizeDelta.x - rowWidth;
            }
            for(int j = 0; j < contents.Count; j++) {
                // Undoes the reverse order from SetLayout so lower-aligned rows still read left to
                // right.
                int rowChildIndex = IsLowerAlign ? (contents.Count - 1 - j) : j;
                RectTransform rowChild = contents[rowChildIndex];
                float rowChildWidth = LayoutUtility.GetPreferredSize(rowChild, 0);
                float rowChildHeight = LayoutUtility.GetPreferredSize(rowChild, 1);
                rowChildWidth = Mathf.Min(rowChildWidth, maxWidth);
                float yPos = offsetY;
                if(IsMiddleAlign || rowAlignment == RowAnchor.Middle) {
                    yPos += (rowHeight - rowChildHeight) * 0.5f;
                } else if(IsLowerAlign || rowAlignment == RowAnchor.Lower) {
                    yPos += rowHeight - rowChildHeight;
                }
                if(axis == 0) {
                    SetChildAlongAxis(rowChild, 0, xPos, rowChildWidth);
                } else {
                    SetChildAlongAxis(rowChild, 1, yPos, rowChildHeight);
                }
                if(j < contents.Count - 1) {
                    xPos += rowChildWidth + spacing.x;
                }
            }
        }

        private float GetGreatestMinimumChildWidth() {
            float max = 0;
            foreach(RectTransform child in rectChildren) {
                max = Mathf.Max(LayoutUtility.GetMinWidth(child), max);
            }
            return max;
        }
    }
}
