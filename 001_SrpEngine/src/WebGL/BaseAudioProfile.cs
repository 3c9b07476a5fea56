using System;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// The platform's audio player that WebGLAudioProfile tests with.
    /// </summary>
    public abstract class BaseAudioProfile
    {
        public abstract void PlayAudio(string path, Action playEndCallback, Action playStartCallback);

        public abstract void StopAudio();
    }
}
