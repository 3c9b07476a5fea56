/*
 * Renders the layers seen by the UI camera, mirrored across a plane, into a target texture.
 * Execute swaps in a reflected view matrix and an oblique projection whose near plane lies on the
 * mirror, then culls again with that frustum. It draws the opaque, skybox and transparent queues
 * chosen by the draw tags. Afterwards it restores culling results, render target and camera
 * matrices. SetPlane must be called before anything is drawn, and SetOverrideDestRt chooses an
 * external texture instead of a temporary one.
 */
using SrpEngine;
using UnityEngine;
using UnityEngine.Rendering;

public class UICloneReflection : RenderObjects
{
    private RenderingLayerMask _renderMask;

    private RenderTargetHandle rtHandle;

    private ReflectionDrawTag _drawTag;

    /// <summary>
    /// Null means transform.up is read again every frame.
    /// </summary>
    private Vector3? normalDir = null;
    private Transform transform = null;
    /// <summary>
    /// Distance the clip plane is moved along the normal, away from the mirror surface.
    /// </summary>
    private float clipPlaneOffset = 0.07f;

    private RenderTargetIdentifier overrideDestRt;

    private RtDimensionSize rtDimensionSize = RtDimensionSize.One;

    /// <summary>
    /// By default it draws opaque and transparent queues, no skybox, and only renderers on the UI
    /// rendering layer.
    /// </summary>
    public UICloneReflection(
        LayerMask cullMask,
        ReflectionDrawTag drawTag = ReflectionDrawTag.Opaque | ReflectionDrawTag.Transparent,
        RenderingLayerMask renderMask = RenderingLayerMask.UI
        )
    {
        _drawTag = drawTag;
        _renderMask = renderMask;
        this.cullingMask = cullMask;

        this.rtHandle = new RenderTargetHandle();
        this.rtHandle.Init("_ReflectTexture");

        // None means no override, which makes Execute allocate its own temporary target.
        this.overrideDestRt = BuiltinRenderTextureType.None;
    }

    public void SetPlane(Transform transform, float clipPlaneOffset = 0.07f, Vector3? normalDir = null)
    {
        this.transform = transform;
        this.normalDir = normalDir;
        this.clipPlaneOffset = clipPlaneOffset;
    }

    public void SetRenderingLayerMask(RenderingLayerMask renderMask)
    {
        _renderMask = renderMask;
    }

    public void SetLayerMask(LayerMask layerMask)
    {
        cullingMask = layerMask;
    }

    public void SetOverrideDestRt(RenderTargetIdentifier overrideDestRt)
    {
        this.overrideDestRt = overrideDestRt;
    }

    public void SetRtDimensionSize(RtDimensionSize rtDimensionSize)
    {
        this.rtDimensionSize = rtDimensionSize;
    }

    private bool isPerformance = false;

    /// <summary>
    /// Limits drawing to the one named pass, strips per-object data in DrawStep and passes the flag
    /// to culling.
    /// </summary>
    public void ImprovePerformance(string passName)
    {
        isPerformance = true;
        shaderTagIdList.Clear();
        shaderTagIdList.Add(new ShaderTagId(passName));
    }

    public override void Execute(PassEvent evt, PipelineContext pipelineContext)
    {
        // Nothing is drawn until SetPlane has set a transform, and nothing is drawn for cameras
        // other than the UI camera.
        if(!transform)
        {
            return;
        }
        
        var camera = pipelineContext.camera;
        if(camera != Cameras.uiCamera)
        {
            return;
        }

        GetMatrixs(camera, out var worldToCameraMatrix, out var projectionMatrix);
        var cullingResults = pipelineContext.cullingResults;

        // Culling uses the mirrored frustum. The camera's own culling results were saved above and
        // are put back after rendering, so later passes see them.
        camera.cullingMatrix = projectionMatrix * worldToCameraMatrix;
        pipelineContext.cullingResults = pipelineContext.GetCullingResults(isPerformance);

        var cmd = CommandBufferPool.Get("Reflection");
        cmd.SetViewProjectionMatrices(worldToCameraMatrix, projectionMatrix);
        // Mirroring flips triangle winding, so culling is inverted while drawing and reset at the
        // end.
        cmd.SetInvertCulling(true);
        RenderTargetIdentifier colorRt;
        // With no override, a temporary target sized by rtDimensionSize with 16-bit depth is taken
        // under rtHandle.
        if (this.overrideDestRt != BuiltinRenderTextureType.None)
        {
            colorRt = this.overrideDestRt;
        }
        else
        {
            var desc = RenderTextures.GetColorRtDescriptor(pipelineContext, rtDimensionSize);
            desc.depthBufferBits = 16;
            cmd.GetTemporaryRT(rtHandle.id, desc);
            colorRt = rtHandle.Identifier();
        }
        pipelineContext.context.ExecuteCommandBuffer(cmd);
        CommandBufferPool.Release(cmd);

        //设置rt栈
        RenderTarget.Instance.PushColorRt(pipelineContext, colorRt,//替换目标，
            colorAction: RenderBufferAction.ColorOnlyStoreClearAll,
            depthAction: RenderBufferAction.DepthMemoryless);

        // Draws into the pushed target, whose color is cleared and stored while depth stays
        // memoryless.
        Render(pipelineContext);

        camera.ResetCullingMatrix();
        pipelineContext.cullingResults = cullingResults;

        //释放rt
        RenderTarget.Instance.Pop(pipelineContext);

        //还原摄像机矩阵
        cmd = CommandBufferPool.Get();
        // The camera's own matrices and normal culling go back only after the target is popped, so
        // nothing after this pass renders mirrored.
        cmd.SetViewProjectionMatrices(camera.worldToCameraMatrix, camera.projectionMatrix);
        cmd.SetInvertCulling(false);
        pipelineContext.context.ExecuteCommandBuffer(cmd);
        CommandBufferPool.Release(cmd);
    }
    
