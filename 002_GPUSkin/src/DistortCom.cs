/*
 * Holds a material on a component whose enable and disable hooks are empty, and lists that
 * component under SrpFeatures/DistortCom through an empty settings class.
 */
using System;
using UnityEngine;
using SrpEngine.Components.Control;

public class DistortCom : MonoBehaviour
{
    public Material material;

    void OnEnable()
    {
        
    }

    void OnDisable()
    {

    }
}

[Serializable]
[SrpFeaturesComponentMenu("SrpFeatures/DistortCom", typeof(DistortCom))]
public class SrpDistortComSetting : SrpFeaturesComponent
{
}
