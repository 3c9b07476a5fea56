/*
 * On enable, in edit mode too, copies the stored lightmap index onto the attached MeshRenderer. A
 * negative index leaves the renderer's own index untouched.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SceneBatchRenderer : MonoBehaviour
{
    public int lightmapIndex;

    public Vector3 centerPosition = Vector3.zero;

    private void OnEnable()
    {
        MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
        if (null != meshRenderer)
        {
            if (lightmapIndex >= 0)
            {
                meshRenderer.lightmapIndex = lightmapIndex;
            }
        }
    }
}
