/*
 * Builds one YYRenderObj drawing the HairPass1 and HairPass2 shader passes on the chosen layers,
 * and registers it for the main camera after opaque while enabled.
 */
using System.Collections.Generic;
using UnityEngine.Rendering;
using UnityEngine;

using SrpEngine;

[ExecuteInEditMode] 
public class YYHairStartup : MonoBehaviour
{
    public LayerMask cullingMask;
    private YYRenderObj yYRender;
    private List<string> tags = new List<string>();

    void OnEnable()
    {
        // Tags are added only when the object is first built, so re-enabling adds no duplicates;
        // later changes to cullingMask do not reach it.
        if (yYRender == null)
        {
            tags.Add("HairPass1");
            tags.Add("HairPass2");
            yYRender = new YYRenderObj(cullingMask, tags.ToArray());
        }
        Features.Instance.AddFeature(yYRender, CameraTagFlag.ONLY_MAIN_CAMERA_TAG,  PassEvent.AfterOpaque, true, null, false);
       
    }
    void OnDisable()
    {

        if (yYRender != null)
        {
            Features.Instance.RemoveFeature(yYRender);
        }
    }
}
