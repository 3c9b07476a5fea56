/*
 * Defines color-adjustment volume settings: exposure, an HDR color filter, a hue shift in ±180,
 * and saturation and contrast in ±100.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    [Serializable, VolumeComponentMenu("Post-processing/Color Adjustments")]
    public sealed class ColorAdjustments : VolumeComponent
    {
        public FloatParameter postExposure = new FloatParameter(0f);
        public ColorParameter colorFilter = new ColorParameter(Color.white, hdr: true, showAlpha: false, hasReset: true);
        public ClampedFloatParameter hueShift = new ClampedFloatParameter(0f, -180f, 180f);
        public ClampedFloatParameter saturation = new ClampedFloatParameter(0f, -100f, 100f);
        public ClampedFloatParameter contrast = new ClampedFloatParameter(0f, -100f, 100f);

        public bool IsActive()
        {
            // colorFilter is not checked, so a tint with every other value at 0 leaves the effect
            // inactive.
            return postExposure.value != 0.0f || contrast.value != 0.0f || hueShift.value != 0.0f || saturation.value != 0.0f;
        }
    }
}
