/*
 * An empty serializable feature component whose menu attribute pairs it with the ToolParamsSetting
 * type.
 */
using SrpEngine;
using SrpEngine.Components.Control;
using UnityEngine;
using UnityEngine.Rendering;

[System.Serializable]
[SrpFeaturesComponentMenu("SrpFeatures/SrpToolParamsSetting", typeof(ToolParamsSetting))]
public class SrpToolParamsSetting : SrpFeaturesComponent
{

}
