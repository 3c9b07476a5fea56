/*
 * Caches the integer ids that Shader.PropertyToID returns for the culling shader property names,
 * so callers can pass ints instead of strings when setting those properties.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Culling
{
    /// <summary>
    /// Ids are computed once, when the class is first touched. The names must match the shader's
    /// property names character for character, because a mismatched name still yields a valid id
    /// that no shader reads.
    /// </summary>
    public class CullingShaderID
    {
        public static readonly int SourceTex = Shader.PropertyToID("_SourceTex");
        public static readonly int DestTex = Shader.PropertyToID("_DestTex");
        public static readonly int DepthMap = Shader.PropertyToID("_DepthMap");
        public static readonly int HizMipmapParams = Shader.PropertyToID("_HizMipmapParams");
        public static readonly int LastCameraVPMatrix = Shader.PropertyToID("_LastCameraVPMatrix");
        public static readonly int CameraVPMatrix = Shader.PropertyToID("_CameraVPMatrix");
        public static readonly int FrustumPlanes = Shader.PropertyToID("_FrustumPlanes");
        public static readonly int FrusutmBoundsMinPos = Shader.PropertyToID("_FrusutmBoundsMinPos");
        public static readonly int FrusutmBoundsMaxPos = Shader.PropertyToID("_FrusutmBoundsMaxPos");
        public static readonly int CameraParams = Shader.PropertyToID("_CameraParams"); // <near, far, nearPlaneWidthWS, nearPlaneHeightWS>
        public static readonly int CameraDir = Shader.PropertyToID("_CameraDir");// camera.transform.forward
        public static readonly int CameraPosition = Shader.PropertyToID("_CameraPosition");// camera.transform.position
        public static readonly int HizMipmap = Shader.PropertyToID("_HizMipmap");
        public static readonly int IsUseHizCulling = Shader.PropertyToID("_IsUseHizCulling");
        public static readonly int IsUseFrustumCulling = Shader.PropertyToID("_IsUseFrustumCulling");
        public static readonly int IsUseSizeCulling = Shader.PropertyToID("_IsUseSizeCulling");
        public static readonly int IsUseBackfaceCulling = Shader.PropertyToID("_IsUseBackfaceCulling");
        public static readonly int CullingSizeParams = Shader.PropertyToID("_CullingSizeParams");
        public static readonly int HizResParams = Shader.PropertyToID("_HizResParams");
    }
}
