// Stand-in for Unity's Font, CharacterInfo, TextGenerator and TextGenerationSettings: only the members this
// project calls. No glyphs: a character is fontSize wide (CJK and wide forms) or half of it (others);
// lines break at '\n' and, with Wrap, at the extents' width; each visible character gives one quad.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
    public enum TextAnchor { UpperLeft = 0, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

    public partial struct CharacterInfo
    {
        public int index, size;
        public FontStyle style;
        public int advance;
        public int glyphWidth, glyphHeight;
    }

    public partial class Font : Object
    {
        public string[] fontNames { get; set; } = new string[0];
        internal static int Advance(char c, int size) => c >= 0x2E80 ? size : (size + 1) / 2;
        /// <summary>
        /// Does nothing in this stub; in Unity it adds the characters to the font's texture so that
        /// GetCharacterInfo can find them.
        /// </summary>
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
        /// <summary>
        /// Always returns true in this stub; Unity returns false for a character that has not been
        /// requested into the font texture.
        /// </summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            int a = Advance(ch, size);
            info = new CharacterInfo { index = ch, size = size, style = style, advance = a, glyphWidth = a, glyphHeight = size };
            return true;
        }
    }

    public partial struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public FontStyle fontStyle;
        public TextAnchor textAnchor;
        public bool resizeTextForBestFit;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
        public Vector2 generationExtents;
        public Vector2 pivot;
    }

    public partial struct UILineInfo
    {
        public int startCharIdx;
        public int height;
        public float topY;
        public float leading;
    }

    public sealed partial class TextGenerator
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<UILineInfo> m_Lines = new List<UILineInfo>();
        float m_Width;
        string m_Last;
        TextGenerationSettings m_LastSettings;

        public IList<UIVertex> verts => m_Verts;
        public IList<UILineInfo> lines => m_Lines;

        public void Invalidate() => m_Last = null;

        /// <summary>
        /// The context object is ignored and nothing is logged, unlike Unity, which reports
        /// generation errors against it.
        /// </summary>
        public bool PopulateWithErrors(string str, TextGenerationSettings settings, GameObject context) => Populate(str, settings);

        public bool Populate(string str, TextGenerationSettings settings)
        {
            str ??= "";
            if (m_Last == str && m_LastSettings.Equals(settings)) return true;
            m_Last = str; m_LastSettings = settings;
            m_Verts.Clear(); m_Lines.Clear(); m_Width = 0f;
            int size = settings.fontSize > 0 ? settings.fontSize : 14;
            // richText, textAnchor, pivot, scaleFactor, fontStyle, resizeTextForBestFit and
            // verticalOverflow are never read. Tags therefore count as plain characters, and every
            // line starts at x 0 below y 0, whereas Unity parses tags and places lines by anchor.
            float lineH = size * (settings.lineSpacing > 0 ? settings.lineSpacing : 1f);
            bool wrap = settings.horizontalOverflow == HorizontalWrapMode.Wrap && settings.generationExtents.x > 0f;
            float x = 0f, y = 0f;
            m_Lines.Add(new UILineInfo { startCharIdx = 0, height = size, topY = 0f });
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                float a = c == '\n' ? 0f : Font.Advance(c, size);
                if (c == '\n' || (wrap && x > 0f && x + a > settings.generationExtents.x))
                {
                    y -= lineH; x = 0f;
                    m_Lines.Add(new UILineInfo { startCharIdx = c == '\n' ? i + 1 : i, height = size, topY = y, leading = lineH - size });
                    if (c == '\n') continue;
                }
                if (!char.IsWhiteSpace(c))
                {
                    var col = (Color32)settings.color;
                    m_Verts.Add(new UIVertex { position = new Vector3(x, y), color = col });
                    m_Verts.Add(new UIVertex { position = new Vector3(x + a, y), color = col });
                    m_Verts.Add(new UIVertex { position = new Vector3(x + a, y - size), color = col });
                    m_Verts.Add(new UIVertex { position = new Vector3(x, y - size), color = col });
                }
                x += a;
                m_Width = Math.Max(m_Width, x);
            }
            return true;
        }

        public void GetVertices(List<UIVertex> vertices) { vertices.Clear(); vertices.AddRange(m_Verts); }

        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            settings.horizontalOverflow = HorizontalWrapMode.Overflow;
            Populate(str, settings);
            return m_Width;
        }

        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            Populate(str, settings);
            int size = settings.fontSize > 0 ? settings.fontSize : 14;
            return string.IsNullOrEmpty(str) ? 0f : (m_Lines.Count - 1) * size * (settings.lineSpacing > 0 ? settings.lineSpacing : 1f) + size;
        }
    }
}
