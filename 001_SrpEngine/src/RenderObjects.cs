/*
 * Draws the already-culled scene in forward order: opaque renderers, then the skybox, then
 * transparent renderers. Each draw uses the shader passes in shaderTagIdList and the cullingMask
 * layer filter. The culling results stored in the pipeline context are used as they are, so
 * callers that swap those results change what gets drawn. Subclasses change behaviour by editing
 * the tag list or overriding individual draw steps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine{
	public class RenderObjects : IFeature, IExecute{

		/// <summary>
		/// Layer filter shared by the opaque and transparent draws.
		/// </summary>
		public LayerMask cullingMask;
		protected List<ShaderTagId> shaderTagIdList = new List<ShaderTagId>();
		
		public RenderObjects(){
			shaderTagIdList.Add(ShaderTagIds.Forward);
			shaderTagIdList.Add(ShaderTagIds.SRPDefaultUnlit);
		}

		public virtual void Execute(PassEvent evt, PipelineContext pipelineContext){
			Render(pipelineContext);
		}

		public virtual void Execute(ProcessStep processStep, PipelineContext pipelineContext){
		
		}

		/// <summary>
		/// The sky comes after opaques so that depth testing hides it behind them, and transparents
		/// come last so they blend over both.
		/// </summary>
		protected virtual void Render(PipelineContext pipelineContext){
			DrawOpaque(pipelineContext);
			DrawSkybox(pipelineContext);
			DrawTransparent(pipelineContext);
		}

		/// <summary>
		/// An override skybox from Features is drawn whenever one exists, whatever the clear flags;
		/// the built-in skybox is drawn only when the camera clears with Skybox and no override is
		/// set.
		/// </summary>
		protected virtual void DrawSkybox(PipelineContext pipelineContext){
			var overrideSkybox = Features.Instance.GetOVerrideSkybox();
			if(CameraClearFlags.Skybox == pipelineContext.camera.clearFlags){
				if(null != overrideSkybox){
					overrideSkybox.Draw(pipelineContext);
				}
				else{
					pipelineContext.context.DrawSkybox(pipelineContext.camera);
				}
			}
			else if(null != overrideSkybox){
				overrideSkybox.Draw(pipelineContext);
			}
		}

		protected virtual void DrawOpaque(PipelineContext pipelineContext){
			var drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext,
				shaderTagIdList, SortingCriteria.CommonOpaque);
			var filterSettings = RenderPipelineUtil.CreateFilteringSettings(pipelineContext, RenderQueueRange.opaque,
				(int)cullingMask, (uint)RenderingLayerMask.AlwaysRendering);

			pipelineContext.context.DrawRenderers(pipelineContext.cullingResults, ref drawingSettings, ref filterSettings);
		}

		protected virtual void DrawTransparent(PipelineContext pipelineContext){
			var drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext, 
				shaderTagIdList, SortingCriteria.CommonTransparent);
			var filterSettings = RenderPipelineUtil.CreateFilteringSettings(pipelineContext, RenderQueueRange.transparent,
			 (int)cullingMask, (uint)RenderingLayerMask.AlwaysRendering);

			pipelineContext.context.DrawRenderers(pipelineContext.cullingResults, ref drawingSettings, ref filterSettings);
		}

		public virtual AttributeFlag GetAttributeFlag(PipelineContext pipelineContext){
			return AttributeFlag.Empty;
		}


	}
}
