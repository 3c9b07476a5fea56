/*
 * Copies whatever color target is currently active into either a caller-supplied target or a
 * temporary texture obtained through rtHandle, so later work can sample that copy. The setters
 * choose the destination, resolution and color format and must be called before Execute(PassEvent)
 * to take effect. GetAttributeFlag reports whether a temporary handle is needed, which depends
 * only on whether an override destination is set. The ProcessStep overload does nothing.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine{
	public class Grab : IFeature, IExecute{
		RenderTargetHandle rtHandle;
		RenderTargetIdentifier overrideDestRt;

		RtDimensionSize rtDimensionSize;
		ColorRtForamt colorRtForamt;

		public Grab(){
			rtHandle = new RenderTargetHandle();
			rtHandle.Init("_GrabTexture");
            overrideDestRt = BuiltinRenderTextureType.None;
			rtDimensionSize = RtDimensionSize.Full;
		}

		public void SetOverrideDestRt(RenderTargetIdentifier overrideDestRt){
			this.overrideDestRt = overrideDestRt;
		}

		public void SetRtDimensionSize(RtDimensionSize rtDimensionSize){
			this.rtDimensionSize = rtDimensionSize;
		}

		public void SetColorRtFormat(ColorRtForamt colorRtForamt){
			this.colorRtForamt = colorRtForamt;
		}

		public void Execute(PassEvent evt, PipelineContext pipelineContext){
			var cmd = CommandBufferPool.Get("GrabFeature");

			RenderTargetIdentifier dest;
			// Any identifier other than None is treated as a caller-owned target: it is wrapped
			// for color-only store and no temporary texture is allocated.
			if(overrideDestRt != BuiltinRenderTextureType.None){
				dest = RenderTarget.WrapperTarget(cmd, overrideDestRt, RenderBufferAction.ColorOnlyStore);
			}
			else{
				// The descriptor comes from the pipeline context at the chosen resolution, and its
				// color format is then replaced by the configured one.
				var desc = RenderTextures.GetColorRtDescriptor(pipelineContext, rtDimensionSize, false);
				desc.colorFormat = RenderTextures.GetRenderTextureFormat(colorRtForamt, false);
				cmd.GetTemporaryRT(rtHandle.id, desc);
				dest = rtHandle.Identifier();	
			}

			var source = RenderTarget.Instance.GetActiveColorRT();
			// Blit leaves dest bound as the render target, which is why the pipeline's active
			// target is reverted once the buffer has run.
			cmd.Blit(source, dest);
			pipelineContext.context.ExecuteCommandBuffer(cmd);
			CommandBufferPool.Release(cmd);

			RenderTarget.Instance.RevertRenderTarget(pipelineContext);
		}

		public void Execute(ProcessStep processStep, PipelineContext pipelineContext){
		
		}

		/// <summary>
		/// With an override destination, no temporary handle is needed, so only Intermediate is
		/// reported.
		/// </summary>
		public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext){
			if(BuiltinRenderTextureType.None != overrideDestRt){
				return AttributeFlag.Intermediate;
			}

			return AttributeFlag.Intermediate | AttributeFlag.RequireRenderTargetHandle;
		}
	}
}
