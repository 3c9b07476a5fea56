/*
 * Renders volumetric light into the texture returned by GetIntermediateColorRT, and holds a shared
 * VolumLightSys that stores a sun object. Execute first fills the fog material from the fog
 * profile, the light manager and the light object. It then records blits through the temporary
 * textures _MainTex3 and _MainTex4 in one command buffer, and vLLevel picks either a direct path
 * or a longer one with a blur.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
	public class VolumLight : IFeature, IExecute
	{
		private YYVolumLightObject volumLightObject;
		
		public VolumLight(YYVolumLightObject volumLightObject)
		{
			this.volumLightObject = volumLightObject;
		}

		public void Execute(PassEvent passEvent, PipelineContext pipelineContext)
		{
			if (volumLightObject.materialFog == null)
			{
				return;
			}
			if (volumLightObject.materialBlur == null)
			{
				return;
			}

			volumLightObject.fogProfile.UpdateMaterialProperties(volumLightObject.materialFog, pipelineContext.camera,
				true, volumLightObject.FogColor, volumLightObject.FogStartDepth, volumLightObject.FogEndDepth);
			
			volumLightObject.lightManager.UpdateShaderVariables(pipelineContext.camera, volumLightObject.materialFog);

			volumLightObject.UpdateShader(volumLightObject.materialFog);

			int _MainTex3 = YYShaderIDs._MainTex3;
			int _MainTex4 = YYShaderIDs._MainTex4;
			RenderTargetIdentifier rt = new RenderTargetIdentifier(_MainTex3);
			RenderTargetIdentifier rt2 = new RenderTargetIdentifier(_MainTex4);

			RenderTextureDescriptor volumLightDesc = RenderTextures.GetHDRColorRtDescriptor(pipelineContext,
				(pipelineContext.featuresSetting as YYFeaturesSettings).volumeLight.rtSize, false);

			RenderTextureDescriptor volumLightDescLdr = RenderTextures.GetColorRtDescriptor(pipelineContext,
				(pipelineContext.featuresSetting as YYFeaturesSettings).volumeLight.rtSize, false);

			CommandBuffer commandBuffer = CommandBufferPool.Get("VolumLight");

			RenderTexture temp =  RenderTarget.Instance.GetIntermediateColorRT();

			// _MainTex3 uses the HDR descriptor sized by volumeLight.rtSize; _MainTex4, allocated
			// only in the else branch, uses the LDR one.
			commandBuffer.GetTemporaryRT(_MainTex3, volumLightDesc, FilterMode.Bilinear);

			commandBuffer.Blit(rt2, rt, volumLightObject.materialFog, 0);

			// At middle level, fog pass 1 blits _MainTex3 straight into the intermediate texture
			// with blend values 1 and 10. Other levels write pass 1 into _MainTex4 with 1 and 0,
			// then blur back into _MainTex3 and on into the intermediate texture with blur passes
			// 0 and 1.
			if (volumLightObject.vLLevel == VLLevel.middle)
			{
				volumLightObject.materialFog.SetFloat(YYShaderIDs._SrcBlendMode, 1);
				volumLightObject.materialFog.SetFloat(YYShaderIDs._DstBlendMode, 10);
				commandBuffer.Blit(rt, temp, volumLightObject.materialFog, 1);
				
				pipelineContext.context.ExecuteCommandBuffer(commandBuffer);
			}
			else
			{
				commandBuffer.GetTemporaryRT(_MainTex4, volumLightDescLdr, FilterMode.Bilinear);
				
				volumLightObject.materialFog.SetFloat(YYShaderIDs._SrcBlendMode, 1);
				volumLightObject.materialFog.SetFloat(YYShaderIDs._DstBlendMode, 0);
				commandBuffer.Blit(rt, rt2, volumLightObject.materialFog, 1);
				
				commandBuffer.Blit(rt2, rt, volumLightObject.materialBlur, 0);
				commandBuffer.Blit(rt, temp, volumLightObject.materialBlur, 1);
				
				pipelineContext.context.ExecuteCommandBuffer(commandBuffer);
			}
			
			CommandBufferPool.Release(commandBuffer);
		}

		public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
		{
		}

		public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
		{
			return AttributeFlag.AfterTransparentOnly;
		}
	}
	
	public class VolumLightSys
	{
		private static VolumLightSys instance;

		public YYSunObject sunObject;

		/// <summary>
		/// Created on first access and reused afterwards; Init overwrites the stored sun object.
		/// </summary>
		public static VolumLightSys Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new VolumLightSys();
				}

				return instance;
			}
		}

		public void Init(YYSunObject sunObject)
		{
			this.sunObject = sunObject;
		}
	}
}
