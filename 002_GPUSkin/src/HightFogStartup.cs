/*
 * While enabled, registers two HightFog features with the shared Features instance for main
 * cameras, one before the blur pass and one after it. Each feature is built from its own material.
 */
using UnityEngine;
using SrpEngine;

public class HightFogStartup : MonoBehaviour
{
    HightFog hightFog1;
    HightFog hightFog2;

    public Material material1;
    public Material material2;

    void Awake()
    {
        // The features are created in Awake so that OnEnable, which runs after it, registers
        // non-null instances.
        hightFog1 = new HightFog(material1);
        hightFog2 = new HightFog(material2);
    }

    void OnEnable()
    {
        Features.Instance.AddFeature(hightFog1, CameraTagFlag.Main, PassEvent.BeforeBlur, FeaturesName.HightFog);
        Features.Instance.AddFeature(hightFog2, CameraTagFlag.Main, PassEvent.AfterBlur, FeaturesName.HightFog);
    }

    void OnDisable()
    {
        // The same instances registered in OnEnable are removed here, so enable and disable cycles
        // stay paired.
        Features.Instance.RemoveFeature(hightFog1);
        Features.Instance.RemoveFeature(hightFog2);
    }
}
