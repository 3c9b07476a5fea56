/*
 * Central table of shader property IDs and keyword names for the terrain code. Each ID is computed
 * once with Shader.PropertyToID during type initialization, so callers pass ints to Set calls
 * instead of strings. Each string must match its shader declaration exactly, including case, and
 * several strings differ from their field names. TerrainKeyword holds the keyword strings that
 * command buffers enable and disable.
 */
using UnityEngine;

namespace SrpEngine.Terrain
{
    //ShaderID统一管理
    public class TerrainShaderID
    {
        //debug
        public static readonly int DebugInfo = Shader.PropertyToID("terrain_DebugInfo");
        /// <summary>
        /// DebugInfo above names the append buffer that TerrainDebug.AddCSDebug binds to each
        /// kernel it instruments.
        /// </summary>
        public static readonly int CameraPos = Shader.PropertyToID("terrain_CameraPos");

        //stream compressing
        public static readonly int ObjectToWorldArray = Shader.PropertyToID("terrain_ObjectToWorldArray");
        public static readonly int ObjectToWorldRWTex = Shader.PropertyToID("terrain_ObjectToWorldRWTex");
        public static readonly int ObjectToWorldArraySize = Shader.PropertyToID("terrain_ObjectToWorldArraySize");
        public static readonly int ObjectToWorldIndicesRWTex = Shader.PropertyToID("terrain_ObjectToWorldIndicesRWTex");
        public static readonly int ObjectToWorldIndexOffset = Shader.PropertyToID("terrain_ObjectToWorldIndexOffset");
        public static readonly int BufferWithArgs = Shader.PropertyToID("terrain_BufferWithArgs");


        //Terrain Effects
        public static readonly int TouchCount = Shader.PropertyToID("terrainEffect_TouchCount");
        /// <summary>
        /// TerrainDetailTouchEffect sets TouchCount as a global float and TouchPosition as a global
        /// Vector4 array of length MaxCount.
        /// </summary>
        public static readonly int TouchPosition = Shader.PropertyToID("terrainEffect_TouchPositions");


        //Patch
        //bake
        public static readonly int PatchUseBakeInfo = Shader.PropertyToID("terrain_PatchUseBakeInfo");
        public static readonly int PatchBakeInfoArray = Shader.PropertyToID("terrain_PatchBakeInfoArray");


        //calc patch lod
        public static readonly int PatchsPosOSArraySize = Shader.PropertyToID("terrain_PatchsPosOSArraySize");
        public static readonly int PatchsLodLevelRWTex = Shader.PropertyToID("terrain_PatchsLodLevelRWTex");
        public static readonly int PatchBatchCount = Shader.PropertyToID("terrain_PatchBatchCount");
        public static readonly int PatchMaxLodCount = Shader.PropertyToID("terrain_PatchMaxLodCount");
        public static readonly int PatchLodSettingArray = Shader.PropertyToID("terrain_PatchLodSettingArray");

        public static readonly int PatchIdsRWTex = Shader.PropertyToID("terrain_PatchIdsRWTex");
        public static readonly int PatchIdOffset = Shader.PropertyToID("terrain_PatchIdOffset");

        //mesh
        public static readonly int TerrainPos = Shader.PropertyToID("terrain_TerrainPos");
        public static readonly int TerrainSize = Shader.PropertyToID("terrain_TerrainSize");
        public static readonly int PatchSize = Shader.PropertyToID("terrain_PatchSize");
        /// <summary>
        /// Shaders must declare terrain_HeightmapResoulution with exactly this spelling.
        /// </summary>
        public static readonly int HeightmapResoulution = Shader.PropertyToID("terrain_HeightmapResoulution");
        public static readonly int Heights = Shader.PropertyToID("terrain_Heights");

        public static readonly int HeightmapTexture = Shader.PropertyToID("terrain_HeightmapTexture");
        public static readonly int NormalmapTexture = Shader.PropertyToID("terrain_NormalmapTexture");

