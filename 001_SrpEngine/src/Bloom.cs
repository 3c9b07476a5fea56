/*
 * Bloom volume settings read by BloomPost: brightness threshold, intensity, scatter, clamp, tint
 * and an optional lens-dirt texture.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    [Serializable, VolumeComponentMenu("Post-processing/Bloom")]
    public sealed class Bloom : VolumeComponent
    {
        public MinFloatParameter threshold = new MinFloatParameter(0.9f, 0f);
        public MinFloatParameter intensity = new MinFloatParameter(0f, 0f);
        public ClampedFloatParameter scatter = new ClampedFloatParameter(0.7f, 0f, 1f);
        public MinFloatParameter clamp = new MinFloatParameter(65472f, 0f);
        public ColorParameter tint = new ColorParameter(Color.white, false, false, true);
        public TextureParameter dirtTexture = new TextureParameter(null);
        public MinFloatParameter dirtIntensity = new MinFloatParameter(0f, 0f);

        /// <summary>
        /// Zero intensity (the default) leaves bloom off.
        /// </summary>
        public bool IsActive()
        {
            return intensity.value > 0f;
        }
    }
}
