/*
 * A concrete pipeline resources asset holding references, grouped into serializable blocks, to
 * default and feature materials, to post-processing, builtin and terrain shaders, and to the
 * rendering layer mask names. It derives from BasePipelineResources but overrides none of its
 * getters, so those base defaults still return null.
 */
using UnityEngine;

namespace SrpEngine
{
    [CreateAssetMenu(menuName = "SrpEngine/Pipeline Resources")]
    public class PipelineResources : BasePipelineResources
    {
        public DefaultMaterials defaultMaterials;
        public FeatureMaterials featureMaterials;
        public PostShaders postShaders;
        public BuiltinShaders builtinShaders;
        public TerrainShaders terrainShaders;
        /// <summary>
        /// Starts as an empty array rather than null, so reading its Length works before any names
        /// are assigned.
        /// </summary>
        public string[] renderingLayerMaskNames = new string[0];

        [System.Serializable]
        public sealed class BuiltinShaders
        {
            public Shader pbrLit;
            public Shader phongLit;
            public Shader blit;
            public Shader blendBlit;
            public Shader finalBlit;
            public Shader copyDepth;
            public ComputeShader copyDepthCS;
        }

        [System.Serializable]
        public sealed class DefaultMaterials
        {
            public Material pbrLit;
            public Material phongLit;
            public Material particle;
            public Material terrainPbrLit;
            public Material uiDefault;
        }

        [System.Serializable]
        public sealed class FeatureMaterials
        {
            public Material blur;
            public Material lensFlare;
            public Material ssao;
            public Material bloom;
        }

        [System.Serializable]
        public sealed class PostShaders
        {
            public Shader bloom;
            public Shader depthOfField;
            public Shader colorLut;
            /// <summary>
            /// UberPost turns this shader into a shared material through TryGetSharedMaterial for
            /// its combined pass.
            /// </summary>
            public Shader uber;
            public Shader ambientOcclusion;
        }

        [System.Serializable]
        public sealed class TerrainShaders
        {
            public Shader grass;
        }
    }
}
