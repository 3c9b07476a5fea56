/*
 * Defines the volume settings for screen-space ambient occlusion, plus two parameter wrappers that
 * let an enum mode and a render-target size be overridden and blended by volumes. The component
 * only carries values and reports whether it is enabled.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    [System.Serializable]
    public sealed class AmbientOcclusionModeParameter : VolumeParameter<AmbientOcclusionMode>
    {
        public AmbientOcclusionModeParameter(AmbientOcclusionMode value, bool overrideState = false) : base(value, overrideState) { }
    }

    [System.Serializable]
    public sealed class RtDimensionSizeParameter : VolumeParameter<RtDimensionSize>
    {
        public RtDimensionSizeParameter(RtDimensionSize value, bool overrideState = false) : base(value, overrideState) { }
    }


    [VolumeComponentMenu("Post-processing/AmbientOcclusion")]
    [System.Serializable]
    public class AmbientOcclusion : VolumeComponent
    {
        public BoolParameter openSSAO = new BoolParameter(false);
        public RtDimensionSizeParameter mode = new RtDimensionSizeParameter(RtDimensionSize.Full);
        public FloatParameter radius = new FloatParameter(0.25f);
        /// <summary>
        /// Slider limited to 1–12, default 4.
        /// </summary>
        public ClampedIntParameter quaility = new ClampedIntParameter(4, 1, 12);
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0.25f, 0.0f, 1.0f);
        public ColorParameter color = new ColorParameter(Color.black);

        /// <summary>
        /// Only openSSAO decides activity, so an intensity of 0 still counts as active.
        /// </summary>
        public bool IsActive()
        {
            return openSSAO.value;
        }
    }
}
