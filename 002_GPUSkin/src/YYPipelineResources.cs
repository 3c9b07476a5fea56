/*
 * Supplies custom rendering layer names. Entries of renderingLayerMaskNames fill the names array
 * from slot 15 onward, and all other slots stay untouched.
 */
using UnityEngine;
using SrpEngine;

[CreateAssetMenu(menuName = "YYRender/Pipeline Resources")]
public class YYPipelineResources : BasePipelineResources
{
    public string[] renderingLayerMaskNames = new string[0];

    public override void GetRenderingLayerMaskNames(string[] names)
    {
        for (var i = 15; i < names.Length; ++i)
        {
            // Example: with names of length 32 and three custom names, only slots 15, 16 and 17
            // are set.
            var customId = i - 15;

            if (customId < renderingLayerMaskNames.Length)
            {
                names[i] = renderingLayerMaskNames[customId];
            }
        }
    }
}
