/*
 * Takes one camera frame into a render texture, either blurred or plain. SnapShot enables the
 * camera, allocates a temporary texture once, and registers either the blur or the grab feature
 * with Features to write into it after post-processing. Update counts frames until stopRenderTime,
 * then removes both features, disables the camera and passes the texture to the callback.
 * isSnapShoting blocks further SnapShot calls until DelSnapShotImg clears it. OnDestroy releases a
 * texture still held and removes both features.
 */
using System;
using SrpEngine;
using UnityEngine;

// 摄像机截图
public class CameraSnapshot : MonoBehaviour
{
	/// <summary>
	/// Only DelSnapShotImg clears this; until then Update keeps counting and SnapShot returns at
	/// once.
	/// </summary>
	private bool isSnapShoting = false;

    /// <summary>
    /// Update checks for equality after incrementing from 0, so the default of 1 finishes on the
    /// first Update, and a value below 1 is never reached.
    /// </summary>
    public int stopRenderTime = 1;

    /// <summary>
    /// When false, SnapShot takes the grab path and then sets this back to true, so a plain
    /// snapshot applies to one call only.
    /// </summary>
    public bool needBlur = true;

    public float screenScale = 1f;

    private int nextStopRender = 0;

    private Camera camera;

    private RenderTexture renderTexture;

    private YYBlur blur;

    private Grab grab;

    private System.Action<Texture> snapShotCallback;

    [Range(0,3),SerializeField]
    private float gaussianMaxRadius = 1.5f;

    [Range(0, 5), SerializeField]
    private int iteration = 1;

    [SerializeField]
    private RtDimensionSize rtSise = RtDimensionSize.Default;

    private void Awake()
    {
        this.camera = this.GetComponent<Camera>();
        this.blur = new YYBlur(this.camera.tag);
        this.grab = new Grab();
        // These settings are pushed only here, so later changes are not passed to blur.
        this.blur?.SetValueAll(this.gaussianMaxRadius,this.iteration);
    }

    private void OnDestroy()
    {
        if (null != this.renderTexture)
        {
            RenderTexture.ReleaseTemporary(this.renderTexture);
            this.renderTexture = null;
        }
        Features.Instance.RemoveFeature(this.blur);
        Features.Instance.RemoveFeature(this.grab);
    }

    public void SnapShot(System.Action<Texture> snapShotCallback = null)
    {
        if(this.isSnapShoting)
        {
            return;
        }

        this.isSnapShoting = true;
        this.snapShotCallback = snapShotCallback;
        if(null != this.camera)
        {
            this.camera.enabled = true;
        }
        // 渲染目标
        if(null == this.renderTexture)
        {
            // One texture is reused across snapshots until a callback takes it.
            RenderTextures.GetRenderTextureSize(rtSise, out var width, out var height);
            this.renderTexture = RenderTextures.GetTemporary(width, height, 16);
            this.renderTexture.name = "CameraSnapshot";
        }
        if (this.camera && this.renderTexture)
        {
            this.nextStopRender = 0;
            if (needBlur)
            {
                this.blur.SetIsUseOverrideIntermediate(true);
                this.blur.SetOverrideDestRt(this.renderTexture, rtSise);
                // The blur feature is added for the Main camera tag and the grab feature for the
                // UI tag.
                Features.Instance.AddFeature(this.blur, CameraTagFlag.Main, PassEvent.AfterRenderingPostProcessing, false, null, true);
            }
            else
            {
                this.grab.SetOverrideDestRt(this.renderTexture);
                Features.Instance.AddFeature(this.grab, CameraTagFlag.UI, PassEvent.AfterRenderingPostProcessing, false, null, true);
                this.needBlur = true;
            }
        }
    }

    private void Update()
    {
        if(this.isSnapShoting && null != this.camera)
        {
            this.nextStopRender++;
            if(this.nextStopRender == this.stopRenderTime)
            {
                Features.Instance.RemoveFeature(this.blur);
                Features.Instance.RemoveFeature(this.grab);
                this.camera.enabled = false;
                if (null != this.snapShotCallback)
                {
                    // The callback becomes the texture's owner; clearing the field stops OnDestroy
                    // from releasing it, and the next SnapShot allocates a new one.
                    this.snapShotCallback(this.renderTexture);
                    this.renderTexture = null;
                }
            }
        }
    }

    public void DelSnapShotImg()
    {
        if(this.isSnapShoting)
        { 
            this.isSnapShoting = false;
            this.nextStopRender = 0;
            Features.Instance.RemoveFeature(this.blur);
            Features.Instance.RemoveFeature(this.grab);
        }
    }
}
