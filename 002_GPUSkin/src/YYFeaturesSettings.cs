/*
 * Defines the per-feature setting types and an asset that holds one of each. FeaturesName provides
 * the string keys, and YYFeaturesSettings registers each field under its key through the base
 * class's AddFeatureSetting. Several settings add render-target sizes, which default to Size50.
 */
using System;
using SrpEngine;
using UnityEngine;

public class FeaturesName
{
    /// <summary>
    /// These are static fields rather than const or readonly. Assigning one at runtime changes the
    /// key used by every later registration that reads it.
    /// </summary>
    public static string HightFog = "HightFog";
    public static string SceneShadowProjector = "SceneShadowProjector";
    public static string LensFare = "LensFare";
    public static string WaterReflection = "WaterReflection";
    public static string UIReflection = "UIReflection";
    public static string VolumeLight = "VolumeLight";
    public static string SceneDistort = "SceneDistort";
    public static string UIGrab = "UIGrab";
    public static string UIBlur = "UIBlur";
}

[Serializable]
public class HightFogSetting : BaseFeatureSetting
{
}

[Serializable]
public class SceneShadowProjectorSetting : BaseFeatureSetting
{
    public RtDimensionSize rtSize = RtDimensionSize.Size50;
}

[Serializable]
public class LensFare : BaseFeatureSetting
{
}

[Serializable]
public class WaterReflectionSetting : BaseFeatureSetting
{
    /// <summary>
    /// The reflection target and the grab target are sized independently of each other.
    /// </summary>
    public RtDimensionSize reflectionSize = RtDimensionSize.Size50;
    public RtDimensionSize grabSize = RtDimensionSize.Size50;
}

[Serializable]
public class UIReflectionSetting : BaseFeatureSetting
{
    public RtDimensionSize reflectionSize = RtDimensionSize.Size50;
    public RtDimensionSize grabSize = RtDimensionSize.Size50;
}

[Serializable]
public class VolumeLightSetting : BaseFeatureSetting
{
    public RtDimensionSize rtSize = RtDimensionSize.Size50;
}

[Serializable]
public class SceneDistortSetting : BaseFeatureSetting
{
    public RtDimensionSize rtSize = RtDimensionSize.Size50;
}

[Serializable]
public class UIGrabSetting : BaseFeatureSetting
{
}

[Serializable]
public class UIBlurSetting : BaseFeatureSetting
{
}

[CreateAssetMenu(menuName = "YYender/FeaturesSettings")]
public class YYFeaturesSettings : FeaturesSettings
{
    public HightFogSetting hightFog;
    public SceneShadowProjectorSetting sceneShadowProjector;
    public LensFare lensFare;
    public WaterReflectionSetting waterReflection;
    public UIReflectionSetting uiReflection;
    public VolumeLightSetting volumeLight;
    public SceneDistortSetting sceneDistortSetting;
    public UIGrabSetting uiGrabSetting;
    public UIBlurSetting uiBlurSetting;

    /// <summary>
    /// Unity calls OnEnable on a ScriptableObject whenever it is loaded or created, so this
    /// registration runs again on every load.
    /// </summary>
    public void OnEnable()
    {
        AddFeatureSetting(FeaturesName.HightFog, this.hightFog);
        AddFeatureSetting(FeaturesName.SceneShadowProjector, this.sceneShadowProjector);
        AddFeatureSetting(FeaturesName.LensFare, this.lensFare);
        AddFeatureSetting(FeaturesName.WaterReflection, this.waterReflection);
        AddFeatureSetting(FeaturesName.UIReflection, this.uiReflection);
        AddFeatureSetting(FeaturesName.VolumeLight, this.volumeLight);
        // For this key and the two UI keys below, the key differs from the field name.
        // Registration uses the key, not the field name.
        AddFeatureSetting(FeaturesName.SceneDistort, this.sceneDistortSetting);
        AddFeatureSetting(FeaturesName.UIGrab, this.uiGrabSetting);
        AddFeatureSetting(FeaturesName.UIBlur, this.uiBlurSetting);
    }
}
