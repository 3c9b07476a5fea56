/*
 * Empty serializable feature component, registered under a menu path and tied to
 * SrpUnderWaterFeature.
 */
using SrpEngine.Components.Control;
using SrpEngine.Terrain;
using System;

[Serializable]
[SrpFeaturesComponentMenu("SrpFeatures/SrpUnderWaterSetting" , typeof(SrpUnderWaterFeature))]
public class SrpUnderWaterSetting : SrpFeaturesComponent
{

}
