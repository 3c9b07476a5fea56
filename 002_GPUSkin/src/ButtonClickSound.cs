/*
 * Plays a click sound when the UI element is clicked, choosing the audio backend for the detected
 * web mini-game channel. The clip path is looked up in the attached UIDataAttach by the short id
 * pathStrId.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using SrpEngine.WebGL;

public class ButtonClickSound : MonoBehaviour, IPointerClickHandler, IButtonClickSound
{
    public UIDataAttach             dataAttach;
    public short                    pathStrId;

    public short GetPathStrId()
    {
        return pathStrId;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!SrpEngine.SystemInfos.GetIsAssetBundle())
        {
            return;
        }

        string path = dataAttach.GetString(pathStrId);
        if (String.IsNullOrEmpty(path))
        {
            return;
        }

        // Channels are tried in the order Weixin, HwQuick, ByteGame; the first match plays the
        // clip, and any other channel falls back to WebGLWebAudio.
        if (WebGLChannelAgent.IsWeixin())
        {
            WebGLWXAudio.PlayAudioClip(path, false, null, null);
        }
        else if (WebGLChannelAgent.IsHwQuick())
        {
            WebGLHWQuickAudio.PlayAudioClip(path, false, null);
        }
        else if (WebGLChannelAgent.IsByteGame())
        {
            WebGLByteGameAudio.PlayAudioClip(path, false, null);
        }
        else
        {
            WebGLWebAudio.PlayAudioClip(path, false, null, null);
        }
    }
}
