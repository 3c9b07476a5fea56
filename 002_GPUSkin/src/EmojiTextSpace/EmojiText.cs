/*
 * Renders a UI Text in two stages: EmojiTextUtil first converts the source string into a parsed
 * string, and this code then draws that string's glyph quads. Emoji glyph quads become quads
 * mapped to atlas cells, including strips that span several cells, and clickable rectangles are
 * recorded per button index. Each instance owns a handle from EmojiTextUtil, allocated in Awake
 * and released in OnDestroy, which keys its parse results, emoji info and button lookups. Setting
 * text parses it, resizes the RectTransform from the parsed string's preferred size, and then
 * marks the mesh dirty. OnPopulateMesh lends the text generator to EmojiTextUtil for the length of
 * the build. Pointer clicks are mapped to local coordinates, hit-tested against the button
 * rectangles, and dispatched to callbacks registered by button index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LuaInterface;
using UnityEngine.Events;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace EmojiTextSpace
{
    public class EmojiText : Text, IPointerClickHandler,IPointerDownHandler,IPointerUpHandler
    {  
        /// <summary>
        /// Key for this instance's data inside EmojiTextUtil and the button builder; it is valid
        /// from Awake until OnDestroy releases it.
        /// </summary>
        private int emojiHandleID;
        //当行宽度
        [UnityEngine.SerializeField]
        private float _workingRowWidth = 200.0f;

        /// <summary>
        /// Lower bound for the measured width in CalculateRect; _workingRowWidth is the upper bound
        /// and is also passed to the parser.
        /// </summary>
        [UnityEngine.SerializeField]
        private float _minRowWidth = 20.0f;
        [UnityEngine.SerializeField]
        private LineMode _lineMode = LineMode.Under;
        [UnityEngine.SerializeField]
        private float _lineScale = 0.5f;
        /// <summary>
        /// _iconScale, _bigIconScale and _longIconScale reach the parser only through ParseText, so
        /// a change affects the parsed layout on the next parse.
        /// </summary>
        [UnityEngine.SerializeField]
        private float _iconScale = 1;
        [UnityEngine.SerializeField]
        private float _bigIconScale = 1;
        /// <summary>
        /// Per-axis growth factor for the click area of each button rectangle; 1 keeps the drawn
        /// size.
        /// </summary>
        [UnityEngine.SerializeField]
        private Vector2 _buttonScale = Vector2.one;
        /// <summary>
        /// Added to the measured width and height in CalculateRect.
        /// </summary>
        [UnityEngine.SerializeField]
        private Vector2 _padding = Vector2.zero;
        [UnityEngine.SerializeField]
        private float _lineOffset = 0;
        [UnityEngine.SerializeField]
        private float _longIconScale = 1;
        [UnityEngine.SerializeField]
        private bool _autoPadding = false;
        [UnityEngine.SerializeField]
        private bool _autoPaddingLineSpacing = false;
        [UnityEngine.SerializeField]
        private float _lineSpacingOffset = 0;
        /// <summary>
        /// When set, CalculateRect measures height with size tags stripped and without the extra
        /// unit.
        /// </summary>
        [UnityEngine.SerializeField]
        private bool _notChangeHeight = false;
        /// <summary>
        /// Vertical shift added to every text and emoji vertex, but only in builds that contain at
        /// least one emoji quad and have no pixel-snapping offset.
        /// </summary>
        [UnityEngine.SerializeField]
        private float _textOffect = 0;
		[UnityEngine.SerializeField]
		private float _textOffect_line = 0;
        /// <summary>
        /// Reset by OnPopulateMesh on each non-snapped build to whether the mesh contains any emoji
        /// quad.
        /// </summary>
        private bool is_textOffect=false;
	
        /// <summary>
        /// Click callbacks keyed by button index; AddClickListener replaces any existing entry for
        /// the same index.
        /// </summary>
        private Dictionary<int, Action<float, float>> callBackDir = new Dictionary<int, Action<float, float>>();
        private EmojiTextButtonBuilder buttonBuilder = new EmojiTextButtonBuilder();


        /// <summary>
        /// Parser output, used for every measurement and mesh build, while m_Text keeps the source
        /// string.
        /// </summary>
        private string emojiText;//解析后的字符串
        
        /// <summary>
        /// Measures the parsed string rather than m_Text, so layout sees the same string the mesh
        /// is built from.
        /// </summary>
        public override float preferredWidth
        {
            get
            {
                // Returns 0 until Text has a layout generator.
                if(null==cachedTextGeneratorForLayout)
                    return 0;
                        return cachedTextGeneratorForLayout.GetPreferredWidth(emojiText, GetGenerationSettings(rectTransform.rect.size)) / pixelsPerUnit;
            }
        }

        public override float preferredHeight
        {

            get { if (null == cachedTextGeneratorForLayout)
                    return 0;
                return cachedTextGeneratorForLayout.GetPreferredHeight(emojiText, GetGenerationSettings(rectTransform.rect.size)) / pixelsPerUnit; }
        }

	
        public LineMode lineMode
        {
            get { return _lineMode; }
            set
            {
                if (_lineMode != value)
                {
                    _lineMode = value;
                    SetVerticesDirty();
                }
             
            }
        }

        public static bool drawRect = false;
        public float lineScale
        {
            get { return _lineScale; }
            set
            {
                if (_lineScale != value)
                {
                    _lineScale = value;
                    SetVerticesDirty();
                }
        
            }
        }

	 /// <summary>
	  /// 下划线高度
	 /// </summary>
	   public float lineOffset
        {
            get { return _lineOffset; }
            set
            {
                if (_lineOffset != value)
                {
                    _lineOffset = value;
                    SetVerticesDirty();
                }
                
            }
        }
        public float IconScale
        {
            get { return _iconScale; }
            set
            {
                if (_iconScale != value)
                {
                    // Negative scales are stored as 0.
                    _iconScale = Mathf.Max(value, 0);
                    SetVerticesDirty();
                }
              
            }
        }
        public float BigIconScale
        {
            get { return _bigIconScale; }
            set
            {
                if (_bigIconScale != value)
                {
                    _bigIconScale = Mathf.Max(value, 0);
                    SetVerticesDirty();
                }
               
            }
        }
        public float LongIconScale
        {
            get { return _longIconScale; }
            set
            {
                if (_longIconScale != value)
                {
                    _longIconScale = Mathf.Max(value, 0);
                    SetVerticesDirty();
                }
                
            }
        }

            /// <summary>
    /// 文字整体偏移
    /// </summary>
        public float TextOffect
        {
            get { return _textOffect; }
            set
            {
                if (_textOffect != value)
                {
                    // Negative offsets are stored as 0, so the shift can only move vertices toward
                    // positive y.
                    _textOffect = Mathf.Max(value, 0);
                    SetVerticesDirty();
                }

            }
        }

        public float TextOffect_line
        {
            get { return _textOffect_line; }
            set
            {
                if (_textOffect_line != value)
                {
                    _textOffect_line = Mathf.Max(value, 0);

                }

            }
        }
		
		//设置被点击表情图片放大
        public Vector2 ButtonScale
        {
            get { return this._buttonScale; }
            set { this._buttonScale = value; }
        }

        public Vector2 Padding
        {
            get { return this._padding; }
            set
            {
                if (value != this._padding)
                {
                    this._padding = value;
                    // Padding feeds straight into the RectTransform size, so the rect is resized
                    // immediately.
                    this.CalculateRect();
                }
            }
        }
        public bool AutoPadding
        {
            get
            {
                return this._autoPadding;
            }
            set
            {
                if (value != this._autoPadding)
                {
                    this._autoPadding = value;
                    this.CalculateRect();
                }
            }
        }

        public bool NotChangeHeight
        {
            get { return _notChangeHeight; }
            set
            {
                if(value!=this._notChangeHeight)
                {
                    _notChangeHeight = value;
                    this.CalculateRect();
                }
            }
        }
        public bool Is_textOffect
        {
            get
            {
                return is_textOffect;
            }
            set
            {
                if (value != this.is_textOffect) {
                    this.is_textOffect = value;
                }
            }
        }

        public static void BuildEmojiLookUp(string emojiContent)
        {
            EmojiTextUtil.BuildEmojiLookUp(emojiContent);
        }
        /// <summary>
        /// 文本信息
        /// </summary>
        public override string text
        {
            get
            {
                return m_Text;
            }
            set
            {
                this.TryReadData();
                // A null or empty value always reparses and resizes, even when the text is already
                // empty, but does not mark layout dirty; a non-empty value does work only when it
                // differs.
                if (String.IsNullOrEmpty(value))
                {
                    m_Text = "";
                    this.ParseText();
                    this.CalculateRect();
                    this.SetVerticesDirty();
                }
                else if (m_Text != value)
                {
                    m_Text = value;
                    // Parsing must come before CalculateRect because the rect is measured from the
                    // parsed string.
                    this.ParseText();
                    this.CalculateRect();
                    this.SetVerticesDirty();
                    this.SetLayoutDirty();
                }

            }
        }
        /// <summary>
        /// 最大行宽
        /// </summary>
        public float workingRowWidth
        {
            get { return _workingRowWidth; }
            set { _workingRowWidth = value; }
        }
         /// <summary>
        /// 最小行宽
        /// <summary>
        public float minRowWidth
        {
            get { return _minRowWidth; }
        }
        /// <summary>
        /// 清空文本
        /// </summary>
        public void Clear()
        {
            // Resets strings, button rectangles and callbacks without marking the graphic dirty,
            // so the current mesh stays until the next rebuild.
            this.m_Text = string.Empty;
            this.emojiText = string.Empty;
            buttonBuilder.Clear();
            callBackDir.Clear();
        }
        public float GetFirstLineHeight()
        {
            return 0;
     
        }
        /// <summary>
        /// 获得rect大小
        /// </summary>
        /// <returns></returns>
        public Vector2 GetRectSize()
        {
            return this.rectTransform.rect.size;
        }

        public void AddClickListener(Action<float, float> action, int index)
        {
            // The index is the button index the button builder reports on a hit, not a character
            // position.
            callBackDir[index] = action;
        }
        public void RemoveClickListener(int index)
        {
            if (callBackDir.ContainsKey(index))
            {
                callBackDir.Remove(index);
            }
        }
        /// <summary>
        /// 获得emojiIndex
        /// </summary>
        /// <returns></returns>
        [NoToLua]
        public int[] GetEmojiIndex()
        {
            return EmojiTextUtil.GetEmojiIndex(emojiHandleID);
        }

  
        protected override void Awake()//初始化界面
        {
            // Order matters: the handle must exist and be given to the button builder before
            // ParseText uses it, and ParseText must run before CalculateRect measures its output.
            base.Awake();
            EmojiTexts.AddEmojiText(this);
            emojiHandleID = EmojiTextUtil.AllocEmojiTextHandle();
            buttonBuilder.SetEmojiHandleID(emojiHandleID, this);
            this.ParseText();
            this.CalculateRect();
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            // While enabled, any layout invalidation re-fits the rect to the parsed text.
            this.RegisterDirtyLayoutCallback(OnLayoutDirty);
        }
        protected override void OnDisable()
        {
            this.UnregisterDirtyLayoutCallback(OnLayoutDirty);
            base.OnDisable();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            EmojiTextUtil.ReleaseEmojiTextHandle(emojiHandleID);
            // After the handle is released, the builder's text reference is dropped and this
            // instance's strings, rectangles and callbacks are cleared.
            buttonBuilder.SetEmojiHandleID(emojiHandleID, null);
            this.Clear();
           
            EmojiTexts.RemoveEmojiText(this);
        }
        
        [NoToLua]
        public void OnLayoutDirty()
        {
            this.CalculateRect();
        }
        [NoToLua]
        public void ForceSetAllDirty()
        {
            // Reparses with the current scales and font size, then rebuilds the mesh and layout
            // and re-fits the rect.
            this.ParseText();
            SetVerticesDirty();
            this.SetLayoutDirty();
            this.CalculateRect();
        }
        private void CalculateRect()
        {
            var paddingX = this.Padding.x;
            var paddingY = this.Padding.y;
            var sizeNow = this.rectTransform.rect.size;
            // Worked example: a preferred width of 250 with min 20 and max 200 clamps to 200,
            // becomes 201 after the increment, and with padding.x 10 gives a rect width of 211.
            float width = this.cachedTextGeneratorForLayout.GetPreferredWidth(emojiText, this.GetGenerationSettings(sizeNow)) / this.pixelsPerUnit;
            width = Mathf.Clamp(width, _minRowWidth, _workingRowWidth);
            width++;
            bool sizeChange = false;//是否改变大小
            if (sizeNow.x != (width + paddingX))
            {
                sizeNow.x = width + paddingX;
                sizeChange=true;

            }
            // Height is measured with sizeNow already holding the new width, so wrapping follows
            // the fitted width.
            float height = 0;
            if (!_notChangeHeight)
            {
                height = this.cachedTextGeneratorForLayout.GetPreferredHeight
                     (emojiText, this.GetGenerationSettings(sizeNow)) / this.pixelsPerUnit;

                height++;
            }
            else{
                // Strips <size=N> and </size> tags so the height follows the base font size rather
                // than any resized runs.
                var dest = Regex.Replace(emojiText, "</size>", "");
                dest = Regex.Replace(dest, @"<size=\d+>", "");
                height = cachedTextGeneratorForLayout.GetPreferredHeight(dest, GetGenerationSettings(sizeNow)) / pixelsPerUnit;
            }
            if (sizeNow.y != (height + paddingY))
            {
                sizeNow.y = height + paddingY;
                sizeChange=true;
            }
            // sizeDelta is written only when a dimension differs from the current rect size.
            if (sizeChange)
            {
                rectTransform.sizeDelta = sizeNow;
            }

        }
        private void ParseText()
        {
            EmojiTextSetting setting;
            setting = default(EmojiTextSetting);
            setting.fontSize = base.fontSize;
            setting.emojiScale = _iconScale;
            setting.bigEmojiScale = _bigIconScale;
            setting.longEmojiScale = _longIconScale;
            setting.workingRowWidth = _workingRowWidth;
            setting.text = this;
            // m_Text is passed by reference, so the parser may change the source string as well as
            // return the parsed one.
            emojiText = EmojiTextUtil.ParseText(ref m_Text, setting, emojiHandleID);
            // The shared emoji texture is requested only for active instances that actually
            // contain emoji.
            if (isActiveAndEnabled && HasEmoji())
            {
                EmojiTexts.TryLoadEmojiTexture();
            }
        }
        public bool HasEmoji()
        {
            return EmojiTextUtil.HasEmoji(emojiHandleID);
        }
        private void TryAddButtonRect(Vector3 topLeft, Vector3 bottomRight, int vertIndex)
        {
            buttonBuilder.AddButtonRect(vertIndex, topLeft, bottomRight);
        }
        /// <summary>
        /// Scratch quad shared by all instances; each quad is fully written before it is pushed.
        /// </summary>
        private static UIVertex[] s_TempVerts = new UIVertex[4];
        /// <summary>
        /// Marker UV written to uv1 of vertices whose quad EmojiTextUtil flags as flashing.
        /// </summary>
        static Vector2 flashUV = new Vector2(-1, -1);
        private void TryAddFlash(int vertIndex)
        {
            // There are four vertices per glyph quad, so vertex 13 belongs to quad 3; only the
            // scratch slot of the current vertex is marked, so this runs for each vertex before
            // the quad is pushed.
            int emojiIndex = vertIndex / 4;
            if (EmojiTextUtil.IsFlash(emojiHandleID, emojiIndex))
            {
                s_TempVerts[vertIndex % 4].uv1 = flashUV;
            }
        }
        private bool IsClickButton(Vector2 pressPosition, out int index)
        {
            index = -1;
            if (null == canvas)
            {
                return false;
            }

            // Converts the screen point into the rect's local space through the canvas camera, the
            // same space the button rectangles are stored in.
            UnityEngine.RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, pressPosition, canvas.worldCamera, out pressPosition);
            return buttonBuilder.IsClickButton(pressPosition, _buttonScale, out index);
        }
        private void OnClick(PointerEventData eventData)
        {
            Vector2 pressPosition = eventData.pressPosition;
            int index;
            if (IsClickButton(pressPosition, out index))
            {
                ButtonClick(index, pressPosition);
            }
        }
        private void ButtonClick(int index, Vector2 pressPosition)
        {
            Action<float, float> callBack;
            if (this.callBackDir.TryGetValue(index, out callBack))
            {
                if (null != callBack)
                {
                    try
                    {
                        callBack(pressPosition.x, pressPosition.y);
                    }
                    catch (Exception ex)
                    {
                        // Callback failures are logged by message and do not propagate into the
                        // event system.
                        UnityEngine.Debug.LogError(ex.Message);
                    }
                }
            }
        }
        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            if (this.font == null)
            {
                return;
            }

            // Button rectangles are rebuilt from scratch on every mesh population.
            buttonBuilder.Clear();

            // We don't care if we the font Texture changes while we are doing our Update.
            // The end result of cachedTextGenerator will be valid for this instance.
            // Otherwise we can get issues like Case 619238.
            m_DisableFontTextureRebuiltCallback = true;

            Vector2 extents = rectTransform.rect.size;
            var settings = GetGenerationSettings(extents);
            // Generates from the parsed string at the current rect size.
            cachedTextGenerator.PopulateWithErrors(emojiText, settings, gameObject);
            // Apply the offset to the vertices
            List<UIVertex> verts = ListPool<UIVertex>.Get();
            cachedTextGenerator.GetVertices(verts);
           

            float unitsPerPixel = 1 / pixelsPerUnit;
            int vertCount = verts.Count;
            if (vertCount <= 0)
            {
                toFill.Clear();
                m_DisableFontTextureRebuiltCallback = false;
                ListPool<UIVertex>.Release(verts);
                return;
            }

            // Pixel snapping: the snapped position of the first vertex minus its raw position
            // gives one shift that is applied to the whole mesh.
            Vector2 roundingOffset = new Vector2(verts[0].position.x, verts[0].position.y) * unitsPerPixel;
            roundingOffset = PixelAdjustPoint(roundingOffset) - roundingOffset;//像素吸附
            toFill.Clear();
            // The generator is lent to EmojiTextUtil for this build and withdrawn at the end; if
            // the call returns false, nothing is drawn.
            if (!EmojiTextUtil.SetTextGenerator(emojiHandleID, cachedTextGenerator))
            {
                m_DisableFontTextureRebuiltCallback = false;
                ListPool<UIVertex>.Release(verts);
                return;
            }
            EmojiTextUnderLineBuilder.Clear();
            // With a nonzero snapping shift every quad is drawn as a plain glyph, with no emoji,
            // button rectangles, underlines, flash marks or text offset.
            if (roundingOffset != Vector2.zero)
            {
                for (int i = 0; i < vertCount; ++i)
                {
                    int tempVertsIndex = i % 4;
                    s_TempVerts[tempVertsIndex] = verts[i];
                    s_TempVerts[tempVertsIndex].position *= unitsPerPixel;
                    s_TempVerts[tempVertsIndex].position.x += roundingOffset.x;
                    s_TempVerts[tempVertsIndex].position.y += roundingOffset.y;
                    if (tempVertsIndex == 3)
                        toFill.AddUIVertexQuadPosColorUV01(s_TempVerts);
                }

            }
            else
            {
                // The first pass only decides whether any quad is an emoji, which switches on the
                // vertical text offset for every quad in the second pass.
                is_textOffect = false;
                for (int i = 0; i < vertCount; ++i)
                {
                    int emojiIndex = i / 4;
                    EmojiInfo emojiInfo;
                    if (EmojiTextUtil.TryGetEmojiInfo(emojiHandleID, emojiIndex, out emojiInfo))
                    {
                        is_textOffect = true;
                        break;
                    }
                }
                for (int i = 0; i < vertCount; ++i)
                {
                    // Emoji are detected only at a quad's first vertex, because a non-emoji quad
                    // is walked vertex by vertex and an emoji quad is skipped whole.
                    int emojiIndex = i / 4;
                    EmojiInfo emojiInfo;
                    if (EmojiTextUtil.TryGetEmojiInfo(emojiHandleID, emojiIndex, out emojiInfo))
                    {
                        if (emojiInfo.IsLongEmoji())
                        {
                            // A long emoji covers emojiCount consecutive glyph quads: the first
                            // quad's corners give one cell's size, and the click rect runs to the
                            // last quad's bottom-right. For example, emojiCount 3 at i 8 reads
                            // verts[18], advances i by 11 to 19, and the loop increment lands on
                            // 20, the next quad.
                            BuildLongEmoji(verts[i].position, verts[i + 2].position, toFill, emojiIndex, emojiInfo);
                            TryAddButtonRect(verts[i].position, verts[i + 2 + 4 * (emojiInfo.emojiCount - 1)].position, i + 3);
                            i += 3 + 4 * (emojiInfo.emojiCount - 1);
                        }
                        else
                        {
                            // A single emoji quad is remapped to its atlas cell, and its remaining
                            // three vertices are skipped.
                            BuildEmoji(verts, i, toFill, emojiInfo, unitsPerPixel);
                            TryAddButtonRect(verts[i].position, verts[i + 2].position, i + 3);
                            i += 3;//跳过剩下的三个顶点  
                        }
                    }
                    else
                    {
                        // Plain glyph: vertices are gathered into the scratch quad and pushed on
                        // the fourth, then its button rectangle and underline are recorded from
                        // the raw pixel positions.
                        int tempVertsIndex = i % 4;
                        s_TempVerts[tempVertsIndex] = verts[i];
                        s_TempVerts[tempVertsIndex].position *= unitsPerPixel;
                        if (is_textOffect)
                        {
                            s_TempVerts[tempVertsIndex].position.y += _textOffect;
                        }
                        TryAddFlash(i);
                        if (tempVertsIndex == 3)
                        {
                            AddSimpleUIVertexQuad(toFill, s_TempVerts, emojiIndex);
                            TryAddButtonRect(verts[i - 3].position, verts[i - 1].position, i);
                            TryAddUnderLine(i, verts, toFill);
                        }

                    }

                }
            }
            // Restores the font texture callback and withdraws the generator lent above.
            m_DisableFontTextureRebuiltCallback = false;
            EmojiTextUtil.SetTextGenerator(emojiHandleID, null);
            EmojiTextUnderLineBuilder.Clear();
            ListPool<UIVertex>.Release(verts);
        }

        private void BuildEmoji(IList<UIVertex> verts, int vertIndex, VertexHelper toFill, EmojiInfo emojiInfo, float unitsPerPixel)
        {
            // The generator's top-left, top-right, bottom-right, bottom-left order is reversed
            // into slots 3 to 0, so slot 0 is the bottom-left corner and receives the cell's
            // low-x, low-y UV.
            s_TempVerts[3] = verts[vertIndex];//左上
            s_TempVerts[2] = verts[vertIndex + 1];//右上
            s_TempVerts[1] = verts[vertIndex + 2];//右下
            s_TempVerts[0] = verts[vertIndex + 3];//左下
            s_TempVerts[0].position *= unitsPerPixel;
            s_TempVerts[1].position *= unitsPerPixel;
            s_TempVerts[2].position *= unitsPerPixel;
            s_TempVerts[3].position *= unitsPerPixel;
            if (is_textOffect)
            {
                s_TempVerts[0].position.y += _textOffect;
                s_TempVerts[1].position.y += _textOffect;
                s_TempVerts[2].position.y += _textOffect;
                s_TempVerts[3].position.y += _textOffect;
            }
            //设置第三套uv0,比位置小一点，防止采样到其他列
            float min_uv = emojiInfo.size_x / 32 / 2;
            // min_uv insets each side by a 64th of the cell width; for example, size_x 0.125 gives
            // about 0.00195.
            s_TempVerts[0].uv1 = new Vector2(emojiInfo.x + min_uv, emojiInfo.y + min_uv);
            s_TempVerts[1].uv1 = new Vector2(emojiInfo.x - min_uv + emojiInfo.size_x, emojiInfo.y + min_uv);
            s_TempVerts[2].uv1 = new Vector2(emojiInfo.x - min_uv + emojiInfo.size_x, emojiInfo.y - min_uv + emojiInfo.size_y);
            s_TempVerts[3].uv1 = new Vector2(emojiInfo.x + min_uv, emojiInfo.y - min_uv + emojiInfo.size_y);
            // Without the emoji texture the quad is made fully transparent.
            if (!EmojiTexts.HasTexture)//纯色
            {
                for (int i = 0; i < 4; ++i)
                {
                    s_TempVerts[i].color = Color.clear;
                }
            }
            int emojiIndex = vertIndex / 4;//每一个表情有四个顶点
            AddSimpleUIVertexQuad(toFill, s_TempVerts, emojiIndex);


        }
        private void BuildLongEmoji(Vector3 topLeft, Vector3 bottomRight, VertexHelper toFill, int charIndex, EmojiInfo emojiInfo)
        {
            // A zero-width first cell draws nothing, and the caller still skips all of the emoji's
            // quads.
            if (bottomRight.x - topLeft.x <= 0)
            {
                return;
            }
            float unitsPerPixel = 1.0F / pixelsPerUnit;
            topLeft *= unitsPerPixel;
            bottomRight *= unitsPerPixel;
            float min_uv = emojiInfo.size_x / 32 / 2;
            float z = topLeft.z;
            float off_x = bottomRight.x - topLeft.x;
            float off_y = topLeft.y - bottomRight.y;

            Vector2 real_pos = new Vector2(topLeft.x, topLeft.y);
            float uv_x = emojiInfo.x;
            float uv_y = emojiInfo.y;
            float size_x = emojiInfo.size_x;

            // Gives atlas cells per row and the starting column; for example, size_x 0.25 gives 4
            // per row, and uv_x 0.5 starts at column 2.
            int max_count = (int)(1 / size_x);
            int offset_x = (int)(uv_x / size_x);
            int emoji_count = emojiInfo.emojiCount;
            // Each pass draws as many cells as fit in the current atlas row as one stretched quad,
            // then continues at column 0 of the next row, advancing uv_y by size_x. Continuing the
            // example, emojiCount 3 draws 2 cells from columns 2 and 3, then 1 cell from the next
            // row placed right after them.
            while (emoji_count > 0)
            {

                int count = System.Math.Min(max_count - offset_x, emoji_count);
                s_TempVerts[0].position = new Vector3(real_pos.x, real_pos.y, z);
                s_TempVerts[1].position = new Vector3(real_pos.x + off_x * count, real_pos.y, z);
                s_TempVerts[2].position = new Vector3(real_pos.x + off_x * count, real_pos.y - off_y, z);
                s_TempVerts[3].position = new Vector3(real_pos.x, real_pos.y - off_y, z);

                //设置第三套uv0,比位置小一点，防止采样到其他列
                s_TempVerts[3].uv0 = Vector2.one;
                s_TempVerts[3].uv1 = new Vector2(uv_x + min_uv, uv_y + min_uv);

                s_TempVerts[2].uv0 = Vector2.one;
                s_TempVerts[2].uv1 = new Vector2(uv_x - min_uv + count * size_x, uv_y + min_uv);

                s_TempVerts[1].uv0 = Vector2.one;
                s_TempVerts[1].uv1 = new Vector2(uv_x - min_uv + count * size_x, uv_y - min_uv + size_x);

                s_TempVerts[0].uv0 = Vector2.one;
                s_TempVerts[0].uv1 = new Vector2(uv_x + min_uv, uv_y - min_uv + size_x);

                AddSimpleUIVertexQuad(toFill, s_TempVerts, charIndex);


                emoji_count -= count;
                uv_x = 0;
                offset_x = 0;
                uv_y += size_x;
                real_pos.x = real_pos.x + off_x * count;
            }

        }
        private void TryAddUnderLine(int verIndex, IList<UIVertex> verts, VertexHelper toFill)
        {
            EmojiTextUnderLineBuilder.AddUnderLine(emojiHandleID, this, verIndex, verts, toFill);

        }
        private void AddSimpleUIVertexQuad(VertexHelper vertexHelper, UIVertex[] uiVertices, int charIndex)
        {
            vertexHelper.AddUIVertexQuadPosColorUV01(uiVertices);
        }
        #region 点击事件
        [NoToLua]
        public override bool Raycast(Vector2 sp, Camera eventCamera)
        {
            int index;
            // A hit counts only over a button rectangle, so clicks elsewhere fall through to
            // graphics behind this text.
            return base.Raycast(sp, eventCamera) && IsClickButton(sp, out index);
        }
        [NoToLua]
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Only left-button clicks trigger callbacks.
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            this.OnClick(eventData);
           
        }
       
        [NoToLua]
        public virtual void OnPointerDown(PointerEventData eventData)
        {
       
        }
        
        [NoToLua]
        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        #endregion
    }
}
