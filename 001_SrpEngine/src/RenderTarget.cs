/*
 * Decides where each camera and pass draws, using a stack of pooled target states, two
 * intermediate color textures that take turns, an optional override texture and a final blit to
 * the back buffer that fires at most once per SetFinalBlit. Each Push method takes a state from
 * the pool, pushes it and binds it at once through SetRenderTarget, which records the binding in
 * activeState and executes a command buffer right away on the pipeline context. Pop returns the
 * top state to the pool and binds the new top again. On the last active camera, Pop first blits a
 * remaining off-screen target to the back buffer. Execute at MonitorRenderEnd releases the
 * intermediates and resets the per-frame state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    public class RenderTarget : IExecute
    {
        #region Implement
        /// <summary>
        /// Top entry is the target that Pop goes back to; entries come from the pool and go back to
        /// it when popped.
        /// </summary>
        private Stack<RenderTargetState> stateStack;
        /// <summary>
        /// Set by the constructor, so Instance is the most recently constructed RenderTarget.
        /// </summary>
        private static RenderTarget          impl           = null;
        public static  RenderTarget          Instance => impl;
        /// <summary>
        /// Consumed once: TryFinalBlit and Pop set it to null after blitting, so a new SetFinalBlit
        /// is needed for each final blit.
        /// </summary>
        private        IBlit                 finalBlit      = null;
        private        ObjectPool<RenderTargetState> pool = new ObjectPool<RenderTargetState>(l => { l.Clear(); });

        /// <summary>
        /// Mirrors the last binding made by SetRenderTarget, including bindings that were never
        /// pushed, such as RevertRenderTarget.
        /// </summary>
        private RenderTargetState   activeState;
        /// <summary>
        /// The two textures are used alternately; index -1 means no intermediate has been used
        /// since the last reset.
        /// </summary>
        private RenderTexture[]     intermediateColorRTs;
        private string[]            intermediateColorRTNames;
        private int                 intermediateRTIndex = -1;
        /// <summary>
        /// Size last passed to TryCreateIntermediateColorRT; 0 means nothing has been created since
        /// reset, and PushIntermediate then skips its resize check.
        /// </summary>
        private int                 curRtWidth          = 0;
        private int                 curRtHeight         = 0;
        private int                 curRTDepth          = 0;
        /// <summary>
        /// Optional external texture; it is not cleared by Execute, so it stays in effect across
        /// frames until replaced.
        /// </summary>
        private RenderTexture       overrideintermediateColorRT;

        /// <summary>
        /// Example: a camera set to clear Depth gets All when it renders first (index 0), so it
        /// does not load stale color, and gets Depth when it is stacked later (index &gt; 0). Any
        /// flag other than Depth, SolidColor and Skybox maps to None.
        /// </summary>
        private ClearFlag GetClearFlag(PipelineContext pipelineContext)
        {
            var clearFlag = pipelineContext.camera.clearFlags;
            if (clearFlag == CameraClearFlags.Depth)
            {
                if (pipelineContext.cameraRenderIndex > 0)
                {
                    return ClearFlag.Depth;
                }
                return ClearFlag.All;
            }
            if (clearFlag == CameraClearFlags.SolidColor || clearFlag == CameraClearFlags.Skybox)
            {
                return ClearFlag.All;
            }
            return ClearFlag.None;
        }

        public RenderTarget()
        {
            impl = this;

            stateStack             = new Stack<RenderTargetState>();
            activeState            = new RenderTargetState();
            intermediateColorRTs   = new RenderTexture[2];
            intermediateColorRTNames = new [] {"IntermediateColor1", "IntermediateColor2"};
        }

        public RenderTexture GetOverrideIntermediate() { return overrideintermediateColorRT; }

        public void SetOverrideIntermediate(RenderTexture overrideintermediateColorRT) {
            this.overrideintermediateColorRT = overrideintermediateColorRT;
        }

        public void PushOverrideIntermediate(PipelineContext pipelineContext)
        {
            var clearFlag = GetClearFlag(pipelineContext);
            var clearColor = pipelineContext.camera.backgroundColor;
            var newState = pool.Get();
            newState.colorRT = overrideintermediateColorRT;
            newState.colorAction = new RenderBufferAction(RenderBufferType.Color, RenderBufferActionType.Load_Store, clearFlag, clearColor);
            this.stateStack.Push(newState);
            SetRenderTarget(pipelineContext, newState.colorRT, newState.colorAction);
        }
        
        public RenderTargetIdentifier GetActiveColorRT()
        {
            return activeState.colorRT;
        }
        /// <summary>
        /// Returns null while no intermediate is in use (index -1).
        /// </summary>
        public RenderTexture GetIntermediateColorRT()
        {
            if (intermediateRTIndex < 0 || intermediateRTIndex >= intermediateColorRTs.Length)
            {
                return null;
            }
            return intermediateColorRTs[intermediateRTIndex];

        }
        

        /// <summary>
        /// Out-of-range indices are ignored; an existing texture is kept only if its size still
        /// matches.
        /// </summary>
        private void TryCreateIntermediateColorRT(PipelineContext pipelineContext, int index, int width, int height)
        {
            if (index < 0 || index >= intermediateColorRTs.Length)
            {
                return;
            }

            // Zero means the current camera size, for both width and height.
            if (width == 0)
            {
                width = Cameras.cameraWidth;
            }

            if (height == 0)
            {
                height = Cameras.camerHeight;
            }
            var intermediateColorRT = intermediateColorRTs[index];
            if (null != intermediateColorRTs[index])
            {
                if (intermediateColorRT.width != width || intermediateColorRT.height != height)
                {
                    // Released through RenderTextures so that its accounting marks the texture as
                    // released.
                    RenderTextures.ReleaseTemporary(intermediateColorRT);
                    intermediateColorRTs[index] = null;
                }
            }
            //create or recreate intermediateColorRTs[index]
            if (null == intermediateColorRTs[index])
            {
                RenderTextureDescriptor rtDesc;
                // The descriptor is always built from the full camera size, while curRtWidth and
                // curRtHeight record the width and height arguments.
                rtDesc = RenderTextures.GetHDRColorDepthRtDescriptor(pipelineContext, RtDimensionSize.Full, false);
                {
                    intermediateColorRTs[index]      = RenderTextures.GetTemporary(rtDesc);
                    intermediateColorRTs[index].name = intermediateColorRTNames[index];
                }
            }
            curRtWidth = width;
            curRtHeight = height;
        }

        public void SetFinalBlit(IBlit finalBlit)
        {
            this.finalBlit = finalBlit;
        }

        /// <summary>
        /// Prefers the current intermediate; the override texture is the source only when no
        /// intermediate is in use.
        /// </summary>
        public void TryFinalBlit(PipelineContext pipelineContext)
        {
            if (intermediateRTIndex != -1 && null != finalBlit)
            {
                finalBlit.BlitToBackBuffer(pipelineContext, intermediateColorRTs[intermediateRTIndex]);
                finalBlit = null;
            }
            else if (null != finalBlit && null != overrideintermediateColorRT)
            {
                finalBlit.BlitToBackBuffer(pipelineContext, overrideintermediateColorRT);
                finalBlit = null;
            }
        }

        public void PushCamera(PipelineContext pipelineContext, Camera camera)
        {
            var clearFlag = GetClearFlag(pipelineContext);
            var clearColor = camera.backgroundColor;
            
            // Flushes the previous camera's off-screen result to the back buffer before this
            // camera binds the back buffer itself.
            TryFinalBlit(pipelineContext);

            var newState = pool.Get();
            newState.colorAction = new RenderBufferAction(RenderBufferType.Color, RenderBufferActionType.Load_Store, clearFlag, clearColor);
            newState.colorRT     = BuiltinRenderTextureType.CameraTarget;
            stateStack.Push(newState);
            
            SetRenderTarget(pipelineContext, newState.colorRT, newState.colorAction);
        }

        /// <summary>
        /// Reuses the current intermediate unless the camera size changed since it was created, in
        /// which case it moves to the other texture.
        /// </summary>
        public void PushIntermediate(PipelineContext pipelineContext)
        {
            int width              = Cameras.cameraWidth;
            int height             = Cameras.camerHeight;
            int depthBufferBits    = RenderTextures.GetDepthBit(pipelineContext);
            var clearFlag          = GetClearFlag(pipelineContext);
            var clearColor         = pipelineContext.camera.backgroundColor;
            
            // first intermediate rt
            if (intermediateRTIndex == -1)
            {
                // The first use this frame: (-1 + 1) % 2 gives index 0.
                intermediateRTIndex = (intermediateRTIndex + 1) % intermediateColorRTs.Length;
                TryCreateIntermediateColorRT(pipelineContext, intermediateRTIndex, width, height);
            }
            else if (0 != curRtWidth && 0 != curRtHeight && (curRtWidth != width || curRtHeight != height))
            {
                // create new rt cause screen size changed
                var isBlitColor = (ClearFlag.Color != clearFlag && ClearFlag.All != clearFlag);
                // Color is carried over only when this camera keeps the old image (clear flag
                // Depth or None). For example, a resize from 1280x720 to 1920x1080 moves from
                // texture 0 to texture 1 and blits 0 into 1.
                TryCreateNextIntermediateColorRT(pipelineContext, width, height, isBlitColor);
            }

            var newState = pool.Get();
            newState.colorRT     = intermediateColorRTs[intermediateRTIndex];
            newState.colorAction = new RenderBufferAction(RenderBufferType.Color, RenderBufferActionType.Load_Store, clearFlag, clearColor);
            stateStack.Push(newState);
            SetRenderTarget(pipelineContext, newState.colorRT, newState.colorAction);
        }

        /// <summary>
        /// Switches drawing to the other intermediate and returns it, leaving the previous one
        /// intact for the caller to read from.
        /// </summary>
        public RenderTexture NextIntermediateColorRT(PipelineContext pipelineContext, RenderBufferAction colorAction)
        {
            // blit active rt to next color rt
            if (intermediateRTIndex != -1 && activeState.colorRT == intermediateColorRTs[intermediateRTIndex])
            {
                // When the current intermediate is bound, its state is replaced rather than
                // stacked, so a chain of passes does not grow the stack.
                var currState = stateStack.Pop();
                if (null != currState)
                {
                    pool.Release(currState);
                }
            }
            int width              = curRtWidth;
            int height             = curRtHeight;
            int depthBufferBits    = curRTDepth;
            // With the stored size, the new texture normally matches the old one, so no blit
            // happens; the two textures simply alternate, 0, 1, 0.
            var intermediateColorRT = TryCreateNextIntermediateColorRT(pipelineContext, width, height);
            var newState = pool.Get();
            newState.colorRT     = intermediateColorRTs[intermediateRTIndex];
            newState.colorAction = colorAction;
            stateStack.Push(newState);
            SetRenderTarget(pipelineContext, newState.colorRT, newState.colorAction);
            return intermediateColorRT;
        }
        
        private RenderTexture TryCreateNextIntermediateColorRT(PipelineContext pipelineContext, int width, int height, bool isBlitColor = true)
        {
            // preIndex stays -1 unless the current texture's size differs from the requested one;
            // only then is there something to blit.
            var preIndex = -1;
            if (intermediateRTIndex >= 0 && null != intermediateColorRTs[intermediateRTIndex])
            {
                if (intermediateColorRTs[intermediateRTIndex].width != width || intermediateColorRTs[intermediateRTIndex].height != height)
                {
                    preIndex = intermediateRTIndex;
                }
            }

            // Wraps around: index 1 becomes (1 + 1) % 2 = 0.
            intermediateRTIndex = (intermediateRTIndex + 1) % intermediateColorRTs.Length;

            TryCreateIntermediateColorRT(pipelineContext, intermediateRTIndex, width, height);
            if ( isBlitColor && preIndex != -1)
            {
                
                // blit
                var blitMaterial = pipelineContext.TryGetSharedMaterial(pipelineContext.resources.builtinShaders.blit);
                var cmd = CommandBufferPool.Get("BlitInDiffIntermediateColorRT");
                cmd.Blit(intermediateColorRTs[preIndex], intermediateColorRTs[intermediateRTIndex], blitMaterial);
                pipelineContext.context.ExecuteCommandBuffer(cmd);
                CommandBufferPool.Release(cmd);
            }

            return intermediateColorRTs[intermediateRTIndex];
        }

        public void PushColorAndDepthRt(PipelineContext               pipelineContext, RenderTargetIdentifier colorRt, RenderTargetIdentifier depthRT, RenderBufferAction colorAction,
                                        RenderBufferAction depthAction)
        {
        }

        /// <summary>
        /// Pushes an arbitrary color target; Pop returns to whatever was bound before it.
        /// </summary>
        public void PushColorRt(PipelineContext pipelineContext, RenderTargetIdentifier colorRt, RenderBufferAction colorAction)
        {
            var newState = pool.Get();
            newState.colorRT     = colorRt;
            newState.colorAction = colorAction;
            stateStack.Push(newState);
            SetRenderTarget(pipelineContext, newState.colorRT, colorAction);
        }

        /// <summary>
        /// depthAction is used only for this binding; the state keeps only the color action.
        /// </summary>
        public void PushColorRt(PipelineContext pipelineContext, RenderTargetIdentifier colorRt, RenderBufferAction colorAction, RenderBufferAction depthAction)
        {
            var newState = pool.Get();
            newState.colorRT     = colorRt;
            newState.colorAction = colorAction;
            stateStack.Push(newState);
            SetRenderTarget(pipelineContext, newState.colorRT, colorAction, depthAction);
        }

        /// <summary>
        /// Must follow a matching push: Stack.Pop throws when the stack is empty.
        /// </summary>
        public void Pop(PipelineContext pipelineContext, bool isReloadDepth = false)
        {
            // Applies only on the last active camera when its root target is off-screen; that
            // target's content is sent to the back buffer before the stack empties.
            if (pipelineContext.cameraRenderIndex == Cameras.activeCameraCount - 1)
            {
                if (stateStack.Count == 1)
                {
                    var state = stateStack.Peek();
                    if (state.colorRT != BuiltinRenderTextureType.CameraTarget)
                    {
                        if (null != finalBlit)
                        {
                            finalBlit.BlitToBackBuffer(pipelineContext, state.colorRT);
                            finalBlit = null;
                        }
                    }
                }
            }
            var prevState = stateStack.Pop();
            if (null != prevState)
            {
                pool.Release(prevState);
            }
            if (stateStack.Count > 0)
            {
                var state = stateStack.Peek();
                // The restored target is bound with the resolve actions, not with the action
                // stored when it was pushed.
                SetRenderTarget(pipelineContext, state.colorRT, RenderBufferAction.ColorResolve, RenderBufferAction.DepthResolve);
            }
        }

        // revert to current render target
        public void RevertRenderTarget(PipelineContext pipelineContext)
        {
            RevertRenderTarget(pipelineContext, RenderBufferAction.ColorLoadStore, RenderBufferAction.DepthLoadStore);
        }

        /// <summary>
        /// Binds the top state again with new actions, without popping.
        /// </summary>
        public void RevertRenderTarget(PipelineContext pipelineContext, RenderBufferAction colorBufferAction, RenderBufferAction depthBufferAction)
        {
            var stateTop = stateStack.Peek();
            SetRenderTarget(pipelineContext, stateTop.colorRT, colorBufferAction, depthBufferAction);
        }

        public void SetRenderTarget(PipelineContext pipelineContext, RenderTargetIdentifier colorRT, RenderBufferAction colorAction)
        {
            colorAction.OptimizeAction(pipelineContext);
            // activeState is updated even though nothing is pushed, so later activeState checks
            // see this binding.
            activeState.colorRT = colorRT;
            activeState.colorAction = colorAction;

            var cmd = CommandBufferPool.Get(RenderBufferAction.GetCmdName(colorAction));
            CoreUtils.SetRenderTarget(cmd, colorRT, colorAction.GetLoadAction(), colorAction.GetStoreAction(), colorAction.GetClearFlag(), colorAction.GetClearColor());
            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);
        }

        public void SetRenderTarget(PipelineContext               pipelineContext, RenderTargetIdentifier colorRT, RenderBufferAction colorAction,
                                    RenderBufferAction            depthAction)
        {
            colorAction.OptimizeAction(pipelineContext);
            depthAction.OptimizeAction(pipelineContext);
            activeState.colorRT = colorRT;
            activeState.colorAction = colorAction;
            var cmd = CommandBufferPool.Get(RenderBufferAction.GetCmdName(colorAction, depthAction));
             
            cmd.SetRenderTarget(colorRT, colorAction.GetLoadAction(), colorAction.GetStoreAction(), depthAction.GetLoadAction(), depthAction.GetStoreAction());
            // The clear uses the color action's flag and color; the depth action supplies only
            // load and store.
            CoreUtils.ClearRenderTarget(cmd, colorAction.GetClearFlag(), colorAction.GetClearColor());
            
            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);
        }

        /// <summary>
        /// Clears whatever is currently bound; it does not touch the stack or activeState.
        /// </summary>
        public void CleraRenderTarget(PipelineContext pipelineContext, ClearFlag clearFlag, Color clearColor)
        {
            var    cmd        = CommandBufferPool.Get("ClearRenderTarget");
            cmd.ClearRenderTarget((clearFlag & ClearFlag.Depth) != 0, (clearFlag & ClearFlag.Color) != 0, clearColor);
            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);
        }

        public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {
            if (ProcessStep.MonitorRenderEnd == processStep)
            {
                for (var i = 0; i < intermediateColorRTs.Length; i++)
                {
                    if (null != intermediateColorRTs[i])
                    {
                        // Both textures go back through RenderTextures, and the index returns to
                        // -1 so the next PushIntermediate starts at texture 0.
                        RenderTextures.ReleaseTemporary(intermediateColorRTs[i]);
                        intermediateColorRTs[i] = null;
                    }
                }

                intermediateRTIndex = -1;
                stateStack.Clear();
                activeState.Clear();
                finalBlit       = null;
                curRtWidth      = 0;
                curRtHeight     = 0;
                curRTDepth      = 0;
            }

        }
        #endregion

        #region Utility
        /// <summary>
        /// Records into the caller's command buffer without executing it and without touching the
        /// stack, then returns the target for use inline.
        /// </summary>
        public static           RenderTargetIdentifier WrapperTarget(CommandBuffer cmd,   RenderTargetIdentifier colorRT, RenderBufferAction colorAction)
        {
            CoreUtils.SetRenderTarget(cmd, colorRT, colorAction.GetLoadAction(), colorAction.GetStoreAction(), colorAction.GetClearFlag(), colorAction.GetClearColor());
            return colorRT;
        }

        public static RenderTargetIdentifier WrapperTarget(CommandBuffer cmd,   RenderTargetIdentifier colorRT, RenderBufferAction colorAction, RenderTargetIdentifier depthRT,
                                                                    RenderBufferAction depthAction)
        {
            CoreUtils.SetRenderTarget(cmd, colorRT,
                                      colorAction.GetLoadAction(), colorAction.GetStoreAction(),
                                      depthRT,
                                      depthAction.GetLoadAction(), depthAction.GetStoreAction(),
                                      colorAction.GetClearFlag(), colorAction.GetClearColor());
            return colorRT;
        }
        #endregion
    }
}
