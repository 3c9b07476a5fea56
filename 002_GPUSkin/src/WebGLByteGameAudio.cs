/*
 * A static audio API for background music and sound clips, by path or by id, with volume and
 * settings calls. Every method here has an empty body or returns a default: GetAudioRootUrl gives
 * an empty string, and both PlayAudioClip overloads give null. The static pools, lists,
 * dictionaries and queue start empty, and the shown methods do not touch them. ClipItem implements
 * the web-audio handler interface, but its methods do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using SrpEngine;
using System.Collections;
using SrpEngine.WebGL;
using System;
using LuaInterface;

public class WebGLByteGameAudio
{
    /// <summary>
    /// 是否已初始化
    /// </summary>
    private static bool isInitialized = false;
    private static string muteBgmPath;
    /// <summary>
    /// Both volumes start at 1, which is full scale.
    /// </summary>
    private static float bgmVoulme = 1f;
    private static float audioClipVolume = 1f;

    //当前正在使用的Clip列表
    private static List<ClipItem> playingList = new List<ClipItem>();
    //每个模块对应的Clip池，用于获取空闲的音频
    private static Dictionary<string, WebGLWXAudioSetting.Mixer> audioMixerDic = new Dictionary<string, WebGLWXAudioSetting.Mixer>();
    /// <summary>
    /// Holds clip pools grouped by a string key. The clips are ClipItem objects.
    /// </summary>
    private static Dictionary<string, List<ClipItem>> audioClipPool = new Dictionary<string, List<ClipItem>>();
    //背景音乐路径映射表，用于当找不到背景音乐时用这个代替
    private static Dictionary<string, WebGLWXAudioSetting.AudioCliptem> audioSettingDic = new Dictionary<string, WebGLWXAudioSetting.AudioCliptem>();
    //等待创建
    private static Queue<ClipItem> waitCreateClipQueue = new Queue<ClipItem>();
    /// <summary>
    /// Starts empty. GetAudioRootUrl returns string.Empty rather than this field.
    /// </summary>
    private static string audioRootUrl = "";

    public static void Initialize()
    {
    }

    public static void OnGameStop()
    {

    }

    public static void SetVolume(float volume, bool isBgm)
    {
    }

    /// <summary>
    /// Marked NoToLua, so it is left out of the Lua bindings.
    /// </summary>
    [NoToLua]
    public static string GetAudioRootUrl()
    {
        return string.Empty;
    }

    //设置音频配置
    public static void SetAudioSetting(WebGLWXAudioSetting setting)
    {
    }

    public static void Update()
    {
    }

    #region BGM  
    public static void PlayBgmInId(int pathId)
    {
    }

    public static void PlayBgm(string path)
    {
    }

    public static void StopBgm()
    {
    }
    #endregion

    #region clip
    public static ClipItem PlayAudioClipInId(int pathId, bool isLoop, System.Action playEndCallback)
    {
        // Always null here, so a caller that keeps the returned item must handle null before using
        // its fields or passing it to StopAudioClip.
        return null;
    }

    public static ClipItem PlayAudioClip(string path, bool isLoop, System.Action playEndCallback)
    {
        return null;
    }

    public static void StopAudioClip(ClipItem item)
    {

    }

    /// <summary>
    /// Implements WebGLWebAudio.IAudioHandler, so an instance can receive the can-play, error and
    /// ended notifications. Its flags keep their initial values because no method here changes
    /// them.
    /// </summary>
    public class ClipItem : SrpEngine.WebGL.WebGLWebAudio.IAudioHandler
    {
        /// <summary>
        /// Every member of this class is marked NoToLua and so is hidden from Lua, even though the
        /// class itself is public.
        /// </summary>
        [NoToLua]
        public float volume = 1f;
        [NoToLua]
        public int unloadTime;
        [NoToLua]
        public bool loop = false;
        [NoToLua]
        public bool isEnded = false;
        [NoToLua]
        public bool isPlaying = false;
        [NoToLua]
        public bool isPlayed = false;
        [NoToLua]
        public void Destroy()
        {
        }

        [NoToLua]
        public void SetLoop(bool value)
        {
        }

        [NoToLua]
        public void SetVolume(float value)
        {
        }

        [NoToLua]
        public void Seek(float time)
        {
        }

        [NoToLua]
        public void Play()
        {
        }

        [NoToLua]
        public void Stop()
        {
        }

        [NoToLua]
        public System.Action playEndCallback;

        [NoToLua]
        public void OnCanplay()
        {
        }

        [NoToLua]
        public void OnError(string errorMsg)
        {
        }

        [NoToLua]
        public void OnEnded()
        {
        }
    }
    #endregion
}
