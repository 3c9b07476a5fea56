/*
 * Per-camera entry point that lets game code drive post effects. It builds one wrapper per effect
 * around the Camera on the same GameObject and forwards start and toggle calls to them. It ticks
 * postEffects every frame, and since only the distortion wrapper is in that list, the other
 * wrappers act only when called. EnablePostEffect switches the required Volume as a whole.
 */
using System.Collections.Generic;
using UnityEngine;
using SrpEngine;

[RequireComponent(typeof(UnityEngine.Rendering.Volume))]
public class PostEffectHelper : MonoBehaviour
{
    private UnityEngine.Rendering.Volume volume;
    private List<IPostEffect> postEffects;
    private Camera mCamera;

    // 效果
    private PostEffectDistortion distortion;
    private PostEffectDepthOfField depthOfField;
    private PostEffectBloom bloom;
    private BloomFeature bloomFeature;
    private PostEffectColorLut postEffectColorLut;

    void Awake()
    {
        volume = GetComponent<UnityEngine.Rendering.Volume>();
        // GetComponent returns null when no Camera is attached. The wrappers check their camera,
        // so every effect call then does nothing.
        mCamera = GetComponent<Camera>();
        postEffects = new List<IPostEffect>();

        distortion = new PostEffectDistortion(this.mCamera);
        depthOfField = new PostEffectDepthOfField(this.mCamera);
        bloom = new PostEffectBloom(this.mCamera);
        postEffectColorLut = new PostEffectColorLut(this.mCamera);

        postEffects.Add(this.distortion);
    }

    private void Start()
    {
        // The BloomFeature is looked up in Start rather than Awake. A feature-based OpenBloom call
        // that arrives before Start finds it null and does nothing.
        bloomFeature = GetComponent<BloomFeature>();
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < postEffects.Count; i++)
        {
            postEffects[i].UpdatePostEffect();
        }
    }

    /// <summary>
    /// 开始扭曲
    /// </summary>
    /// <param name="time"></param>
    public void StartDistortion(float startStrength, float endStrength, float time)
    {
        if (null != this.distortion)
        {
            this.distortion.StartDistortion(startStrength, endStrength, time);
        }
    }

    /// <summary>
    /// 打开景深
    /// </summary>
    /// <param name="active"></param>
    public void OpenDepthOfField(bool active, float start, float end, float radius)
    {
        if (null != this.depthOfField)
        {
            this.depthOfField.Actice(active, start, end, radius);
        }
    }

    /// <summary>
    /// 打开泛光
    /// </summary>
    public void OpenBloom(bool active, bool useBloomFeatute = false)
    {
        // With useBloomFeatute set, only the BloomFeature component's enabled flag changes and the
        // profile Bloom is left alone. Otherwise only the profile Bloom changes.
        if (useBloomFeatute)
        {
            if (null != bloomFeature)
            {
                bloomFeature.enabled = active;
            }
        }
        else if (null != this.bloom)
        {
            bloom.Actice(active);
        }
    }

    /// <summary>
    /// 是否开启后处理
    /// </summary>
    public void EnablePostEffect(bool enable)
    {
        // Disabling the Volume stops its profile from contributing, which drops every profile
        // effect at once without changing their settings.
        this.volume.enabled = enable;
    }

    public void ApplySetting()
    {
        if (null != this.postEffectColorLut)
        {
            postEffectColorLut.ApplySetting();
        }
    }
}
