/*
 * Creates one SRPLensFlare bound to this transform and lightData, keeps it across disables, and
 * adds it for the main camera after camera on every enable, in edit mode too.
 */
using SrpEngine;
using UnityEngine;

[ExecuteInEditMode]
public class LensFareCom : MonoBehaviour
{
    public FlareLightData lightData;

    void OnEnable()
    {
        if (flare == null)
        {
            flare = new SRPLensFlare();
            flare.SetLightData(transform, lightData);
        }
        Features.Instance.AddFeature(flare, CameraTagFlag.ONLY_MAIN_CAMERA_TAG, PassEvent.AfterCamera,
            FeaturesName.LensFare, true);
    }

    void OnDisable()
    {
        Features.Instance.RemoveFeature(flare);
    }

    private SRPLensFlare flare;
}
