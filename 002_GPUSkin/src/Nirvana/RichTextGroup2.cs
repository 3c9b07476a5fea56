/*
 * Splits tagged rich text into separate Text pieces, each sized to fit the remaining width of the
 * current FlowLayoutGroup2 row, and mixes them with caller objects and invisible new-line spacers.
 * AddText measures glyph advances character by character. It cuts a piece at each newline or when
 * the row is full, closing and reopening the current tag so every piece keeps balanced markup. A
 * running lastRowWidth estimates how full the current row is. Added pieces are tracked so Clear
 * can hand them to a static pool shared by every instance, or destroy them when no pool was set.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Nirvana
{
    [AddComponentMenu("Nirvana/UI/Layout/Rich Text Group2")]
    [RequireComponent(typeof(FlowLayoutGroup2))]
    public sealed class RichTextGroup2 : MonoBehaviour
    {
        /// <summary>
        /// Template for every text piece; its font, size and style also drive width measurement.
        /// </summary>
        [SerializeField]
        Text textPrefab;
        RectTransform rectTransform;
        FlowLayoutGroup2 flowLayout;
        /// <summary>
        /// Pool state is static and shared by every instance; each count mirrors the length of its
        /// list.
        /// </summary>
        private static int NewLineCacheCount = 0;
        private static List<GameObject> NewLineCache = new List<GameObject>();
        private static int TextItemCacheCount = 0;
        private static List<GameObject> TextChache = new List<GameObject>();
        /// <summary>
        /// Parent for pooled objects; while it is null, Clear destroys pieces instead of pooling
        /// them.
        /// </summary>
        private static Transform PoolTransform = null;
        private static Action<GameObject> BackPoolCallback = null;
        /// <summary>
        /// Only forgets pooled references; the cached objects themselves are not destroyed here.
        /// </summary>
        public static void ClearPool()
        {
            PoolTransform = null;
            BackPoolCallback = null;
            NewLineCacheCount = 0;
            NewLineCache.Clear();
            TextItemCacheCount = 0;
            TextChache.Clear();
        }

        public static void SetPool(Transform poolTransform, Action<GameObject> backPoolCallback)
        {
            PoolTransform = poolTransform;
            BackPoolCallback = backPoolCallback;
        }
        /// <summary>
        /// Sorts by object name: "RichTextItem" and "RichTextNewLine" are each cached up to 30,
        /// deactivated and reparented under the pool, and extras are destroyed. Any other object
        /// goes to BackPoolCallback, or is destroyed when none is set. The list is emptied
        /// afterwards.
        /// </summary>
        private static void PushPool(List<GameObject> childrens)
        {
            if (null == PoolTransform || null == childrens)
            {
                return;
            }
            foreach (GameObject go in childrens)
            {
                if (go.name == "RichTextItem")
                {
                    if (TextItemCacheCount < 30)
                    {
                        TextItemCacheCount++;
                        TextChache.Add(go);
                        go.SetActive(false);
                        go.transform.SetParent(PoolTransform, false);
                    }
                    else
                    {
                        UnityEngine.GameObject.Destroy(go);
                    }

                }
                else if (go.name == "RichTextNewLine")
                {
                    if (NewLineCacheCount < 30)
                    {
                        NewLineCacheCount++;
                        NewLineCache.Add(go);
                        go.SetActive(false);
                        go.transform.SetParent(PoolTransform, false);
                    }
                    else
                    {
                        UnityEngine.GameObject.Destroy(go);
                    }

                }
                else if (null != BackPoolCallback)
                {
                    BackPoolCallback(go);
                }
                else
                {
                    UnityEngine.GameObject.Destroy(go);
                }
            }
            childrens.Clear();
        }

        /// <summary>
        /// Takes the most recently pooled object of that type and reactivates it; returns null when
        /// that cache is empty or the type is unknown, so callers create a new one.
        /// </summary>
        private static GameObject PopPool(string type)
        {
            GameObject go = null;
            if (type == "RichTextItem" && TextItemCacheCount > 0)
            {
                TextItemCacheCount--;
                go = TextChache[TextItemCacheCount];
                go.SetActive(true);
                go.transform.SetLocalPosition(0, 0, 0);
                TextChache.RemoveAt(TextItemCacheCount);
            }
            else if (type == "RichTextNewLine" && NewLineCacheCount > 0)
            {
                NewLineCacheCount--;
                go = NewLineCache[NewLineCacheCount];
                go.SetActive(true);
                go.transform.SetLocalPosition(0, 0, 0);
                NewLineCache.RemoveAt(NewLineCacheCount);
            }
            return go;
        }

        /// <summary>
        /// Objects this instance added and still owns, in insertion order.
        /// </summary>
        List<GameObject> childrens = new List<GameObject>();

        /// <summary>
        /// Without a pool, each object is detached before Destroy because Unity destroys at the end
        /// of the frame, and the layout would otherwise still count it. Both row widths are reset
        /// so the next content starts on an empty row.
        /// </summary>
        public void Clear()
        {
            if (null != PoolTransform)
            {
                PushPool(childrens);
            }
            else
            {
                foreach (GameObject go in childrens)
                {
                    go.transform.SetParent(null, false);
                    UnityEngine.GameObject.Destroy(go);
                }
                childrens.Clear();
            }
            if (flowLayout == null)
            {
                flowLayout = GetComponent<FlowLayoutGroup2>();
            }
            flowLayout.LastRowWidth = 0;
            lastRowWidth = 0;
        }

        public void AddText(string text)
        {
            if (rectTransform == null)
            {
                rectTransform = GetComponent<RectTransform>();
            }
            if (flowLayout == null)
            {
                flowLayout = GetComponent<FlowLayoutGroup2>();
            }
            // Glyphs must be requested into the font texture before GetCharacterInfo can report
            // their advances.
            Font textFont = textPrefab.font;
            textFont.RequestCharactersInTexture(text, textPrefab.fontSize, textPrefab.fontStyle);
            float rowMaxWidth = flowLayout.WorkingRowWidth;
            StringBuilder stringBuilder = new StringBuilder();
            int width = 0;
            // destText holds the body of the last opening tag and previousToken its name before
            // any '='; only the latest tag is tracked.
            string destText = string.Empty;
            string previousToken = string.Empty;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                // A '<' counts as a tag only when a '>' follows later; otherwise it is measured as
                // a normal character.
                if (ch == '<' && text.IndexOf('>', i + 1) >= 0)
                {
                    if (i + 1 < text.Length && text[i + 1] != '/')
                    {
                        int endIndex = text.IndexOf('>', i + 1);
                        if (endIndex >= 0)
                        {
                            destText = text.Substring(i + 1, endIndex - i - 1);
                        }
                        int equalIndex = destText.IndexOf('=');
                        if (equalIndex >= 0)
                        {
                            previousToken = destText.Substring(0, equalIndex);
                        }
                        else
                        {
                            previousToken = destText;
                        }
                        stringBuilder.Append('<');
                        stringBuilder.Append(destText);
                        stringBuilder.Append('>');
                        i = endIndex;
                        continue;
                    }
                    else if (i + 1 < text.Length && text[i + 1] == '/')
                    {
                        // A closing tag is copied through and ends the tracked tag, so later cuts
                        // add no extra close or reopen.
                        int endIndex = text.IndexOf('>', i + 1);
                        if (endIndex >= 0)
                        {
                            destText = text.Substring(i + 2, endIndex - i - 2);
                        }
                        stringBuilder.Append("</");
                        stringBuilder.Append(destText);
                        stringBuilder.Append('>');
                        destText = string.Empty;
                        previousToken = string.Empty;
                        i = endIndex;
                        continue;
                    }
                }
                // Example: "<b>ab\ncd</b>" yields "<b>ab</b>", a new-line spacer, then
                // "<b>cd</b>".
                if (ch == '\n')
                {
                    if (!string.IsNullOrEmpty(previousToken))
                    {
                        stringBuilder.Append("</");
                        stringBuilder.Append(previousToken);
                        stringBuilder.Append(">");
                    }
                    AddTextObject(stringBuilder.ToString(), width);
                    AddNewLine();
                    stringBuilder = new StringBuilder();
                    width = 0;
                    if (!string.IsNullOrEmpty(destText))
                    {
                        stringBuilder.Append("<");
                        stringBuilder.Append(destText);
                        stringBuilder.Append(">");
                    }
                    continue;
                }
                CharacterInfo info;
                // When the lookup fails, info stays default, so the character is appended with
                // zero advance.
                if (!textFont.GetCharacterInfo(ch, out info, textPrefab.fontSize, textPrefab.fontStyle))
                {
                    Debug.LogWarningFormat("Can not get character info: {0}, {1}", ch, textFont.fontNames);
                }
                float remainWidth = rowMaxWidth - lastRowWidth;
                // A row filled exactly counts as finished, so measuring restarts against a full
                // row.
                if (Mathf.Approximately(remainWidth, 0))
                {
                    remainWidth = rowMaxWidth;
                    lastRowWidth = 0;
                }
                // Example: rowMaxWidth 100 with lastRowWidth 60 leaves 40 for 12-wide glyphs.
                // Three glyphs make 36 and the fourth would reach 48, so a 36-wide piece is
                // emitted and the fourth glyph starts the next piece.
                if (width + info.advance >= remainWidth)
                {
                    if (!string.IsNullOrEmpty(previousToken))
                    {
                        stringBuilder.Append("</");
                        stringBuilder.Append(previousToken);
                        stringBuilder.Append(">");
                    }
                    AddTextObject(stringBuilder.ToString(), width);
                    // Reset after AddTextObject raised the estimate, so the remaining text is
                    // measured against a whole new row.
                    lastRowWidth = 0;
                    stringBuilder = new StringBuilder();
                    width = 0;
                    if (!string.IsNullOrEmpty(destText))
                    {
                        stringBuilder.Append("<");
                        stringBuilder.Append(destText);
                        stringBuilder.Append(">");
                    }
                }
                stringBuilder.Append(ch);
                width += info.advance;
            }
            // Emits the final piece; an empty builder or zero width produces nothing.
            if (stringBuilder.Length > 0)
            {
                AddTextObject(stringBuilder.ToString(), width);
            }
        }

        public void AddObject(GameObject go)
        {
            if (rectTransform == null)
            {
                rectTransform = GetComponent<RectTransform>();
            }
            if (flowLayout == null)
            {
                flowLayout = GetComponent<FlowLayoutGroup2>();
            }
            go.transform.SetParent(flowLayout.transform, false);
            // Width is the larger of sizeDelta.x and, when a Text child exists, that label
            // measured with 10 extra units.
            float showWidth = go.gameObject.GetComponent<RectTransform>().sizeDelta.x;
            Text childText = go.GetComponentInChildren<Text>();
            if (childText != null)
            {
                float width = GetTextBtnWidth(childText, 10);
                showWidth = Mathf.Max(showWidth, width);
            }
            // Only objects with positive width advance the row estimate and are recorded, so only
            // those are handled by Clear.
            if (showWidth > 0)
            {
                UpdateRowLastWidth(showWidth);
                childrens.Add(go);
            }
        }

        /// <summary>
        /// Inserts an invisible spacer whose preferred width fills the rest of the row, so anything
        /// added after it wraps to the next row.
        /// </summary>
        public void AddNewLine()
        {
            if (rectTransform == null)
            {
                rectTransform = GetComponent<RectTransform>();
            }
            if (flowLayout == null)
            {
                flowLayout = GetComponent<FlowLayoutGroup2>();
            }
            float rowMaxWidth = flowLayout.WorkingRowWidth;
            // The running estimate, which counts pieces added since the last layout pass.
            float lastWidth = lastRowWidth;
            // Subtracting 0.001 keeps the spacer inside the row, since the flow layout wraps only
            // when the width is exceeded; for example, working width 200 with a 150 row gives
            // 49.999.
            float width = rowMaxWidth - lastWidth - 0.001f;
            width = Mathf.Max(width, 0);
            GameObject newLineObject = PopPool("RichTextNewLine");
            if (null == newLineObject)
            {
                newLineObject = new GameObject("RichTextNewLine", typeof(RectTransform));
            }
            LayoutElement layoutElement = newLineObject.GetOrAddComponent<LayoutElement>();
            layoutElement.preferredWidth = width;
            newLineObject.transform.SetParent(flowLayout.transform, false);
            childrens.Add(newLineObject);
            lastRowWidth = 0;
        }

        private void AddTextObject(string text, float width)
        {
            if (string.IsNullOrEmpty(text)) { return; }
            if (width <= 0) { return; }
            GameObject go = PopPool("RichTextItem");
            Text t = null;
            if (null != go)
            {
                t = go.GetComponent<Text>();
            }

            // A pooled piece is reset from the prefab's size, font, style, colour and material; a new
            // piece is named "RichTextItem" so PushPool recognizes it later.
            if (null == t)
            {
                t = GameObject.Instantiate<Text>(textPrefab, this.transform, false);
                t.name = "RichTextItem";
                go = t.gameObject;
            }
            else
            {
                t.rectTransform.sizeDelta = textPrefab.rectTransform.sizeDelta;
                t.fontSize = textPrefab.fontSize;
                t.alignment = textPrefab.alignment;
                t.font = textPrefab.font;
                t.fontStyle = textPrefab.fontStyle;
                t.color = textPrefab.color;
                t.material = textPrefab.material;
            }
            t.text = text;
            // Overflow on both axes stops the Text from wrapping or clipping itself; wrapping
            // comes from cutting pieces.
            t.horizontalOverflow = HorizontalWrapMode.Overflow;
            t.verticalOverflow = VerticalWrapMode.Overflow;
            t.transform.SetParent(flowLayout.transform, false);
            childrens.Add(go);
            UpdateRowLastWidth(width);
        }

        /// <summary>
        /// Sums the glyph advances of the label, skipping tag markup and starting from off_x as
        /// padding.
        /// </summary>
        private float GetTextBtnWidth(Text textPre, float off_x = 0)
        {
            Font textFont = textPre.font;
            string text = textPre.text;
            textFont.RequestCharactersInTexture(text, textPre.fontSize, textPre.fontStyle);
            float width = off_x;

            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (ch == '<' && text.IndexOf('>', i + 1) >= 0)
                {
                    if (i + 1 < text.Length && text[i + 1] != '/')
                    {
                        int endIndex = text.IndexOf('>', i + 1);
                        i = endIndex;
                        continue;
                    }
                    else if (i + 1 < text.Length && text[i + 1] == '/')
                    {
                        int endIndex = text.IndexOf('>', i + 1);
                        i = endIndex;
                        continue;
                    }
                }
                CharacterInfo info;
                if (!textFont.GetCharacterInfo(ch, out info, textPre.fontSize, textPre.fontStyle))
                {
                    UnityEngine.Debug.LogWarningFormat("Can not get character info: {0}, {1}", ch, textFont.fontNames);
                }

                width = width + info.advance;
            }
            return width;
        }
        /// <summary>
        /// Estimated width already used in the current row, including spacing after each item.
        /// </summary>
        float lastRowWidth;
        /// <summary>
        /// Example: working width 100, spacing.x 5, estimate 80 and a 30-wide item give 115, which
        /// exceeds the row, so the item is taken to start a new row and the estimate becomes 30.
        /// </summary>
        private void UpdateRowLastWidth(float width)
        {
            if (flowLayout)
            {
                this.lastRowWidth += width + flowLayout.Spacing.x;
                if (lastRowWidth > flowLayout.WorkingRowWidth)
                {
                    lastRowWidth = width;
                }
            }
        }

        private void UpdateLayout()
        {
            if (flowLayout)
            {
            }
        }
    }
}
