/*
 * Widens letter spacing by moving each quad right by _textSpacing times its quad index, so the
 * first quad stays in place.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect
{
    public float _textSpacing = 1;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() ||vh.currentVertCount == 0)
        {
            return;
        }

        IList<Vector3> poss = vh.positions;
        for (int i = 4; i < poss.Count; ++i)
        {
            Vector3 pos = poss[i];
            // Example: vertex 9 belongs to quad 2 and moves right by 2 × _textSpacing.
            pos = pos + new Vector3(_textSpacing * (i / 4), 0, 0);
            poss[i] = pos;
        }
    }
}
