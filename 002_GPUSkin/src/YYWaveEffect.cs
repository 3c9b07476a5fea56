/*
 * Every rendered image is copied through _Material after its three wave parameters are set, so the
 * shader gets the current inspector values each frame; without _Material nothing is written to
 * destination.
 */
using System;
using UnityEngine;

using SrpEngine;

/// <summary>
/// 水波纹
/// </summary>
public class YYWaveEffect : PostEffectBase
{
    [Range(0,1)]
    public float waveStrength;

    public float totalFactor = 20f; //总进度
    public float waveWith = 0.25f;
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
         if (_Material)
        {
	        _Material.SetFloat("_WaveStrength", waveStrength);
            _Material.SetFloat("_TotalFactor", totalFactor);
            _Material.SetFloat("_WaveWith", waveWith);
	        Graphics.Blit(source, destination, _Material);
          }
    }
}
