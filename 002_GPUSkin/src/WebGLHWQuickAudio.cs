/*
 * Gives static play and stop entry points for background music and sound clips. PlayAudioClip and
 * PlayAudioClipInId return a new ClipItem on each call, whatever the path, id or loop flag. The
 * caller keeps that handle to pass to StopAudioClip or to call Seek on.
 */
using System;
using UnityEngine;
using LuaInterface;
using SrpEngine.WebGL;
using CRWASM;

public class WebGLHWQuickAudio
{
    public class ClipItem : WebGLWebAudio.IAudioHandler
    {
        [NoToLua]
        public void Seek(float time)
        {

        }
    }

    public static void SetVolume(float volume, bool isBgm)
    {
    }
    public static void PlayBgmInId(int pathId)
    {

    }
    public static void PlayBgm(string path)
    {

    }
    public static void StopBgm()
    {

    }

    public static WebGLHWQuickAudio.ClipItem PlayAudioClipInId(int pathId, bool isLoop, Action playEndCallback)
    {
        return new WebGLHWQuickAudio.ClipItem();
    }

    public static WebGLHWQuickAudio.ClipItem PlayAudioClip(string path, bool isLoop, Action playEndCallback)
    {
        return new WebGLHWQuickAudio.ClipItem();
    }

    public static void StopAudioClip(WebGLHWQuickAudio.ClipItem item)
    {

    }
}
