/*
 * Static audio entry points for background music and clips whose bodies are empty, so calls return
 * without playing anything. The clip methods hand back a new ClipItem handle with an empty Seek,
 * and NoToLua keeps Initialize and Seek out of the Lua binding.
 */
using System;
using LuaInterface;
using SrpEngine.WebGL;
using UnityEngine;

public class WebGLOPPOAudio
{
    [NoToLua]
    public static void Initialize()
    {
        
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

    public class ClipItem : WebGLWebAudio.IAudioHandler
    {
        [NoToLua]
        public void Seek(float time)
        {

        }
    }

    public static ClipItem PlayAudioClipInId(int pathId, bool isLoop, Action playEndCallback)
    {
        return new ClipItem();
    }
    
    
    public static ClipItem PlayAudioClip(string path, bool isLoop, Action playEndCallback)
    {
        return new ClipItem();
    }

    public static void StopAudioClip(ClipItem item)
    {
        
    }
}
