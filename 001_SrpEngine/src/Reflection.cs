/*
 * Renders a planar reflection by drawing the scene from the camera mirrored across a plane into a
 * temporary texture or a caller-supplied target. An oblique near plane clips everything on the far
 * side of the surface. Execute swaps in a mirrored culling matrix and new culling results, pushes
 * the target, runs the inherited opaque, skybox and transparent sequence, then restores the
 * culling state, the target stack and the camera's own view-projection with normal winding.
 * Nothing runs until SetPlane supplies the plane's transform.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine{
	public class Reflection : RenderObjects{
		RenderTargetHandle rtHandle;
		AttributeFlag attributeFlag;
		Transform transform;
		float clipPlaneOffset = 0.07f;
		RtDimensionSize rtDimensionSize = RtDimensionSize.Full;
		RenderTargetIdentifier overrideDestRt;
		bool isPerformance;

		public Reflection(){
			attributeFlag = AttributeFlag.Intermediate;
			rtHandle = new RenderTargetHandle();
			rtHandle.Init("_ReflectTexture");
			overrideDestRt = BuiltinRenderTextureType.None;
		}

		/// <summary>
		/// The plane passes through the transform's position, and transform.up is its normal.
		/// </summary>
		public void SetPlane(Transform transform, float clipPlaneOffset = 0.07f){
			this.transform = transform;
			this.clipPlaneOffset = clipPlaneOffset;
		}

		public void SetAttributeFlag(AttributeFlag attributeFlag){
			this.attributeFlag = attributeFlag;
		}

		public void SetOverrideDestRt(RenderTargetIdentifier overrideDestRt){
			this.overrideDestRt = overrideDestRt;
		}

		public void SetRtDimensionSize(RtDimensionSize rtDimensionSize){
			this.rtDimensionSize = rtDimensionSize;
		}

		/// <summary>
		/// Replaces all shader tags with one pass and enables a reduced mode: no per-object data,
		/// no transparent draw, and the performance flag is passed to re-culling.
		/// </summary>
		public void ImprovePerformance(string passName){
			isPerformance = true;
			shaderTagIdList.Clear();
			shaderTagIdList.Add(new ShaderTagId(passName));
		}

		public override void Execute(PassEvent evt, PipelineContext pipelineContext){
			if(null == transform){
				return;
			}

			var camera = pipelineContext.camera;
			GetMatrixs(camera, out var worldToCameraMatrix, out var projectionMatrix);
			var originCullingResults = pipelineContext.cullingResults;
			// Setting the culling matrix and re-culling makes the inherited draw methods, which
			// read pipelineContext.cullingResults, see only what is visible from the mirrored
			// view.
			camera.cullingMatrix = projectionMatrix * worldToCameraMatrix;
			pipelineContext.cullingResults = RenderPipelineUtil.GetCullingResults(pipelineContext, isPerformance);

			var cmd = CommandBufferPool.Get("Reflection");
			cmd.SetViewProjectionMatrices(worldToCameraMatrix, projectionMatrix);
			// Mirroring reverses triangle winding, so face culling is inverted for the reflected
			// draw and reset at the end.
			cmd.SetInvertCulling(true);

			RenderTargetIdentifier dest;
			if(overrideDestRt != BuiltinRenderTextureType.None){
				dest = overrideDestRt;
			}
			else{
				var desc = RenderTextures.GetColorRtDescriptor(pipelineContext,
						rtDimensionSize, false);
				// The temporary texture gets a 16-bit depth buffer for the reflected draw.
				desc.depthBufferBits = 16;
				cmd.GetTemporaryRT(rtHandle.id, desc);
				dest = rtHandle.Identifier();
			}

			pipelineContext.context.ExecuteCommandBuffer(cmd);
			CommandBufferPool.Release(cmd);

			RenderTarget.Instance.PushColorRt(pipelineContext, dest, RenderBufferAction.ColorOnlyStoreClearAll, 
				RenderBufferAction.DepthMemoryless);

			Render(pipelineContext);

			// These restore the camera culling matrix, the original culling results and the target
			// stack, so later passes see the main camera's state again.
			camera.ResetCullingMatrix();
			pipelineContext.cullingResults = originCullingResults;
			RenderTarget.Instance.Pop(pipelineContext);

			cmd = CommandBufferPool.Get();
			// Puts back the camera's own view and projection, which were overwritten by the
			// mirrored pair.
			cmd.SetViewProjectionMatrices(camera.worldToCameraMatrix, camera.projectionMatrix);
			cmd.SetInvertCulling(false);
			pipelineContext.context.ExecuteCommandBuffer(cmd);
			CommandBufferPool.Release(cmd);
		}

		protected override void DrawOpaque(PipelineContext pipelineContext){
			// All layers pass the layer filter (cullingMask is not used here); only renderers
			// carrying the ReflectionRenderer rendering-layer bit are drawn.
			var filterSettings = RenderPipelineUtil.CreateFilteringSettings(pipelineContext, RenderQueueRange.opaque,
				-1, (uint)RenderingLayerMask.ReflectionRenderer);
			var drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext,
				shaderTagIdList, SortingCriteria.CommonOpaque);
			if(isPerformance){
				drawingSettings.perObjectData = PerObjectData.None;
			}
			pipelineContext.context.DrawRenderers(pipelineContext.cullingResults, ref drawingSettings, ref filterSettings);
		}

		protected override void DrawTransparent(PipelineContext pipelineContext){
			// In performance mode transparents are skipped, while the skybox is still drawn by the
			// inherited Render.
			if(!isPerformance){
				base.DrawTransparent(pipelineContext);
			}
		}

		public override void Execute(ProcessStep processStep, PipelineContext pipelineContext){
		}

		public override AttributeFlag GetAttributeFlag(PipelineContext pipelineContext){
			return attributeFlag;
		}

		void GetMatrixs(Camera camera, out Matrix4x4 worldToCameraMatrix, out Matrix4x4 projectionMatrix){
			var reflectMatrix = CaculateReflectMatrix();
			worldToCameraMatrix = camera.worldToCameraMatrix * reflectMatrix;
			var planeUp = transform.up;
			// Plane equation n·x + d = 0, shifted clipPlaneOffset along the normal; for example, a
			// surface at y = 0 with up (0,1,0) and offset 0.07 gives d = −0.07, which is the plane
			// y = 0.07.
			var offset = -Vector3.Dot(planeUp, transform.position) - clipPlaneOffset;
			var projectSpacePlane = new Vector4(planeUp.x, planeUp.y, planeUp.z, offset);
			// Planes transform by the inverse-transpose of the point transform, which carries the
			// world plane into the mirrored view space that CalculateObliqueMatrix expects.
			var viewSpacePlane = worldToCameraMatrix.inverse.transpose * projectSpacePlane;
			projectionMatrix = camera.CalculateObliqueMatrix(viewSpacePlane);
		}

		/// <summary>
		/// Builds the reflection p' = p − 2(n·p + d)n for a unit normal; for example, the plane y =
		/// 2 (d = −2) maps y to 4 − y, so a point at y = 0 lands at y = 4.
		/// </summary>
		Matrix4x4 CaculateReflectMatrix(){
			var normal = transform.up;
			var d = -Vector3.Dot(normal, transform.position);
			Matrix4x4 reflectionMat = new Matrix4x4
			{
				m00 = (1F - 2F*normal.x*normal.x),
				m01 = ( - 2F*normal.x*normal.y), 
				m02 = ( - 2F*normal.x*normal.z), 
				m03 = ( - 2F*d*normal.x),
				
				m10 = ( - 2F*normal.x*normal.y), 
				m11 = (1F - 2F*normal.y*normal.y), 
				m12 = ( - 2F*normal.y*normal.z),
				m13 = ( - 2F*d*normal.y),
				
				m20 = ( - 2F*normal.x*normal.z),
				m21 = ( - 2F*normal.y*normal.z), 
				m22 = (1F - 2F*normal.z*normal.z), 
				m23 = ( - 2F*d*normal.z),
				
				m30 = 0F,
				m31 = 0F,
				m32 = 0F,
				m33 = 1F, 
			};
			return reflectionMat;
		}
	}
}
