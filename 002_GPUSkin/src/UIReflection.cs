/*
 * Drives a planar mirror reflection for a mesh whose material samples a reflection texture. Start
 * validates the setup and reserves one of a few shared texture slots. A coroutine then waits for
 * the UI camera before ResetReflection registers this object and a UICloneReflection as pipeline
 * features on it. In the pipeline's before step, a temporary texture is allocated once, set as the
 * reflection pass's target and bound to the material. Disabling unregisters both features and
 * releases the texture.
 */
using System.Collections;
using System.Collections.Generic;
using SrpEngine;
using UnityEngine;
using UnityEngine.Rendering;

[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
public class UIReflection : MonoBehaviour, IFeature, IExecute, IFeatureTrigger
{
    public float clipOffset;
    public Collider triggerCollider;

    /// <summary>
    /// Slot numbers returned by disabled or destroyed instances. The queue is shared by all
    /// instances and reused before new numbers are issued.
    /// </summary>
    private static readonly Queue<int> _tokenPool = new Queue<int>();

    private static int _reflectionTextureId;
    private const int _maxCount = 5;
    /// <summary>
    /// Next slot never yet issued. With _maxCount 5, slots 0 to 4 are issued; after that, an
    /// instance that finds the pool empty fails validation.
    /// </summary>
    private static int _maxToken;
    private int _token;

    private bool _isEnable;
    private bool _isValid;
    private bool _isActive;

    private Material waterMaterial;
    private RenderTexture reflectTexture;
    private string renderTextureName;

    private bool _start;

    private UICloneReflection _reflection;

    private Bounds bounds;

    private void Awake()
    {
        if (null == triggerCollider)
        {
            triggerCollider = GetComponent<Collider>();
        }
        bounds = GetComponent<MeshRenderer>().bounds;

        // The property ID is looked up once for all instances, and 0 means not yet looked up.
        if (_reflectionTextureId == 0)
        {
            _reflectionTextureId = Shader.PropertyToID("_UIRefelctionTexture");
        }
    }

    private IEnumerator WaitInit()
    {
        var uiCamera = Cameras.uiCamera;
        // Polls once per frame until Cameras.uiCamera exists, because ResetReflection reads its
        // culling mask.
        while (!uiCamera)
        {
            yield return null;
            uiCamera = Cameras.uiCamera;
        }

        this._isEnable = true;
        ResetReflection();
    }

    /// <summary>
    /// Unity calls OnEnable before Start, so the first OnEnable returns early and Start calls it
    /// itself. Later re-enables go straight through OnEnable.
    /// </summary>
    private void Start()
    {
        _start = true;
        OnEnable();
    }

    private void OnEnable()
    {
        if (!_start) return;
        CheckValid();
        StartCoroutine(WaitInit());
    }

    private void CheckValid()
    {
        Renderer renderer = GetComponent<Renderer>();
        if (!renderer)
        {
            Debug.LogError("[WaterReflection] 附着物体不包含Renderer！于物体" + transform.GetHierarchyName() + "！");
            return;
        }

        // renderer.material gives this renderer its own material instance, which OnDestroy
        // destroys.
        waterMaterial = renderer.material;
        if (!waterMaterial)
        {
            Debug.LogError("[WaterReflection] 请提供材质球！于物体" + transform.GetHierarchyName() + "！");

            return;
        }

        if (!waterMaterial.HasProperty(_reflectionTextureId))
        {
            Debug.LogWarning("[WaterReflection] 请在水的shader提供_WaterRefelctionTexture贴图属性！于物体" + transform.GetHierarchyName());
            return;
        }

        // Reaching this point needs a renderer, a material and the texture property. Any earlier
        // failure returns with _isValid left false, so ResetReflection never activates.
        if (_tokenPool.Count > 0)
        {
            _token = _tokenPool.Dequeue();
        }
        else
        {
            if (_maxToken < _maxCount)
            {
                _token = _maxToken;
                _maxToken++;
            }
            else
            {
                Debug.LogWarning($"[WaterReflection] 请不要在一个场景里使用超过{_maxCount - 1}个反射水！");
                return;
            }
        }

        renderTextureName = $"_UIRefelctionTexture_{_token}";

        _isValid = true;
    }

    private void OnDestroy()
    {
        if (waterMaterial)
        {
            CoreUtils.Destroy(waterMaterial);
            waterMaterial = null;
        }
    }

    private void OnDisable()
    {
        _tokenPool.Enqueue(_token);

        _isEnable = false;
        ResetReflection();
    }

    private void ResetReflection()
    {
        // Acts only when the combined state changes, so repeated calls in the same state do
        // nothing.
        bool isActive = _isEnable && _isValid;

        if (isActive == _isActive)
        {
            return;
        }

        _isActive = isActive;

        if (_isActive)
        {
            var uiCamera = Cameras.uiCamera;

            //反射摄像机源主相机设置
            if (null == _reflection)
            {
                // Created once per activation with the UI camera's culling mask and an upward
                // plane normal. Deactivation drops it, so the next activation builds a fresh pass.
                _reflection = new UICloneReflection(uiCamera.cullingMask);
                _reflection.SetPlane(transform, clipOffset, Vector3.up);
            }
            Features.Instance.AddFeature(this, uiCamera, PassEvent.AfterRenderingSkybox, FeaturesName.UIReflection, true, this);
            Features.Instance.AddFeature(_reflection, uiCamera, PassEvent.AfterRenderingSkybox, FeaturesName.UIReflection, true, this);
        }
        else
        {
            if (null != _reflection)
            {
                Features.Instance.RemoveFeature(_reflection);
                Features.Instance.RemoveFeature(this);
                _reflection = null;
            }

            if (reflectTexture)
            {
                RenderTextures.ReleaseTemporary(reflectTexture);
                reflectTexture = null;
            }
        }
    }

    #region SrpFeatures

    public void Execute(PassEvent passEvent, PipelineContext pipelineContext)
    {

    }

    public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
    {
        return AttributeFlag.None;
    }

    public bool OnCheckTrigger(PipelineContext pipelineContext)
    {
        return true;
    }

    public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
    {
        if (ProcessStep.ExecuteBefore == processStep)
        {
            if (_isActive)
            {
                // The texture is created lazily on the first before step after activation and kept
                // until ResetReflection releases it. It uses RGB565 when supported, with 16-bit
                // depth.
                if (!reflectTexture)
                {
                    var mirrorReflectionSetting = pipelineContext.featuresSetting.uiReflection;
                    var colorFormat = RenderTextures.SupportsRenderTextureFormat(RenderTextureFormat.RGB565)
                    ? RenderTextureFormat.RGB565
                    : RenderTextureFormat.Default;
                    reflectTexture = RenderTextures.GetTemporary(mirrorReflectionSetting.reflectionSize, 16, colorFormat);
                    reflectTexture.name = renderTextureName;

                    _reflection.SetRenderingLayerMask(RenderingLayerMask.Everything);
                    _reflection.SetOverrideDestRt(reflectTexture);
                    waterMaterial.SetTexture(_reflectionTextureId, reflectTexture);
                }
            }
        }
    }

    #endregion
}
