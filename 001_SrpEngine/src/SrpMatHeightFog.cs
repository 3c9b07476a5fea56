/*
 * Component that feeds height and depth fog parameters to shaders as global values and switches
 * the ENABLE_HEIGHT_FOG keyword on for main-camera renders. Enabling it registers the component
 * with Features for the main camera; disabling it unregisters the component and turns the keyword
 * off globally. At camera render begin it uploads the color and two packed vectors only when they
 * are marked dirty, then enables the keyword; at render end it uploads again if still dirty and
 * disables the keyword.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine{
	[ExecuteInEditMode]
	public class SrpMatHeightFog : MonoBehaviour, IFeature, IExecute{
		public Color heightColor;
		public float fogDensity = 1.0f;
		public float fogRate = 0.5f;
		public float heightStart = 212.5f;
		public float heightEnd = 360.9f;
		[Range(0,2.0f)]
		public float heightRate = 1.8f;
		
		public float depthStart = 50.0f;
		public float depthEnd = 473.13f;
		[Range(0,2.0f)]
		public float depthRate = 2.36f;


		static int _heightColorId;
		static int _hightFogParam1Id;
		static int _hightFogParam2Id;

		Vector4 hightFogParam1;
		Vector4 hightFogParam2;

		/// <summary>
		/// Set by enabling, by inspector edits or by SetDirt, and cleared after upload; field
		/// changes made from code are therefore pushed only after SetDirt.
		/// </summary>
		bool isDirt = true;

		void OnEnable(){
			// Property IDs are cached in statics, and isDirt is reset so that the first render
			// after enabling re-uploads everything.
			_heightColorId = Shader.PropertyToID("_FogHightColor");
			_hightFogParam1Id = Shader.PropertyToID("_HightFogParam1");
			_hightFogParam2Id = Shader.PropertyToID("_HightFogParam2");
			isDirt = true;

			Features.Instance.AddFeature(this, CameraTagFlag.MainCamera, PassEvent.AfterRenderingOpaques);

		}

		void OnDisable(){
			Shader.DisableKeyword("ENABLE_HEIGHT_FOG");
			Features.Instance.RemoveFeature(this);
		}

		void OnValidate(){
			isDirt = true;
		}

		public void SetDirt(){
			isDirt = true;
		}

		void SetProperties(PipelineContext pipelineContext){
			var cmd = CommandBufferPool.Get("SetHeightfog");
			cmd.SetGlobalColor(_heightColorId, heightColor);
			// Packing: param1 = (density, rate, heightRate, depthRate) and param2 = (heightStart,
			// heightEnd, depthStart, depthEnd).
			hightFogParam1 = new Vector4(fogDensity, fogRate, heightRate, depthRate);
			hightFogParam2 = new Vector4(heightStart, heightEnd, depthStart, depthEnd);
			cmd.SetGlobalVector(_hightFogParam1Id, hightFogParam1);
			cmd.SetGlobalVector(_hightFogParam2Id, hightFogParam2);

			pipelineContext.context.ExecuteCommandBuffer(cmd);
			CommandBufferPool.Release(cmd);
		}

		/// <summary>
		/// No per-pass work is done; everything happens at the camera process steps.
		/// </summary>
		public void Execute(PassEvent passEvent, PipelineContext pipelineContext){

		}

		public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext){
			return AttributeFlag.SingleInPassEvent;
		}

		/// <summary>
		/// The keyword is scoped to each camera render: turned on at begin and off at end through
		/// the render context.
		/// </summary>
		public void Execute(ProcessStep processStep, PipelineContext pipelineContext){
		
			if(ProcessStep.CameraRenderBegin == processStep){
				UpdateProperties(pipelineContext);

				CommandBuffer cmd = CommandBufferPool.Get("SetHeightfog");
				CoreUtils.SetKeyword(cmd, "ENABLE_HEIGHT_FOG", true);
				pipelineContext.context.ExecuteCommandBuffer(cmd);
				CommandBufferPool.Release(cmd);
			}
			else if(ProcessStep.CamerRenderEnd == processStep){
				UpdateProperties(pipelineContext);

				CommandBuffer cmd = CommandBufferPool.Get("SetHeightfog");
				CoreUtils.SetKeyword(cmd, "ENABLE_HEIGHT_FOG", false);
				pipelineContext.context.ExecuteCommandBuffer(cmd);
				CommandBufferPool.Release(cmd);
			}
		}

		void UpdateProperties(PipelineContext pipelineContext){
			if(isDirt){
				SetProperties(pipelineContext);
				isDirt = false;
			}
		}

	}
}
