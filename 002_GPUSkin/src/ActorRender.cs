/*
 * Draws an actor by choosing each renderer's shared material from its item's PBR or UI material
 * according to the quality level. Through RendererVisibles it keeps the renderers forced off until
 * MaterialAttach and MeshAttach report their assets ready. Each frame, Update advances any
 * dissolve, fade or blink effect, applies quality 0 on the first frame, and in asset-bundle mode
 * rechecks visibility. Gray, ice, tint and circle-mask states go through a YYPostEffectHelper that
 * is created on first need, and most of them are repeated on every GameObjectAttach. Shadow and
 * water-reflection switches flip bits 2 and 1 of each renderer's renderingLayerMask. Main-texture
 * swaps record the original texture and keywords per renderer so ResetMainTexture can restore
 * them, and Clear returns the component to defaults for reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Game;
using LuaInterface;
using SrpEngine;
using SrpEngine.WebGL;
using UnityEngine;

[DisallowMultipleComponent]
[ExecuteInEditMode]
public class ActorRender : MonoBehaviour, IActorRender
{
    /// <summary>
    /// Value type, so code that edits an entry must copy it out of renderList, change the copy and
    /// write it back by index, as Awake and UpdateRender do; changing a local copy alone leaves the
    /// list untouched.
    /// </summary>
    [Serializable]
    public struct RenderItem
    {
        /// <summary>
        /// object renderer, can void GetComponent
        /// </summary>
        public Renderer renderer;
        /// <summary>
        /// object pbrMaterial, can void GetComponent
        /// </summary>
        public Material pbrMaterial;
        /// <summary>
        /// if true, object disable renderer's shadow.
        /// </summary>
        public bool notCastShadow;
        /// <summary>
        /// unique id of pbrMaterial
        /// </summary>
        public int pbrMaterialId;
        /// <summary>
        /// object uiMaterial, can void GetComponent
        /// </summary>
        public Material uiMaterial;
        /// <summary>
        /// unique id of uiMaterial
        /// </summary>
        public int uiMaterialId;
    }
    /// <summary>
    /// for serialize renderList in editor
    /// </summary>
    [SerializeField]
    public List<RenderItem> renderList = new List<RenderItem>();
    /// <summary>
    /// Tracks per-material asset readiness; UpdateSharedMaterial enables and disables materials on
    /// it under the LOD trigger, and UpdateMatVisibility asks it whether each material can render.
    /// </summary>
    public MaterialAttach materialAttach;
    /// <summary>
    /// Tracks mesh asset readiness; UpdateMeshVisibility keeps renderers forced off for the Mesh
    /// reason until it reports it can render.
    /// </summary>
    public MeshAttach meshAttach;

    //pbr特效
    [NoToLua]
    public GameObjectAttach[] allAttachEffects = new GameObjectAttach[0];

    bool isCastShadow = false;
    bool isDisableAllAttachEffect = false;
    bool isGray = false;
    bool isMultiColor = false;
    bool isCulled = false;
    Color multiColor;

    // surface shader material
    HashSet<Material> orignalMaterialSet = new HashSet<Material>();
    Material overrideMaterial = null;

    // which material quality should be used,
    int materialQuality = -1;

    //内部调用，更新渲染特效
    bool isChangeMainTex = false;
    List<IActorRenderEffect> rendEffects = null;
    /// <summary>
    /// Original main texture per renderer, recorded only on the first SetMainTexture call for that
    /// renderer, so ResetMainTexture restores the state from before the first swap even after
    /// several swaps.
    /// </summary>
    Dictionary<Renderer, Texture> mainDir = new Dictionary<Renderer, Texture>();
    /// <summary>
    /// Original shader keyword array per renderer, recorded under the same first-call rule as
    /// mainDir.
    /// </summary>
    Dictionary<Renderer, string[]> kwDir = new Dictionary<Renderer, string[]>();
    MeshRenderer[] meshRenderers = null;
    /// <summary>
    /// When true, the next visibility update rechecks readiness; each flag is cleared once its
    /// assets report ready and set again on enable or on a material change, so the per-frame check
    /// stops after loading.
    /// </summary>
    bool isNeedCalcMatRenderering = true;
    bool isNeedCalcMeshRenderering = true;

    /// <summary>
    /// Only its sign matters here: UpdateSharedMaterial passes materialLodLevel &gt; 0 to
    /// MaterialAttach.EnableMaterial.
    /// </summary>
    int materialLodLevel = 0;
    /// <summary>
    /// -1 means no mesh LOD level has been set; OnEnable re-applies the level only when it is 0 or
    /// more.
    /// </summary>
    int meshLodLevel = -1;
    int effectQualityLevel = -1;
    bool isMainRole = false;
    bool postEffectIsEnable = false;
    int postEffectType = 0;  // 0-none     1-gray    2-bing dong(stency)    3-bing dong
    bool isLerpProbe = false;
    bool uiMaskClipEnable = true;
    Vector4 postEffectParam = Vector4.zero;
    bool isGPUSkin = false;
    YYPostEffectHelper _postEffectHelper = null;
    /// <summary>
    /// Created on first access together with a snapshot of GetRenderers, so renderers are gathered
    /// once for the helper's lifetime.
    /// </summary>
    public YYPostEffectHelper postEffectHelper
    {
        get
        {
            if (_postEffectHelper == null)
            {
                _postEffectHelper = YYPostEffectHelper.Get(gameObject, true);
                _postEffectHelper.renderList = new List<Renderer>(GetRenderers());
            }
            return _postEffectHelper;
        }
    }

    /// <summary>
    /// Get renderer's data
    /// </summary>
    [NoToLua]
    public List<RenderItem> RenderList
    {
        get
        {
            return renderList;
        }
    }

    /// <summary>
    /// if material asset and mesh asset all loaded.
    /// </summary>
    /// <returns></returns>
    [NoToLua]
    public bool IsMatAndMeshReady()
    {
        // Becomes true as soon as any renderer is forced off for the Material or Mesh reason, and
        // the loop then stops; the method returns true only when no renderer is held off for
        // either reason, and also for an empty list.
        bool isMatReady = false;
        for (int i = 0; i < renderList.Count; i++)
        {
            isMatReady |= RendererVisibles.IsSetForceReneringOff(renderList[i].renderer, RendererVisibles.RenderingReason.Material);
            isMatReady |= RendererVisibles.IsSetForceReneringOff(renderList[i].renderer, RendererVisibles.RenderingReason.Mesh);
            if (isMatReady) break;
        }
        return !isMatReady;
    }

    void Awake()
    {
        multiColor = new Color(1, 1, 1, 1);
        // Builds the MeshRenderer cache here, before any caller can ask for it.
        meshRenderers = GetMeshRenderers();
        if (SystemInfos.GetIsAssetBundle())
        {
            // In asset-bundle mode the serialized material ids are turned into shared materials
            // and written back into each item; OnDestroy releases the same ids.
            for (int i = 0; i < renderList.Count; i++)
            {
                RenderItem item = renderList[i];
                item.pbrMaterial = MaterialDatas.GetSharedMaterial(item.pbrMaterialId);
                item.uiMaterial = MaterialDatas.GetSharedMaterial(item.uiMaterialId);
                renderList[i] = item;
                Renderers.Add(item.renderer, Renderers.RendererTag.Owner);
            }
        }
        WebGLActors.AddActor(this);
        // Recorded once; SetMainTexture uses it to decide whether to keep the GPU skin keyword.
        isGPUSkin = gameObject.HasComponent<GPUSkin.GPUSkinRenderers>();
    }
    void OnDestroy()
    {
        WebGLActors.OnDestroy(this);
        for (int i = 0; i < renderList.Count; i++)
        {
            RenderItem item = renderList[i];
            RendererVisibles.UnRegister(item.renderer);
            MaterialDatas.ReleaseSharedMaterial(item.pbrMaterialId);
            MaterialDatas.ReleaseSharedMaterial(item.uiMaterialId);
            Renderers.Remove(item.renderer);
        }
        WebGLActors.RemoveActor(this);
        // Drops any bounds set through SetOverrideBound.
        overrideBounds = Vector3.zero;
    }

    /// <summary>
    /// Recover ActorRender for reusing.
    /// </summary>
    public void Clear()
    {
        // Each step resets one state to its default so a pooled instance starts clean; quality 0
        // also reassigns the PBR materials.
        SetMaterialQuality(0);
        SetRenderOverrideMaterial(null);
        SetIsCastShadow(false);
        SetIsDisableAllAttachEffects(false);
        SetIsGray(false);
        SetIsMultiColor(false, Color.white);
        SetIsCircleMask(false, new Vector4());
        StopAllRenderEffects();
        ResetMainTexture();
        if (null != actorAnimController)
        {
            actorAnimController.Clear();
        }
    }

    /// <summary>
    /// Re-enabling restarts attachment loads and marks both readiness checks for recalculation, so
    /// renderers stay hidden until assets are confirmed again.
    /// </summary>
    void OnEnable()
    {
        if (SystemInfos.GetIsAssetBundle())
        {
            // start load attach asset
            foreach (GameObjectAttach attach in allAttachEffects)
            {
                if (attach != null) attach.StartLoad();
            }
            isNeedCalcMatRenderering = true;
            isNeedCalcMeshRenderering = true;
            // A stored mesh LOD level is applied again because the mesh state may have changed
            // while the object was disabled.
            if (meshLodLevel >= 0 && null != meshAttach)
            {
                // try set irigial mesh renderer forceRenderingOff.
                meshAttach.TryDynamicEnable(meshLodLevel);
            }
            UpdateAttachVisibility();
        }
        WebGLActors.OnEnable(this);
    }
    void OnDisable()
    {
        if (SystemInfos.GetIsAssetBundle())
        {
            // stop load attach asset
            foreach (GameObjectAttach attach in allAttachEffects)
            {
                // Only clears auto-enable; loads already started are not cancelled here.
                if (attach != null) attach.isAutoEnable = false;
            }
        }
        WebGLActors.OnDisable(this);
    }

    #region animController

    public ActorAnimController actorAnimController
    {
        get
        {
            if (null == m_actorAnimController)
            {
                m_actorAnimController = GetComponent<ActorAnimController>();
            }
            return m_actorAnimController;
        }
    }
    private ActorAnimController m_actorAnimController = null;

   
    #endregion

    #region render
    /// <summary>
    /// Set renderer's data
    /// </summary>
    public void SetRenderList(List<RenderItem> renderList)
    {
        this.renderList = renderList;
    }

    public List<RenderItem> GetRenderList()
    {
        return renderList;
    }

    /// <summary>
    /// Cache built on the first GetRenderers call from renderList as it was at that moment; it is
    /// not rebuilt afterwards.
    /// </summary>
    Renderer[] renderers;
    public Renderer[] GetRenderers()
    {
        if (renderers != null) return renderers;
        int count = renderList.Count;
        renderers = new Renderer[count];
        for (int i = 0; i < count; i++)
        {
            renderers[i] = renderList[i].renderer;
        }
        return renderers;
    }
    /// <summary>
    /// Counts first and then fills, so the array has exactly one slot per MeshRenderer; the result
    /// is cached like GetRenderers.
    /// </summary>
    public MeshRenderer[] GetMeshRenderers()
    {
        if (meshRenderers != null) return meshRenderers;
        int count = renderList.Count;
        int meshRendererCount = 0;
        for (int i = 0; i < count; i++)
        {
            MeshRenderer mr = renderList[i].renderer as MeshRenderer;
            if (null != mr) meshRendererCount++;
        }
        meshRenderers = new MeshRenderer[meshRendererCount];
        meshRendererCount = 0;
        for (int i = 0; i < count; i++)
        {
            MeshRenderer mr = renderList[i].renderer as MeshRenderer;
            if (null != mr) meshRenderers[meshRendererCount++] = mr;
        }
        return meshRenderers;
    }
    SkinnedMeshRenderer[] skinneMeshRenderers;
    /// <summary>
    /// Same two-pass count-then-fill as GetMeshRenderers, keeping only SkinnedMeshRenderer entries.
    /// </summary>
    public SkinnedMeshRenderer[] GetSkinnedMeshRenderers()
    {
        if (skinneMeshRenderers != null) return skinneMeshRenderers;
        int count = renderList.Count;
        int smrCount = 0;
        for (int i = 0; i < count; i++)
        {
            SkinnedMeshRenderer smr = renderList[i].renderer as SkinnedMeshRenderer;
            if (null != smr) smrCount++;
        }
        skinneMeshRenderers = new SkinnedMeshRenderer[smrCount];
        smrCount = 0;
        for (int i = 0; i < count; i++)
        {
            SkinnedMeshRenderer smr = renderList[i].renderer as SkinnedMeshRenderer;
            if (null != smr) skinneMeshRenderers[smrCount++] = smr;
        }
        return skinneMeshRenderers;
    }
#endregion

    void Update()
    {
        UpdateAllRenderEffects();
        // materialQuality starts at -1, so the first Update assigns quality 0 and runs
        // UpdateSharedMaterial; later frames skip this.
        if (materialQuality == -1)
        {
            SetMaterialQuality(0);
        }
        if (SystemInfos.GetIsAssetBundle())
        {
            UpdateAttachVisibility();
        }
    }

    public void SetSkinQuality(SkinQuality skinQuality)
    {
        SkinnedMeshRenderer[] smrs = GetSkinnedMeshRenderers();
        foreach (SkinnedMeshRenderer smr in smrs)
        {
            if (null == smr) continue;
            smr.quality = skinQuality;
        }
    }
    [NoToLua]
    public void StartLoadAttachEffect()
    {
        // start load attach asset
        foreach (GameObjectAttach attach in allAttachEffects)
        {
            if (attach != null) attach.StartLoad();
        }
    }
    /// <summary>
    /// Forwards to WebGLActors, which owns LOD culling for registered actors.
    /// </summary>
    public void SetIsUseLODCulling(bool useCulling, int lodLevelBias)
    {
        WebGLActors.SetIsUseLODCulling(this, useCulling, lodLevelBias);
    }
    /// <summary>
    /// Stores the level so OnEnable can apply it again, then asks MeshAttach to start using that
    /// level.
    /// </summary>
    public void SetUseMeshLODLevel(int meshLodLevel)
    {
        this.meshLodLevel = meshLodLevel;
        if (null != meshAttach)
        {
            // start load mesh asset
            meshAttach.TryDynamicEnable(this.meshLodLevel);
        }
    }

    public void SetUseMaterialLODLevel(int materialLodLevel)
    {
        this.materialLodLevel = materialLodLevel;
    }

    public int GetMaterialQuality()
    {
        return materialQuality;
    }

    public void SetMaterialQuality(int materialQuality)
    {
        // Only 0 to 3 are accepted; other values are ignored, and setting the current value again
        // does nothing.
        if (materialQuality < 0 || materialQuality > 3)
            return;

        if (this.materialQuality != materialQuality)
        {
            this.materialQuality = materialQuality;
            UpdateSharedMaterial();
        }
    }

    /// <summary>
    /// Changing the override re-runs UpdateSharedMaterial; UpdateMatVisibility leaves the override
    /// out of its readiness check.
    /// </summary>
    public void SetRenderOverrideMaterial(Material material)
    {
        if (overrideMaterial != material)
        {
            overrideMaterial = material;
            UpdateSharedMaterial();
        }
    }

    /// <summary>
    /// Chooses each renderer's material by quality: 1 selects uiMaterial and 0, 2 and 3 select
    /// pbrMaterial. A null choice falls back to pbrMaterial, then to uiMaterial; for example,
    /// quality 1 with no UI material ends on the PBR material.
    /// </summary>
    private void UpdateSharedMaterial()
    {
        for (int i = 0; i < renderList.Count; i++)
        {
            RenderItem item = renderList[i];
            if (null == item.renderer)
            {
                continue;
            }
            Material originMat = MaterialMgr.Instance.GetSharedMaterial(item.renderer);
            Material newMat = null;
            if (materialQuality == 0)
            {
                item.renderer.enabled = true;
                newMat = item.pbrMaterial;
            }
            else if (materialQuality == 1)
            {
                item.renderer.enabled = true;
                newMat = item.uiMaterial;
            }
            else if (materialQuality == 2)
            {
                item.renderer.enabled = true;
                newMat = item.pbrMaterial;
            }
            else if (materialQuality == 3)
            {
                item.renderer.enabled = true;
                newMat = item.pbrMaterial;
            }
            if (null == newMat && null != item.pbrMaterial)
            {
                newMat = item.pbrMaterial;
            }
            else if (null == newMat && null != item.pbrMaterial)
            {
                newMat = item.pbrMaterial;
            }
            else if (null == newMat && null != item.pbrMaterial)
            {
                newMat = item.pbrMaterial;
            }
            else if (null == newMat && null != item.uiMaterial)
            {
                newMat = item.uiMaterial;
            }

            // The material being replaced is released from MaterialAttach under the LOD trigger
            // before the new one is registered.
            if (null != materialAttach && null != originMat)
            {
                materialAttach.DisableMaterial(originMat, MaterialAttach.EnableTriggerFlag.LOD);
            }
            //set new
            if (null != newMat)
            {
                // orignalMaterialSet always holds the materials currently assigned, which
                // UpdateMatVisibility checks for readiness.
                orignalMaterialSet.Remove(originMat);
                orignalMaterialSet.Add(newMat);
                if (null != materialAttach)
                {
                    materialAttach.SetMemoryTag(WebGLMemory.MemoryTag.Material);
                    materialAttach.EnableMaterial(newMat, MaterialAttach.EnableTriggerFlag.LOD, materialLodLevel > 0);
                }
                // A new material may not be loaded yet, so readiness must be checked again on the
                // next visibility update.
                isNeedCalcMatRenderering = true;
                MaterialMgr.Instance.SetSharedMaterial(item.renderer, newMat);
                {
                    RefreshPostEffect();
                }
            }
        }
    }

    /// <summary>
    /// Set keyword on material
    /// </summary>
    public void SetMaterialKeyword(string keyword, bool isEnable)
    {
        // Works on cloned materials from MaterialMgr, so the change affects only this actor's
        // renderers; renderers with no clone are skipped.
        for (int i = 0; i < renderList.Count; i++)
        {
            RenderItem item = renderList[i];
            if (null != item.renderer)
            {
                Material mat = MaterialMgr.Instance.GetClonedMaterial(item.renderer);
                if (null == mat) continue;
                if (isEnable)
                {
                    mat.EnableKeyword(keyword);
                }
                else
                {
                    mat.DisableKeyword(keyword);
                }
            }
        }
    }
    public void SetIsMainRole(bool isMainRole)
    {
        if (this.isMainRole != isMainRole)
        {
            this.isMainRole = isMainRole;

            if (null != actorAnimController)
            {
                actorAnimController.SetIsMainRole(isMainRole);
            }
        }
    }
    /// <summary>
    /// With no ActorAnimController the callback runs at once, so callers always get their action.
    /// </summary>
    public void PreActiveAnimationClip(string clipNameStr, bool isForceRenderingOff, Action action)
    {
        if (null == actorAnimController)
        {
            action();
            return;
        }

        actorAnimController.PreActiveClip(clipNameStr, isForceRenderingOff, action);
    }
    public void UpdateAttachVisibility()
    {
        if (SystemInfos.GetIsAssetBundle())
        {
            UpdateMatVisibility();
            UpdateMeshVisibility();
        }
    }

    private void UpdateMatVisibility()
    {
        if (!isNeedCalcMatRenderering) return;
        if (null == materialAttach) return;
        if (orignalMaterialSet.Count <= 0) return;

        // True means every tracked material except the override reports it can render; the
        // variable name is the reverse of its meaning.
        bool isNeedSetRenderingOff = true;
        foreach (Material originalMat in orignalMaterialSet)
        {
            if (originalMat != overrideMaterial
                && !materialAttach.IsMaterialCanRendering(originalMat))
            {
                isNeedSetRenderingOff = false;
                break;
            }
        }
        // Once all materials are ready, recalculation stops until a later material change sets the
        // flag again.
        if (isNeedSetRenderingOff)
        {
            isNeedCalcMatRenderering = false;
        }
        // The Material-reason force-off is set when any material is not ready and cleared when all
        // are.
        for (int i = 0; i < renderList.Count; i++)
        {
            RendererVisibles.SetForceRenderingOff(renderList[i].renderer, !isNeedSetRenderingOff, RendererVisibles.RenderingReason.Material);
        }
    }

    private void UpdateMeshVisibility()
    {
        if (!isNeedCalcMeshRenderering)
            return;
        if (null == meshAttach)
            return;

        // Mirrors UpdateMatVisibility: a ready mesh clears the Mesh-reason force-off and stops
        // further checks.
        bool isNeedSetRenderingOff = meshAttach.IsCanRendering();
        if (isNeedSetRenderingOff)
        {
            isNeedCalcMeshRenderering = false;
        }
        for (int i = 0; i < renderList.Count; i++)
        {
            RendererVisibles.SetForceRenderingOff(renderList[i].renderer, !isNeedSetRenderingOff, RendererVisibles.RenderingReason.Mesh);
        }
    }

    public void RefreshPostEffect()
    {
        // Checks the backing field so a refresh never creates the helper.
        if (_postEffectHelper == null) return;
        postEffectHelper.RefreshPostEffect();
    }
    
    public void SetIsGray(bool isGray)
    {
        // Turning the effect off when no helper exists returns at once, so the helper is never
        // created only to disable it; the same rule holds for the other post-effect setters.
        if (!isGray && _postEffectHelper == null) return;
        postEffectHelper.SetIsGray(isGray);

        // set attach effect.
        foreach (GameObjectAttach attach in allAttachEffects)
        {
            if (attach != null) attach.SetIsGrey(isGray);
        }
    }

    /// <summary>
    /// Passes the same ice color and rim values to the helper and to every attachment, so attached
    /// effects match the body.
    /// </summary>
    public void SetIsBingDong(bool isBinDongColor, Color color, float rimIntensity, float rimFresnel)
    {
        if (!isBinDongColor && _postEffectHelper == null) return;
        postEffectHelper.SetIsBingDong(isBinDongColor, color, rimIntensity, rimFresnel);

        // set attach effect.
        foreach (GameObjectAttach attach in allAttachEffects)
        {
            if (attach != null) attach.SetIsBingDong(isBinDongColor, color, rimIntensity, rimFresnel);
        }
    }
    
    public void SetIsMultiColor(bool isMultiColor, Color color)
    {
        if (!isMultiColor && _postEffectHelper == null) return;
        postEffectHelper.SetIsMultiColor(isMultiColor, color);

        // set attach effect.
        foreach (GameObjectAttach attach in allAttachEffects)
        {
            if (attach != null) attach.SetIsMultiColor(isMultiColor, color);
        }
    }
    
    /// <summary>
    /// Unlike the other setters, the mask goes only to the helper and not to the attachments.
    /// </summary>
    public void SetIsCircleMask(bool isEnable, Vector4 postEffectParam = default)
    {
        if (!isEnable && _postEffectHelper == null) return;
        postEffectHelper.SetIsCircleMask(isEnable, postEffectParam);
    }

    /// <summary>
    /// Only clears an existing helper; with none it does nothing.
    /// </summary>
    public void ClearAllPostEffect()
    {
        if (_postEffectHelper == null) return;
        postEffectHelper.ClearAllPostEffect();

        // set attach effect.
        foreach (GameObjectAttach attach in allAttachEffects)
        {
            if (attach != null) attach.ClearAllPostEffect();
        }
    }

    /// <summary>
    /// shadowCastingMode follows the flag for every renderer, but the CastShadow layer is given
    /// only when the item's notCastShadow is false; for example, casting on with notCastShadow true
    /// gives mode On and the Default layer. Bit 2 of renderingLayerMask is set or cleared with it.
    /// </summary>
    public void SetIsCastShadow(bool isCastShadow)
    {
        this.isCastShadow = isCastShadow;
        for (int i = 0; i < renderList.Count; i++)
        {
            Renderer renderer = renderList[i].renderer;
            if (null != renderer)
            {
                renderer.shadowCastingMode = isCastShadow ? UnityEngine.Rendering.ShadowCastingMode.On : UnityEngine.Rendering.ShadowCastingMode.Off;
                renderer.gameObject.layer = (isCastShadow && !renderList[i].notCastShadow) ? GameLayers.CastShadow : GameLayers.Default;
                if (isCastShadow)
                    renderer.renderingLayerMask |= (1u << 2); 
                else
                    renderer.renderingLayerMask &= (uint.MaxValue ^ (1u << 2));
            }
        }
    }

    /// <summary>
    /// Nothing is passed on when both the flag and the quality level are unchanged.
    /// </summary>
    public void SetIsDisableAllAttachEffects(bool isDisableAllAttachEffect, int effectQualityLevel = -1)
    {
        if (this.isDisableAllAttachEffect == isDisableAllAttachEffect
            && this.effectQualityLevel == effectQualityLevel)
            return;
        this.effectQualityLevel = effectQualityLevel;
        this.isDisableAllAttachEffect = isDisableAllAttachEffect;
        for (int i = 0; i < allAttachEffects.Length; i++)
        {
            if (null != allAttachEffects[i])
            {
                allAttachEffects[i].SetIsSceneOptimize(isDisableAllAttachEffect, effectQualityLevel);
            }
        }
    }

    //更新渲染特效
    void UpdateAllRenderEffects()
    {
        if (null != rendEffects)
        {
            for (int i = 0; i < rendEffects.Count; ++i)
            {
                rendEffects[i].UpdateEffect();
            }
        }
    }
    //materal设置主贴图
    public void SetMainTexture(Texture tex)
    {
        // Swaps the texture on each renderer's cloned material and records the originals first. It
        // then replaces the whole keyword set with ENABLE_LIGHT_REMAP, plus ENABLE_SKIN_GPU_ONE on
        // GPU-skinned actors and ENABLE_OFF_INDIRECT_DIFFUSE if it was already on.
        for (int i = 0; i < renderList.Count; i++)
        {
            RenderItem item = renderList[i];
            if (null == item.renderer)
            {
                continue;
            }

            Material mat = MaterialMgr.Instance.GetClonedMaterial(item.renderer);
            if(null == mat)
            {
                continue;
            }

            if(!mainDir.ContainsKey(item.renderer))
            {
                mainDir.Add(item.renderer, mat.mainTexture);
            }

            if (!kwDir.ContainsKey(item.renderer))
            {
                kwDir.Add(item.renderer, mat.shaderKeywords);
            }
            
            isChangeMainTex = true;
            mat.mainTexture = tex;
            ArrayList kwDisableList = new ArrayList {"ENABLE_LIGHT_REMAP"};
            if (isGPUSkin) kwDisableList.Add("ENABLE_SKIN_GPU_ONE");
            string[] keywordArray = mat.shaderKeywords;
            foreach (string keyword in keywordArray)
            {
                if(keyword != (string)kwDisableList[0] && keyword == "ENABLE_OFF_INDIRECT_DIFFUSE")
                {
                    kwDisableList.Add(keyword);
                }
            }

            mat.shaderKeywords = (string[])kwDisableList.ToArray(typeof(string));
        }
    }
    //Ramat设置主贴图还原默认
    public void ResetMainTexture()
    {
        // Restores through renderer.material. The keyword check compares array references, so the
        // recorded array is assigned whenever it is a different object.
        if (isChangeMainTex)
        {
            foreach(KeyValuePair<Renderer, Texture> pairs in mainDir)
            {
                if(pairs.Key != null)
                {
                    if(pairs.Key.material.mainTexture != pairs.Value)
                    {
                        pairs.Key.material.mainTexture = pairs.Value;
                    }
                }
            }

            foreach(KeyValuePair<Renderer, string[]> pairs in kwDir)
            {
                if (pairs.Key != null)
                {
                    if (pairs.Key.material.shaderKeywords != pairs.Value)
                    {
                        pairs.Key.material.shaderKeywords = pairs.Value;
                    }
                }
            }
        }

        // The records are always cleared, so the next SetMainTexture records fresh originals.
        isChangeMainTex = false;
        mainDir.Clear();
        kwDir.Clear();
    }

    public void StopAllRenderEffects()
    {
        if (null != rendEffects)
        {
            for (int i = 0; i < rendEffects.Count; ++i)
            {
                rendEffects[i].StopEffect();
            }
        }
    }
    //效果manager
    IActorRenderEffect GetRenderEffect(ActoRenderEffectType effecType)
    {
        // Holds at most one effect per type; a type is created on first request and then reused,
        // and Update advances every created effect each frame. A type it does not know yields
        // null.
        if (null == rendEffects)
        {
            rendEffects = new List<IActorRenderEffect>();
        }

        for (int i = 0; i < rendEffects.Count; ++i)
        {
            if (effecType == rendEffects[i].GetEffectType())
            {
                return rendEffects[i];
            }
        }


        IActorRenderEffect rendEfffec = null;
        if (ActoRenderEffectType.DissolveEffect == effecType)
        {
            rendEfffec = new ActorRenderDissolveEffect(renderList);
        }
        if (ActoRenderEffectType.FadeEffect == effecType)
        {
            rendEfffec = new ActorRenderFadeEffect(renderList);
        }
        if (ActoRenderEffectType.BlinkEffect == effecType)
        {
            rendEfffec = new ActorRenderBlinkEffect(renderList);
        }

        if (rendEfffec != null)
        {
            rendEffects.Add(rendEfffec);
        }

        return rendEfffec;
    }
    //接口
    public void PlayDissolveEffect(Texture texture)
    {
        // Each Play method gets or creates its effect by type and casts it to the matching class.
        ActorRenderDissolveEffect render = GetRenderEffect(ActoRenderEffectType.DissolveEffect) as ActorRenderDissolveEffect;
        render.SetTexture(texture);
        render.PlayEffect();
    }

    public void PlayFadeEffect(bool isFadeIn, float time, Action callback)
    {
        ActorRenderFadeEffect render = GetRenderEffect(ActoRenderEffectType.FadeEffect) as ActorRenderFadeEffect;
        render.PlayEffect(isFadeIn, time, callback);
    }

    public void PlayBlinkEffect()
    {
        ActorRenderBlinkEffect render = GetRenderEffect(ActoRenderEffectType.BlinkEffect) as ActorRenderBlinkEffect;
        render.PlayEffect();
    }

    /// <summary>
    /// Replaces the stored PBR and UI materials for every entry whose renderer is rd; the renderer
    /// shows them only the next time UpdateSharedMaterial runs.
    /// </summary>
    public void UpdateRender(Renderer rd, Material pbr, Material ui)
    {
        if(rd == null)
        {
            return;
        }

        for (int i = 0; i < renderList.Count; i++)
        {
            Renderer iRd = renderList[i].renderer;
            if (null == iRd)
            {
                continue;
            }

            if(iRd == rd)
            {
                RenderItem item = renderList[i];
                item.pbrMaterial = pbr;
                item.uiMaterial = ui;
                renderList[i] = item;
            }
        }
    }

    #region release
    /// <summary>
    /// Bit 1 of renderingLayerMask carries water reflection; the mask with that bit cleared leaves
    /// all other bits as they are.
    /// </summary>
    public void SetIsShowWaterReflection(bool isShow)
    {
        for (int i = 0; i < renderList.Count; i++)
        {
            Renderer renderer = renderList[i].renderer;
            if (null == renderer) continue;

            if (isShow)
                renderer.renderingLayerMask |= (1u << 1);
            else
                renderer.renderingLayerMask &= (uint.MaxValue ^ (1u << 1));
        }
    }

    /// <summary>
    /// Sets or clears the given reason on every renderer; other reasons keep their own state in
    /// RendererVisibles.
    /// </summary>
    [NoToLua]
    public void TrySetForceRenderingOff(bool value, RendererVisibles.RenderingReason renderingReason)
    {
        for (int i = 0; i < renderList.Count; i++)
        {
            RendererVisibles.SetForceRenderingOff(renderList[i].renderer, value, renderingReason);
        }
    }

    [NoToLua]
    public void GetAttach(out MeshAttach meshAttach, out MaterialAttach materialAttach)
    {
        meshAttach = this.meshAttach;
        materialAttach = this.materialAttach;
    }

    /// <summary>
    /// Get self gameObject, no need GetComponent.
    /// </summary>
    /// <returns></returns>
    [NoToLua]
    public GameObject GetGameObject()
    {
        return gameObject;
    }

    /// <summary>
    /// Recalc Bounds and return extents.
    /// </summary>
    /// <returns></returns>
    [NoToLua]
    public Vector3 GetBoundExtents()
    {
        // A nonzero override always wins; a zero vector means no override.
        if (overrideBounds.sqrMagnitude > 0)
            return overrideBounds;

        return GetBaseBoundExtents();
    }

    /// <summary>
    /// return max size of bounds.
    /// </summary>
    /// <returns></returns>
    [NoToLua]
    public Vector3 GetBaseBoundExtents()
    {
        // Returns the extents of the single renderer whose extents have the largest squared
        // length; for example, (1,2,1) with squared length 6 beats (2,0,0) with 4. With no
        // renderers the result is zero.
        float maxSqrMagnitude = 0;
        Vector3 maxExtents = Vector3.zero;
        for (int i = 0; i < renderList.Count; i++)
        {
            RenderItem item = renderList[i];
            if (null == item.renderer)
            {
                continue;
            }
            //only use renderer.
            Vector3 extents = item.renderer.bounds.extents;
            float sqrMagnitude = extents.sqrMagnitude;
            if (sqrMagnitude > maxSqrMagnitude)
            {
                maxSqrMagnitude = sqrMagnitude;
                maxExtents = extents;
            }
        }
        return maxExtents;
    }

    // Artists override bounds.
    private Vector3 overrideBounds = Vector3.zero;
    [NoToLua]
    public void SetOverrideBound(Vector3 bounds)
    {
        overrideBounds = bounds;
        // WebGLActors is told the bounds changed so it can recalculate from the new value.
        WebGLActors.SetBoundsDirty(this);
    }
    #endregion release
}

#region render implement
/// <summary>
/// Shows a rim flash: PlayEffect turns on the Mask_Rim keyword on each cloned material,
/// UpdateEffect counts the phases down by Time.deltaTime, and StopEffect turns the keyword off.
/// </summary>
public class ActorRenderBlinkEffect : IActorRenderEffect
{
    private bool isPlaying = false;
    /// <summary>
    /// Holds the list that ActorRender passed when the effect was created.
    /// </summary>
    private List<ActorRender.RenderItem> renderList;

    private float blinkTime = -1f;
    private float blinkHoldTime = -1f;
    private float blinkOutTime = -1f;
    private float blinkFadeInTotalTime = -1f;
    private float blinkFadeOutTotalTime = -1f;

    public ActorRenderBlinkEffect(List<ActorRender.RenderItem> renderList)
    {
        this.renderList = renderList;
    }

    public ActoRenderEffectType GetEffectType()
    {
        return ActoRenderEffectType.BlinkEffect;
    }

    /// <summary>
    /// Calls made while an effect is already playing are ignored. With fade-in and hold both 0,
    /// only the 0.15-second fade-out runs, which is about 9 frames at 60 fps.
    /// </summary>
    public void PlayEffect()
    {
        if (isPlaying || renderList == null)
        {
            return;
        }
        isPlaying = true;
        blinkTime = 0.0f;
        blinkHoldTime = 0;
        blinkOutTime = 0.15f;
        blinkFadeInTotalTime = blinkTime;
        blinkFadeOutTotalTime = blinkOutTime;

        for (int i = 0; i < renderList.Count; i++)
        {
            ActorRender.RenderItem item = renderList[i];
            Material mat = MaterialMgr.Instance.GetClonedMaterial(item.renderer);
            // The clone is looked up before the null check; the keyword is changed only when both
            // the renderer and its clone exist.
            if(item.renderer != null && mat != null)
                OptimizeShaderKeywordAsset.EnableKeyword(mat, "Mask_Rim", true);
        }
    }

    public void StopEffect()
    {
        // Returns when nothing is playing, so StopAllRenderEffects can call it on every effect
        // safely.
        if (!isPlaying)
        {
            return;
        }
        isPlaying = false;

        for (int i = 0; i < renderList.Count; i++)
        {
            ActorRender.RenderItem item = renderList[i];
            Material mat = MaterialMgr.Instance.GetClonedMaterial(item.renderer);
            if (item.renderer != null && null != mat)
                OptimizeShaderKeywordAsset.DisableKeyword(mat, "Mask_Rim");
        }
    }

    public void UpdateEffect()
    {
        if (!isPlaying)
        {
            return;
        }

        // Phases run in order, fade-in, then hold, then fade-out; each frame only the first phase
        // with time left is reduced.
        if (blinkTime > 0)
        {
            blinkTime -= Time.deltaTime;
        }
        else if (blinkHoldTime > 0)
        {
            blinkHoldTime -= Time.deltaTime;
        }
        else if (blinkOutTime > 0)
        {
            blinkOutTime -= Time.deltaTime;

            // When the fade-out runs out the effect stops itself and turns off the rim keyword.
            if (blinkOutTime <= 0)
            {
                StopEffect();
            }
        }
    }
}

#endregion render implement
