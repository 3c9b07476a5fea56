/*
 * Holds cluster culling settings: the compute shaders, size culling and early-depth options, with
 * each size range given as a near and far distance plus a minimum size. Editing the asset calls
 * MarkDirty. MarkDirty sets isDirty and, when both size-culling switches are on, copies the
 * culling distances into the early-Z settings and raises the early-Z sizes to at least the culling
 * sizes.
 */
using System;
using UnityEngine;

namespace SrpEngine
{
    [CreateAssetMenu(menuName = "SrpEngine/ClusterSetting")]
    public class ClusterSetting : ScriptableObject, ISetting
    {
        [Tooltip("是否使用Cluster")]
        public bool useCluster;
        [Tooltip("用于裁剪的ComputeShader")]
        public ComputeShader cullingShader;
        [Tooltip("是否开启三角面更精细裁剪")]
        public bool useTriangleCulling;
        [Tooltip("用于三角面更精细裁剪裁剪的ComputeShader")]
        public ComputeShader triangleCullingShader;
        [Tooltip("尺寸剔除设置，将做插值处理")]
        public CullingSizeSetting cullingSize;
        [Tooltip("提前深度设置，注意如果管线已经设置了深度图获取为PreDraw，考虑到是提前需要完整深度图，则该设置不应用")]
        public EarlyZSetting earlyZ;

        [Serializable]
        public class SizeSetting
        {
            [Tooltip("Culling 处理的近裁剪距离")][Range(0, 1000)]
            public float nearDistance = 200;
            [Tooltip("从nearDistance开始, 小于此大小将被裁剪掉")][Range(0, 200)]
            public float nearSize = 25;
            [Tooltip("Culling 处理的远裁剪距离")][Range(0, 1000)]
            public float farDistance = 1000;
            [Tooltip("从farDistance开始，小于此大小则被裁剪")][Range(0, 200)]
            public float farSize = 50;
        }

        [Serializable]
        public class CullingSizeSetting
        {
            [Tooltip("是否开启尺寸裁剪")]
            public bool useSizeCulling;
            public SizeSetting sizeSetting;
        }


        [Serializable]
        public class EarlyZSetting
        {
            [Tooltip("是否开启EarlyZ，减少overdraw")]
            public bool useEarlyZ;
            [Tooltip("是否包含AplhaTest，开启后绘制Early后更耗时，但深度测试效率可能更高")]
            public bool includeAlphaTest;

            [Tooltip("是否开启尺寸裁剪")]
            public bool useSizeCulling;
            [Tooltip("是否尺寸裁剪设置，特别注意尺寸将强制大于CullingSize里的设置（因为目前天空盒绘制是在Opaque后）")]
            public SizeSetting sizeSetting;
        }

        /// <summary>
        /// Not serialized, so it starts false when the asset loads; in this class only MarkDirty
        /// sets it.
        /// </summary>
        [NonSerialized]
        public bool isDirty;

        public void OnValidate()
        {
            MarkDirty();
        }

        public void MarkDirty()
        {
            isDirty = true;

            // Example: a culling nearSize of 25 with an early-Z nearSize of 10 leaves early-Z at
            // 25, and an early-Z value of 40 stays 40. Distances are copied outright, so both
            // ranges use the same near and far points.
            if (cullingSize.useSizeCulling && earlyZ.useSizeCulling)
            {
                earlyZ.sizeSetting.nearDistance = cullingSize.sizeSetting.nearDistance;
                earlyZ.sizeSetting.nearSize = Mathf.Max(earlyZ.sizeSetting.nearSize, cullingSize.sizeSetting.nearSize);
                earlyZ.sizeSetting.farDistance = cullingSize.sizeSetting.farDistance;
                earlyZ.sizeSetting.farSize = Mathf.Max(earlyZ.sizeSetting.farSize, cullingSize.sizeSetting.farSize);
            }
        }
    }
}
