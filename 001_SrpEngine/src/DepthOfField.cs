/*
 * Defines depth-of-field volume settings: a mode, Gaussian blur start and end distances with a
 * maximum radius, focus distance, aperture, focal length, a blur factor and a kernel size. It also
 * defines wrappers that let the mode and kernel enums be overridden and blended by volumes.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    /// <summary>
    /// Parameter wrappers so the two enums can be overridden and blended per volume.
    /// </summary>
    [Serializable]
    public sealed class DepthOfFieldModeParameter : VolumeParameter<DepthOfFieldMode> { public DepthOfFieldModeParameter(DepthOfFieldMode value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable]
    public sealed class KernelSizeParameter : VolumeParameter<KernelSize> { public KernelSizeParameter(KernelSize value, bool overrideState = false) : base(value, overrideState) { } }

    [Serializable, VolumeComponentMenu("Post-processing/DepthOfField")]
    public sealed class DepthOfField : VolumeComponent
    {
        /// <summary>
        /// 景深类型
        /// </summary>
        public DepthOfFieldModeParameter mode = new DepthOfFieldModeParameter(DepthOfFieldMode.Off);

        /// <summary>
        /// 高斯模糊开始距离
        /// </summary>
        public MinFloatParameter gaussianStart = new MinFloatParameter(10f, 0f);
        /// <summary>
        /// 高斯模糊结束距离
        /// </summary>
        public MinFloatParameter gaussianEnd = new MinFloatParameter(30f, 0f);
        /// <summary>
        /// 高斯模糊最大像素
        /// </summary>
        public ClampedFloatParameter gaussianMaxRadius = new ClampedFloatParameter(1f, 0.5f, 1.5f);


        /// <summary>
        /// Focus distance cannot go below 0.1; aperture is limited to 0.05–32 and focal length to
        /// 1–300.
        /// </summary>
        public MinFloatParameter focusDistance = new MinFloatParameter(0.1f, 0.1f);
        public ClampedFloatParameter aperture = new ClampedFloatParameter(1f, 0.05f, 32f);
        public ClampedFloatParameter focalLength = new ClampedFloatParameter(1f, 1f, 300f);

        /// <summary>
        /// 控制景深差异
        /// </summary>
        public ClampedFloatParameter blurFactor = new ClampedFloatParameter(0f, 0.0f, 3f);

        /// <summary>
        /// 近距离模糊采样
        /// </summary>
        public KernelSizeParameter kernelSize = new KernelSizeParameter(KernelSize.Medium);

        public bool IsActive()
        {
            // Only the mode decides activity; any mode other than Off is active whatever the
            // distances are.
            return DepthOfFieldMode.Off != mode.value;
        }
    }
}
