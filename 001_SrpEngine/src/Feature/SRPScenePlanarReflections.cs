/*
 * Renders planar reflections for a list of scene objects and registers itself as a feature for the
 * main camera. When it is marked dirty, the main or edit-mode camera's render-begin step disposes
 * old state and queues the objects' mesh renderers. Update then turns one queued renderer per
 * frame into a render item and registers that item with a culler. Before the early draw pass it
 * culls, renders the sky into a shared texture, then re-culls and draws the scene into each
 * visible item's texture and sets it on that item's material. After opaques it can copy the color
 * target into a grab texture.
 */
using SrpEngine.Components.Control;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Feature
{

    /// <summary>
    /// Runs in edit mode too, so Update promotes planars and the passes render in the editor, where
    /// the original materials are used instead of clones.
    /// </summary>
    [ExecuteInEditMode]
    public class SRPScenePlanarReflections : MonoBehaviour, IFeature, IExecute
    {

        [Tooltip("一般情况下水天空只需反射一次，如果效果不好开启该选项")]
        public bool isRealtimeSkyReflection;

        /// <summary>
        /// One planar renderer with its original material, the material that receives the
        /// reflection texture, and a reflection texture allocated lazily.
        /// </summary>
        [Serializable]
        class PlanarRenderItem
        {
            public Transform transform;
            public Renderer renderer;
            public Material orignalMaterial;
            public Material material;
            public string reflectionTextureName;
            public RenderTexture reflectionTexture;
            public void Dispose()
            {
                // In play mode the material is a clone, so the shared materials are restored
                // through MaterialMgr and the original is put back. In edit mode both fields hold
                // the same material and nothing is restored.
                if (material != orignalMaterial)
                {
                    MaterialMgr.Instance.ResumeSharedMaterials(renderer);
                    material = null;
                    if (null != renderer)
                    {
                        renderer.sharedMaterial = orignalMaterial;
                    }
                }
                if (null != reflectionTexture)
                {
                    RenderTextures.ReleaseTemporary(reflectionTexture);
                    reflectionTexture = null;
                }

            }
        }
        /// <summary>
        /// Only active objects that carry a MeshRenderer are picked up on rebuild.
        /// </summary>
        public List<GameObject> planars = new List<GameObject>();
        private List<PlanarRenderItem> renderList = new List<PlanarRenderItem>();
        private PlanarReflectionCullings cullings = new PlanarReflectionCullings();
        /// <summary>
        /// Starts true so the first main-camera render builds the lists; OnEnable and OnValidate
        /// set it again.
        /// </summary>
        private bool isDirty = true;

        private RenderTexture skyReflectionRt;
        protected List<ShaderTagId> shaderTagIdList = new List<ShaderTagId>();
        private RenderTargetHandle reflectionRtHandle;
        private RenderTargetHandle refractionRtHandle;
        /// <summary>
        /// Gives each item a unique texture name suffix; Dispose resets it to 0.
        /// </summary>
        private int reflectionTextureNameIncId = 0;
        private Queue<RenderTexture> reflectionTexturePool = new Queue<RenderTexture>();
        private List<RenderTexture> usingReflectionTextures = new List<RenderTexture>();
        /// <summary>
        /// Becomes true once any promoted planar's original material has ENABLE_DEPTH enabled;
        /// GetAttributeFlag reads it.
        /// </summary>
        private bool isMaterialEnaleDepthOn;
        /// <summary>
        /// Set once an override skybox reports a successful draw; until then SkyReflectionPass runs
        /// every frame.
        /// </summary>
        private bool hadSkyReflectonTexture = false;


        public void Awake()
        {
            // Reflection draws use only the BaseOnly shader pass.
            shaderTagIdList.Add(ShaderTagIds.BaseOnly);
            reflectionRtHandle = new RenderTargetHandle();
            reflectionRtHandle.Init("_ReflectionTexture");
            refractionRtHandle = new RenderTargetHandle();
            refractionRtHandle.Init("_GrabTexture");
        }

        public void OnEnable()
        {
            isDirty = true;
            hadSkyReflectonTexture = false;
            // Registers for two pass events, both limited to the main camera: reflections before
            // the early draw pass, and the refraction grab after opaques.
            Features.Instance.AddFeature(this, CameraTagFlag.MainCamera, PassEvent.BeforeEarlyDrawPass);
            Features.Instance.AddFeature(this, CameraTagFlag.MainCamera, PassEvent.AfterRenderingOpaques);
        }

        public void OnDisable()
        {
            Features.Instance.RemoveFeature(this);
            // Releases textures and restores original materials after unregistering.
            Dispose();
        }

        /// <summary>
        /// Renderers queued by Initialize but not yet turned into render items.
        /// </summary>
        HashSet<MeshRenderer> waitList = new HashSet<MeshRenderer>();
        private void Update()
        {
            // At most one renderer is promoted per frame. Removing from the set inside foreach
            // works only because the loop breaks right after, before the enumerator advances.
            // Renderers skipped for a missing material, a disabled renderer or a missing mesh stay
            // queued and are retried next frame.
            if (waitList.Count > 0)
            {
                foreach (var renderer in waitList)
                {
                    if (null == renderer.sharedMaterial || false == renderer.enabled)
                    {
                        continue;
                    }
                    var meshFilter = renderer.GetComponent<MeshFilter>();
                    if (null == meshFilter || null == meshFilter.sharedMesh)
                    {
                        continue;
                    }
                    var renderItem = new PlanarRenderItem();
                    renderItem.transform = renderer.transform;
                    renderItem.renderer = renderer;
                    renderItem.orignalMaterial = renderItem.renderer.sharedMaterial;
                    if (Application.isPlaying) 
                    {
                        // Play mode takes a cloned material from MaterialMgr; edit mode uses the
                        // original directly, which is why Dispose only restores in play mode.
                        renderItem.material = MaterialMgr.Instance.GetClonedMaterial(renderItem.renderer);
                    }
                    else 
                    {
                        renderItem.material = renderItem.orignalMaterial;
                    }
                    // Example: the first promoted item gets _ReflectionTexture0 and the next gets
                    // _ReflectionTexture1.
                    renderItem.reflectionTextureName = string.Format("_ReflectionTexture{0}", reflectionTextureNameIncId++);

                    if (renderItem.orignalMaterial.IsKeywordEnabled("ENABLE_DEPTH"))
                    {
                        isMaterialEnaleDepthOn = true;
                    }
                    renderList.Add(renderItem);
                    // Registers the planar's transform with the culler so that IsEnableReflection
                    // can later answer for it.
                    cullings.AddPlanar(renderItem.transform, Vector3.up, 0.07f);
                    waitList.Remove(renderer);
                    break;
                }
            }
             
        }

        private void Initialize(PipelineContext pipelineContext)
        {
            // Clears previous state; items are not built here but queued for Update.
            waitList.Clear();
            cullings.RemoveAllPlanars();
            renderList.Clear();
            foreach (var o in planars)
            {
                if (null == o || false == o.activeInHierarchy)
                {
                    continue;
                }
                var renderer = o.GetComponent<MeshRenderer>();
                if (null == renderer)
                {
                    continue;
                }
                waitList.Add(renderer);

            }
        }

        private void Dispose()
        {
            // Clears the queue and culler, disposes each item, then releases the sky texture and
            // the pooled textures. renderList itself is left as is here; Initialize clears it.
            waitList.Clear();
            cullings.RemoveAllPlanars();
            foreach (var o in renderList)
            {
                o.Dispose();
            }
            if (null != skyReflectionRt)
            {
                RenderTextures.ReleaseTemporary(skyReflectionRt);
                skyReflectionRt = null;
            }
            reflectionTextureNameIncId = 0;
            foreach (var rt in usingReflectionTextures)
            {
                RenderTextures.ReleaseTemporary(rt);
            }
            usingReflectionTextures.Clear();
            foreach (var rt in reflectionTexturePool)
            {
                RenderTextures.ReleaseTemporary(rt);
            }
            reflectionTexturePool.Clear();
        }

        public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {
            // Returns early when the settings component is missing or inactive, so no rebuild
            // happens in that case.
            var setting = pipelineContext.srpFeaturesSettings.GetCom<SRPSceneReflectionSetting>() as SRPSceneReflectionSetting;
            if (null == setting)
            {
                return;
            }
            if (false == setting.active)
            {
                return;
            }

            if (ProcessStep.CameraRenderBegin == processStep)
            {
                // Only the main or edit-mode camera rebuilds. Either this component's isDirty or
                // the setting's isDirty triggers it, and both flags are cleared first.
                if (pipelineContext.isMainCamera || pipelineContext.isEditModeCamera)
                {
                    if (isDirty || setting.isDirty)
                    {
                        setting.isDirty = false;
                        isDirty = false;
                        hadSkyReflectonTexture = false;
                        // Dispose must run before Initialize so old textures are released and
                        // materials restored before the lists are rebuilt.
                        Dispose();
                        Initialize(pipelineContext);
                    }
                }
            }

        }


        public void Execute(PassEvent passEvent, PipelineContext pipelineContext)
        {
            var setting = pipelineContext.srpFeaturesSettings.GetCom<SRPSceneReflectionSetting>() as SRPSceneReflectionSetting;
            if (null == setting)
            {
                return;
            }
            if (false == setting.active)
            {
                return;
            }
            if (PassEvent.BeforeEarlyDrawPass == passEvent)
            {
                // Culling runs first so that IsEnableReflection below answers for this frame.
                cullings.TryCulling(pipelineContext);
                // With realtime sky on, the sky is rendered every frame; otherwise only until an
                // override skybox draw succeeds.
                if (isRealtimeSkyReflection || false == hadSkyReflectonTexture)
                {
                    SkyReflectionPass(pipelineContext);
                }
                foreach (var renderItem in renderList)
                {
                    if (setting.useReflectionTex.value && cullings.IsEnableReflection(renderItem.transform))
                    {
                        ReflectionPass(pipelineContext, renderItem);
                    }

                }
            }

            // The grab happens at AfterRenderingOpaques, so it copies the color target as it
            // stands after opaques.
            if (PassEvent.AfterRenderingOpaques == passEvent && setting.useRefractionTex.value)
            {
                RefractionPass(pipelineContext);
            }
        }

        private void SkyReflectionPass(PipelineContext pipelineContext)
        {
            var setting = pipelineContext.srpFeaturesSettings.GetCom<SRPSceneReflectionSetting>() as SRPSceneReflectionSetting;
            if (null == setting)
            {
                return;
            }
            // Allocated once and published as the global texture _SkyReflectionTexture; it is kept
            // until Dispose.
            if (null == skyReflectionRt)
            {
                var colorRtDescriptor = RenderTextures.GetColorRtDescriptor(pipelineContext, setting.skyReflectionRtSize.value, false);
                skyReflectionRt = RenderTextures.GetTemporary(colorRtDescriptor.width, colorRtDescriptor.height, colorRtDescriptor.depthBufferBits);
                skyReflectionRt.name = "_SkyReflectionTexture";
                Shader.SetGlobalTexture(skyReflectionRt.name, skyReflectionRt);
            }
            RenderTarget.Instance.PushColorRt(pipelineContext, skyReflectionRt, RenderBufferAction.ColorOnlyStore);
            ISkybox mSkyBox = Features.Instance.GetOVerrideSkybox();
            // With a skybox clear flag, the override skybox is preferred and the built-in skybox
            // is the fallback; otherwise only an override skybox is drawn. Only an override draw
            // that returns true marks the sky as done, so the built-in path repeats every frame.
            if(pipelineContext.camera.clearFlags == CameraClearFlags.Skybox)
            {
                if(null != mSkyBox)
                {
                    if (mSkyBox.Draw(pipelineContext))
                    {
                        hadSkyReflectonTexture = true;
                    }
                }
                else
                {
                    pipelineContext.context.DrawSkybox(pipelineContext.camera);
                }
            }else if(null != mSkyBox)
            {
                if (mSkyBox.Draw(pipelineContext))
                {
                    hadSkyReflectonTexture = true;
                }
            }

            RenderTarget.Instance.Pop(pipelineContext);
        }

        private void ReflectionPass(PipelineContext pipelineContext, PlanarRenderItem renderItem)
        {
            var setting = pipelineContext.srpFeaturesSettings.GetCom<SRPSceneReflectionSetting>() as SRPSceneReflectionSetting;
            if (null == setting)
            {
                return;
            }
            var camera = pipelineContext.camera;

            Matrix4x4 projectionMatrix, viewMatrix;
            // Computes reflection projection and view matrices from the camera, an up normal and
            // the planar's position.
            ReflectionUtility.GetMatrixs(camera, Vector3.up, renderItem.transform.position, 0f, out projectionMatrix, out viewMatrix);

            // The culling results and the camera's culling matrix are swapped temporarily and
            // restored after drawing. Without the restore, the following passes would use the
            // reflection culling.
            var backupCullingResults = pipelineContext.cullingResults;
            camera.cullingMatrix = viewMatrix * projectionMatrix;

            pipelineContext.cullingResults = RenderPipelineUtil.GetCullingResults(pipelineContext, true);

            {
                var cmd = CommandBufferPool.Get("Reflection");
                cmd.SetViewProjectionMatrices(projectionMatrix, viewMatrix);
                // Inverted culling stays on until the restore block below sets it back to false.
                cmd.SetInvertCulling(true);
                pipelineContext.context.ExecuteCommandBuffer(cmd);
                CommandBufferPool.Release(cmd);
            }
            var format = RenderTextures.GetRenderTextureFormat(ColorRtForamt.RGB565);
            // Each item allocates its reflection texture once, on first use, and keeps it until
            // Dispose.
            if (null == renderItem.reflectionTexture)
            {
                renderItem.reflectionTexture = RenderTextures.GetTemporary(setting.reflectionRtSize.value, 16, format);
                renderItem.reflectionTexture.name = renderItem.reflectionTextureName;
            }
            // The reflection texture is cleared to white before drawing, and depth is memoryless,
            // so depth is not stored.
            var action = RenderBufferAction.ColorOnlyStoreClearAll;
            action.AddClear(ClearFlag.Color, Color.white);
            RenderTarget.Instance.PushColorRt(pipelineContext, renderItem.reflectionTexture, action, RenderBufferAction.DepthMemoryless);
            var filteringSettings = RenderPipelineUtil.CreateFilteringSettings(pipelineContext, RenderQueueRange.opaque, -1, 2u);
            var drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext, shaderTagIdList, SortingCriteria.CommonOpaque);
            drawingSettings.perObjectData = PerObjectData.Lightmaps;
            // Draws opaques, then transparents, from the re-culled results; lightmap data is
            // requested only for the opaque draw.
            pipelineContext.context.DrawRenderers(pipelineContext.cullingResults, ref drawingSettings, ref filteringSettings);
            filteringSettings = RenderPipelineUtil.CreateFilteringSettings(pipelineContext, RenderQueueRange.transparent, -1, 2u);
            drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext, shaderTagIdList, SortingCriteria.CommonTransparent);
            pipelineContext.context.DrawRenderers(pipelineContext.cullingResults, ref drawingSettings, ref filteringSettings);

            // Restores in reverse order: culling matrix, culling results and render target, then
            // the camera's own view-projection and normal culling.
            camera.ResetCullingMatrix();
            pipelineContext.cullingResults = backupCullingResults;
            RenderTarget.Instance.Pop(pipelineContext);
            {
                var cmd = CommandBufferPool.Get();
                cmd.SetViewProjectionMatrices(camera.worldToCameraMatrix, camera.projectionMatrix);
                cmd.SetInvertCulling(false);
                pipelineContext.context.ExecuteCommandBuffer(cmd);
                CommandBufferPool.Release(cmd);
            }

            // Assigned to the item's material, which is the clone in play mode or the original in
            // edit mode.
            renderItem.material.SetTexture("_WaterRefelctionTexture", renderItem.reflectionTexture);
        }

        private void RefractionPass(PipelineContext pipelineContext)
        {
            var setting = pipelineContext.srpFeaturesSettings.GetCom<SRPSceneReflectionSetting>() as SRPSceneReflectionSetting;
            if (null == setting)
            {
                return;
            }
            var cmd = CommandBufferPool.Get("RefractionPass");
            RenderTargetIdentifier temporaryColorTarget;
            var descriptor = RenderTextures.GetColorRtDescriptor(pipelineContext, setting.refractionRtSize.value, false);
            descriptor.colorFormat = RenderTextures.GetRenderTextureFormat(ColorRtForamt.RGB565);
            // The grab texture is allocated through the command buffer under the _GrabTexture
            // handle, at the refraction size in RGB565.
            cmd.GetTemporaryRT(refractionRtHandle.id, descriptor);
            temporaryColorTarget = refractionRtHandle.Identifier();
            var colorRt = RenderTarget.Instance.GetActiveColorRT();
            // Copies the currently active color target into the grab texture.
            cmd.Blit(colorRt, temporaryColorTarget);
            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);
            // Blit leaves the grab texture bound, so the pipeline's render target is restored
            // afterwards.
            RenderTarget.Instance.RevertRenderTarget(pipelineContext);
        }

        public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
        {
            var setting = pipelineContext.srpFeaturesSettings.GetCom<SRPSceneReflectionSetting>() as SRPSceneReflectionSetting;
            if (null == setting)
            {
                return AttributeFlag.None;
            }
            // Requests the depth map only when the feature is active, depth is enabled in the
            // settings, and some planar's material uses ENABLE_DEPTH.
            if (setting.active && setting.useDepthTex.value && isMaterialEnaleDepthOn)
            {
                return AttributeFlag.DepthMap;
            }
            return AttributeFlag.None;
        }

        private void OnValidate()
        {
            // Inspector edits force a full rebuild on the next main-camera render.
            isDirty = true;
        }
    }
}
