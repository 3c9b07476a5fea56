/*
 * Adds a drop shadow under the glyphs of the EmojiText on the same object, leaving emoji quads
 * unshadowed. ModifyMesh expands the mesh to a triangle stream of six vertices per quad. For each
 * non-emoji vertex it appends an untouched copy at the end and turns the original slot into the
 * offset, tinted shadow, so shadows draw first and sit under the text. Emoji quads are found from
 * the quad indices EmojiText.GetEmojiIndex returns. The EmojiText reference is taken in Start, and
 * until then vertices pass through unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EmojiTextSpace
{
    /// <summary>
    /// Adds a shadow to a label that follows the label's text.
    /// </summary>
    [RequireComponent(typeof(EmojiText))]
    public class EmojiTextShadow : BaseMeshEffect
    {
        [SerializeField]
        private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

        [SerializeField]
        private Vector2 m_EffectDistance = new Vector2(1f, -1f);

        [SerializeField]
        private bool m_UseGraphicAlpha = true;

        protected EmojiTextShadow()
        {
            
        }
        EmojiText emojiText;
        protected override void Start()
        {
            base.Start();
            emojiText = this.GetComponent<EmojiText>();
        }
        /// <summary>
        /// Color for the effect
        /// </summary>
        public Color effectColor
        {
            get { return m_EffectColor; }
            set
            {
                m_EffectColor = value;
                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        /// <summary>
        /// How far is the shadow from the graphic.
        /// </summary>
        public Vector2 effectDistance
        {
            get { return m_EffectDistance; }
            set
            {
                // Each axis is clamped to ±600 before comparing, so an out-of-range value may
                // equal the stored one and cause no rebuild.
                if (value.x > 600)
                    value.x = 600;
                if (value.x < -600)
                    value.x = -600;
                if (value.y > 600)
                    value.y = 600;
                if (value.y < -600)
                    value.y = -600;

                if (m_EffectDistance == value)
                    return;

                m_EffectDistance = value;

                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        /// <summary>
        /// Should the shadow inherit the alpha from the graphic?
        /// </summary>
        public bool useGraphicAlpha
        {
            get { return m_UseGraphicAlpha; }
            set
            {
                m_UseGraphicAlpha = value;
                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        private HashSet<int> emojiIndexHash = new HashSet<int>();
        protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            if(null==emojiText)
                return;
            var emojiIndex = emojiText.GetEmojiIndex();
            emojiIndexHash.Clear();
            for(int i=0;i<emojiIndex.Length;++i)
            {
                var index = emojiIndex[i];
                emojiIndexHash.Add(index);
            }
            // Reserves room for every vertex to be duplicated.
            int num = verts.Count * 2;
            if (verts.Capacity < num)
                verts.Capacity = num;

            for (int i = start; i < end; ++i)
            {
                // The triangle stream has six vertices per quad, so vertex i belongs to quad i/6.
                if(emojiIndexHash.Contains(i/6))//如果是表情就不阴影
                    continue;
                var vt = verts[i];
                // The original vertex is appended unchanged so it draws after, and over, the
                // shadow written back to slot i.
                verts.Add(vt);

                Vector3 v = vt.position;
                v.x += x;
                v.y += y;
                vt.position = v;
                var newColor = color;
                if (m_UseGraphicAlpha)
                    newColor.a = (byte)((newColor.a * verts[i].color.a) / 255);
                vt.color = newColor;
                verts[i] = vt;
            }

        }
        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            int num = verts.Count * 2;
            if (verts.Capacity < num)
                verts.Capacity = num;
             ApplyShadowZeroAlloc(verts, color, start, end, x, y);
        }
        public override void ModifyMesh(VertexHelper vh)
        {
            // An inactive effect leaves the mesh as built.
            if (!this.IsActive())
                return;
            var verts = ListPool<UIVertex>.Get();
            vh.GetUIVertexStream(verts);
            ApplyShadow(verts, effectColor, 0, verts.Count, effectDistance.x, effectDistance.y);
            // The indexed quad mesh is replaced by the triangle stream, appended originals
            // included.
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);

            ListPool<UIVertex>.Release(verts);
        }
    }
}
