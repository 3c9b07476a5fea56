/*
 * Shared meshes and layer masks for passes that draw without scene geometry.
 */
using UnityEngine;

namespace SrpEngine
{
    public static class RenderingUtils
    {
        static Mesh s_FullscreenMesh;

        /// <summary>
        /// A quad already in clip space (-1..1), meant to be drawn with identity view and
        /// projection matrices.
        /// </summary>
        public static Mesh fullscreenMesh
        {
            get
            {
                if (null != s_FullscreenMesh)
                {
                    return s_FullscreenMesh;
                }
                s_FullscreenMesh = new Mesh { name = "Fullscreen Quad" };
                s_FullscreenMesh.vertices = new[] { new Vector3(-1, -1, 0), new Vector3(-1, 1, 0), new Vector3(1, -1, 0), new Vector3(1, 1, 0) };
                s_FullscreenMesh.uv = new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 0), new Vector2(1, 1) };
                s_FullscreenMesh.triangles = new[] { 0, 1, 2, 2, 1, 3 };
                return s_FullscreenMesh;
            }
        }
    }

    public class CaldadexLayerMask
    {
        /// <summary>
        /// Rendering-layer bits the pipeline's own draws filter by.
        /// </summary>
        public enum RenderLayer : uint
        {
            OpaqueObject = RenderingLayerMask.Default,
        }
    }
}
