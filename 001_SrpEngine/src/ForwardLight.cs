/*
 * Publishes per-camera lighting as global shader constants for one main directional light and up
 * to 32 additional lights. At CameraRenderBegin it resets the count, the keywords and the
 * main-light values to zero. At CamerRender it picks the main light and rewrites the culling
 * results' light index map so that additional lights are numbered without the main light. It then
 * fills the main and additional constants in one command buffer, and a static impl lets
 * UpdateMaterialBlock read the latest count.
 */
using Unity.Collections;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
	public class ForwardLight : IExecute
	{
		static ForwardLight impl = null;

		/// <summary>
		/// Shader property IDs are resolved in the constructor, so an instance must exist before
		/// any of them is used.
		/// </summary>
		static class LightConstantBuffer
		{
			public static int MainLightDirection;
			public static int MainLightColor;
			public static int MainLightInstensity;

			public static int AdditionalLightsColor;
			public static int AdditionalLightsPosition;
			public static int AdditionalLightsAttenuation;
			public static int AdditionalLightsCount;

			public static void Initialize()
			{
				MainLightDirection = Shader.PropertyToID("_MainLightDirection");
				MainLightColor = Shader.PropertyToID("_MainLightColor");
				MainLightInstensity = Shader.PropertyToID("_MainLightInstensity");

				AdditionalLightsCount = Shader.PropertyToID("_AdditionalLightsCount");
				AdditionalLightsColor = Shader.PropertyToID("_AdditionalLightsColor");
				AdditionalLightsPosition = Shader.PropertyToID("_AdditionalLightsPosition");
				AdditionalLightsAttenuation = Shader.PropertyToID("_AdditionalLightsAttenuation");
			}
		}

		Vector4 defaultLightDirection = new Vector4(0, 0, 1, 0);
		Vector4 defaultLightColor = Color.black;

		/// <summary>
		/// Set to 32 in the constructor. It sizes the three arrays and caps both the index remap
		/// and the constant packing.
		/// </summary>
		int maxAdditionalLightCount;
		Vector4[] additionalLightPositions;
		Vector4[] additionalLightColors;
		Vector4[] additionalLightAttenuations;

		int additionalLightCount = 0;

		public ForwardLight()
		{
			impl = this;
			LightConstantBuffer.Initialize();
			maxAdditionalLightCount = 32;
			additionalLightPositions = new Vector4[maxAdditionalLightCount];
			additionalLightColors = new Vector4[maxAdditionalLightCount];
			additionalLightAttenuations = new Vector4[maxAdditionalLightCount];
		}

		public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
		{
			// The reset runs before any light setup. A camera whose main light is missing or not
			// directional therefore keeps zero direction and color, and the subtractive keyword
			// stays off unless SetupMixedLighting enables it.
			if(ProcessStep.CameraRenderBegin == processStep)
			{
				CommandBuffer clearStateCb = CommandBufferPool.Get("ClearLightState");

				clearStateCb.SetGlobalVector(LightConstantBuffer.AdditionalLightsCount, new Vector4(0f, 0f, 0f, 0f));
				CoreUtils.SetKeyword(clearStateCb, ShaderKeywordStrings.AdditionalLightsPixel, false);
				CoreUtils.SetKeyword(clearStateCb, ShaderKeywordStrings.MixedLightingSubtractive, false);

				clearStateCb.SetGlobalVector(LightConstantBuffer.MainLightDirection, new Vector4(0, 0, 0, 0));
				clearStateCb.SetGlobalVector(LightConstantBuffer.MainLightColor, new Vector4(0, 0, 0, 0));
				pipelineContext.context.ExecuteCommandBuffer(clearStateCb);
				CommandBufferPool.Release(clearStateCb);
			}
	
			if(ProcessStep.CamerRender == processStep)
			{
				// visibleLights and mainLightIndex are stored first because all three setup calls
				// below read them.
				pipelineContext.visibleLights = pipelineContext.cullingResults.visibleLights;
				pipelineContext.mainLightIndex = RenderPipelineUtil.GetMainLightIndex(pipelineContext);

				CommandBuffer cmd = CommandBufferPool.Get("Setup Light Constants");

				ReSetupLightIndices(pipelineContext);
				SetupMainLightConstants(cmd, pipelineContext);
				SetupAdditionalLightConstants(cmd, pipelineContext);

				pipelineContext.context.ExecuteCommandBuffer(cmd);
				CommandBufferPool.Release(cmd);
			}
		}

		void ReSetupLightIndices(PipelineContext pipelineContext)
		{
			NativeArray<VisibleLight> visibleLights = pipelineContext.visibleLights;
			// Temp allocation, handed back through SetLightIndexMap and disposed at the end.
			NativeArray<int> lightIndices = pipelineContext.cullingResults.GetLightIndexMap(Allocator.Temp);

			int mainLightCount = 0;
			int additionalLightCount = 0;

			for(int i = 0; i < visibleLights.Length; ++i)
			{
				if(additionalLightCount >= maxAdditionalLightCount)
				{
					break;
				}

				VisibleLight visibleLight = visibleLights[i];

				// The main light gets -1, and every later light moves down by the number of main
				// lights already passed. For example, visible lights 0, 1, 2 with the main light
				// at 1 become 0, -1, 1.
				if(i == pipelineContext.mainLightIndex)
				{
					lightIndices[i] = -1;
					++mainLightCount;
				}
				else
				{
					lightIndices[i] -= mainLightCount;
					++additionalLightCount;
				}
			}

			// Entries after the processed lights are set to -1, including any left over when the
			// 32-light cap breaks the loop.
			for(int i = mainLightCount + additionalLightCount; i < lightIndices.Length; ++i)
			{
				lightIndices[i] = -1;
			}

			pipelineContext.cullingResults.SetLightIndexMap(lightIndices);

			lightIndices.Dispose();
		}

		void SetupMainLightConstants(CommandBuffer cmd, PipelineContext pipelineContext)
		{
			Vector4 mainLightDirection = defaultLightDirection;
			Vector4 mainLightColor = defaultLightColor;

			if(pipelineContext.mainLightIndex < 0 || pipelineContext.mainLightIndex >= pipelineContext.visibleLights.Length)
			{
				return;
			}

			VisibleLight visibleLight = pipelineContext.visibleLights[pipelineContext.mainLightIndex];

			if(LightType.Directional != visibleLight.lightType)
			{
				return;
			}

			// Column 2 of localToWorld is the light's forward axis. Negating it gives the
			// direction toward the light, which is stored with w = 0 and normalized.
			Vector4 dir = -visibleLight.localToWorldMatrix.GetColumn(2);
			mainLightDirection = new Vector4(dir.x, dir.y, dir.z, 0);
			mainLightColor = visibleLight.finalColor;

			cmd.SetGlobalVector(LightConstantBuffer.MainLightDirection, Vector4.Normalize(mainLightDirection));
			cmd.SetGlobalVector(LightConstantBuffer.MainLightColor, mainLightColor);
			cmd.SetGlobalFloat(LightConstantBuffer.MainLightInstensity, visibleLight.light.intensity);
			SetupMixedLighting(visibleLight.light, cmd);
		}

		void SetupMixedLighting(Light mainLight, CommandBuffer cmd)
		{
			// The subtractive keyword is turned on only for a mixed, subtractive, shadow-casting
			// main light. It is never turned off here and relies on the CameraRenderBegin reset.
			if(	MixedLightingMode.Subtractive == mainLight.bakingOutput.mixedLightingMode &&
				LightmapBakeType.Mixed == mainLight.bakingOutput.lightmapBakeType &&
				LightShadows.None != mainLight.shadows)
			{
				CoreUtils.SetKeyword(cmd, ShaderKeywordStrings.MixedLightingSubtractive, true);
			}
		}

		static Vector4[] unity_LightIndices = new Vector4[2];
		public static void UpdateMaterialBlock(MaterialPropertyBlock materialPropertyBlock)
		{
			//shader中目前针对ap数量写死，使用的四个字节
			//也就是unity_LightData.y是着色物体受几个灯光影响
			//使用unity_LightIndices存储受影响灯光的原始索引
			const int unity_LightData_X_Index = 0;
			const int unity_LightData_Y_Index = 1;
			const int unity_LightData_Z_Index = 2;        

			Vector4 unity_LightData = Vector4.zero;
			unity_LightData[unity_LightData_X_Index] = 0;
			unity_LightData[unity_LightData_Z_Index] = 1;

			// Y carries the additional light count from the most recent
			// SetupAdditionalLightConstants run; X is 0 and Z is 1.
			unity_LightData[unity_LightData_Y_Index] = impl.additionalLightCount;

			int unity_LightIndicesNum = 0;

			for(int i = 0; i < impl.additionalLightPositions.Length; ++i)
			{
				if(unity_LightIndicesNum >= 8)//为了兼容ps4 vector4矩阵存储方式
				{
					break;
				}
				// Slot n goes to vector n/4, component n%4, so slot 5 is unity_LightIndices[1].y.
				// The cap of 8 fills both vectors.
				unity_LightIndices[unity_LightIndicesNum / 4][unity_LightIndicesNum % 4] = (float)i;
				unity_LightIndicesNum++;
			}

			materialPropertyBlock.SetVectorArray("unity_LightIndices", unity_LightIndices);
			materialPropertyBlock.SetVector("unity_LightData", unity_LightData);
		}

		void SetupAdditionalLightConstants(CommandBuffer cmd, PipelineContext pipelineContext)
		{
			NativeArray<VisibleLight> visibleLights = pipelineContext.visibleLights;
			additionalLightCount = 0;
			for(int i = 0; i < visibleLights.Length; ++i)
			{
				// Lights keep their visible-list order with the main light skipped, which matches
				// the remapped indices from ReSetupLightIndices.
				if(i != pipelineContext.mainLightIndex && additionalLightCount < maxAdditionalLightCount)
				{
					VisibleLight visibleLight = visibleLights[i];

					additionalLightColors[additionalLightCount] = visibleLight.finalColor;
					CalcAdditionalLightPosition(visibleLight, additionalLightCount);
					CalcAdditionalLightAttenation(visibleLight, additionalLightCount);

					++additionalLightCount;
				}
			}

			// Only the first additionalLightCount entries are written this frame, but the whole
			// 32-entry arrays are uploaded.
			CoreUtils.SetKeyword(cmd, ShaderKeywordStrings.AdditionalLightsPixel, additionalLightCount > 0);
			cmd.SetGlobalVector(LightConstantBuffer.AdditionalLightsCount, new Vector4(additionalLightCount, 0f, 0f, 0f));

			if(additionalLightCount > 0)
			{
				cmd.SetGlobalVectorArray(LightConstantBuffer.AdditionalLightsColor, additionalLightColors);
				cmd.SetGlobalVectorArray(LightConstantBuffer.AdditionalLightsPosition, additionalLightPositions);
				cmd.SetGlobalVectorArray(LightConstantBuffer.AdditionalLightsAttenuation, additionalLightAttenuations);
			}

			// The count is also left on the context for later steps.
			pipelineContext.additionalLightCount = additionalLightCount;
		}

		void CalcAdditionalLightPosition(VisibleLight visibleLight, int lightIndex)
		{
			if(lightIndex >= maxAdditionalLightCount)
			{
				return;
			}
			
			if(LightType.Directional == visibleLight.lightType)
			{
				Vector4 lightDir = -visibleLight.localToWorldMatrix.GetColumn(2);
				// w = 0 marks a direction and w = 1 below marks a world position, so one array
				// holds both directional and local lights.
				additionalLightPositions[lightIndex] = new Vector4(lightDir.x, lightDir.y, lightDir.z, 0.0f);
			}
			else
			{
				Vector4 lightPos = visibleLight.localToWorldMatrix.GetColumn(3);
				additionalLightPositions[lightIndex] = new Vector4(lightPos.x, lightPos.y, lightPos.z, 1.0f);
			}
		}

		void CalcAdditionalLightAttenation(VisibleLight visibleLight, int lightIndex)
		{
			if(lightIndex >= maxAdditionalLightCount)
			{
				return;
			}

			if(LightType.Directional != visibleLight.lightType)
			{
				// x holds the light's range; directional lights write nothing here.
				additionalLightAttenuations[lightIndex].x = visibleLight.range;
			}
		}
	}

}
