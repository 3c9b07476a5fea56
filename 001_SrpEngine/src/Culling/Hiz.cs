/*
 * Defines serializable inspector data for culling: a hiz block, a size-culling block and a frustum
 * flag. These are grouped into a CullingSetting asset that can be created from the
 * SrpEngine/CullingSetting menu. The classes only hold values.
 */
using System;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Culling
{
    [Serializable]
    public class HizSetting
    {
        public enum HizResolution
        {
            SIZE_1024_512, // 不建议太大，太大会导致性能降低，目前已验证512、256分辨率，性能比1024*2之类要好
            SIZE_512_256,
            SIZE_256_128,
        }
        [Tooltip("是否使用Hiz剔除")]
        public bool useHiz = false;
        [Tooltip("生成Hiz的各级Mipmap")]
        public ComputeShader genHizMipmapCS;
        [Tooltip("生成Hiz的各级Mipmap")]
        public Shader genHizMipmap;
        [Tooltip("是否以GPUDriven的方式获取，在支持RWTexture的手机上将会获得更好的性能")]
        public bool isGPUDriven = true;
        [Tooltip("Hiz的分辩率，越大生成hiz贴图将更耗时，但剔除更精确")]
        public HizResolution hizResolution = HizResolution.SIZE_512_256;
        [Tooltip("Hiz的Mip层，层数越多生成hiz贴图将更耗时，但剔除采样深度图时更省带宽")]
        [Range(2, 11)]
        public int maxMipmapCount = 9;
        
    }
    [Serializable]
    public class SizeSetting
    {
        [Tooltip("是否使用Size剔除")]
        public bool useSize = false;
        [Tooltip("距离摄象机最近多远处开始才裁剪，防止近处被关注的Renderer被Cull掉")]
        public float cullingNear;
        [Tooltip("屏幕占比低于N值将剔除")]
        [Range(0f, 0.2f)]
        public float screenSizeCulling = 0.01f;
    }
    [CreateAssetMenu(menuName = "SrpEngine/CullingSetting")]
    public class CullingSetting : ScriptableObject
    {
        [Tooltip("Hiz设置")]
        public HizSetting hiz;
        [Tooltip("Size剔除设置")]
        public SizeSetting sizeCulling;
        [Tooltip("是否使用视锥体剔除")]
        public bool useFrustum = true;
    }
}
