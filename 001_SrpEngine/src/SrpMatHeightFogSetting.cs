/*
 * Empty serializable feature component, registered under a menu path and tied to SrpMatHeightFog.
 */
using SrpEngine;
using SrpEngine.Components.Control;

[System.Serializable]
[SrpFeaturesComponentMenu("SrpFeatures/SrpMatHeightFogSetting", typeof(SrpEngine.SrpMatHeightFog))]
public class SrpMatHeightFogSetting : SrpFeaturesComponent
{

}
