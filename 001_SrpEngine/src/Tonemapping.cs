/*
 * Defines tonemapping volume settings: a mode, six factors A–F each in 0–1, a white level in 0–20
 * and a white clip in 0–5. It also defines a wrapper so the mode enum can be overridden and
 * blended by volumes.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    /// <summary>
    /// Lets TonemappingMode be overridden and blended per volume like any other parameter.
    /// </summary>
    [Serializable]
    public sealed class TonemappingModeParameter : VolumeParameter<TonemappingMode> { public TonemappingModeParameter(TonemappingMode value, bool overrideState = false) : base(value, overrideState) { } }

    [Serializable, VolumeComponentMenu("Post-processing/Tonemapping")]
    public sealed class Tonemapping : VolumeComponent
    {
        /// <summary>
        /// Defaults to None, so a new component stays inactive until a mode is chosen.
        /// </summary>
        public TonemappingModeParameter mode = new TonemappingModeParameter(TonemappingMode.None);
        /// <summary>
        /// A值
        /// </summary>
        public ClampedFloatParameter factorA = new ClampedFloatParameter(0.2f, 0f, 1f);
        /// <summary>
        /// B值
        /// </summary>
        public ClampedFloatParameter factorB = new ClampedFloatParameter(0.29f, 0f, 1f);
        /// <summary>
        ///C值
        /// </summary>
        public ClampedFloatParameter factorC = new ClampedFloatParameter(0.24f, 0f, 1f);
        /// <summary>
        /// D值
        /// </summary>
        public ClampedFloatParameter factorD = new ClampedFloatParameter(0.272f, 0f, 1f);
        /// <summary>
        /// E值
        /// </summary>
        public ClampedFloatParameter factorE = new ClampedFloatParameter(0.02f, 0f, 1f);
        /// <summary>
        /// F值
        /// </summary>
        public ClampedFloatParameter factorF = new ClampedFloatParameter(0.3f, 0f, 1f);
        /// <summary>
        /// 白点值
        /// </summary>
        public ClampedFloatParameter whiteLevel = new ClampedFloatParameter(5.3f, 0f, 20f);
        /// <summary>
        /// 白夹值
        /// </summary>
        public ClampedFloatParameter whiteClip = new ClampedFloatParameter(1f, 0f, 5f);

        public bool IsActive()
        {
            // Only the mode is checked; the factor values never switch the effect on or off.
            return mode.value != TonemappingMode.None;
        }
    }
}
