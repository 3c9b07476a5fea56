/*
 * Connects the sun and volumetric-light objects to the render pipeline. Awake registers the sun
 * with VolumLightSys and wraps each object in a feature. OnEnable adds both features for the main
 * camera before post-processing, and OnDisable removes them.
 */
using SrpEngine;
using UnityEngine;

public class VolumeLightStartup : MonoBehaviour {
    private Sun sun;
    public YYSunObject sunObject;

    private VolumLight volumLight;
    public YYVolumLightObject volumLightObject;
    

    private void Awake () {
        VolumLightSys.Instance.Init(sunObject);
        sun = new Sun(sunObject);
        volumLight = new VolumLight(volumLightObject);
    }

    void OnEnable() {
        Features.Instance.AddFeature(sun, CameraTagFlag.MainCamera, PassEvent.BeforeRenderingPostProcessing, FeaturesName.VolumeLight, true, null);
        Features.Instance.AddFeature(volumLight, CameraTagFlag.MainCamera, PassEvent.BeforeRenderingPostProcessing, FeaturesName.VolumeLight, true, null);
    }

    void OnDisable () {
        Features.Instance.RemoveFeature(sun);
        Features.Instance.RemoveFeature(volumLight);
    }

}
