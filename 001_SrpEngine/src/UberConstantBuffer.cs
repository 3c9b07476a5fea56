/*
 * Caches the shader property IDs of the combining pass's bloom, lens-dirt, lookup and distortion
 * inputs, so the names are hashed once rather than every frame.
 */
namespace SrpEngine
{
    using UnityEngine;
    using UnityEngine.Rendering;

    /// <summary>
    /// Uber变量定义
    /// </summary>
    static class UberConstantBuffer
    {
        public static int bloomParams;
        public static int bloomTexture;
        public static int lensDirtTexture;
        public static int lensDirtParams;
        public static int lensDirtIntensity;
        public static int lutParams;
        public static int distortionParams;

        /// <summary>
        /// Must run before the IDs are used; until then every field is 0.
        /// </summary>
        public static void Initialize()
        {
            bloomParams = Shader.PropertyToID("_Bloom_Params");
            bloomTexture = Shader.PropertyToID("_Bloom_Texture");
            lensDirtTexture = Shader.PropertyToID("_LensDirt_Texture");
            lensDirtParams = Shader.PropertyToID("_LensDirt_Params");
            lensDirtIntensity = Shader.PropertyToID("_LensDirt_Intensity");
            lutParams = Shader.PropertyToID("_Lut_Params");
            distortionParams = Shader.PropertyToID("_Distortion_Params");
        }
    }
}
