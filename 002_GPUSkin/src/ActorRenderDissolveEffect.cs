/*
 * Drives a dissolve on a character's renderers. PlayEffect puts each renderer's cloned material
 * into the dissolve setup with the noise texture and a strength of 0. UpdateEffect then raises
 * that strength toward 1 on each call, and StopEffect turns the Dissolve keyword off. SetTexture
 * must supply a texture before PlayEffect does anything, and the owner must call UpdateEffect
 * every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using SrpEngine;
using System;
public class ActorRenderDissolveEffect: IActorRenderEffect
{
    bool isPlaying = false;
    Texture dissolveTexture;
    /// <summary>
    /// Holds the caller's list itself, so renderers added to or removed from it later are seen on
    /// the next call.
    /// </summary>
    List<ActorRender.RenderItem> renderList;
    public ActorRenderDissolveEffect(List<ActorRender.RenderItem> renderList)
    {
        this.renderList = renderList;
    }

    public ActoRenderEffectType GetEffectType()
    {
        return ActoRenderEffectType.DissolveEffect;
    }

    public void SetTexture(Texture dissolveTexture)
    {
        // Any running dissolve ends first, so a new texture only takes effect on the next
        // PlayEffect, which starts again from strength 0.
        StopEffect();
        this.dissolveTexture = dissolveTexture;
    }

    public void PlayEffect()
    {
        // A second PlayEffect while one is playing is ignored, so a running dissolve is not reset
        // to 0.
        if (isPlaying || renderList == null || dissolveTexture == null)
        {
            return;
        }
        isPlaying = true;
        for (int i = 0; i < renderList.Count; i++)
        {
            ActorRender.RenderItem item = renderList[i];
            Material material = Singleton<MaterialMgr>.Instance.GetClonedMaterial(item.renderer);
            if (item.renderer != null && material != null)
            {
                material.renderQueue = 2400;
                material.SetFloat("_SrcBlend", 5f);
                material.SetFloat("_DstBlend", 10f);
                OptimizeShaderKeywordAsset.EnableKeyword(material, "Dissolve", true);

                // _PostEffectParam   (_strength,   0.0,   0.0,   0.0)
                // _PostEffectTex     the input texture is your noise texture
                material.SetVector("_PostEffectParam", new Vector4(0, 0, 0, 0));
                material.SetTexture("_PostEffectTex", dissolveTexture);
                material.SetTextureScale("_PostEffectTex", new Vector2(1, 1));
            }
        }
    }
    public void StopEffect()
    {
        if (!isPlaying)
        {
            return;
        }
        isPlaying = false;
        for (int i = 0; i < renderList.Count; i++)
        {
            ActorRender.RenderItem item = renderList[i];
            Material material = Singleton<MaterialMgr>.Instance.GetClonedMaterial(item.renderer);
            if (null != material)
            {
                OptimizeShaderKeywordAsset.DisableKeyword(material, "Dissolve");
            }
        }
    }

    public void UpdateEffect()
    {
        if (!isPlaying)
        {
            return;
        }
        for (int i = 0; i < renderList.Count; i++)
        {
            ActorRender.RenderItem item = renderList[i];
            Material material = Singleton<MaterialMgr>.Instance.GetClonedMaterial(item.renderer);
            if (null == item.renderer || null == material)
            {
                continue;
            }
            // Strength is kept in x of each material's _PostEffectParam, so every renderer
            // advances on its own and no separate counter exists.
            Vector4 vector = material.GetVector("_PostEffectParam");
            float strength = vector.x;
            // Steps grow with strength and are added per call, not scaled by deltaTime. For
            // example, 0.79 gets +0.04 to reach 0.83, and after that the last branch adds 0.02 per
            // call. Once the clamp reaches exactly 1, this block stops writing.
            if (strength < 1)
            {
                if (strength <= 0.2f)
                {
                    strength += 0.01f;
                }
                else if (strength > 0.2f && strength <= 0.4f)
                {
                    strength += 0.015f;
                }
                else if (strength > 0.4f && strength <= 0.6f)
                {
                    strength += 0.02f;
                }
                else if (strength > 0.6f && strength <= 0.8f)
                {
                    strength += 0.04f;
                }
                else
                {
                    strength += 0.02f;
                }
                strength = System.Math.Min(strength, 1f);
                material.SetVector("_PostEffectParam", new Vector4(strength, 0, 0, 0));
            }
        }
    }
}
