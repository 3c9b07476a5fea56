// Stand-in for Unity's uGUI graphics (Graphic, MaskableGraphic, Image, RawImage, Text, FontData, FontUpdateTracker,
// VertexHelper, UIVertex, mesh effects, the canvas update step) and the members the project's modified uGUI adds:
// only the members this project calls. No pixels: graphics keep what they are given; SetLayoutDirty runs the
// registered layout callbacks.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [Serializable]
    public partial struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector4 uv0, uv1, uv2, uv3;
    }

    // Fork type: a vertex with only position, colour and uv0.
    public partial struct SimpleUIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;
    }
}

namespace UnityEngine.UI
{
    public enum CanvasUpdate { Prelayout = 0, Layout = 1, PostLayout = 2, PreRender = 3, LatePreRender = 4 }
    public partial interface IMeshModifier { void ModifyMesh(VertexHelper verts); }
    public partial interface IMaterialModifier { Material GetModifiedMaterial(Material baseMaterial); }

    [RequireComponent(typeof(RectTransform))]
    public abstract partial class Graphic : UIBehaviour
    {
        static Material s_DefaultUI;
        public static Material defaultGraphicMaterial => s_DefaultUI ??= new Material(Shader.Find("UI/Default"));

        protected Material m_Material;
        Color m_Color = Color.white;
        UnityAction m_OnDirtyLayout;
        internal bool m_VertsDirty, m_ForceRenderingOff;

        public virtual Color color { get => m_Color; set { if (m_Color == value) return; m_Color = value; SetVerticesDirty(); } }
        public virtual bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas => GetComponentInParent<Canvas>();
        public virtual Material defaultMaterial => defaultGraphicMaterial;
        public virtual Material material { get => m_Material != null ? m_Material : defaultMaterial; set { if (m_Material == value) return; m_Material = value; SetMaterialDirty(); } }

        // Fork member: stops drawing without disabling, like Renderer.forceRenderingOff.
        public void SetIsForceRenderingOff(bool value) => m_ForceRenderingOff = value;

        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        /// <summary>
        /// Only runs the registered callbacks; Unity's Graphic also marks the rect for rebuild with
        /// LayoutRebuilder.MarkLayoutForRebuild.
        /// </summary>
        public virtual void SetLayoutDirty() { if (IsActive()) m_OnDirtyLayout?.Invoke(); }
        /// <summary>
        /// Only sets the flag, so nothing rebuilds until Rebuild(CanvasUpdate.PreRender) is called;
        /// Unity also registers the graphic with CanvasUpdateRegistry.
        /// </summary>
        public virtual void SetVerticesDirty() { if (IsActive()) m_VertsDirty = true; }
        /// <summary>
        /// Does nothing here; Unity marks the material dirty and queues a graphic rebuild.
        /// </summary>
        public virtual void SetMaterialDirty() { }
        public void RegisterDirtyLayoutCallback(UnityAction action) => m_OnDirtyLayout += action;
        public void UnregisterDirtyLayoutCallback(UnityAction action) => m_OnDirtyLayout -= action;

        protected override void OnEnable() { base.OnEnable(); SetAllDirty(); }

        // No pixels: a plain graphic adds no geometry; subclasses and mesh effects fill vh.
        protected virtual void OnPopulateMesh(VertexHelper vh) => vh.Clear();
        // The canvas update step: PreRender builds a dirty graphic's mesh (OnPopulateMesh, then the mesh modifiers on
        // its GameObject); the mesh itself is not kept.
        public virtual void Rebuild(CanvasUpdate update)
        {
            if (update != CanvasUpdate.PreRender || !m_VertsDirty) return;
            m_VertsDirty = false;
            var vh = new VertexHelper();
            OnPopulateMesh(vh);
            foreach (var m in GetComponents<IMeshModifier>()) m.ModifyMesh(vh);
        }
        /// <summary>
        /// Returns the point unchanged; Unity snaps it to pixels when the canvas is pixel-perfect.
        /// </summary>
        public Vector2 PixelAdjustPoint(Vector2 point) => point;
        public virtual void SetNativeSize() { }

