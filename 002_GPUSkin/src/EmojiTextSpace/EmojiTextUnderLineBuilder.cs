/*
 * Draws underline or strike-through quads under runs of glyphs marked by the same `<line>` group.
 * `AddUnderLine` is called per glyph vertex index. It asks `EmojiTextUtil` whether that glyph is
 * in an underline group, gathers one rect per glyph in `lineRectDir`, and calls `CreateLine` when
 * the run reaches a new visual line or ends. `CreateLine` merges the rects into one quad and adds
 * it to the `VertexHelper`. All state is static, so `Clear` has to run before a new text is
 * processed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EmojiTextSpace
{
    public static class EmojiTextUnderLineBuilder
    {
        private static Vector2 anchor = Vector2.zero;

        private static float height = 0;

        private static Color curLineColor = Color.white;

        private static bool lineColorDirty = false;

        /// <summary>
        /// Set on every `AddUnderLine` call; `CreateLine` reads font and line settings from
        /// `curText`, so it must only be called after `AddUnderLine` has assigned it.
        /// </summary>
        private static int curEmojiHandleID;

        private static EmojiText curText;

        private static int curUnderLineIndex = 0;

        /// <summary>
        /// One rect per underlined glyph of the current run on the current visual line; emptied
        /// after each flush.
        /// </summary>
        private static List<Rect> lineRectDir = new List<Rect>();

        /// <summary>
        /// Reused scratch quad; only its positions, colors and uv0 are overwritten, so the z of the
        /// first vertex carries over between calls.
        /// </summary>
        private static readonly SimpleUIVertex[] m_TempVerts = new SimpleUIVertex[4];

        /// <summary>
        /// 清空所有缓存数据 表情开始解析前使用
        /// </summary>
        public static void Clear()
        {
            lineRectDir.Clear();
            anchor = Vector2.zero;
            height = 0;
            curUnderLineIndex = 0;
            curEmojiHandleID = 0;
            curText = null;
            // Marked dirty so the next underlined glyph supplies the line color.
            lineColorDirty = true;
        }

        /// <summary>
        /// 组织线的顶点
        /// </summary>
        /// <param name="list"></param>
        /// <param name="toFill"></param>
        /// <param name="color"></param>
        /// <param name="charIndex"></param>
        private static void CreateLine(List<Rect> list, VertexHelper toFill, Color color, int charIndex)
        {
            if (list.Count <= 0)
            {
                return;
            }
            // The merged line starts at the first rect. Example: rects at x=10 w=8, x=18 w=8, x=26
            // w=6 give width 26-10+6=22, which assumes the rects are in left-to-right order.
            Rect anchorRect = list[0];
            Vector2 anchor = anchorRect.position;
            float width = anchorRect.width;
            float height = anchorRect.height;
            for (int i = 1; i < list.Count; i++)
            {
                anchorRect = list[i];
                width = anchorRect.position.x - anchor.x + anchorRect.width;
                // The tallest glyph sets both the height and the y reference of the line, so mixed
                // sizes (such as scaled emojis) align to the largest one.
                if (anchorRect.height > height)
                {
                    height = Mathf.Max(anchorRect.height, height);
                    anchor.y = anchorRect.y;
                }
            }
            var scalingFactor = curText.pixelsPerUnit;
            var font = curText.font;
            int size = curText.fontSize;
            FontStyle style = curText.fontStyle;
            LineMode lineMode = curText.lineMode;
            float lineScale = curText.lineScale;
            float lineOffset = curText.lineOffset;
            float lineOffset_TextOffect = curText.TextOffect_line;
            bool TextOffectEnable = curText.Is_textOffect;

            float invScalingFactor = 1 / scalingFactor;
            // The thickness comes from the font's '_' glyph at the text's size and style; if that
            // glyph cannot be fetched, no quad is drawn for this run.
            font.RequestCharactersInTexture("_", size, style);
            if (!font.GetCharacterInfo('_', out CharacterInfo chara, size, style))
            {
                return;
            }
            //情况1 使用 组件自带 退格线渲染
            float fixOffset = 0;
            // Under moves the line down a full glyph height from the top; Middle moves it half
            // that for a strike-through; any other mode keeps it at the top. Example: top y 30 and
            // height 20 with Under give t = 10 + lineOffset.
            if (lineMode == LineMode.Under)
            {
                fixOffset = -height;
            }
            else if (lineMode == LineMode.Middle)
            {
                fixOffset = -height / 2;
            }
            // The quad runs from t down to t - hh, where hh is the '_' glyph height times
            // lineScale.
            float hh = chara.glyphHeight * lineScale;
            float l = anchor.x;
            float t = 0;
            if (TextOffectEnable)
            {
                t = anchor.y + fixOffset + lineOffset + lineOffset_TextOffect;
            }
            else
            {
                t = anchor.y + fixOffset + lineOffset;
            }
            float z = m_TempVerts[0].position.z;
            m_TempVerts[0].position = new Vector3(l, t, z);
            m_TempVerts[1].position = new Vector3(l + width, t, z);
            m_TempVerts[2].position = new Vector3(l + width, t - hh, z);
            m_TempVerts[3].position = new Vector3(l, t - hh, z);
            for (int i = 0; i < 4; i++)
            {
                // Positions are divided by pixelsPerUnit, the same scaling applied to the text's
                // own glyph vertices.
                m_TempVerts[i].position *= invScalingFactor;
                m_TempVerts[i].color = color;
            }
            m_TempVerts[0].uv0 = Vector2.zero;
            m_TempVerts[1].uv0 = Vector2.zero;
            m_TempVerts[2].uv0 = Vector2.zero;
            m_TempVerts[3].uv0 = Vector2.zero;
            toFill.AddSimpleUIVertexQuadPosColorUV01(m_TempVerts);
        }

        /// <summary>
        /// 识别线组成需要的点并传入虚拟mesh
        /// </summary>
        /// <param name="emojiHandleID">当前活动表情.handleID</param>
        /// <param name="text"></param>
        /// <param name="verIndex"></param>
        /// <param name="verts"></param>
        /// <param name="toFill"></param>
        public static void AddUnderLine(int emojiHandleID, EmojiText text, int verIndex, IList<UIVertex> verts, VertexHelper toFill)
        {
            curEmojiHandleID = emojiHandleID;
            curText = text;
            // `verIndex` is expected to be the last vertex of a four-vertex glyph quad, so
            // `verIndex / 4` is the glyph index. For example, 11 gives glyph 2, whose vertices are
            // 8, 9 and 10.
            if (EmojiTextUtil.TryGetUnderLineIndex(curEmojiHandleID, verIndex / 4, out int charIndex))
            {
                if (lineColorDirty)
                {
                    // Only the first glyph of each run sets the color; later glyphs in the same
                    // run reuse it.
                    curLineColor = verts[verIndex - 3].color;
                    lineColorDirty = false;
                }
                // Height and width come from the glyph's first three vertices; the first vertex
                // also becomes the rect origin.
                float curHeight = verts[verIndex - 2].position.y - verts[verIndex - 1].position.y;
                float width = verts[verIndex - 2].position.x - verts[verIndex - 3].position.x;
                int charArrayIndex = verIndex / 4;
                if (lineRectDir.Count <= 0)
                {
                    height = curHeight;
                    anchor = verts[verIndex - 3].position;
                }
                else if (!EmojiTextUtil.IsSameLine(emojiHandleID, charArrayIndex, charArrayIndex - 1))
                {
                    CreateLine(lineRectDir, toFill, curLineColor, charArrayIndex);
                    lineRectDir.Clear();
                    height = curHeight;
                    anchor = verts[verIndex - 3].position;
                }
                else if (curHeight > height)
                {
                    height = curHeight;
                    anchor = verts[verIndex - 3].position;
                }
                lineRectDir.Add(new Rect(verts[verIndex - 3].position.x, verts[verIndex - 3].position.y, width, curHeight));
                // The run ends when the next glyph is not underlined or belongs to a different
                // `<line>` group index. The pending rects, including this glyph, are drawn and the
                // color is re-armed for the next run.
                if (!EmojiTextUtil.TryGetUnderLineIndex(curEmojiHandleID, charArrayIndex + 1, out int nextCharIndex) || nextCharIndex != charIndex)
                {
                    CreateLine(lineRectDir, toFill, curLineColor, charArrayIndex);
                    lineRectDir.Clear();
                    lineColorDirty = true;
                }
            }
        }
    }
}
