/*
 * Switches a depth-requesting feature and a set of water materials on and off as the camera enters
 * or leaves any of a list of boxes. Update tests the camera position each frame. On entry it
 * registers the WaterDepthFeature for the main camera after opaque and gives each water renderer
 * its high-quality material. On exit it removes the feature and restores the original materials.
 * isAddFeature tracks registration, so adding and removing happen only on transitions, not every
 * frame.
 */
using System;
using System.Collections.Generic;
using SrpEngine;

using UnityEngine;

[ExecuteInEditMode]
public class SceneWaterDepthCom : MonoBehaviour
{
    [Serializable]
    public class WaterItem
    {
        public Renderer renderer;
        public Material originalMaterial;
        public Material highQualityMaterial;
    }

    [Serializable]
    public struct Area
    {
        public Vector3 center;
        public Vector3 extens;
    }

    public List<Area> areas = new List<Area>();
    public List<WaterItem> waterItems = new List<WaterItem>();
    private WaterDepthFeature depthMapFeature;
    private Camera camera = null;
    private bool isAddFeature = false;

    /// <summary>
    /// Static, so setting it affects every instance: each one drops its feature and restores its
    /// materials on its next Update.
    /// </summary>
    public static bool forceNoDepth = false;

    void OnEnable()
    {
        if (depthMapFeature == null)
        {
            depthMapFeature = new WaterDepthFeature();
        }
        // A camera on this object is preferred; without one the main camera is used, and Update
        // retries the lookup while it is null.
        camera = GetComponent<Camera>();
        if (null == camera)
        {
            camera = Cameras.mainCamera;
        }
    }

    void OnDisable()
    {
        if (depthMapFeature != null && isAddFeature == true)
        {
            Features.Instance.RemoveFeature(depthMapFeature);
            // Dropping the instance makes the next OnEnable build a new one; if the feature was
            // never added, the old instance is kept.
            depthMapFeature = null;
            isAddFeature = false;

            OnExitArea();
        }
    }

    void Update()
    {
        if (null == camera)
        {
            camera = Cameras.mainCamera;
        }
        if (forceNoDepth || null == camera || areas.Count <= 0)
        {
            if (depthMapFeature != null && isAddFeature == true)
            {
                Features.Instance.RemoveFeature(depthMapFeature);
                isAddFeature = false;

                OnExitArea();
            }
            return;
        }

        Vector3 cameraPos = camera.transform.position;

        bool isInArea = false;
        foreach (var area in areas)
        {
            Vector3 center = area.center;
            Vector3 extens = area.extens;
            // extens is a full size, halved here, and edges count as inside: center (0,0,0) with
            // extens (10,4,10) contains x = 5 but not x = 5.1. The first matching box ends the
            // search.
            if (Math.Abs(cameraPos.x - center.x) <= extens.x / 2 &&
                Math.Abs(cameraPos.y - center.y) <= extens.y / 2 &&
                Math.Abs(cameraPos.z - center.z) <= extens.z / 2)
            {
                isInArea = true;
                break;
            }
        }

        if (isInArea == true && depthMapFeature != null && isAddFeature == false)
        {
            // 强制添加WaterDepth，防止粒子开启太快时(0.04s)卡着删掉
            Features.Instance.AddFeature(depthMapFeature, CameraTagFlag.ONLY_MAIN_CAMERA_TAG, PassEvent.AfterOpaque, true, null, true);
            isAddFeature = true;

            OnEnterArea();
        }
        else if (isInArea == false && depthMapFeature != null && isAddFeature == true)
        {
            Features.Instance.RemoveFeature(depthMapFeature);
            isAddFeature = false;

            OnExitArea();
        }
    }

    /// <summary>
    /// Renderers left null are skipped in both directions; the high-quality material goes through
    /// RenderPipelineUtil.TryUseEditorShaderInEditorAbMode before it is assigned.
    /// </summary>
    void OnEnterArea()
    {
        foreach (var item in waterItems)
        {
            if (null != item.renderer)
            {
                RenderPipelineUtil.TryUseEditorShaderInEditorAbMode(item.highQualityMaterial);
                item.renderer.material = item.highQualityMaterial;
            }
        }
    }

    void OnExitArea()
    {
        foreach (var item in waterItems)
        {
            if (null != item.renderer)
            {
                item.renderer.material = item.originalMaterial;
            }
        }
    }
}