        /// <summary>
        /// Unlike most entries, these four names carry no terrain_ prefix, so the shader must
        /// declare _PatchMatrix, PatchsPosOSArrayPerDraw, PatchsLodLevelArrayPerDraw and
        /// PatchIdsPerDraw exactly as written.
        /// </summary>
        public static readonly int PatchMatrix = Shader.PropertyToID("_PatchMatrix");
        public static readonly int PatchsPosOSArrayPerDraw = Shader.PropertyToID("PatchsPosOSArrayPerDraw");
        public static readonly int PatchsLodLevelArrayPerDraw = Shader.PropertyToID("PatchsLodLevelArrayPerDraw");
        public static readonly int PatchIdsPerDraw = Shader.PropertyToID("PatchIdsPerDraw");

        //Detail
        public static readonly int DetailCulling = Shader.PropertyToID("terrain_DetailCulling");

        public static readonly int DetailLodParams = Shader.PropertyToID("terrain_DetailLodParams");

        /// <summary>
        /// The shader-side name is terrain_DtailMulDensity, which is spelled differently from the
        /// field; renaming either side alone breaks the binding.
        /// </summary>
        public static readonly int DetailMulDensity = Shader.PropertyToID("terrain_DtailMulDensity");
        public static readonly int DetailOwnTilesBornIndices = Shader.PropertyToID("terrain_DetailOwnTilesBornIndices");
        public static readonly int DetailOwnTilesPositions = Shader.PropertyToID("terrain_DetailOwnTilesPositions");

        public static readonly int DetailOwnTilesCounters = Shader.PropertyToID("terrain_DetailOwnTilesCounters");
        public static readonly int DetailLodVisibleCounters = Shader.PropertyToID("terrain_DetailLodVisibleCounters");
        public static readonly int DetailBoundsExtents = Shader.PropertyToID("terrain_DetailBoundsExtents");

        /// <summary>
        /// The field DetailMaxLodCount binds to terrain_DetailLodCount, while its patch counterpart
        /// PatchMaxLodCount binds to terrain_PatchMaxLodCount.
        /// </summary>
        public static readonly int DetailMaxLodCount = Shader.PropertyToID("terrain_DetailLodCount");
        public static readonly int DetailBatchCount = Shader.PropertyToID("terrain_DetailBatchCount");
        public static readonly int DetailOwnTilesCountersSize = Shader.PropertyToID("terrain_DetailOwnTilesCountersSize");

        public static readonly int DetailDebugCounter = Shader.PropertyToID("terrain_DetailDebugCounter");
        public static readonly int DetailGroups = Shader.PropertyToID("terrain_DetailGroups");

        //splat
        public static readonly int SplatControl = Shader.PropertyToID("terrain_SplatControl");
        public static readonly int SplatID = Shader.PropertyToID("terrain_SplatID");
        public static readonly int Transition = Shader.PropertyToID("terrain_Transition");
        public static readonly int SplatTexture2DArray = Shader.PropertyToID("terrain_SplatTexture2DArray");
        public static readonly int NormalMap2DArray = Shader.PropertyToID("terrain_NormalMap2DArray");
        public static readonly int MaskMap2DArray = Shader.PropertyToID("terrain_MaskMap2DArray");
        public static readonly int TerrainSplatInfoArray = Shader.PropertyToID("terrain_TerrainSplatInfoArray");
        public static readonly int MaskTexture = Shader.PropertyToID("terrain_MaskTexture");

        //caustics
        public static readonly int CausticsTexture = Shader.PropertyToID("terrain_CausticsTexture");
        /// <summary>
        /// The lowercase causticsFlow differs in case from the other names, and property names are
        /// case-sensitive.
        /// </summary>
        public static readonly int CausticsFlow = Shader.PropertyToID("terrain_causticsFlow");

    }

    /// <summary>
    /// Plain strings rather than IDs; TerrainDetailTouchEffect enables or disables
    /// ENABLE_TERRAIN_EFFECT_TOUCH each time it applies.
    /// </summary>
    public class TerrainKeyword
    {
        public static readonly string KEYWORD_ENABLE_TERRAIN_EFFECT_TOUCH = "ENABLE_TERRAIN_EFFECT_TOUCH";
        public static readonly string KEYWORD_ENABLE_TERRAIN_CBUFFER = "ENABLE_TERRAIN_CBUFFER";
        public static readonly string KEYWORD_ENABLE_TERRAIN_MASK = "ENABLE_TERRAIN_MASK";
    }
}
