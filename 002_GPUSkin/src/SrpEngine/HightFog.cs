/*
 * Applies a full-screen pass: the texture from GetIntermediateColorRT is blitted through the
 * material's pass 0 into the one from NextIntermediateColorRT, and the render target is then
 * reverted. The ProcessStep overload does nothing.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
	public class HightFog : IFeature, IExecute
	{
		private Material m_material;

		public HightFog(Material material)
		{
			m_material = material;
		}

		public void Execute(PassEvent passEvent, PipelineContext pipelineContext)
		{
			// With no material, the whole pass is skipped, including the request for the next
			// intermediate texture.
			if (m_material == null)
			{
				return;
			}

			RenderTexture originRt = RenderTarget.Instance.GetIntermediateColorRT();
			RenderTexture destRt = RenderTarget.Instance.NextIntermediateColorRT(pipelineContext, RenderBufferAction.ColorOnlyStore);

			CommandBuffer cb = CommandBufferPool.Get("Hight Fog");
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
			return AttributeFlag.AfterTransparentOnly | (AttributeFlag)8;
		}
	}
}
