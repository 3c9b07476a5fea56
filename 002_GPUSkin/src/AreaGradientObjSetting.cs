/*
 * Lists the mesh renderers whose shared materials AreaGradientSetting fades in.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AreaGradientObjSetting : MonoBehaviour
{
    public MeshRenderer[] meshRenderers;
}
