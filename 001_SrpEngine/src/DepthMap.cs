/*
 * Produces the camera depth texture in one of two ways, chosen per camera. PreDraw draws opaque
 * objects with a DepthOnly pass into a temporary target before the main pass. DelayBlit later
 * copies depth from the intermediate color target, using a compute shader when that is available.
 * GetAttributeFlag reports what a camera needs, CalcDepthDrawMode fixes drawMode, Execute runs the
 * pre-draw during camera rendering, and CopyDepthMap is called on its own; the GPU copy target
 * persists across frames until pipeline dispose.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
//深度图管理器
namespace SrpEngine
{
	//此管理器不直接操作相机
	public class DepthMap : IExecute
	{
		public enum DrawMode
		{
			None,
			PreDraw,
			DelayBlit,
		}
		/// <summary>
		/// Last constructed instance; the static GetDepthmapIdentifier reads its fields.
		/// </summary>
		static DepthMap impl;
		DrawMode drawMode;
		public DepthMap()
		{
			impl = this;
			drawMode = DrawMode.DelayBlit;
			shaderTagIdList.Add(ShaderTagIds.DepthOnly);
			rtHandle = new RenderTargetHandle();
			rtHandle.Init("_CameraDepthTexture");
			rtHandle2 = new RenderTargetHandle();
			rtHandle2.Init("_CameraDepthTexture2");
		}

		/// <summary>
		/// Must make the same choice as CopyDepthMap. In DelayBlit mode with compute support and GenDepthMap set,
		/// depth is in gpuDepthMap; otherwise it is the temporary target named _CameraDepthTexture.
		/// </summary>
		public static RenderTargetIdentifier GetDepthmapIdentifier(PipelineContext pipelineContext)
		{
			if(DrawMode.DelayBlit == impl.drawMode &&
			   SystemInfos.IsSupportComputeShader() &&
			   (pipelineContext.gpuDrivenFlag & GPUDrivenFlag.GenDepthMap) != 0)
			{
				return impl.gpuDepthMap;
			}
			return impl.rtHandle.id;
		}

		RenderTargetHandle rtHandle;
		RenderTargetHandle rtHandle2;
		RenderTexture gpuDepthMap;

		List<ShaderTagId> shaderTagIdList = new List<ShaderTagId>();
		List<ShaderTagId> transparentDepthShaderTagIdList = new List<ShaderTagId>()
		{
			new ShaderTagId("DepthOnly")
		};

		public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
		{
			CaldadexRenderPipelineAsset.DepthMapOption depthMapOption = pipelineContext.depthMapOption;

			// Only non-UI cameras under the DelayBlit option request a depth map. Adding
			// ExpensivePreDepthMap as well means the Automatic branch of CalcDepthDrawMode would
			// pick PreDraw for these flags.
			if(false == pipelineContext.isUIcamera &&
			    CaldadexRenderPipelineAsset.DepthMapOption.DelayBlit == depthMapOption)
			{
				return AttributeFlag.DepthMap | AttributeFlag.ExpensivePreDepthMap;
			}
			else
			{
				return AttributeFlag.None;
			}
		}

		public void CalcDepthDrawMode(PipelineContext pipelineContext)
		{
			CaldadexRenderPipelineAsset.DepthMapOption depthMapOption = pipelineContext.depthMapOption;
			if(CaldadexRenderPipelineAsset.DepthMapOption.PerDraw == depthMapOption)
			{
				drawMode = DrawMode.PreDraw;
			}
			else if(CaldadexRenderPipelineAsset.DepthMapOption.DelayBlit == depthMapOption)
			{
				drawMode = DrawMode.DelayBlit;
			}
			else if(CaldadexRenderPipelineAsset.DepthMapOption.Auto == depthMapOption)
			{
				// ExpensivePreDepthMap is tested first, so a camera carrying both flags gets
				// PreDraw, and one with neither gets no depth. An option outside the three handled
				// here leaves drawMode as it was.
				if((pipelineContext.curCameraAtrributeFlag & AttributeFlag.ExpensivePreDepthMap) != 0)
				{
					drawMode = DrawMode.PreDraw;
				}
				else if((pipelineContext.curCameraAtrributeFlag & AttributeFlag.DepthMap) != 0)
				{
					drawMode = DrawMode.DelayBlit;
				}
				else
				{
					drawMode = DrawMode.None;
				}
			}
		}

		public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
		{
			if(ProcessStep.CamerRender == processStep)
			{
				// Edit-mode cameras pass this gate, but PreDrawDepthMap still returns unless the
				// camera is the main camera.
				if(pipelineContext.isMainCamera ||
				   pipelineContext.isEditModeCamera)
				{
					PreDrawDepthMap(pipelineContext);	
				}
			}

			if(ProcessStep.PipelineDispose == processStep)
			{
				ReleaseGPUDepthMap(pipelineContext);
			}
		}

		bool PreDrawDepthMap(PipelineContext pipelineContext)
		{
			if(DrawMode.PreDraw != drawMode ||
			   !pipelineContext.isMainCamera)
			{
				return false;
			}

			CommandBuffer cb = CommandBufferPool.Get("PerDrawDepthmap");

			// The temporary target is taken under the _CameraDepthTexture id, so
			// GetDepthmapIdentifier's fallback refers to this texture.
			cb.GetTemporaryRT(rtHandle.id, RenderTextures.GetDepthRtDescriptor(pipelineContext));
			pipelineContext.context.ExecuteCommandBuffer(cb);
			CommandBufferPool.Release(cb);

			// The target is bound as a color target and cleared. Only opaque renderers in the
			// OpaqueObject layer are then drawn with DepthOnly passes, and Pop restores the
			// previous target.
			RenderTarget.Instance.PushColorRt(pipelineContext, rtHandle.Identifier(), RenderBufferAction.ColorOnlyStoreClearAll);

			var drawSetting = RenderPipelineUtil.CreateDrawingSettings(pipelineContext, shaderTagIdList, SortingCriteria.CommonOpaque);

			FilteringSettings filteringSettings = RenderPipelineUtil.CreateFilteringSettings(pipelineContext, 
				RenderQueueRange.opaque,
				-1,
				(uint)CaldadexLayerMask.RenderLayer.OpaqueObject);

			pipelineContext.context.DrawRenderers(pipelineContext.cullingResults, ref drawSetting, ref filteringSettings);

			RenderTarget.Instance.Pop(pipelineContext);
			return true;
		}

		public void CopyDepthMap(PipelineContext pipelineContext)
		{
			if(DrawMode.DelayBlit != drawMode)
			{
				return;
			}

			// Without an intermediate color target there is no source, so no depth is copied this
			// frame.
			RenderTexture renderTexture = RenderTarget.Instance.GetIntermediateColorRT();
			if(null == renderTexture)
			{
				return;
			}

			if(SystemInfos.IsSupportComputeShader() &&
			   (pipelineContext.gpuDrivenFlag & GPUDrivenFlag.GenDepthMap) != 0)
			{
				CopyDepthMapInGPU(pipelineContext, renderTexture);
				return;
			}

			CopyDepthMapInCPU(pipelineContext, renderTexture);
		}

		public void CopyDepthMapInCPU(PipelineContext pipelineContext, RenderTexture source)
		{
		}

		public void DrawTransparentDepth(PipelineContext pipelineContext)
		{
		}

		void ReleaseGPUDepthMap(PipelineContext pipelineContext)
		{
			if(null != gpuDepthMap)
			{
				RenderTexture.ReleaseTemporary(gpuDepthMap);
				gpuDepthMap = null;
			}
		}

		void TryCreateGPUDepthMap(PipelineContext pipelineContext)
		{
			if(gpuDepthMap)
			{
				// The copy target must match the current camera size. A resize releases it so that
				// the block below allocates a new one.
				if(gpuDepthMap.width != Cameras.cameraWidth ||
				   gpuDepthMap.height != Cameras.camerHeight)
				{
					ReleaseGPUDepthMap(pipelineContext);
				}
			}

			if(null == gpuDepthMap)
			{
				RenderTextureDescriptor descriptor = RenderTextures.GetGPUDepthRtDescriptor(pipelineContext, RtDimensionSize.Full);
				gpuDepthMap = RenderTexture.GetTemporary(descriptor);
				gpuDepthMap.name = "_CameraDepthTexture";
				gpuDepthMap.wrapMode = TextureWrapMode.Clamp;
				// Point filtering and clamping return raw depth texels without blending neighbors
				// or wrapping at the edges.
				gpuDepthMap.filterMode = FilterMode.Point;
				gpuDepthMap.Create();
			}
		}

		public void CopyDepthMapInGPU(PipelineContext pipelineContext, RenderTexture source)
		{
			TryCreateGPUDepthMap(pipelineContext);

			const int threadWidth = 32;
			const int threadHeight = 16;
			Unity.Mathematics.int2 kernelSize = new Unity.Mathematics.int2(threadWidth, threadHeight);
			// Group counts round up the division by the 32x16 group size; for example, 1920x1080
			// gives 60 by 68 groups.
			Unity.Mathematics.int2 threadCount = (Unity.Mathematics.math.int2(gpuDepthMap.width, gpuDepthMap.height) + kernelSize - 1) / kernelSize;

			ComputeShader copyDepthCS = pipelineContext.resources.builtinShaders.copyDepthCS;
			CommandBuffer cb = CommandBufferPool.Get("CopyDetphMap(GPUDriven)");

			int kernelIndex = copyDepthCS.FindKernel("CopyDepth");

			cb.SetComputeTextureParam(copyDepthCS, kernelIndex, ComputeParamNames.DestTex, gpuDepthMap);
			cb.SetComputeTextureParam(copyDepthCS, kernelIndex, ComputeParamNames.SourceTex, source);
			cb.DispatchCompute(copyDepthCS, kernelIndex, threadCount.x, threadCount.y, 1);

			pipelineContext.context.ExecuteCommandBuffer(cb);
			CommandBufferPool.Release(cb);
		}
	}
}
