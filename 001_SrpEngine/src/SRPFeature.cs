/*
 * Contracts for pluggable pipeline work. IExecute runs at a ProcessStep, and IPost and IFeature
 * extend it to report AttributeFlag needs for a PipelineContext. IFeature can also run at a
 * PassEvent. IFeatureTrigger, IBlit and ISkybox cover trigger checks, copying a color target to
 * the back buffer, and skybox drawing.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    public interface IPost : IExecute
    {
        /// <summary>
        /// 是否开启
        /// </summary>
        bool IsOpening(PipelineContext pipelineContext);

        AttributeFlag GetAttributeFlag(PipelineContext pipelineContext);
    }

    public interface IFeature : IExecute
    {
        void Execute(PassEvent passEvent, PipelineContext pipelineContext);

        AttributeFlag GetAttributeFlag(PipelineContext pipelineContext);
    }

    public interface IFeatureTrigger
    {
        bool OnCheckTrigger(PipelineContext pipelineContext);
    }

    public interface IBlit
    {
        void BlitToBackBuffer(PipelineContext pipelineContext, RenderTargetIdentifier colorRT);
    }

    public interface IExecute
    {
        void Execute(ProcessStep processStep, PipelineContext pipelineContext);
    }

    public interface ISkybox
    {
        // true: 禁止后续天空盒
        bool Draw(PipelineContext pipelineContext);
    }

    /// <summary>
    /// Each member is one bit (None is zero; the later names that share a bit are aliases), so the
    /// needs of several features combine with bitwise OR.
    /// </summary>
    public enum AttributeFlag
    {
        None = 0,
        Empty = None,
        Null = None,
        Intermediate            = 1 << 0,  //需要RT
        DepthMap                = 1 << 1,//需要深度图
        SingleInPassEvent       = 1 << 2,//需要激活
        IncludeTransparentDepthMap = 1 << 3,//需要生成带半透明部分的深度图
        ExpensivePreDepthMap    = 1 << 4,//更昂贵的带半透部分的深度图
        HDR                     = 1 << 5,//需要在HDR下才能用
        OverrideIntermediate    = 1 << 6,//覆盖默认场景视图分辨率的RT
        ScreenShadow = 1 << 7,
        GetIntermediateFormat = 1 << 8,
        RequireRenderTargetHandle = 1 << 9,
        PostOpaqueExecute = 1 << 11,
        UIMask = 1 << 12,
        Expensive = 1 << 13,
        LimitedRes = 1 << 14,
        UpdataFog = 1 << 16,
        Extra = 1 << 19,
        IsOverrideDestRt = 1 << 20,
        NeedPackColorRT = 1 << 21,
        RequirePerFrame = 1 << 22,
        // Names for the intermediate colour target that a feature reads or writes.
        NeedColor = Intermediate,
        OverridePostRenderAttachments = Intermediate,
        UpdataBackgroundTexture = Intermediate,
        AfterOpaqueOnly = Intermediate,
        AfterTransparentOnly = Intermediate,
        NeedDepth = DepthMap,
        IsOverrideIntermediate = OverrideIntermediate,
    }

}
