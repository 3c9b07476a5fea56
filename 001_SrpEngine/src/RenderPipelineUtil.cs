/*
 * Helpers the pipeline stages share: culling the current camera, building drawing and filtering
 * settings, finding the main light, the final copy to the back buffer, and the override materials
 * a profiler can swap in for every scene draw. The context-taking helpers are also extension
 * methods of PipelineContext.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    public static class RenderPipelineUtil
    {
        /// <summary>
        /// Set by profilers: replace every opaque/transparent material (unlit view), or all of
        /// them with one overdraw material. Null restores the scene's own.
        /// </summary>
        public static Material overrideOpaqueMaterial { get; private set; }
        public static Material overrideTransparentMaterial { get; private set; }
        public static Material overdrawMaterial { get; private set; }

        public static void SetOverrideMaterial(Material opaque, Material transparent)
        {
            overrideOpaqueMaterial = opaque;
            overrideTransparentMaterial = transparent;
        }

        public static void SetOverdrawMaterial(Material overdraw)
        {
            overdrawMaterial = overdraw;
        }

        static bool IsEditorAbMode() { return Application.isEditor && SystemInfos.GetIsAssetBundle(); }

        /// <summary>
        /// Bundles carry player shaders; in the editor's bundle mode the editor's copy of the same
        /// shader is used instead. In a player the shader is returned as it is.
        /// </summary>
        public static Shader TryUseRuntimeShaderOrEditorShader(Shader shader)
        {
            if (null == shader || !IsEditorAbMode())
            {
                return shader;
            }
            var editorShader = Shader.Find(shader.name);
            return null != editorShader ? editorShader : shader;
        }

        public static void TryUseEditorShaderInEditorAbMode(Material material)
        {
            if (null != material && IsEditorAbMode())
            {
                material.shader = TryUseRuntimeShaderOrEditorShader(material.shader);
            }
        }

        public static void TryUseEditorShaderInEditorAbMode(GameObject gameObject)
        {
            if (null == gameObject || !IsEditorAbMode())
            {
                return;
            }
            foreach (var renderer in gameObject.GetComponentsInChildren<Renderer>(true))
            {
                foreach (var material in renderer.sharedMaterials)
                {
                    TryUseEditorShaderInEditorAbMode(material);
                }
            }
        }

        /// <summary>
        /// Culls the current camera (its culling matrix, so a mirrored one culls the mirror view).
        /// isPerformance skips lights, probes and shadow casters.
        /// </summary>
        public static CullingResults GetCullingResults(this PipelineContext pipelineContext, bool isPerformance = false)
        {
            var camera = pipelineContext.camera;
            if (!camera.TryGetCullingParameters(out ScriptableCullingParameters cullingParameters))
            {
                return new CullingResults();
            }
            cullingParameters.shadowDistance = Mathf.Min(pipelineContext.shadowSetting.shadowDistance, camera.farClipPlane);
            if (isPerformance)
            {
                cullingParameters.cullingOptions &= ~(CullingOptions.NeedsLighting | CullingOptions.NeedsReflectionProbes | CullingOptions.ShadowCasters);
            }
            return pipelineContext.context.Cull(ref cullingParameters);
        }

        /// <summary>
        /// layerMask -1 takes every layer.
        /// </summary>
        public static FilteringSettings CreateFilteringSettings(this PipelineContext pipelineContext, RenderQueueRange renderQueueRange, int layerMask, uint renderingLayerMask)
        {
            return new FilteringSettings(renderQueueRange, layerMask, renderingLayerMask);
        }

        public static DrawingSettings CreateDrawingSettings(this PipelineContext pipelineContext, List<ShaderTagId> shaderTagIdList, SortingCriteria sortingCriteria)
        {
            var sortingSettings = new SortingSettings(pipelineContext.camera) { criteria = sortingCriteria };
            var drawingSettings = new DrawingSettings(shaderTagIdList[0], sortingSettings);
            for (int i = 1; i < shaderTagIdList.Count; i++)
            {
                drawingSettings.SetShaderPassName(i, shaderTagIdList[i]);
            }
            drawingSettings.perObjectData = PerObjectData.LightData | PerObjectData.LightIndices | PerObjectData.Lightmaps | PerObjectData.LightProbe | PerObjectData.ReflectionProbes;
            drawingSettings.enableInstancing = SystemInfos.IsSupportsInstancing();
            return drawingSettings;
        }

        /// <summary>
        /// The brightest visible directional light, or -1 when there is none.
        /// </summary>
        public static int GetMainLightIndex(PipelineContext pipelineContext)
        {
            int mainLightIndex = -1;
            float brightest = float.MinValue;
            var visibleLights = pipelineContext.visibleLights;
            for (int i = 0; i < visibleLights.Length; i++)
            {
                var light = visibleLights[i].light;
                if (LightType.Directional == visibleLights[i].lightType && null != light && light.intensity > brightest)
                {
                    brightest = light.intensity;
                    mainLightIndex = i;
                }
            }
            return mainLightIndex;
        }

        /// <summary>
        /// Copies colorRT to the camera target through material and executes the caller's buffer.
        /// </summary>
        public static void BlitToBackBuffer(PipelineContext pipelineContext, CommandBuffer cmd, RenderTargetIdentifier colorRT, Material material)
        {
            cmd.Blit(colorRT, BuiltinRenderTextureType.CameraTarget, material);
            pipelineContext.context.ExecuteCommandBuffer(cmd);
        }
    }
}
