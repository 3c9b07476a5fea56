/*
 * Defines a distortion volume setting with a mode, wave strength, an overall factor and waveWith,
 * plus a wrapper so the mode enum can be overridden and blended.
 */
using System;
using UnityEngine.Rendering;
using Color = UnityEngine.Color;

namespace SrpEngine
{
    [Serializable]
    public sealed class DistortionModeParameter : VolumeParameter<DistortionMode> { public DistortionModeParameter(DistortionMode value, bool overrideState = false) : base(value, overrideState) { } }

    [Serializable, VolumeComponentMenu("Post-processing/Distortion")]
    public sealed class Distortion : VolumeComponent
    {
        /// <summary>
        /// 失真类型
        /// </summary>
        public DistortionModeParameter mode = new DistortionModeParameter(DistortionMode.Off);
        public FloatParameter waveStrength = new FloatParameter(1f);
        public FloatParameter totalFactor = new FloatParameter(20);
        public FloatParameter waveWith = new FloatParameter(20);

        public bool IsActive()
        {
            // Needs both a mode other than Off and a positive waveStrength; a strength of 0 or
            // below turns the effect off.
            return mode.value != DistortionMode.Off && waveStrength.value > 0f;
        }
    }
}
