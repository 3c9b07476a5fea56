using System;
using SrpEngine.Components.Control;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Feature
{
    /// <summary>
    /// 区域梯度混合相关设置
    /// </summary>
    [Serializable]
    [SrpFeaturesComponentMenu("SrpFeatures/SRPAreaGradientBlendSetting", typeof(AreaGradientBlendSetting))]
    public class SRPAreaGradientBlendSetting : SrpFeaturesComponent
    {
    }
   
    /// <summary>
    /// 区域梯度计算相关设置
    /// </summary>
    [Serializable]
    [SrpFeaturesComponentMenu("SrpFeatures/SRPAreaGradientRTSetting", typeof(AreaGradientRTSetting))]
    public class SRPAreaGradientRTSetting : SrpFeaturesComponent
    {
    }
}
