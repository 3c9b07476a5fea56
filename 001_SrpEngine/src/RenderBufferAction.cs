/*
 * How a render target is bound: which buffer (colour or depth), whether its old contents are
 * loaded and its new contents stored, and what is cleared. A struct, so presets are copied and
 * AddClear or OptimizeAction change only the caller's copy.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    public struct RenderBufferAction
    {
        /// <summary>
        /// Set each frame from PipelineOptimizeSetting.useRenderBuffAction. When off (or the device
        /// ignores load/store actions) every target is loaded and stored.
        /// </summary>
        public static bool isEnableOptimize;

        public static readonly RenderBufferAction ColorOnlyStore = new RenderBufferAction(RenderBufferType.Color, RenderBufferActionType.NoLoad_Store, ClearFlag.None, Color.clear);
        public static readonly RenderBufferAction ColorOnlyStoreClearAll = new RenderBufferAction(RenderBufferType.Color, RenderBufferActionType.NoLoad_Store, ClearFlag.All, Color.clear);
        public static readonly RenderBufferAction ColorOnlyStoreClearColor = new RenderBufferAction(RenderBufferType.Color, RenderBufferActionType.NoLoad_Store, ClearFlag.Color, Color.clear);
        public static readonly RenderBufferAction ColorLoadStore = new RenderBufferAction(RenderBufferType.Color, RenderBufferActionType.Load_Store, ClearFlag.None, Color.clear);
        public static readonly RenderBufferAction ColorLoadStoreClearAll = new RenderBufferAction(RenderBufferType.Color, RenderBufferActionType.Load_Store, ClearFlag.All, Color.clear);
        // Rebinding a target after a nested one was popped: keep what was drawn so far.
        public static readonly RenderBufferAction ColorResolve = ColorLoadStore;
        public static readonly RenderBufferAction DepthLoadStore = new RenderBufferAction(RenderBufferType.Depth, RenderBufferActionType.Load_Store, ClearFlag.None, Color.clear);
        public static readonly RenderBufferAction DepthResolve = DepthLoadStore;
        public static readonly RenderBufferAction DepthOnlyLoad = new RenderBufferAction(RenderBufferType.Depth, RenderBufferActionType.Load_NoStore, ClearFlag.None, Color.clear);
        public static readonly RenderBufferAction DepthMemoryless = new RenderBufferAction(RenderBufferType.Depth, RenderBufferActionType.NoLoad_NoStore, ClearFlag.None, Color.clear);

        RenderBufferType type;
        RenderBufferActionType actionType;
        ClearFlag clearFlag;
        Color clearColor;
        bool optimized;

        public RenderBufferAction(RenderBufferType type, RenderBufferActionType actionType, ClearFlag clearFlag, Color clearColor)
        {
            this.type = type;
            this.actionType = actionType;
            this.clearFlag = clearFlag;
            this.clearColor = clearColor;
            optimized = false;
        }

        public void AddClear(ClearFlag clearFlag, Color clearColor)
        {
            this.clearFlag |= clearFlag;
            this.clearColor = clearColor;
        }

        /// <summary>
        /// Lets the NoLoad/NoStore bits (and a clear, which makes loading pointless) become
        /// DontCare when the optimisation is on and the device uses load/store actions.
        /// </summary>
        public void OptimizeAction(PipelineContext pipelineContext)
        {
            optimized = isEnableOptimize && SystemInfos.IsUseLoadSoreActions();
        }

        public RenderBufferLoadAction GetLoadAction()
        {
            var cleared = (clearFlag & (RenderBufferType.Color == type ? ClearFlag.Color : ClearFlag.Depth)) != 0;
            return optimized && (((int)actionType & 2) != 0 || cleared) ? RenderBufferLoadAction.DontCare : RenderBufferLoadAction.Load;
        }

        public RenderBufferStoreAction GetStoreAction()
        {
            return optimized && ((int)actionType & 1) != 0 ? RenderBufferStoreAction.DontCare : RenderBufferStoreAction.Store;
        }

        public ClearFlag GetClearFlag() { return clearFlag; }

        public Color GetClearColor() { return clearColor; }

        public override string ToString() { return $"{type} {actionType} Clear{clearFlag}"; }

        public static string GetCmdName(RenderBufferAction colorAction) { return $"SetRenderTarget({colorAction})"; }

        public static string GetCmdName(RenderBufferAction colorAction, RenderBufferAction depthAction) { return $"SetRenderTarget({colorAction}, {depthAction})"; }
    }

    /// <summary>
    /// One entry of RenderTarget's stack: the bound colour target and how it was bound.
    /// </summary>
    public class RenderTargetState
    {
        public RenderTargetIdentifier colorRT;
        public RenderBufferAction colorAction;

        public void Clear()
        {
            colorRT = default;
            colorAction = default;
        }
    }
}
