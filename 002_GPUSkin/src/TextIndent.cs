/*
 * Draws a UI Text whose first marker character, and everything after it, is pulled left to close
 * the gap between that marker and the character before it. The inherited text generator supplies
 * the mesh. Each vertex is scaled from pixels to units and, if needed, snapped so the first vertex
 * lands on a whole pixel. Vertices at or after the marker are then shifted left, and the result is
 * sent to the vertex helper one quad at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class TextIndent : Text
{
    /// <summary>
    /// Only the first occurrence counts, and a marker at the very start of the text is ignored
    /// because there is no preceding character to measure against.
    /// </summary>
    public char indentChar = '·';

    /// <summary>
    /// Holds the one quad being assembled: vertex i fills slot i &amp; 3, and the quad is flushed
    /// when slot 3 is written.
    /// </summary>
    private readonly UIVertex[] m_TempVerts = new UIVertex[4];         // pooled temp verts,just use one quad efficiently 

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

        // check indent characters and positions
        int indentIndex = text.IndexOf(indentChar);
        // Index 0 is excluded because the gap is measured against the previous character's quad,
        // whose vertex index would otherwise be -2.
        bool hasIndentCharacter = (indentIndex != -1) && (indentIndex != 0);

        // Apply the offset to the vertices
        IList<UIVertex> verts = cachedTextGenerator.verts;
        float unitsPerPixel = 1 / pixelsPerUnit;
        //Last 4 verts are always a new line... (\n)
        int vertCount = verts.Count;
        // We have no verts to process just return (case 1037923)
        if (vertCount <= 0)
        {
            toFill.Clear();
            m_DisableFontTextureRebuiltCallback = false;
            return;
        }

        Vector2 roundingOffset = new Vector2(verts[0].position.x, verts[0].position.y) * unitsPerPixel;
        // This is the distance that moves the first vertex onto a pixel boundary; when it is zero
        // the text is already aligned and the branch without the offset is used.
        roundingOffset = PixelAdjustPoint(roundingOffset) - roundingOffset;

        int startVertIndex = 0;
        int endVertIndex = 0;
        float indentValue = 0;

        if (hasIndentCharacter)
        {
            // Assumes four vertices per character before the marker. Example: a marker at index 3
            // gives startVertIndex 12 and endVertIndex 10, the third vertex of character 2's quad,
            // and indentValue is the x distance from that vertex to the marker's first vertex.
            startVertIndex = indentIndex * 4;
            endVertIndex = startVertIndex - 2;
            if (startVertIndex + 3 < vertCount)
                indentValue = verts[startVertIndex].position.x - verts[endVertIndex].position.x;
            else
                hasIndentCharacter = false;
        }

        toFill.Clear();

        if (roundingOffset != Vector2.zero)
        {
            for (int i = 0; i < vertCount; ++i)
            {
                int tempVertsIndex = i & 3;
                m_TempVerts[tempVertsIndex] = verts[i];
                m_TempVerts[tempVertsIndex].position *= unitsPerPixel;
                m_TempVerts[tempVertsIndex].position.x += roundingOffset.x;
                m_TempVerts[tempVertsIndex].position.y += roundingOffset.y;

                // add offset after indentChar
                if (hasIndentCharacter && i >= startVertIndex)
                {
                    // The marker's own four vertices move left by one gap, and every later vertex
                    // moves left by twice the gap.
                    if (i <= (startVertIndex + 3))
                    {
                        // The indentChar has 1 vertice because of small size
                        m_TempVerts[tempVertsIndex].position.x -= indentValue;
                    }
                    else
                    {
                        // The indentChar has 2 vertices and they are cut to one
                        m_TempVerts[tempVertsIndex].position.x -= indentValue * 2;
                    }
                }

                if (tempVertsIndex == 3)
                    toFill.AddUIVertexQuadPosColorUV0(m_TempVerts);
            }
        }
        else
        {
            for (int i = 0; i < vertCount; ++i)
            {
                int tempVertsIndex = i & 3;
                m_TempVerts[tempVertsIndex] = verts[i];
                m_TempVerts[tempVertsIndex].position *= unitsPerPixel;

                // add offset after indentChar
                if (hasIndentCharacter && i >= startVertIndex)
                {
                    if (i <= (startVertIndex + 3))
                    {
                        // The indentChar has 1 vertice because of small size
                        m_TempVerts[tempVertsIndex].position.x -= indentValue;
                    }
                    else
                    {
                        // The indentChar has 2 vertices and they are cut to one
                        m_TempVerts[tempVertsIndex].position.x -= indentValue * 2;
                    }
                }

                if (tempVertsIndex == 3)
                    toFill.AddUIVertexQuadPosColorUV0(m_TempVerts);
            }
        }
        m_DisableFontTextureRebuiltCallback = false;
    }
}
