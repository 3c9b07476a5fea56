/*
 * Registers itself as a main-camera feature at the chosen pass while enabled. Each execution
 * copies the current intermediate color into a small half-float frameTexture, 128 by 128 by
 * default. It also copies that color onto the next intermediate target and then reverts the render
 * target. OnDisable unregisters the feature and releases the texture.
 */
using SrpEngine;
using UnityEngine;
using UnityEngine.Rendering;

// 用于设置一些特定参数
[ExecuteInEditMode]
public class ToolParamsSetting : MonoBehaviour, IFeature, IExecute, IFeatureTrigger
{
    public PassEvent passEvent = PassEvent.AfterRendering;
    public bool SetTime;
    public Vector4 _Time;
    public Vector2Int frameSize = new Vector2Int(128, 128);
    [HideInInspector]
    public RenderTexture frameTexture;

    public void Execute(PassEvent passEvent, PipelineContext pipelineContext)
    {
        // Releases last frame's texture first so that only one temporary texture is held at a
        // time.
        ReleaseRT();
        frameTexture = RenderTexture.GetTemporary(frameSize.x, frameSize.y, 0, RenderTextureFormat.ARGBHalf);
        RenderTextures.GetRenderTextureSize(RtDimensionSize.Large, out var width, out var height);
        // 提前获取后处理图后处理图
        var intermediateColor = RenderTarget.Instance.GetIntermediateColorRT();
        // Fetched after intermediateColor, so the source and the destination are different
        // targets.
        var nextIntermediateColor = RenderTarget.Instance.NextIntermediateColorRT(pipelineContext, RenderBufferAction.ColorOnlyStore);
        CommandBuffer commandBuffer = CommandBufferPool.Get("Blit");
        commandBuffer.Blit(intermediateColor, frameTexture);
        // Copies the image forward so later passes see an unchanged frame on the new target.
        commandBuffer.Blit(intermediateColor, nextIntermediateColor);
        pipelineContext.context.ExecuteCommandBuffer(commandBuffer);
        CommandBufferPool.Release(commandBuffer);
        RenderTarget.Instance.RevertRenderTarget(pipelineContext);
    }

    public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
    {
        return AttributeFlag.Extra;
    }

    public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
    {

    }
    private void OnEnable()
    {
        // passEvent is read only here, so changing it while the component is enabled has no effect
        // until it is re-enabled.
        Features.Instance.AddFeature(this, CameraTagFlag.Main, passEvent, isExecuteInEditMode: true, this);

    }
    private void OnDisable()
    {
        Features.Instance.RemoveFeature(this);
        ReleaseRT();
    }
    private void ReleaseRT()
    {
        if (frameTexture != null)
        {
            RenderTexture.ReleaseTemporary(frameTexture);
            frameTexture = null;
        }
    }

    public bool OnCheckTrigger(PipelineContext pipelineContext)
    {
        // Always true, so the feature runs on every frame it is scheduled.
        return true;
    }
}
