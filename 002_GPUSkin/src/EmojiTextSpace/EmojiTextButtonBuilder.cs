/*
 * Collects click rectangles for the glyph quads of an EmojiText mesh, grouped by the button index
 * EmojiTextUtil assigns to each character, and hit-tests local points against them. The rectangles
 * are cleared and refed quad by quad on each mesh build. Consecutive quads on one line merge into
 * a single rectangle, so a button that wraps yields one rectangle per line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace EmojiTextSpace
{
    public class EmojiTextButtonBuilder
    {
        /// <summary>
        /// Maps each button index to its rectangles, one per line the button spans; y is the top
        /// edge and height extends downward.
        /// </summary>
        private Dictionary<int, List<Rect>> buttonRects;
        int emojiHandleID;
        EmojiText curText;
        public EmojiTextButtonBuilder()
        {
            buttonRects = new Dictionary<int, List<Rect>>();
        }

        public void Clear()
        {
            foreach (var item in buttonRects.Values)
            {
                item.Clear();
            }
            buttonRects.Clear();
        }
        public void SetEmojiHandleID(int handleID, EmojiText emojiText)
        {
            emojiHandleID = handleID;
            curText = emojiText;
        }
        public void AddButtonRect(int vertIndex, Vector3 topLeft, Vector3 bottomRight)
        {
            if (bottomRight.x - topLeft.x <= 0)
            {
                return;
            }
            int charIndex = vertIndex / 4;//每一个表情有四个顶点
            int index;
            // Quads whose character has no button index are ignored.
            if (!EmojiTextUtil.TryGetButtonIndex(emojiHandleID, charIndex, out index))
            {
                return;
            }
            float pixelsPerUnit = curText.pixelsPerUnit;
            float unitsPerPixel = 1.0F / pixelsPerUnit;
            topLeft *= unitsPerPixel;
            bottomRight *= unitsPerPixel;
            // Vertex positions are in pixels, so they are divided by pixelsPerUnit to match the
            // local space of click points.
            Rect rect = new Rect(topLeft.x, topLeft.y, bottomRight.x - topLeft.x, topLeft.y - bottomRight.y);
            List<Rect> list;
            if (!buttonRects.TryGetValue(index, out list))
            {
                list = new List<Rect>();
                buttonRects.Add(index, list);
            }
            if (list.Count <= 0)
            {
                list.Add(rect);
                return;
            }
            Rect last = list[list.Count - 1];
            if (!EmojiTextUtil.IsSameLine(emojiHandleID, charIndex, charIndex - 1))//不在一行直接跳过
            {
                list.Add(rect);
                return;
            }
            // Widens the last rectangle to this quad's right edge: last at x 10 with width 8 and
            // this quad at x 18 with width 8 gives width 16. The taller height and its top are
            // kept.
            last.width = rect.x - last.x + rect.width;
            if (rect.height > last.height)
            {
                last.height = rect.height;
                last.y = rect.y;
            }
            list[list.Count - 1] = last;
        }
        public bool IsClickButton(Vector2 pressPosition, Vector2 scale, out int index)
        {
            index = -1;
            foreach (KeyValuePair<int, List<Rect>> item in buttonRects)
            {
                // Returns on the first hit in dictionary order, with index holding that key.
                index = item.Key;
                List<Rect> lrect = buttonRects[index];
                for (int i = 0; i < lrect.Count; i++)
                {
                    Rect rect = lrect[i];
                    // scale grows each rectangle about its centre: width 20 with scale.x 1.5 adds
                    // 10, accepting x from rect.x-5 to rect.x+25, and y grows the same way about
                    // the vertical middle.
                    float rw = rect.width * (scale.x - 1);
                    float rh = rect.height * (scale.y - 1);
                    float pressx = pressPosition.x - rect.x + rw / 2;
                    float pressy = pressPosition.y - rect.y - rh / 2;//注意减得是-rect.y，UI体系y轴是向下的
                    if (pressx >= 0 && pressx <= rect.width + rw
                    && pressy <= 0 && -pressy <= rect.height + rh)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
