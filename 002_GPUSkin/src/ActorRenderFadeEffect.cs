/*
 * Fades a character's renderers by writing a time-based alpha into each cloned material, from 1
 * down to 0 for a fade-out or from 0 up to 1 for a fade-in. PlayEffect arms one direction, and
 * UpdateEffect, called every frame, advances whichever countdown is positive, checking fade-out
 * first. When a countdown passes zero, its callback runs and StopEffect returns the renderers to
 * their shared materials through MaterialMgr. Starting one direction while the other is running
 * cancels the other and calls its callback at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SrpEngine;
public class ActorRenderFadeEffect : IActorRenderEffect
{
    bool isPlaying = false;
    /// <summary>
    /// Remaining and total times use -1 to mean idle, and only values above 0 count as running.
    /// </summary>
    float fadeout = -1;
    float fadeoutTotal = -1;
    float fadein = -1;
    float fadeinTotal = -1;
    Action fadeoutCallback;
    Action fadeinCallback;
    List<ActorRender.RenderItem> renderList;

    public ActorRenderFadeEffect(List<ActorRender.RenderItem> renderList)
    {
        this.renderList = renderList;
    }

    public ActoRenderEffectType GetEffectType()
    {
        return ActoRenderEffectType.FadeEffect;
    }

    /// <summary>
    /// A fadeTime of 0 or less leaves the countdown at or below 0, so UpdateEffect never advances
    /// it and never calls its callback.
    /// </summary>
    public void PlayEffect(bool isFadeIn, float fadeTime, Action callback)
    {
        isPlaying = true;
        if (isFadeIn)
        {
            PlayFadeIn(fadeTime, callback);
        }
        else
        {
            PlayFadeout(fadeTime, callback);
        }
    }

    public void StopEffect()
    {
        if (!isPlaying)
        {
            return;
        }
        fadeout = -1;
        fadeoutTotal = -1;
        fadein = -1;
        fadeinTotal = -1;
        fadeinCallback = null;
        fadeoutCallback = null;
        isPlaying = false;
        for (int i = 0; i < renderList.Count; i++)
        {
            ActorRender.RenderItem item = renderList[i];
            // Restoring the shared materials drops every alpha and blend change made on the
            // clones.
            Singleton<MaterialMgr>.Instance.ResumeSharedMaterials(item.renderer);
        }
    }

    public void UpdateEffect()
    {
        if (!isPlaying)
        {
            return;
        }
        if (fadeout > 0)
        {
            UpdateFadeOutEffect();
        }
        else if (fadein > 0)
        {
            UpdateFadeInEffect();
        }
    }

    void UpdateFadeOutEffect()
    {
        // Alpha is remaining time over total time; a 0.5 s fade with 0.1 s left gives 0.2. It is
        // applied before the decrement, so the last value written is still above 0.
        float alpha = fadeout / fadeoutTotal;

        SetAlpha(alpha);

        fadeout -= Time.deltaTime;
        if (fadeout < 0)
        {
            fadeout = -1;
            fadeoutTotal = -1;
            if (fadeoutCallback != null)
            {
                // If the callback throws, the exception propagates with the callback still stored
                // and StopEffect skipped, although the timers have already been reset to -1.
                try
                {
                    fadeoutCallback();
                    if (fadeout <= 0)
                    {
                        fadeoutCallback = null;
                    }
                }
                catch (Exception)
                {

                    throw;
                }

            }
            if (fadeout <= 0 && fadein <= 0)
            {
                StopEffect();
            }
        }
    }

    void UpdateFadeInEffect()
    {
        // Uses the inverted ratio, so a 0.5 s fade with 0.1 s left gives an alpha of 0.8.
        float alpha = 1 - fadein / fadeinTotal;
        foreach (var item in renderList)
        {
            SetAlpha(alpha);
        }
        fadein -= Time.deltaTime;
        if (fadein < 0)
        {
            fadein = -1;
            fadeinTotal = -1;

            if (fadeinCallback != null)
            {
                try
                {
                    fadeinCallback();
                    if (fadein <= 0)
                    {
                        fadeinCallback = null;
                    }
                }
                catch (Exception)
                {

                    throw;
                }

            }
            if (fadeout <= 0 && fadein <= 0)
            {
                StopEffect();
            }
        }
    }

    void PlayFadeout(float time, Action callback)
    {
        fadeout = time;
        fadeoutTotal = time;
        fadeoutCallback = callback;
        // Cancels a running fade-in and reports it as finished immediately.
        if (fadein > 0)
        {
            fadein = -1;
            fadeinTotal = -1;
            if (fadeinCallback != null)
            {
                fadeinCallback();
                fadeinCallback = null;
            }
        }
    }

    void PlayFadeIn(float time, Action callback)
    {
        fadein = time;
        fadeinTotal = time;
        fadeinCallback = callback;
        if (fadeout > 0)
        {
            fadeout = -1;
            fadeoutTotal = -1;
            // Interrupting a fade-out snaps alpha to 0, so the fade-in starts from zero alpha.
            SetAlpha(0);
            if (fadeoutCallback != null)
            {
                fadeoutCallback();
                fadeoutCallback = null;
            }
        }
    }

    private void SetAlpha(float alpha)
    {
        for (int i = 0; i < renderList.Count; i++)
        {
            ActorRender.RenderItem item = renderList[i];
            Material material = Singleton<MaterialMgr>.Instance.GetClonedMaterial(item.renderer);
            if (null == (UnityEngine.Object)item.renderer || null == material)
            {
                continue;
            }
            // Blend, depth write, cull and queue are rewritten on every call, so each frame
            // reapplies this setup even if something else changed it.
            material.SetFloat("_SrcBlend", 5f);
            material.SetFloat("_DstBlend", 10f);
            material.SetFloat("_ZWrite", 1f);
            material.SetFloat("_CullMode", 2f);
            material.renderQueue = 3000;
            // Not every shader has _KeywordParams2, so its w is forced to 1 only where the
            // property exists.
            if (material.HasProperty("_KeywordParams2"))
            {
                Vector4 vector = material.GetVector("_KeywordParams2");
                vector.w = 1;
                material.SetVector("_KeywordParams2", vector);
            }

            // Alpha goes into _MainColor when the shader has it, and into _Color otherwise.
            if (material.HasProperty("_MainColor"))
            {
                Color color = material.GetColor("_MainColor");
                color.a = alpha;
                material.SetColor("_MainColor", color);
            }
            else
            {
                Color color = material.GetColor("_Color");
                color.a = alpha;
                material.SetColor("_Color", color);
            }
        }
    }

}
