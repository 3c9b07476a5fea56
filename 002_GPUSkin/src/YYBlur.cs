/*
 * Blurs the active color target into a target chosen by the caller, using a pyramid of separable
 * passes. SetOverrideDestRt supplies the destination and the starting size, and SetValueAll sets
 * the radius and the number of levels; until a destination is set, Blur returns at once. Each
 * level blurs vertically into one temporary texture and horizontally into a second, and the size
 * halves for the next level. The levels are then walked back up, and the result is copied to the
 * destination.
 */
using SrpEngine;

using UnityEngine;
using UnityEngine.Rendering;

public class YYBlur : IFeature, IExecute
{
   private struct Level
    {
        internal int ver;
        internal int hor;
    }

    private int offsetsID;
    private float gaussianMaxRadius;
    private int count;
    Level[] m_Pyramid;
    string tag;

    private RenderTargetIdentifier overrideDestRt;
    private RtDimensionSize overrideRtSize;
    private RenderTargetHandle rtHandle;

    private bool isUseOverrideIntermediate;

    public YYBlur(string tag)
    {
        this.tag = tag;

        rtHandle = new RenderTargetHandle();
        rtHandle.Init(tag + "_GrabCache");

        offsetsID = Shader.PropertyToID("_Offsets");
        // Property IDs for up to ten levels are prefixed with tag, so instances with different
        // tags use separate temporary textures.
        m_Pyramid = new Level[10];
        for (var i = 0; i < 10; i++)
        {
            m_Pyramid[i] = new Level
            {
                ver = Shader.PropertyToID(tag + "_BlurMipV" + i),
                hor = Shader.PropertyToID(tag + "_BlurMipH" + i)
            };
        }

        overrideDestRt = BuiltinRenderTextureType.None;
    }

    public void SetIsUseOverrideIntermediate(bool isUseOverrideIntermediate)
    {
        this.isUseOverrideIntermediate = isUseOverrideIntermediate;
    }

    public void SetOverrideDestRt(RenderTargetIdentifier overrideDestRt, RtDimensionSize overrideRtSize)
    {
        this.overrideDestRt = overrideDestRt;
        this.overrideRtSize = overrideRtSize;
    }

    public void Execute(PassEvent evt, PipelineContext pipelineContext)
    {
        Blur(pipelineContext);
    }

    public void Blur(PipelineContext pipelineContext)
    {
        if (overrideDestRt == BuiltinRenderTextureType.None)
            return;

        CommandBuffer cmd = CommandBufferPool.Get(tag + "BlurNewFeature");
        FilterMode filter = FilterMode.Bilinear;

        int width; int height;
        RenderTextures.GetRenderTextureSize(overrideRtSize, out width, out height);
        // Dividing the horizontal offset by the aspect ratio makes both directions cover the same
        // pixel distance. At 1920x1080 with radius 2, vertical is 2/512 ≈ 0.0039 UV, about 4.2
        // pixels, and horizontal is 0.0039/1.78 ≈ 0.0022 UV, also about 4.2 pixels.
        float tw = (float)width / (float)height;
        float stepsize = 1f / 512f;

        var source = RenderTarget.Instance.GetActiveColorRT();
        var format = RenderTextures.GetRenderTextureFormat(ColorRtForamt.R11G11B10, false);
        Material material = pipelineContext.resources.featureMaterials.blur;
        RenderPipelineUtil.TryUseEditorShaderInEditorAbMode(material);

        // Each level's pair is allocated at the current size, which halves but never drops below
        // 1: count 3 starting from 1920x1080 gives 1920x1080, 960x540 and 480x270.
        for (int i = 0; i < count; i++)
        {
            var mipDown = m_Pyramid[i].ver;
            var mipUp = m_Pyramid[i].hor;
            cmd.GetTemporaryRT(mipDown, width, height, 0, filter, format);
            cmd.GetTemporaryRT(mipUp, width, height, 0, filter, format);
            Vector4 offsets = new Vector4(0, gaussianMaxRadius * stepsize, 0, 0);
            cmd.SetGlobalVector(offsetsID, offsets);
            cmd.Blit(source, mipDown, material);
            offsets = new Vector4(gaussianMaxRadius / tw * stepsize, 0, 0, 0);
            cmd.SetGlobalVector(offsetsID, offsets);
            cmd.Blit(mipDown, mipUp, material);
            source = mipUp;
            width = Mathf.Max(width / 2, 1);
            height = Mathf.Max(height / 2, 1);
        }

        // The way back up starts one level below the last and reuses each level's textures, so the
        // image is blurred again at every larger size. With count 1 this loop is skipped, and with
        // count 0 the active color goes straight to the destination.
        for (var i = count - 2; i >= 0; i--)
        {
            var mipDown = m_Pyramid[i].ver;
            var mipUp = m_Pyramid[i].hor;
            Vector4 offsets = new Vector4(0, gaussianMaxRadius * stepsize, 0, 0);
            cmd.SetGlobalVector(offsetsID, offsets);
            cmd.Blit(source, mipDown, material);
            offsets = new Vector4(gaussianMaxRadius / tw * stepsize, 0, 0, 0);
            cmd.SetGlobalVector(offsetsID, offsets);
            cmd.Blit(mipDown, mipUp, material);
            source = mipUp;
        }

        var mat = pipelineContext.TryGetSharedMaterial(pipelineContext.resources.builtinShaders.blit);
        // The result reaches the destination through the builtin blit shader, not the blur
        // material.
        cmd.Blit(source, overrideDestRt, mat);

        // Temporary textures are released only after every blit that uses them has been recorded,
        // and the buffer is executed and returned to the pool before the render target is
        // reverted.
        for (var i = 0; i < count; i++)
        {
            cmd.ReleaseTemporaryRT(m_Pyramid[i].ver);
            cmd.ReleaseTemporaryRT(m_Pyramid[i].hor);
        }

        pipelineContext.context.ExecuteCommandBuffer(cmd);
        CommandBufferPool.Release(cmd);

        RenderTarget.Instance.RevertRenderTarget(pipelineContext);
    }

    public void Execute(ProcessStep processStep, PipelineContext pipelineContext) { }

    public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
    {
        // NeedColor, IsOverrideDestRt and NeedPackColorRT are always requested;
        // IsOverrideIntermediate is added only after SetIsUseOverrideIntermediate(true).
        AttributeFlag ret = AttributeFlag.NeedColor | AttributeFlag.IsOverrideDestRt | AttributeFlag.NeedPackColorRT;
        if (isUseOverrideIntermediate == true)
        {
            ret |= AttributeFlag.IsOverrideIntermediate;
        }

        return ret;
    }

    public void SetValueAll(float radius, int iteration)
    {
        gaussianMaxRadius = radius;
        count = iteration;
    }
}
