/*
 * Serializable option set for terrain patch rendering: the shader, the culling compute shader, the
 * mesh-LOD list and the mode flags, with no logic of its own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine{

    [System.Serializable]
    public class PatchSetting{

        [Tooltip("用于渲染地形的材质球")]
        public Shader shader;

        [Tooltip("用于裁剪的ComputeShader")]
        public ComputeShader cullingShader;

        [Tooltip("是否使用MeshLod，通过配置地形不同的复杂度和远近自动选一个合适的Mesh，能够有效减少地形的顶点数量")]
        public bool useMeshLod;

        /// <summary>
        /// With no initializer, patchMeshLods is null when a PatchSetting is created with new in
        /// code rather than deserialized.
        /// </summary>
        [Tooltip("控制Patch网格的LOD")]
        public List<PatchMeshLod> patchMeshLods;

        [Tooltip("是否使用ShaderLod")]
        public bool useShaderLod;

        [Tooltip("是否使用Patch的烘焙信息，注意该选项只有在移动平台上起作用，如果没有预执行【优化地形性能】操作，地形显示可能不符合预期")]
        public bool useBakeInfoInMobile;

        [Tooltip("用于开发调试的选项")]
        public PatchAnalyze analyze;

        [Tooltip("是否使用提前ZPass")]
        public bool usePreZPass;
        
        [Tooltip("是否使用GPUDriven，当平台不支持时自动切换到CPU")]
        public bool useGPUDriven = true;
    }
};
