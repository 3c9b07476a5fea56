/*
 * Asset that tells ShaderWarmupItem which shaders to warm and which group each warm-up material
 * belongs to; the group sets the queue position.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine.WebGL
{
    [CreateAssetMenu(menuName = "SrpEngine/ShaderWarmupSetting")]
    public class ShaderWarmupSetting : ScriptableObject
    {
        /// <summary>
        /// Shader的分组枚举
        /// </summary>
        public enum ShaderGroup
        {
            RolePhong,
            RolePbr,
            MapPhong,
            MapPbr,
            Effect,
            Other,
        }

        [System.Serializable]
        public class MaterialGroupItem
        {
            public ShaderGroup group;
            /// <summary>
            /// Must match the derived w_ material name, not the shader name.
            /// </summary>
            public string name;
        }

        public List<MaterialGroupItem> materialGroups = new List<MaterialGroupItem>();// 材质球在哪些组中


        [System.Serializable]
        public class VariantItem
        {
            public string shaderName;
            public string keywords;
            public string passName;
        }

        /// <summary>
        /// 烘焙时依次的变种列表
        /// </summary>
        public List<VariantItem> shaderVariants = new List<VariantItem>();
    }
}