    protected override void Render(PipelineContext pipelineContext)
    {
        // The tags are tested as bit flags in the order opaque, skybox, transparent. Skybox uses
        // the base class drawing.
        if ((_drawTag & ReflectionDrawTag.Opaque) > 0)
        {
            DrawOpaque(pipelineContext);
        }

        if ((_drawTag & ReflectionDrawTag.Skybox) > 0)
        {
            DrawSkybox(pipelineContext);
        }

        if ((_drawTag & ReflectionDrawTag.Transparent) > 0)
        {
            DrawTransparent(pipelineContext);
        }
    }

    private void DrawStep(PipelineContext pipelineContext,
        RenderQueueRange range,
        SortingCriteria sortingCriteria)
    {
        // sort and render settings
        var filteringSettings = new FilteringSettings(range, cullingMask, (uint)this._renderMask);
        // The filter keeps renderers in the queue range, on cullingMask layers and with rendering
        // layer bits in _renderMask.
        var drawSettings = pipelineContext.CreateDrawingSettings(shaderTagIdList, sortingCriteria);
        if(isPerformance)
        {
            drawSettings.perObjectData = PerObjectData.None;
        }

        pipelineContext.context.DrawRenderers(pipelineContext.cullingResults, ref drawSettings,
            ref filteringSettings);
    }

    protected override void DrawOpaque(PipelineContext pipelineContext)
    {
        DrawStep(pipelineContext, RenderQueueRange.opaque, SortingCriteria.RenderQueue | SortingCriteria.OptimizeStateChanges);
    }

    protected override void DrawTransparent(PipelineContext pipelineContext)
    {
        DrawStep(pipelineContext, RenderQueueRange.transparent, SortingCriteria.CommonTransparent);
    }

    #region SrpFeatures
    
    public override void Execute(ProcessStep processStep, PipelineContext pipelineContext)
    {}

    public override AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
    {
        // A per-frame update is requested only while the main camera or the UI scene camera is
        // active and enabled.
        if ((null != Cameras.mainCamera && Cameras.mainCamera.isActiveAndEnabled) || (null != Cameras.uiSceneCamera && Cameras.uiSceneCamera.isActiveAndEnabled))
        {
            return AttributeFlag.RequirePerFrame;
        }
        return AttributeFlag.None;
    }

    #endregion

    /// <summary>
    /// The view matrix is the camera view times the reflection, so world points are mirrored before
    /// the camera transform. The plane n·x + d = 0 with d = -dot(n,p) - offset moves by offset
    /// along the normal: a normal pointing up at y = 2 with offset 0.07 gives y = 2.07. The inverse
    /// transpose carries the plane into camera space, and CalculateObliqueMatrix makes it the near
    /// plane so geometry on the mirror's back side is clipped.
    /// </summary>
    private void GetMatrixs(Camera camera, out Matrix4x4 worldToCameraMatrix, out Matrix4x4 projectionMatrix)
    {
        var reflectMatrix = CaculateReflectMatrix();
        worldToCameraMatrix = camera.worldToCameraMatrix * reflectMatrix;

        //relative to transform
        var normal = normalDir ?? transform.up;
        var d = -Vector3.Dot(normal, transform.position) - clipPlaneOffset;
        var reflectionPlane = new Vector4(normal.x, normal.y, normal.z, d);
        var clipPlaneCameraSpace = worldToCameraMatrix.inverse.transpose * reflectionPlane;
        projectionMatrix = camera.CalculateObliqueMatrix(clipPlaneCameraSpace);
    }
    /// <summary>
    /// Householder reflection across the plane through transform.position. For a normal pointing up
    /// at y = 2, d = -2, m11 = -1 and m13 = 4, so y becomes 4 - y: a point at y = 3 maps to y = 1.
    /// </summary>
    private Matrix4x4 CaculateReflectMatrix()
    {
        var normal = normalDir ?? transform.up;
        var d = -Vector3.Dot(normal, transform.position);
        Matrix4x4 reflectionMat = new Matrix4x4()
        {
            m00 = (1F - 2F * normal.x * normal.x),
            m01 = (-2F * normal.x * normal.y),
            m02 = (-2F * normal.x * normal.z),
            m03 = (-2F * d * normal.x),

            m10 = (-2F * normal.x * normal.y),
            m11 = (1F - 2F * normal.y * normal.y),
            m12 = (-2F * normal.y * normal.z),
            m13 = (-2F * d * normal.y),

            m20 = (-2F * normal.x * normal.z),
            m21 = (-2F * normal.y * normal.z),
            m22 = (1F - 2F * normal.z * normal.z),
            m23 = (-2F * d * normal.z),

            m30 = 0F,
            m31 = 0F,
            m32 = 0F,
            m33 = 1F,
        };

        return reflectionMat;
    }
}