        // False when a CanvasGroup on the way up blocks raycasts.
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            // Only CanvasGroups are consulted here; Unity's Graphic.Raycast also asks
            // ICanvasRaycastFilter components such as masks and stops climbing at a group with
            // ignoreParentGroups.
            if (!isActiveAndEnabled) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && !g.blocksRaycasts) return false;
            }
            return true;
        }
    }

    public abstract partial class MaskableGraphic : Graphic { }

    public partial class Image : MaskableGraphic, ILayoutElement
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }

        Sprite m_Sprite;
        public Sprite sprite { get => m_Sprite; set { if (m_Sprite == value) return; m_Sprite = value; SetAllDirty(); } }

        public override void SetNativeSize()
        {
            var s = m_Sprite;
            if (s == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            // Uses the sprite's pixel size as is; Unity divides it by the image's pixelsPerUnit.
            rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
            SetAllDirty();
        }

        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth => 0f;
        /// <summary>
        /// Raw sprite pixels for every image type; Unity divides by pixelsPerUnit and, for sliced
        /// or tiled images, reports the sprite's border size instead.
        /// </summary>
        public virtual float preferredWidth => m_Sprite != null ? m_Sprite.rect.width : 0f;
        public virtual float minHeight => 0f;
        public virtual float preferredHeight => m_Sprite != null ? m_Sprite.rect.height : 0f;
        public virtual int layoutPriority => 0;
    }

    public partial class RawImage : MaskableGraphic
    {
        Texture m_Texture;
        public Texture texture { get => m_Texture; set { if (m_Texture == value) return; m_Texture = value; SetVerticesDirty(); SetMaterialDirty(); } }

        public override void SetNativeSize()
        {
            if (m_Texture == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            // Takes the whole texture size; Unity scales it by the RawImage's uvRect size.
            rectTransform.sizeDelta = new Vector2(m_Texture.width, m_Texture.height);
            SetAllDirty();
        }
    }

    [Serializable]
    public partial class FontData
    {
        public static Font defaultFont;
        public static FontData defaultFontData => new FontData { font = defaultFont, fontSize = 14, lineSpacing = 1f, richText = true, alignment = TextAnchor.UpperLeft };
        public Font font;
        public int fontSize = 14;
        public FontStyle fontStyle;
        public bool bestFit;
        public TextAnchor alignment;
        public bool richText = true;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
        public float lineSpacing = 1f;
    }

    public partial class Text : MaskableGraphic, ILayoutElement
    {
        protected FontData m_FontData = FontData.defaultFontData;
        [SerializeField] protected string m_Text = string.Empty;
        TextGenerator m_TextCache, m_TextCacheForLayout;
        protected bool m_DisableFontTextureRebuiltCallback;

        public TextGenerator cachedTextGenerator => m_TextCache ??= new TextGenerator();
        public TextGenerator cachedTextGeneratorForLayout => m_TextCacheForLayout ??= new TextGenerator();

        public virtual string text
        {
            get => m_Text;
            set
            {
                if (string.IsNullOrEmpty(value)) { if (string.IsNullOrEmpty(m_Text)) return; m_Text = ""; SetVerticesDirty(); }
                else if (m_Text != value) { m_Text = value; SetVerticesDirty(); SetLayoutDirty(); }
            }
        }
        public Font font
        {
            get => m_FontData.font;
            set { if (m_FontData.font == value) return; if (isActiveAndEnabled) FontUpdateTracker.UntrackText(this); m_FontData.font = value; if (isActiveAndEnabled) FontUpdateTracker.TrackText(this); SetAllDirty(); }
        }
        /// <summary>
        /// These setters dirty the graphic even when the value is unchanged; Unity's setters return
        /// early on an equal value.
        /// </summary>
        public int fontSize { get => m_FontData.fontSize; set { m_FontData.fontSize = value; SetAllDirty(); } }
        public FontStyle fontStyle { get => m_FontData.fontStyle; set { m_FontData.fontStyle = value; SetAllDirty(); } }
        public TextAnchor alignment { get => m_FontData.alignment; set { m_FontData.alignment = value; SetAllDirty(); } }
        public float lineSpacing { get => m_FontData.lineSpacing; set { m_FontData.lineSpacing = value; SetAllDirty(); } }
        public bool supportRichText { get => m_FontData.richText; set { m_FontData.richText = value; SetAllDirty(); } }
        public bool resizeTextForBestFit { get => m_FontData.bestFit; set { m_FontData.bestFit = value; SetAllDirty(); } }
        public HorizontalWrapMode horizontalOverflow { get => m_FontData.horizontalOverflow; set { m_FontData.horizontalOverflow = value; SetAllDirty(); } }
        public VerticalWrapMode verticalOverflow { get => m_FontData.verticalOverflow; set { m_FontData.verticalOverflow = value; SetAllDirty(); } }

        /// <summary>
        /// Always the canvas scale factor (1 when there is no canvas or it is not positive); for a
        /// non-dynamic font Unity returns the font's own size divided by fontSize instead.
        /// </summary>
        public float pixelsPerUnit { get { var c = canvas; return c != null && c.scaleFactor > 0f ? c.scaleFactor : 1f; } }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            var s = new TextGenerationSettings();
            s.generationExtents = extents;
            s.font = font;
            s.fontSize = fontSize;
            s.fontStyle = fontStyle;
            s.textAnchor = alignment;
            s.lineSpacing = lineSpacing;
            s.richText = supportRichText;
            s.color = color;
            s.pivot = rectTransform.pivot;
            s.scaleFactor = pixelsPerUnit;
            s.resizeTextForBestFit = resizeTextForBestFit;
            s.horizontalOverflow = horizontalOverflow;
            s.verticalOverflow = verticalOverflow;
            return s;
        }

        // Fork member: fills the text from packed prefab data; stand-in Texts hold their text directly.
        protected void TryReadData() { }

        public void FontTextureChanged()
        {
            if (!this) { FontUpdateTracker.UntrackText(this); return; }
            // Unlike Unity, the cached text generator is not invalidated before the graphic is
            // dirtied.
            if (m_DisableFontTextureRebuiltCallback || !IsActive()) return;
            SetAllDirty();
        }

        protected override void OnEnable() { base.OnEnable(); cachedTextGenerator.Invalidate(); FontUpdateTracker.TrackText(this); }
        protected override void OnDisable() { FontUpdateTracker.UntrackText(this); base.OnDisable(); }

        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth => 0f;
        public virtual float preferredWidth => cachedTextGeneratorForLayout.GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero)) / pixelsPerUnit;
        public virtual float minHeight => 0f;
        public virtual float preferredHeight => cachedTextGeneratorForLayout.GetPreferredHeight(m_Text, GetGenerationSettings(new Vector2(rectTransform.rect.size.x, 0f))) / pixelsPerUnit;
        public virtual int layoutPriority => 0;
    }

    // Keeps the enabled Texts per font so a font change can redraw them.
    public static partial class FontUpdateTracker
    {
        static readonly Dictionary<Font, HashSet<Text>> s_Tracked = new Dictionary<Font, HashSet<Text>>();
        public static void TrackText(Text t)
        {
            if (t.font == null) return;
            if (!s_Tracked.TryGetValue(t.font, out var set)) s_Tracked[t.font] = set = new HashSet<Text>();
            set.Add(t);
        }
        public static void UntrackText(Text t)
        {
            if (t.font != null && s_Tracked.TryGetValue(t.font, out var set)) { set.Remove(t); if (set.Count == 0) s_Tracked.Remove(t.font); }
        }
        /// <summary>
        /// Runs only when called; Unity's tracker keeps this private and calls it from the
        /// Font.textureRebuilt event.
        /// </summary>
        public static void RebuildForFont(Font f)
        {
            if (f != null && s_Tracked.TryGetValue(f, out var set)) foreach (var t in new List<Text>(set)) t.FontTextureChanged();
        }
    }

    // Holds a mesh under construction: vertex streams and triangle indices.
    public partial class VertexHelper : IDisposable
    {
        readonly List<Vector3> m_Positions = new List<Vector3>();
        readonly List<Color32> m_Colors = new List<Color32>();
        readonly List<Vector4> m_Uv0S = new List<Vector4>(), m_Uv1S = new List<Vector4>(), m_Uv2S = new List<Vector4>(), m_Uv3S = new List<Vector4>();
        readonly List<Vector3> m_Normals = new List<Vector3>();
        readonly List<Vector4> m_Tangents = new List<Vector4>();
        readonly List<int> m_Indices = new List<int>();

        public IList<Vector3> positions => m_Positions;
        public int currentVertCount => m_Positions.Count;

        public void Clear()
        {
            m_Positions.Clear(); m_Colors.Clear(); m_Uv0S.Clear(); m_Uv1S.Clear(); m_Uv2S.Clear(); m_Uv3S.Clear();
            m_Normals.Clear(); m_Tangents.Clear(); m_Indices.Clear();
        }
        public void Dispose() => Clear();

        void PopulateUIVertex(ref UIVertex vertex, int i)
        {
            vertex.position = m_Positions[i]; vertex.color = m_Colors[i];
            vertex.uv0 = m_Uv0S[i]; vertex.uv1 = m_Uv1S[i]; vertex.uv2 = m_Uv2S[i]; vertex.uv3 = m_Uv3S[i];
            vertex.normal = m_Normals[i]; vertex.tangent = m_Tangents[i];
        }

        void AddVert(Vector3 position, Color32 color, Vector4 uv0, Vector4 uv1, Vector4 uv2, Vector4 uv3, Vector3 normal, Vector4 tangent)
        {
            m_Positions.Add(position); m_Colors.Add(color);
            m_Uv0S.Add(uv0); m_Uv1S.Add(uv1); m_Uv2S.Add(uv2); m_Uv3S.Add(uv3);
            m_Normals.Add(normal); m_Tangents.Add(tangent);
        }
        void AddVert(Vector3 position, Color32 color, Vector4 uv0, Vector4 uv1 = default) => AddVert(position, color, uv0, uv1, Vector4.zero, Vector4.zero, Vector3.back, new Vector4(1f, 0f, 0f, -1f));
        void AddVert(UIVertex v) => AddVert(v.position, v.color, v.uv0, v.uv1, v.uv2, v.uv3, v.normal, v.tangent);

        void AddQuad(int s) => m_Indices.AddRange(new[] { s, s + 1, s + 2, s + 2, s + 3, s });
        // Fork members: a quad taking only position, colour and uv0 (and uv1).
        public void AddUIVertexQuadPosColorUV0(UIVertex[] verts)
        {
            int start = currentVertCount;
            for (int i = 0; i < 4; i++) AddVert(verts[i].position, verts[i].color, verts[i].uv0);
            AddQuad(start);
        }
        public void AddSimpleUIVertexQuadPosColorUV01(SimpleUIVertex[] verts)
        {
            int start = currentVertCount;
            for (int i = 0; i < 4; i++) AddVert(verts[i].position, verts[i].color, verts[i].uv0);
            AddQuad(start);
        }
        public void AddUIVertexQuadPosColorUV01(UIVertex[] verts)
        {
            int start = currentVertCount;
            for (int i = 0; i < 4; i++) AddVert(verts[i].position, verts[i].color, verts[i].uv0, verts[i].uv1);
            AddQuad(start);
        }

        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            if (verts == null) return;
            int start = currentVertCount;
            foreach (var v in verts) AddVert(v);
            for (int i = 0; i < verts.Count; i++) m_Indices.Add(start + i);
        }
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (var i in m_Indices) { var v = new UIVertex(); PopulateUIVertex(ref v, i); stream.Add(v); }
        }
    }

    [ExecuteInEditMode]
    public abstract partial class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        Graphic m_Graphic;
        protected Graphic graphic => m_Graphic ??= GetComponent<Graphic>();
        protected override void OnEnable() { base.OnEnable(); if (graphic != null) graphic.SetVerticesDirty(); }
        protected override void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); base.OnDisable(); }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public partial class Shadow : BaseMeshEffect
    {
        Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        Vector2 m_EffectDistance = new Vector2(1f, -1f);
        public Color effectColor { get => m_EffectColor; set { m_EffectColor = value; if (graphic != null) graphic.SetVerticesDirty(); } }
        /// <summary>
        /// Unity clamps each component of the distance to ±600; this setter stores it as given.
        /// </summary>
        public Vector2 effectDistance { get => m_EffectDistance; set { m_EffectDistance = value; if (graphic != null) graphic.SetVerticesDirty(); } }
        /// <summary>
        /// Changing this does not dirty the vertices here, unlike Unity's setter.
        /// </summary>
        public bool useGraphicAlpha { get; set; } = true;

        // Puts a shadow copy of verts[start..end) (offset by x,y, in the effect colour) in front of the list.
        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; i++)
            {
                var v = verts[i];
                verts.Add(v);
                v.position = new Vector3(v.position.x + x, v.position.y + y, v.position.z);
                var c = color;
                if (useGraphicAlpha) c.a = (byte)(c.a * verts[i].color.a / 255);
                v.color = c;
                verts[i] = v;
            }
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            ApplyShadow(verts, effectColor, 0, verts.Count, effectDistance.x, effectDistance.y);
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }

    public partial class Outline : Shadow { }
}

