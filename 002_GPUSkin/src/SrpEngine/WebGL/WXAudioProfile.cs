/*
 * Plays audio through WebGLWXAudio and keeps the clip item it returns so StopAudio can stop that
 * clip; each PlayAudio call overwrites the stored item, and StopAudio clears it.
 */
using System;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public class WXAudioProfile : BaseAudioProfile
    {
        private WebGLWXAudio.ClipItem clipItem = null;

        public override void PlayAudio(string path, Action playEndCallback, Action playStartCallback)
        {
            clipItem = WebGLWXAudio.PlayAudioClip(path, false, playEndCallback, playStartCallback);
        }

        public override void StopAudio()
        {
            if (clipItem != null)
            {
                WebGLWXAudio.StopAudioClip(clipItem);
                clipItem = null;
            }
        }
    }
}
