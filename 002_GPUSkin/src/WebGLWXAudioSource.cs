/*
 * Plays one audio path while the component is enabled, either at once or after startTime, and
 * stops it once endTime has passed; both offsets are measured from the enable time. Each play and
 * stop call is routed to the backend of the current channel. With autoSeek set, the clip jumps to
 * the CGController's director time when playback starts.
 */
using LuaInterface;
using SrpEngine.Modules;
using System;
using UnityEngine;

public class WebGLWXAudioSource : MonoBehaviour
{
    public string path;
    public bool isLoop;
    public float startTime=0;
    public float endTime=0;

    [Tooltip("开启音画同步,StartTime要为0")]
    public bool autoSeek;
    private SrpEngine.WebGL.WebGLWebAudio.IAudioHandler clipItem;
    private bool isPlaying;
    private float cgEnableTime;

    /// <summary>
    /// The as cast gives null when the handler came from a different backend than the current
    /// channel.
    /// </summary>
    private void StopAudioClip(SrpEngine.WebGL.WebGLWebAudio.IAudioHandler clipItem)
    {
        if (WebGLChannelAgent.IsWeixin())
        {
            WebGLWXAudio.StopAudioClip(clipItem as WebGLWXAudio.ClipItem);
        }
        else if (WebGLChannelAgent.IsHwQuick())
        {
            WebGLHWQuickAudio.StopAudioClip(clipItem as WebGLHWQuickAudio.ClipItem);
        }
        else if (WebGLChannelAgent.IsByteGame())
        {
            WebGLByteGameAudio.StopAudioClip(clipItem as WebGLByteGameAudio.ClipItem);
        }
        else
        {
            SrpEngine.WebGL.WebGLWebAudio.StopAudioClip(clipItem as SrpEngine.WebGL.WebGLWebAudio.AudioSourceItem);
        }
    }

    /// <summary>
    /// Only the Weixin and plain web backends receive playStartCallback, so autoSeek has no effect
    /// on the other channels.
    /// </summary>
    private SrpEngine.WebGL.WebGLWebAudio.IAudioHandler PlayAudioClip(string path, bool isLoop, Action playEndCallback, Action playStartCallback)
    {
        if (WebGLChannelAgent.IsWeixin())
        {
            return WebGLWXAudio.PlayAudioClip(path, isLoop, playEndCallback, playStartCallback);
        }
        else if (WebGLChannelAgent.IsHwQuick())
        {
            return WebGLHWQuickAudio.PlayAudioClip(path, isLoop, playEndCallback);
        }
        else if (WebGLChannelAgent.IsByteGame())
        {
            return WebGLByteGameAudio.PlayAudioClip(path, isLoop, playEndCallback);
        }
        else
        {
            return SrpEngine.WebGL.WebGLWebAudio.PlayAudioClip(path, isLoop, playEndCallback, playStartCallback);
        }      
    }

    private void OnPlayStart()
    {
        // Runs when playback actually starts and aligns the audio with the timeline; for example,
        // a director time of 1.5 s seeks the clip to 1.5 s.
        if (this.autoSeek && this.clipItem != null)
        {
            var cgController = base.GetComponent<CGController>();
            if (null != cgController)
            {
                this.clipItem.Seek(cgController.CurDirectorTime);
            }
        }
    }

    private void OnEnable()
    {
        this.cgEnableTime = SRPTime.GetFrameTime();
        // startTime and endTime are measured from this moment.
        if (this.startTime<=0)
        {
            this.isPlaying = true;
            if (this.clipItem != null)
            {
                // Stops a handler left over from an earlier enable, so each component plays only
                // one clip.
                StopAudioClip(this.clipItem);
            }
            this.clipItem = this.PlayAudioClip(path, isLoop, null, this.OnPlayStart);
        }
        else
        {
            this.isPlaying = false;
        }
    }

    private void OnDisable()
    {
        this.isPlaying = false;
        StopAudioClip(this.clipItem);
        this.clipItem = null;
    }

    private void Update()
    {
        // Delayed start: with startTime 2 and endTime 5, enabling at 10 starts the clip on the
        // first frame at or after 12, unless that frame is already at 15 or later.
        if (!this.isPlaying && this.startTime > 0 && SRPTime.GetFrameTime() - this.cgEnableTime >= this.startTime
            && (this.endTime <= 0 || SRPTime.GetFrameTime() - this.cgEnableTime < this.endTime))
        {
            this.isPlaying = true;
            this.clipItem = this.PlayAudioClip(path, isLoop, null,null);
        }
        // After this stop the start test above also fails, so the clip does not restart until the
        // next enable.
        if(this.isPlaying && this.endTime > 0 && SRPTime.GetFrameTime() - this.cgEnableTime >= this.endTime)
        {
            this.isPlaying = false;
            this.StopAudioClip(this.clipItem);
            this.clipItem = null;
        }
    }
}
