/*
 * Nests a serializable volume parameter that carries an RtDimensionSize value, with its override
 * state off by default.
 */
using SrpEngine;
using UnityEngine.Rendering;

public class SrpFeaturesParameter
{
    [System.Serializable]
    public sealed class RtDimensionSizeParameter : VolumeParameter<SrpEngine.RtDimensionSize>
    {
        public RtDimensionSizeParameter(RtDimensionSize value, bool overrideState = false) : base(value, overrideState) { }
    }

}
