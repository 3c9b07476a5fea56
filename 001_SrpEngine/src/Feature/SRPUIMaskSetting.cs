/*
 * Holds a single render-target size, defaulting to Full, as a features component listed under a
 * menu path tied to the UIMaskSetting type.
 */
using SrpEngine.Components.Control;
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Feature
{
    [SrpFeaturesComponentMenu("SrpFeatures/SRPUIMaskSetting", typeof(UIMaskSetting))]
    [System.Serializable]
    public class SRPUIMaskSetting : SrpFeaturesComponent
    {
        public RtDimensionSizeParameter rtSize = new RtDimensionSizeParameter(RtDimensionSize.Full);
    }
}
