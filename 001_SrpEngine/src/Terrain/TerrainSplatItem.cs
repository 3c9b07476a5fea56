/*
 * Serializable settings for one terrain splat layer: albedo and normal textures, a UV vector
 * defaulting to (1,1,0,0), normal scale, roughness and mask-map values.
 */
using UnityEngine;

namespace SrpEngine.Terrain
{
    /// <summary>
    /// 地形Splat类信息
    /// 带Mask的类型来自于Unity自带地形系统的
    /// </summary>
    [System.Serializable]
    public class TerrainSplatItem
    {
        public Texture2D splatTexture;
        public Texture2D normalMap;

        public Vector4 splatUV = new Vector4(1,1,0,0);
        public float normalScale = 1;
        public float roughness = 1;
        //使用maskmap时才有效
        public float height;
        public Texture2D maskMap;
        public float metallic;
    }
}
