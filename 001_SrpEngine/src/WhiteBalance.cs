/*
 * A volume component with temperature and tint, each clamped to the range -100 to 100 and
 * defaulting to 0; IsActive is true once either value differs from 0.
 */
namespace SrpEngine
{
    using System;
    using UnityEngine.Rendering;

    /// <summary>
    /// 看起来有点像白平衡
    /// </summary>
    [Serializable]
    [VolumeComponentMenu("Post-processing/White Balance")]
    public sealed class WhiteBalance : VolumeComponent
    {
        public ClampedFloatParameter temperature = new ClampedFloatParameter(0, -100, 100);
        public ClampedFloatParameter tint = new ClampedFloatParameter(0, -100, 100);

        public bool IsActive()
        {
            return temperature.value != 0 || tint.value != 0;
        }
    }
}
