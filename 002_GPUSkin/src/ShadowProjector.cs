/*
 * Drives a Unity Projector and a YYShadowProject to cast a target's shadow. Awake takes two shared
 * materials by id in asset bundle mode, and OnDestroy releases them and disposes the projection.
 * OnEnable creates the projection once, configures it for UI or scene use, and registers it with
 * Features at two render pass events; OnDisable unregisters it. In LateUpdate the projector sits
 * at the target plus the light direction times distance and looks at the target plus offset. The
 * direction is an override when one is set, otherwise it comes from the scene's "Main/Directional
 * Light", turned by SceneOptimize.shadowLightRotation.
 */
using UnityEngine;
using SrpEngine;
using SrpEngine.WebGL;

public class ShadowProjector : MonoBehaviour, IShadowProjector
{
    //目标
    [SerializeField]
    private Transform target;

    [SerializeField]
    private float distance;

    // 平移
    [SerializeField]
    private Vector3 offset = Vector3.zero;

    /// <summary>
    /// Vector3.zero means no override; LateUpdate then uses the direction taken from the scene
    /// light.
    /// </summary>
    private Vector3 overrideLightForward = Vector3.zero;

    private Material shadowCaster;
    private Material shadowReceive;

    [SerializeField]
    public int shadowCasterMaterialId;
    [SerializeField]
    public int shadowReceiveMatrialId;

    [SerializeField]
    private bool isUIProjector = false;

    [SerializeField]
    private RtDimensionSize rtDimensionSize = RtDimensionSize.ScreenSize;

    [SerializeField]
    private bool isGpuSkin = false;

    /// <summary>
    /// Stays zero until a scene light is found; LateUpdate treats zero as not resolved yet and
    /// looks again.
    /// </summary>
    Vector3 lightForward = Vector3.zero;

    //是否对接管
    private bool isReplaceShadow = true;

    private YYShadowProject projection;

    #region 公共方法

    public void SetTarget(Transform target)
    {
        this.target = target;
    }

    public void SetIsReplaceShadow(bool isReplaceShadow)
    {
        this.isReplaceShadow = isReplaceShadow;
    }

    /// <summary>
    /// 设置平行光方向
    /// </summary>
    /// <param name="overrideLightForward"></param>
    public void SetLightForward(Vector3 overrideLightForward)
    {
        this.overrideLightForward = overrideLightForward;
        UpdateForward();
    }

    /// <summary>
    /// 更新光源方向
    /// </summary>
    public void UpdateForward()
    {
        lightForward = GetSceneLightForward();
    }
    #endregion
    private void UpdateCullingMask()
    {
        // Before OnEnable creates the projection this does nothing.
        if (null == projection) return;
        var projector = GetComponent<Projector>();
        projector.material = shadowReceive;
        // With isReplaceShadow false the projection gets a null caster material.
        projection.SetProjector(projector, isReplaceShadow ? shadowCaster : null, rtDimensionSize);
    }

    private void Awake()
    {
        // Outside asset bundle mode both materials stay null.
        if (SystemInfos.GetIsAssetBundle())
        {
            shadowCaster = MaterialDatas.GetSharedMaterial(shadowCasterMaterialId);
            shadowReceive = MaterialDatas.GetSharedMaterial(shadowReceiveMatrialId);
        }
    }

    private void OnDestroy()
    {
        if (null != projection)
        {
            projection.Dispose();
            projection = null;
        }

        if (SystemInfos.GetIsAssetBundle())
        {
            // Pairs with the two lookups in Awake, using the same ids.
            MaterialDatas.ReleaseSharedMaterial(shadowCasterMaterialId);
            MaterialDatas.ReleaseSharedMaterial(shadowReceiveMatrialId);
        }
    }

    private void OnEnable()
    {
        // The projection survives disable and enable cycles; only OnDestroy disposes it.
        if (null == projection)
        {
            projection = new YYShadowProject(isGpuSkin);
        }

        var projector = GetComponent<Projector>();

        // A UI projector is not drawn in the normal path and is marked as transparent; a scene
        // projector is the reverse.
        projection.SetIsDraw(!isUIProjector);
        projection.SetIsInTransparent(isUIProjector);
        projector.material = shadowReceive;

        // Assigns the receive material again and hands the projector and caster material to the
        // projection.
        UpdateCullingMask();

        //在编辑器预览时, 对一些material的shader进行即时更新
        RenderPipelineUtil.TryUseEditorShaderInEditorAbMode(shadowCaster);
        RenderPipelineUtil.TryUseEditorShaderInEditorAbMode(shadowReceive);

        if (null != projection)
        {
            projection.SetIsInUI(isUIProjector);
        }

        // Both variants draw the casters first; the receivers go last in the UI, after the opaques and sky in a scene.
        if (isUIProjector)
        {
            //UI投影处理地面阴影
            Features.Instance.AddFeature(projection, CameraTagFlag.CT_UI, PassEvent.ShadowCasterAfterRender);

            //UI中处理模型的阴影
            Features.Instance.AddFeature(projection, CameraTagFlag.CT_UI, PassEvent.OpaqueAfterRender);
        }
        else
        {
            //处理地面阴影
            Features.Instance.AddFeature(projection, CameraTagFlag.GAME_CAMERA, PassEvent.ShadowCasterAfterRender);

            //处理模型的阴影
            Features.Instance.AddFeature(projection, CameraTagFlag.GAME_CAMERA, PassEvent.OpaqueBeforeRender);
        }

        if (!isUIProjector)
        {
            UpdateForward();
        }
    }

    /// <summary>
    /// 获取场景中光源的方向
    /// </summary>
    /// <returns></returns>
    private Vector3 GetSceneLightForward()
    {
        GameObject root = GameObject.Find("Main");
        GameObject lightGo = GameObject.Find("Main/Directional Light");
        var forward = Vector3.zero;

        //像素级光源
        if (null != root &&
            null != lightGo &&
            null != root.GetComponent<SceneOptimize>())
        {
            //光源调整
            var adjustRot = root.GetComponent<SceneOptimize>().shadowLightRotation;

            if (Vector3.zero == adjustRot)
            {
                forward = lightGo.transform.forward;
            }
            else
            {
                //光源调整
                var orignalRot = lightGo.transform.rotation;
                // The light is turned by the adjustment only long enough to read its forward
                // vector, then its rotation is restored; Rotate uses local space by default.
                lightGo.transform.Rotate(adjustRot);
                forward = lightGo.transform.forward;
                lightGo.transform.rotation = orignalRot;
            }
        }

        // Stays zero when Main, the light or SceneOptimize is missing.
        return forward;
    }

    private void OnDisable()
    {
        if (null != projection)
        {
            // Leaves the projection undisposed so the next OnEnable can register it again.
            Features.Instance.RemoveFeature(projection);
        }
    }

    private void LateUpdate()
    {
        if (null != target)
        {
            // Retried every frame while no light direction has been found, UI projectors included.
            if (Vector3.zero == lightForward)
            {
                UpdateForward();
            }

            var usedForword = Vector3.zero != overrideLightForward ? overrideLightForward : lightForward;
            // For a target at (1,0,2), direction (0,0,1) and distance 3, the projector moves to
            // (1,0,5).
            transform.position = target.position + usedForword * distance;
            // Uses the target's up vector, so the projection follows the target's roll.
            transform.LookAt(target.position + offset, target.up);
        }
    }
}
