/*
 * Serializable records for scene LOD and lightmaps. SceneLODInfo ties a key and level to a screen
 * size and a bundle, asset and sub-asset name. LightMapInfo ties a level to a lightmap index and a
 * scale-offset vector.
 */
using System;
using UnityEngine;

namespace SrpEngine.LOD
{
    [Serializable]
    public struct SceneLightMapInfo
    {
        public LightMapInfo[] lightMapInfos;
    }

    [Serializable]
    public struct SceneLODInfo
    {
        public int key;
        public int level;
        public float screenSize;
        public string bundleName;
        public string assetName;
        public string subAssetName;
    }

    [Serializable]
    public struct LightMapTexture
    {
        public Texture2D[] lightmapColors;
    }

    [Serializable]
    public struct LightMapInfo
    {
        public int level;
        public int lightMapIndex;
        public Vector4 lightmapScaleOffset;
    }

    [Serializable]
    public struct LodScaleInLightMaps
    {
        public float[] scales;
    }
}
