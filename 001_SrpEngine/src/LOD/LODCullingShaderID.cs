/*
 * Caches Shader.PropertyToID handles for the LOD culling kernel's record count, parameter vector
 * and input and output buffers, so the culling pass binds them by integer id rather than by name.
 */
using Unity.Collections;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

namespace SrpEngine.LOD
{
    public class LODCullingShaderID
    {
        public static readonly int CullingObjectDataArraySize = Shader.PropertyToID("_CullingObjectDataArraySize");
        public static readonly int LodParams = Shader.PropertyToID("_LodParams");
        public static readonly int CullingObjectDataArray = Shader.PropertyToID("_CullingObjectDataArray");
        public static readonly int VisibleObjectDataList = Shader.PropertyToID("_VisibleObjectDataList");
    }
}
