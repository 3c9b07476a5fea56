/*
 * Shared terrain limits and names: the edit layer name, at most 16 splat layers, maximum width,
 * length and height, patch size, patch mesh LOD count and a buffer length.
 */
using UnityEngine;

namespace SrpEngine.Terrain
{
    public class TerrainCore
    {
        public static string TerrainEditLayerName = "TerrainEdit";
        
        public static readonly int MaxSplatCount = 16;

        public static readonly int MaxTerrainWidth = 1000;
        public static readonly int MaxTerrainLength = 1000;
        public static readonly int MaxTerrainHeight = 600;

        public static readonly int MaxPatchSize = 100;

        public static readonly int MaxPatchMeshLodCount = 6;

        public static readonly int PathCBufferLength = 1024;
    }


}
