/*
 * Runs a timed wave-sphere distortion on a camera. StartDistortion configures the profile's
 * Distortion component and arms a timer. UpdatePostEffect, which its owner must call every frame,
 * moves the wave strength linearly from the start value to the end value over the given time and
 * then disables the component. StopPostEffect ends a run early.
 */
using UnityEngine;
using SrpEngine;

// 扭曲特效
public class PostEffectDistortion : IPostEffect
{
    private float startStrength;
    private float endStrength;
    private float totalTime;
    /// <summary>
    /// Seconds elapsed since StartDistortion. It is compared against totalTime on every update.
    /// </summary>
    private float timer;
    private bool isActive;

    private Distortion Distortion
    {
        get
        {
            if (null != this.camera)
            {
                return PostProcessing.GetProfileComponent<Distortion>(this.camera);
            }

            return null;
        }
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="camera"></param>
    public PostEffectDistortion(Camera camera) : base(camera)
    {
    }

    /// <summary>
    /// 开始扭曲
    /// </summary>
    /// <param name="time"></param>
    public void StartDistortion(float startStrength, float endStrength, float time)
    {
        var distortion = Distortion;
        if (null != distortion)
        {
            // The run is armed only when the component exists, so without a camera or component
            // later updates stay idle.
            this.isActive = true;
            this.totalTime = time;
            this.timer = 0;
            this.endStrength = endStrength;

            this.startStrength = startStrength;
            distortion.active = true;
            distortion.mode.Override(DistortionMode.WaveSphere);
            distortion.totalFactor.Override(20);
            distortion.waveWith.Override(0.25f);
            distortion.waveStrength.Override(startStrength);
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    public override void UpdatePostEffect()
    {
        if (!isActive)
        {
            return;
        }

        var distortion = Distortion;
        timer += Time.deltaTime;
        // The comparison is strict. The frame on which timer passes totalTime switches the effect
        // off without writing a last strength, so the final value applied is the previous frame's
        // value, which falls short of endStrength. A time of 0 or less ends the run on the first
        // update, before the division below.
        if (timer > this.totalTime)
        {
            isActive = false;
            if (null != distortion)
            {
                distortion.active = false;
            }

            return;
        }

        // Example: with start 0, end 1 and time 2, a timer of 0.5 gives a fraction of 0.25 and a
        // strength of 0.25.
        float currStrength = Mathf.Lerp(startStrength, endStrength, timer / this.totalTime);

        if (null != distortion)
        {
            distortion.waveStrength.Override(currStrength);
        }
    }

    public override void StopPostEffect()
    {
        // After this, the next update returns early and writes no more strength values.
        this.isActive = false;
        var distortion = Distortion;
        if (null != distortion)
        {
            distortion.active = false;
        }
    }
}
