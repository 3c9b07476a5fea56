/*
 * Draws a UI Text from its own pooled TextGenerator instances and leaves out degenerate glyph
 * vertices while building the mesh. The hiding properties take generators lazily from a static
 * pool, and OnDisable returns them, so each enable cycle gets fresh ones. OnPopulateMesh fills the
 * generator and copies its vertices into a pooled list, dropping the trailing four. It optionally
 * snaps them to the pixel grid and emits quads through one static scratch buffer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[AddComponentMenu("UI/UGUIText", 10)]
public class UGUIText : Text, ILayoutElement
{
    /// <summary>
    /// Shared by every UGUIText; the pool is given a callback that invalidates a generator's cached
    /// result.
    /// </summary>
    internal static readonly ObjectPool<TextGenerator> s_TextGeneratorPool = new ObjectPool<TextGenerator>(l => l.Invalidate());

    /// <summary>
    /// One scratch quad shared by all instances, filled slot by slot and flushed when slot 3 is
    /// written.
    /// </summary>
    private static readonly UIVertex[] m_TempVerts = new UIVertex[4];
    private TextGenerator textCache;
    /// <summary>
    /// Declared with new, so it hides rather than overrides the base property. Only calls made
    /// through a UGUIText reference reach this pooled generator, while code typed as Text still
    /// uses the inherited one.
    /// </summary>
    public new TextGenerator cachedTextGenerator
    {
        get
        {
            return textCache ?? (textCache = s_TextGeneratorPool.Get());
        }
    }

    private TextGenerator textCacheForLayout;
    public new TextGenerator cachedTextGeneratorForLayout
    {
        get
        {
            return textCacheForLayout ?? (textCacheForLayout = s_TextGeneratorPool.Get());
        }
    }

    protected override void OnDisable()
    {
        FontUpdateTracker.UntrackText(this);
        // The fields are cleared after release so the getters take a fresh generator from the pool
        // on next use, rather than keeping one the pool may hand to another instance.
        if( textCache != null)
        {
            s_TextGeneratorPool.Release(textCache);
            textCache = null;
        }
        if (textCacheForLayout != null)
        {
            s_TextGeneratorPool.Release(textCacheForLayout);
            textCacheForLayout = null;
        }
        base.OnDisable();
    }

    /// <summary>
    /// Update the text based on input.
    /// </summary>
    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        if (font == null)
            return;

        // We don't care if we the font Texture changes while we are doing our Update.
        // The end result of cachedTextGenerator will be valid for this instance.
        // Otherwise we can get issues like Case 619238.
        m_DisableFontTextureRebuiltCallback = true;

        Vector2 extents = rectTransform.rect.size;

        var settings = GetGenerationSettings(extents);

        cachedTextGenerator.PopulateWithErrors(text, settings, gameObject);

        List<UIVertex> charList = ListPool<UIVertex>.Get();
        cachedTextGenerator.GetVertices(charList);
        // When nothing was generated, the list and the texture-rebuild flag are restored before
        // returning, and the mesh is emptied.
        if (charList.Count <= 0)
        {
            ListPool<UIVertex>.Release(charList);
            toFill.Clear();
            m_DisableFontTextureRebuiltCallback = false;
            return;
        }
        float unitsPerPixel = 1 / pixelsPerUnit;
        //Last 4 verts are always a new line... (\n)
        int vertCount = charList.Count - 4;
        Vector2 roundingOffset = new Vector2(charList[0].position.x, charList[0].position.y) * unitsPerPixel;
        roundingOffset = PixelAdjustPoint(roundingOffset) - roundingOffset;
        toFill.Clear();

        if (roundingOffset != Vector2.zero)
        {
            var lastPos = Vector3.zero;
            for (int i = 0; i < vertCount; ++i)
            {
                var vec = charList[i];
                int tempVertsIndex = i & 3;

                //if same position, skip this 
                if (tempVertsIndex == 0)
                {
                    lastPos = vec.position;
                }
                else if (lastPos == vec.position)
                {
                    continue;
                }

                m_TempVerts[tempVertsIndex] = vec;
                m_TempVerts[tempVertsIndex].position *= unitsPerPixel;
                m_TempVerts[tempVertsIndex].position.x += roundingOffset.x;
                m_TempVerts[tempVertsIndex].position.y += roundingOffset.y;
                if (tempVertsIndex == 3)
                    toFill.AddUIVertexQuadPosColorUV0(m_TempVerts);
            }
        }
        else
        {
            var lastPos = Vector3.zero;
            for (int i = 0; i < vertCount; ++i)
            {
                var vec = charList[i];
                int tempVertsIndex = i & 3;
                //if same position, skip this 
                if (tempVertsIndex == 0)
                {
                    lastPos = vec.position;
                }
                else if (lastPos == vec.position)
                {
                    continue;
                }
                m_TempVerts[tempVertsIndex] = vec;
                m_TempVerts[tempVertsIndex].position *= unitsPerPixel;
                if (tempVertsIndex == 3)
                    toFill.AddUIVertexQuadPosColorUV0(m_TempVerts);
            }
        }
        ListPool<UIVertex>.Release(charList);
        m_DisableFontTextureRebuiltCallback = false;
    }
}
