/*
 * Draws a projected shadow in two passes. First it renders the shadow casters, as seen from the
 * projector, into an R8 temporary texture that is exposed globally as _ProjectionShadowTexture.
 * Then it redraws the receivers with the projector's material, after giving that material the
 * projector's view-projection matrix. In scene mode both passes reuse the pipeline's culling
 * results. In UI mode the class runs its own cull at BeforeRendering, keeps those results in a
 * field and reuses them at LastPass. shadowRt is kept across frames until Dispose releases it.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Experimental.Rendering;
using Unity.Collections;
using SrpEngine;

public class YYShadowProject : Projection
{
    public RenderTexture shadowRt;
    /// <summary>
    /// Single-bit mask holding only the UI3D layer, used for UI-mode culling and caster filtering.
    /// </summary>
    LayerMask castShadowLayerMask = 1 << GameLayers.UI3D;
    private Material overrideMaterial;
    private RtDimensionSize rtDimensionSize = RtDimensionSize.Large;
    private CullingResults cullingResults;
    /// <summary>
    /// Cached once in the constructor so each frame avoids a string lookup.
    /// </summary>
    private int projectionMatrixID;
    private bool isGpuSkin;
    private bool isInUI = false;

    public YYShadowProject(bool isGpuSkin)
    {
        projectionMatrixID = Shader.PropertyToID("_ProjectionMatrix");
        this.isGpuSkin = isGpuSkin;
    }

    public void Dispose()
    {
        // After release the field is nulled, so the next caster pass allocates a fresh texture.
        if (null != shadowRt)
        {
            RenderTextures.ReleaseTemporary(shadowRt);
            shadowRt = null;
        }
    }

    /// <summary>
    /// rtDimensionSize is only read when shadowRt is allocated, so changing it later has no effect
    /// until Dispose.
    /// </summary>
    public void SetProjector(Projector projector, Material overrideMaterial, RtDimensionSize rtDimensionSize = RtDimensionSize.Large)
    {
        base.SetProjector(projector);
        this.overrideMaterial = overrideMaterial;
        this.rtDimensionSize = rtDimensionSize;
    }

    public void SetRtDimensionSize(RtDimensionSize rtDimensionSize)
    {
        this.rtDimensionSize = rtDimensionSize;
    }

    public void SetIsInUI(bool isInUI)
    {
        this.isInUI = isInUI;
    }

    public override void Execute(PassEvent evt, PipelineContext pipelineContext)
    {
        if (null == projector)
        {
            return;
        }

        // Only filled in and used on the UI branch.
        ScriptableCullingParameters cullingParameters = new ScriptableCullingParameters();
        if (!isInUI)
        {
            if (PassEvent.BeforeRendering == evt)
            {
                RenderCasterShadow(pipelineContext, ref pipelineContext.cullingResults);
            }
            else if (PassEvent.AfterRenderingSkybox == evt)
            {
                RenderInCullingResults(pipelineContext, ref pipelineContext.cullingResults);
            }
        }
        else
        {
            if (PassEvent.BeforeRendering == evt)
            {
                GetCullingParameters(pipelineContext, out cullingParameters);
                // Adds UI3D to every layer the projector does not ignore; with ignoreLayers 0 the
                // complement makes every layer pass.
                cullingParameters.cullingMask = (uint)(castShadowLayerMask | ~projector.ignoreLayers);
                // Stored in the field because the LastPass call must draw against this same
                // culling result.
                cullingResults = pipelineContext.context.Cull(ref cullingParameters);
                RenderCasterShadow(pipelineContext, ref cullingResults);
            }
            else if (PassEvent.LastPass == evt)
            {
                RenderInCullingResults(pipelineContext, ref cullingResults);
            }
        }
    }

    public override void Execute(ProcessStep processStep, PipelineContext pipelineContext)
    {
        
    }
   
    protected void RenderInCullingResults(PipelineContext pipelineContext, ref CullingResults cullingResults)
    {
        // The receiver pass draws with the projector's own material, not overrideMaterial.
        var material = projector.material;
        var projectionMatrix = Matrix4x4.identity;
        if (projector.orthographic)
        {
            // Half-extents of the ortho box: aspect 2 and size 5 give x in -10..10 and y in -5..5.
            var width = projector.aspectRatio * projector.orthographicSize;
            var height = projector.orthographicSize;
            projectionMatrix = Matrix4x4.Ortho(-width, width, -height, height, projector.nearClipPlane, projector.farClipPlane);
        }
        else
        {
            projectionMatrix = Matrix4x4.Perspective(projector.fieldOfView, projector.aspectRatio,
                projector.nearClipPlane, projector.farClipPlane);
        }

        // Converted for the GPU with render-into-texture set to true, because the shader uses this
        // matrix directly.
        projectionMatrix = GL.GetGPUProjectionMatrix(projectionMatrix, true);

        var viewMatrix = Matrix4x4.identity;
        viewMatrix.SetTRS(projector.transform.position, projector.transform.rotation, Vector3.one);
        viewMatrix = viewMatrix.inverse;
        // Flipping Z matches Unity's camera convention of view space looking down negative Z,
        // while the projector faces its positive Z.
        var viewMatrixZInverseZ = Matrix4x4.Scale(new Vector3(1, 1, -1)) * viewMatrix;
        // The shader gets projection times view, which maps world positions into the projector's
        // clip space.
        material.SetMatrix(projectionMatrixID, projectionMatrix * viewMatrixZInverseZ);
        if (isDraw)
        {
            // Queue range and sort order both follow the base isTransparent flag.
            var renderQueueRange = isTransparent ? RenderQueueRange.transparent : RenderQueueRange.opaque;
            var sortingCriteria = isTransparent ? SortingCriteria.CommonTransparent : SortingCriteria.CommonOpaque;
            FilteringSettings filteringSettings = RenderPipelineUtil.CreateFilteringSettings(pipelineContext,
                renderQueueRange, -1, 256u);
            DrawingSettings drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext,
                receiveShadowTagIdList, sortingCriteria);
            // No per-object data is requested, because the override material needs only the matrix
            // set above.
            drawingSettings.perObjectData = PerObjectData.None;
            drawingSettings.overrideMaterial = material;
            drawingSettings.overrideMaterialPassIndex = 0;
            pipelineContext.context.DrawRenderers(cullingResults, ref drawingSettings, ref filteringSettings);
        }

    }

    void RenderCasterShadow(PipelineContext pipelineContext, ref CullingResults cullingResults)
    {
        var projectionMatrix = Matrix4x4.identity;
        if (projector.orthographic)
        {
            var width = projector.aspectRatio * projector.orthographicSize;
            var height = projector.orthographicSize;
            projectionMatrix = Matrix4x4.Ortho(-width, width, -height, height, projector.nearClipPlane, projector.farClipPlane);
        }
        else
        {
            projectionMatrix = Matrix4x4.Perspective(projector.fieldOfView, projector.aspectRatio,
                projector.nearClipPlane, projector.farClipPlane);
        }

        // Allocated lazily once. The global texture binding is set only here, so shaders keep the
        // same texture until Dispose.
        if (null == shadowRt)
        {
            var shadowRtDescriptor = RenderTextures.GetColorRtDescriptor(pipelineContext, rtDimensionSize);
            // One 8-bit channel is enough for the shadow mask.
            shadowRtDescriptor.colorFormat = RenderTextureFormat.R8;
            shadowRt = RenderTextures.GetTemporary(shadowRtDescriptor);
            shadowRt.name = "_ProjectionShadowTexture";
            Shader.SetGlobalTexture(shadowRt.name, shadowRt);
        }

        var commandBuffer = CommandBufferPool.Get();

        var viewMatrix = Matrix4x4.identity;
        viewMatrix.SetTRS(projector.transform.position, projector.transform.rotation, Vector3.one);
        viewMatrix = viewMatrix.inverse;
        var viewMatrixZInverseZ = Matrix4x4.Scale(new Vector3(1, 1, -1)) * viewMatrix;
        // Switches to the projector's view before drawing. It passes the raw projection matrix,
        // not the GPU-adjusted one used in the receiver pass.
        commandBuffer.SetViewProjectionMatrices(viewMatrixZInverseZ, projectionMatrix);
        pipelineContext.context.ExecuteCommandBuffer(commandBuffer);

        CommandBufferPool.Release(commandBuffer);
        // Pushes shadowRt as the target, cleared each time, with memoryless depth.
        RenderTarget.Instance.PushColorRt(pipelineContext, shadowRt, RenderBufferAction.ColorOnlyStoreClearColor, RenderBufferAction.DepthMemoryless);

        FilteringSettings filteringSettings;
        DrawingSettings drawingSettings;
        // UI mode draws only transparent-queue UI3D objects, while scene mode draws every queue
        // and layer sorted as opaque.
        if (isInUI)
        {
            filteringSettings = RenderPipelineUtil.CreateFilteringSettings(pipelineContext,
                RenderQueueRange.transparent, (int)castShadowLayerMask, 9u);
            drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext,
                shaderTagIdList, SortingCriteria.CommonTransparent);

        }
        else
        {
            filteringSettings = RenderPipelineUtil.CreateFilteringSettings(pipelineContext,
                RenderQueueRange.all, -1, 4u);
            drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext,
                shaderTagIdList, SortingCriteria.CommonOpaque);
        }
        drawingSettings.perObjectData = PerObjectData.None;
        pipelineContext.context.DrawRenderers(cullingResults, ref drawingSettings, ref filteringSettings);

        // Restores the previous target and then the camera's own matrices, so later passes draw
        // from the camera again.
        RenderTarget.Instance.Pop(pipelineContext, false);
        commandBuffer = CommandBufferPool.Get();
        commandBuffer.SetViewProjectionMatrices(pipelineContext.camera.worldToCameraMatrix, pipelineContext.camera.projectionMatrix);
        pipelineContext.context.ExecuteCommandBuffer(commandBuffer);
        CommandBufferPool.Release(commandBuffer);
    }
    
}
