/*
 * Renders a planar reflection. The camera view is mirrored across the plane from SetPlane, and an
 * oblique projection uses that plane as its near clip plane. Opaque, skybox and transparent queues
 * are drawn into _ReflectTexture or an override target. Execute swaps in reflected culling, pushes
 * the target and draws through Render, then restores the culling results, pops the target and
 * resets the camera matrices and winding. GetAttributeFlag returns the stored flag, which is Null
 * until SetAttributeFlag is called.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
	public class YYReflection : RenderObjects
	{
		private RenderingLayerMask _renderMask;
		private RenderTargetHandle rtHandle;
		private ReflectionDrawTag _drawTag;
		private Vector3? normalDir;
		private AttributeFlag attributeFlag;
		private Transform transform;
		private RenderTargetIdentifier overrideDestRt;
		/// <summary>
		/// Moves the clip plane along the normal before it becomes the near plane; see GetMatrixs.
		/// </summary>
		private float clipPlaneOffset = 0.07f;
		private RtDimensionSize rtDimensionSize = RtDimensionSize.half;
		private bool isPerformance;//是否启用性能优先模式

		public YYReflection(LayerMask cullMask, ReflectionDrawTag drawTag = ReflectionDrawTag.Opaque | ReflectionDrawTag.Skybox | ReflectionDrawTag.Transparent, RenderingLayerMask renderMask = RenderingLayerMask.Layer1)
		{
			this._drawTag = drawTag;
			this._renderMask = renderMask;
			this.cullingMask = cullMask;
			this.attributeFlag = AttributeFlag.Null;
			this.rtHandle = default(RenderTargetHandle);
			this.rtHandle.Init("_ReflectTexture");
			this.overrideDestRt = BuiltinRenderTextureType.None;
		}

		//设置镜像平面
		public void SetPlane(Transform transform, float clipPlaneOffset = 0.07f, Vector3? normalDir = null)
		{
			this.transform = transform;
			this.normalDir = normalDir;//镜像平面的法线向量，为空则默认绕transform.up
			this.clipPlaneOffset = clipPlaneOffset;
		}

		public void SetAttributeFlag(AttributeFlag attributeFlag)
		{
			this.attributeFlag = attributeFlag;
		}

		public void SetRenderingLayerMask(RenderingLayerMask renderMask)
		{
			this._renderMask = renderMask;
		}

		//设置自定义的RT
		public void SetOverrideDestRt(RenderTargetIdentifier overrideDestRt)
		{
			this.overrideDestRt = overrideDestRt;
		}

		public void SetRtDimensionSize(RtDimensionSize rtDimensionSize)
		{
			this.rtDimensionSize = rtDimensionSize;
		}

		//开启性能优先模式
		public void ImprovePerformance(string passName)
		{
			this.isPerformance = true;
			// Replaces every shader tag, so only passes named passName draw. isPerformance also
			// drops per-object data in DrawStep and is passed to GetCullingResults.
			this.shaderTagIdList.Clear();
			this.shaderTagIdList.Add(new ShaderTagId(passName));
		}

		public override void Execute(PassEvent evt, PipelineContext pipelineContext)
		{
			// Unity's bool check also catches a destroyed transform; with no plane, nothing is
			// drawn.
			if (!this.transform)
			{
				return;
			}
			Camera camera = pipelineContext.camera;
			Matrix4x4 worldToCameraMatrix, projectionMatrix;
			this.GetMatrixs(camera, out worldToCameraMatrix, out projectionMatrix);
			CullingResults cullingResults = pipelineContext.cullingResults;
			// Culling runs with the reflected, oblique matrices, and the previous cullingResults
			// are kept so they can be put back after drawing.
			camera.cullingMatrix = projectionMatrix * worldToCameraMatrix;
			pipelineContext.cullingResults = RenderPipelineUtil.GetCullingResults(pipelineContext, this.isPerformance);
			CommandBuffer commandBuffer = CommandBufferPool.Get("Reflection");
			commandBuffer.SetViewProjectionMatrices(worldToCameraMatrix, projectionMatrix);
			// The mirror reverses triangle winding, so face culling is inverted for the reflected
			// draw and reset at the end.
			commandBuffer.SetInvertCulling(true);

			//设置输出RT
			RenderTargetIdentifier destRt;
			// Any identifier other than None replaces the temporary _ReflectTexture, whose size
			// follows rtDimensionSize (half by default).
			if (this.overrideDestRt != BuiltinRenderTextureType.None)
			{
				destRt = this.overrideDestRt;
			}
			else
			{
				//反射需要深度才能和下一个RT合批
				RenderTextureDescriptor desc = RenderTextures.GetColorRtDescriptor(pipelineContext, this.rtDimensionSize, false);
				desc.depthBufferBits = 16;
				commandBuffer.GetTemporaryRT(this.rtHandle.id, desc);
				destRt = this.rtHandle.Identifier();
			}

			pipelineContext.context.ExecuteCommandBuffer(commandBuffer);
			CommandBufferPool.Release(commandBuffer);

			RenderTarget.Instance.PushColorRt(pipelineContext, destRt, RenderBufferAction.ColorOnlyStoreClearAll, RenderBufferAction.DepthMemoryless);
			this.Render(pipelineContext);
			// Restoring must follow Render, because Render draws from
			// pipelineContext.cullingResults.
			camera.ResetCullingMatrix();
			pipelineContext.cullingResults = cullingResults;

			RenderTarget.Instance.Pop(pipelineContext, false);

			commandBuffer = CommandBufferPool.Get();
			// Puts back the camera's own view and projection for the passes that follow.
			commandBuffer.SetViewProjectionMatrices(camera.worldToCameraMatrix, camera.projectionMatrix);
			commandBuffer.SetInvertCulling(false);
			pipelineContext.context.ExecuteCommandBuffer(commandBuffer);
			CommandBufferPool.Release(commandBuffer);
		}

		protected override void Render(PipelineContext pipelineContext)
		{
			// Draw order is fixed: opaque, then skybox, then transparent, each only when its flag
			// is set in _drawTag.
			if ((this._drawTag & ReflectionDrawTag.Opaque) > (ReflectionDrawTag) 0)
			{
				this.DrawOpaque(pipelineContext);
			}
			if ((this._drawTag & ReflectionDrawTag.Skybox) > (ReflectionDrawTag) 0)
			{
				this.DrawSkybox(pipelineContext);
			}
			if ((this._drawTag & ReflectionDrawTag.Transparent) > (ReflectionDrawTag) 0)
			{
				this.DrawTransparent(pipelineContext);
			}
		}

		private void DrawStep(PipelineContext pipelineContext, RenderQueueRange range, SortingCriteria sortingCriteria)
		{
			// Objects must be in cullingMask and share a bit with _renderMask (Layer1 by default).
			var filteringSettings = new FilteringSettings(range, cullingMask, (uint) this._renderMask);
			DrawingSettings drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext, this.shaderTagIdList, sortingCriteria);
			if (this.isPerformance)
			{
				drawingSettings.perObjectData = PerObjectData.None;
			}
			pipelineContext.context.DrawRenderers(pipelineContext.cullingResults, ref drawingSettings, ref filteringSettings);
		}

		protected override void DrawOpaque(PipelineContext pipelineContext)
		{
			DrawStep(pipelineContext, RenderQueueRange.opaque, SortingCriteria.RenderQueue | SortingCriteria.OptimizeStateChanges);
		}

		protected override void DrawTransparent(PipelineContext pipelineContext)
		{
			DrawStep(pipelineContext, RenderQueueRange.transparent, SortingCriteria.CommonTransparent);
		}

		public override void Execute(ProcessStep processStep, PipelineContext pipelineContext)
		{
		}

		//根据设置的AttributeFlag决定是否渲染Reflection
		public override AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
		{
			return this.attributeFlag;
		}

		private void GetMatrixs(Camera camera, out Matrix4x4 worldToCameraMatrix, out Matrix4x4 projectionMatrix)
		{
			Matrix4x4 reflectionMatrix = this.CaculateReflectMatrix();
			// Mirrors world positions across the plane before the camera's own view transform is
			// applied.
			worldToCameraMatrix = camera.worldToCameraMatrix * reflectionMatrix;
			Vector3 vector;
			if (this.normalDir == null)
			{
				vector = this.transform.up;
			}
			else
			{
				vector = this.normalDir.Value;
			}
			// The plane is stored as (n, w) with w = -n·p - offset. With n = up, p.y = 2 and
			// offset 0.07, w = -2.07, so the clip plane sits at y = 2.07, just above the mirror.
			float w = -Vector3.Dot(vector, this.transform.position) - this.clipPlaneOffset;
			Vector4 vector2 = new Vector4(vector.x, vector.y, vector.z, w);
			// Planes transform by the inverse transpose of the point matrix, which brings the
			// plane into the reflected camera space that CalculateObliqueMatrix expects.
			Vector4 clipPlane = worldToCameraMatrix.inverse.transpose * vector2;
			projectionMatrix = camera.CalculateObliqueMatrix(clipPlane);
		}

		private Matrix4x4 CaculateReflectMatrix()
		{
			Vector3 vector;
			if (this.normalDir == null)
			{
				vector = this.transform.up;
			}
			else
			{
				vector = this.normalDir.Value;
			}
			// Reflects across n·x + d = 0 with d = -n·p, giving x' = x - 2(n·x + d)n, which needs
			// n of unit length. Example: n = up and p.y = 2 give d = -2, m11 = -1 and m13 = 4, so
			// y = 3 maps to 1.
			float num = -Vector3.Dot(vector, this.transform.position);
			return new Matrix4x4
			{
				m00 = 1f - 2f * vector.x * vector.x,
				m01 = -2f * vector.x * vector.y,
				m02 = -2f * vector.x * vector.z,
				m03 = -2f * num * vector.x,
				m10 = -2f * vector.x * vector.y,
				m11 = 1f - 2f * vector.y * vector.y,
				m12 = -2f * vector.y * vector.z,
				m13 = -2f * num * vector.y,
				m20 = -2f * vector.x * vector.z,
				m21 = -2f * vector.y * vector.z,
				m22 = 1f - 2f * vector.z * vector.z,
				m23 = -2f * num * vector.z,
				m30 = 0f,
				m31 = 0f,
				m32 = 0f,
				m33 = 1f
			};
		}
	}
}
