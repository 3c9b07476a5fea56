/*
 * Runs the same full-screen blit as the fog pass, from the current intermediate colour texture
 * through the material's pass 0 into the next one, but requests that next target with
 * ColorOnlyStoreClearAll. The render target is reverted afterwards, and a null material skips the
 * pass.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
	public class UnderWater : IFeature, IExecute
	{
		private Material m_material;

		public UnderWater(Material material)
		{
			m_material = material;
		}

		public void Execute(PassEvent passEvent, PipelineContext pipelineContext)
		{
			if (m_material == null)
			{
				return;
			}

			RenderTexture originRt = RenderTarget.Instance.GetIntermediateColorRT();
			RenderTexture destRt = RenderTarget.Instance.NextIntermediateColorRT(pipelineContext, RenderBufferAction.ColorOnlyStoreClearAll);

			CommandBuffer cb = CommandBufferPool.Get("Under Water");
			cb.Blit(originRt, destRt, m_material, 0);
			pipelineContext.context.ExecuteCommandBuffer(cb);
			CommandBufferPool.Release(cb);

			RenderTarget.Instance.RevertRenderTarget(pipelineContext);
		}

		public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
		{
		}

		public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
		{
			return AttributeFlag.AfterTransparentOnly;
		}
	}
}
