/*
 * Declares the serializable settings component that SRPScenePlanarReflections reads each frame,
 * listed under SrpFeatures/SRPSceneReflectionSetting. Three switches gate the reflection pass, the
 * refraction grab and the depth-map request. Three size parameters set the sky reflection,
 * per-planar reflection and refraction textures, each defaulting to Percent50.
 */
using SrpEngine.Components.Control;
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Feature
{
    [SrpFeaturesComponentMenu("SrpFeatures/SRPSceneReflectionSetting", typeof(SRPScenePlanarReflections))]
    [System.Serializable]
    public class SRPSceneReflectionSetting : SrpFeaturesComponent
    {
        [Tooltip("是否反射物体，将对标记为Reflection的物体进行反射处理，并得到_ReflectionTexture")]
        public BoolParameter useReflectionTex;
        [Tooltip("是否开启折射, 开启后将提供折射专用_RefractionTexture")]
        public BoolParameter useRefractionTex;
        [Tooltip("是否开启水的深度, 开启后将提供深度专_CameraDepthTexture")]
        public BoolParameter useDepthTex;

        [Tooltip("反射天空部分RT大小，为了性能应尽可能小")]
        public RtDimensionSizeParameter skyReflectionRtSize = new RtDimensionSizeParameter(RtDimensionSize.Percent50);
        [Tooltip("反射RT大小，为了性能应尽可能小")]
        public RtDimensionSizeParameter reflectionRtSize = new RtDimensionSizeParameter(RtDimensionSize.Percent50);
        [Tooltip("当开启折射后，会启用抓屏处理，为了性能应尽可能小")]
        public RtDimensionSizeParameter refractionRtSize = new RtDimensionSizeParameter(RtDimensionSize.Percent50);

    }
}
