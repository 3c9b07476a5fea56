/*
 * Caches the stencil comparison and stencil operation shader property IDs once, for reuse.
 */
using UnityEngine;
public class ActorRenderProperty
{
    public static int stencilCompID = Shader.PropertyToID("_StencilComp");
    public static int stencilOpID = Shader.PropertyToID("_StencilOp");
}
