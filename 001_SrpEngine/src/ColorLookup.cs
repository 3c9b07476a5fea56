/*
 * Defines a user lookup texture and its blend weight, and reports the effect as active only when
 * the texture passes ValidateLUT.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    [Serializable, VolumeComponentMenu("Post-processing/Color Lookup")]
    public sealed class ColorLookup : VolumeComponent
    {
        public TextureParameter texture = new TextureParameter(null);
        public ClampedFloatParameter contribution = new ClampedFloatParameter(1f, 0f, 1f);

        public bool IsActive()
        {
            return ValidateLUT();
        }

        public bool IsTileCompatible() => true;

        public bool ValidateLUT()
        {
            if (texture.value == null)
                return false;

            // Only a height of 32 pixels is accepted; any other height, a null texture or a
            // contribution of 0 or less makes the effect inactive.
            int kLutSize = 32;
            if (texture.value.height != kLutSize)
                return false;

            if (contribution.value <= 0f)
                return false;

            return true;
        }
    }
}
