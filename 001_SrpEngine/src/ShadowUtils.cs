/*
 * Shadow-atlas helpers for MainShadowmap: the atlas texture, the tile size that fits a number of
 * cascades, and the matrices that take world space into a tile's texture space.
 */
using UnityEngine;

namespace SrpEngine
{
    public static class ShadowUtils
    {
        public static RenderTexture GetTemporaryShadowTexture(int width, int height, int bits)
        {
            var format = SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.Shadowmap) ? RenderTextureFormat.Shadowmap : RenderTextureFormat.Depth;
            var shadowTexture = RenderTexture.GetTemporary(width, height, bits, format);
            shadowTexture.name = "_MainLightShadowmapTexture";
            shadowTexture.filterMode = FilterMode.Bilinear;
            shadowTexture.wrapMode = TextureWrapMode.Clamp;
            return shadowTexture;
        }

        /// <summary>
        /// Halves the square tile until tileCount tiles fit: 2048x2048 with 4 tiles gives 1024.
        /// </summary>
        public static int GetMaxTileResolutionInAtlas(int atlasWidth, int atlasHeight, int tileCount)
        {
            int resolution = Mathf.Min(atlasWidth, atlasHeight);
            while (resolution > 1 && (atlasWidth / resolution) * (atlasHeight / resolution) < tileCount)
            {
                resolution >>= 1;
            }
            return resolution;
        }

        /// <summary>
        /// World to shadow texture space: clip space [-1, 1] scaled and biased into [0, 1].
        /// </summary>
        public static Matrix4x4 GetShadowTransform(Matrix4x4 proj, Matrix4x4 view)
        {
            if (SystemInfo.usesReversedZBuffer)
            {
                proj.m20 = -proj.m20;
                proj.m21 = -proj.m21;
                proj.m22 = -proj.m22;
                proj.m23 = -proj.m23;
            }
            var textureScaleAndBias = Matrix4x4.identity;
            textureScaleAndBias.m00 = textureScaleAndBias.m11 = textureScaleAndBias.m22 = 0.5f;
            textureScaleAndBias.m03 = textureScaleAndBias.m13 = textureScaleAndBias.m23 = 0.5f;
            return textureScaleAndBias * proj * view;
        }

        /// <summary>
        /// Squeezes the slice's [0, 1] texture space into its tile of the atlas.
        /// </summary>
        public static void ApplySliceTransform(ShadowSliceData shadowSliceData, int atlasWidth, int atlasHeight)
        {
            var sliceTransform = Matrix4x4.identity;
            sliceTransform.m00 = (float)shadowSliceData.resolution / atlasWidth;
            sliceTransform.m11 = (float)shadowSliceData.resolution / atlasHeight;
            sliceTransform.m03 = (float)shadowSliceData.offsetX / atlasWidth;
            sliceTransform.m13 = (float)shadowSliceData.offsetY / atlasHeight;
            shadowSliceData.shadowTransform = sliceTransform * shadowSliceData.shadowTransform;
        }
    }
}
