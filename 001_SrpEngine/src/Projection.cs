/*
 * Draws the renderers that fall inside a Projector's frustum using the projector's material, with
 * that frustum serving as custom culling planes instead of the camera's. SetProjector must be
 * called first: it allocates the corner and plane buffers and derives eight projector-space
 * frustum corners and a projection matrix from the projector's settings. Each Execute(PassEvent)
 * moves those corners to world space with the projector's current position and rotation, builds
 * six planes, culls, uploads the projection-times-inverse-transform matrix to the material and,
 * when drawing is enabled, renders opaque or transparent objects with the material's first pass.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine{
	public class Projection : IFeature,IExecute{
		protected Projector projector;
		protected List<ShaderTagId> shaderTagIdList;
		protected List<ShaderTagId> receiveShadowTagIdList;
		protected Matrix4x4 projectionMatrix;
		Vector3[] verticesVS;
		Vector3[] verticesWS;
		Plane[] clipPlanes;
		int projectionMatrixID;
		protected bool isTransparent;

		/// <summary>
		/// When false, the material matrix is still updated each Execute, but nothing is drawn.
		/// </summary>
		protected bool isDraw = true;

		Matrix4x4 localToWorldMatrix = Matrix4x4.identity;

		public Projection(){
			projectionMatrixID = Shader.PropertyToID("_ProjectionMatrix");
		}

		public void SetIsDraw(bool isDraw)
		{
			this.isDraw = isDraw;
		}

		public void SetIsInTransparent(bool isInTransparent){
			isTransparent = isInTransparent;
		}

		/// <summary>
		/// The frustum corners and the matrix are computed only here, so later changes to the
		/// projector's field of view, size, aspect or clip planes apply only after calling this
		/// again.
		/// </summary>
		public void SetProjector(Projector projector){
			if(null == shaderTagIdList){
				shaderTagIdList = new List<ShaderTagId>();
				shaderTagIdList.Add(new ShaderTagId("ShadowProjection"));
			}
			if(null == receiveShadowTagIdList){
				receiveShadowTagIdList = new List<ShaderTagId>();
				receiveShadowTagIdList.Add(new ShaderTagId("Forward"));
				receiveShadowTagIdList.Add(new ShaderTagId("SRPDefaultUnlit"));
			}
			if(null == verticesVS){
				verticesVS = new Vector3[8];
			}
			if(null == verticesWS){
				verticesWS = new Vector3[8];
			}
			if(null == clipPlanes){
				clipPlanes = new Plane[6];
			}
			this.projector = projector;
			UpdateFrustum();
		}

		/// <summary>
		/// Corner layout: indices 0-3 lie on the near plane and 4-7 on the far plane; within each
		/// group, index bit 1 selects +x and bit 0 selects +y (0 = -x,-y; 3 = +x,+y).
		/// </summary>
		void UpdateFrustum(){
			float width, height;
			// An orthographic box does not widen with distance, so near and far corners share the
			// same half-extents.
			if(projector.orthographic){
				height = projector.orthographicSize;
				width = height * projector.aspectRatio;
				verticesVS[0].x = verticesVS[1].x = verticesVS[4].x = verticesVS[5].x = -width;
				verticesVS[2].x = verticesVS[3].x = verticesVS[6].x = verticesVS[7].x = width;
				verticesVS[0].y = verticesVS[2].y = verticesVS[4].y = verticesVS[6].y = -height;
				verticesVS[1].y = verticesVS[3].y = verticesVS[5].y = verticesVS[7].y = height;				
			}
			else{
				// fov·π/360 is half the vertical angle in radians; for example, fov 60 with far 10
				// gives tan 30° ≈ 0.577, so the far half-height is 5.77.
				var tan = Mathf.Tan(projector.fieldOfView * Mathf.PI / 360.0f);
				height = tan * projector.farClipPlane;
				width = height * projector.aspectRatio;
				var nearHeight = tan * projector.nearClipPlane;
				var nearWidth = nearHeight * projector.aspectRatio;
				verticesVS[0].x = verticesVS[1].x = -nearWidth;
				verticesVS[4].x = verticesVS[5].x = -width;
				verticesVS[2].x = verticesVS[3].x = nearWidth;
				verticesVS[6].x = verticesVS[7].x = width;
				verticesVS[0].y = verticesVS[2].y = -nearHeight;
				verticesVS[4].y = verticesVS[6].y = -height;
				verticesVS[1].y = verticesVS[3].y = nearHeight;
				verticesVS[5].y = verticesVS[7].y = height;			
			}
			// Depth runs along the projector's +z, with the near plane at corners 0-3 and the far
			// plane at 4-7.
			verticesVS[0].z = verticesVS[1].z = verticesVS[2].z = verticesVS[3].z = projector.nearClipPlane;
			verticesVS[4].z = verticesVS[5].z = verticesVS[6].z = verticesVS[7].z = projector.farClipPlane;

			UpdateProjectionMatrix();
		}

		void UpdateProjectionMatrix(){
			Matrix4x4 projMatrix;
			if(projector.orthographic){
				float width = projector.aspectRatio * projector.orthographicSize;
				float height = projector.orthographicSize;
				projMatrix = Matrix4x4.Ortho(width, -width, height, -height, projector.nearClipPlane, projector.farClipPlane);
			}
			else{
				projMatrix = Matrix4x4.Perspective(projector.fieldOfView, projector.aspectRatio, projector.nearClipPlane, projector.farClipPlane);
			}

			// Rows 0 and 1 become -0.5 times themselves plus 0.5 times the w row, which turns clip
			// x and y into texture coordinates. For points ahead along +z, both branches give u =
			// 0.5 + 0.5·x/halfWidth at that depth (the mirrored Ortho bounds and the negative
			// perspective w cancel the minus sign), so the right edge maps to 1 and the axis maps
			// to 0.5.
			projMatrix.m00 *= -0.5f;
			projMatrix.m02 += 0.5f * projMatrix.m32;
			projMatrix.m03 += 0.5f * projMatrix.m33;

			projMatrix.m11 *= -0.5f;
			projMatrix.m12 += 0.5f * projMatrix.m32;
			projMatrix.m13 += 0.5f * projMatrix.m33;

			// Row 2 is replaced so the undivided z becomes (z − near)/(far − near), linear from 0
			// at near to 1 at far; for example, near 1, far 11 and z 6 give 0.5.
			var inverseRange = 1.0f / (projector.farClipPlane - projector.nearClipPlane);
			projMatrix.m22 = inverseRange;
			projMatrix.m23 = -projector.nearClipPlane * inverseRange;

			projectionMatrix = projMatrix;
		}

		public virtual void Execute(PassEvent evt, PipelineContext pipelineContext){
			// Without SetProjector, or when the projector has no material, nothing is culled or
			// drawn.
			if(null == projector || null == projector.material){
				return;
			}

			GetCullingParameters(pipelineContext, out var cullingParameters);
			var cullingResults = pipelineContext.context.Cull(ref cullingParameters);
			RenderInCullingResults(pipelineContext, ref cullingResults);
		}

		public virtual void Execute(ProcessStep processStep, PipelineContext pipelineContext){
		
		}

		public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext){
			return AttributeFlag.Empty;
		}

		protected void RenderInCullingResults(PipelineContext pipelineContext, ref CullingResults cullingResults){
			var projectorMaterial = projector.material;
			var localMatrix = Matrix4x4.identity;
			// The inverse of a unit-scale TRS maps world points into projector space, so the
			// projector's scale is ignored; the uploaded matrix takes world positions straight to
			// projector texture space.
			localMatrix.SetTRS(projector.transform.position, projector.transform.rotation, Vector3.one);
			localMatrix = localMatrix.inverse;
			projectorMaterial.SetMatrix(projectionMatrixID, projectionMatrix * localMatrix);
			
			if(isDraw){
				var renderQueueRange = isTransparent ? RenderQueueRange.transparent : RenderQueueRange.opaque;
				var sortingCriteria = isTransparent ? SortingCriteria.CommonTransparent : SortingCriteria.CommonOpaque;

				// The inverted ignoreLayers mask is used, so renderers on ignored layers are
				// excluded.
				var filterSettings = RenderPipelineUtil.CreateFilteringSettings(pipelineContext, renderQueueRange, 
				~projector.ignoreLayers, (uint)RenderingLayerMask.AlwaysRendering);
				var drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext,
				shaderTagIdList, sortingCriteria);
				// Every renderer that passes the filters is drawn with pass 0 of the projector's
				// material instead of its own shader, and no per-object data is requested.
				drawingSettings.perObjectData = PerObjectData.None;
				drawingSettings.overrideMaterial = projectorMaterial;
				drawingSettings.overrideMaterialPassIndex = 0;
				pipelineContext.context.DrawRenderers(cullingResults, ref drawingSettings, ref filterSettings);
			}
		}

		protected void GetCullingParameters(PipelineContext pipelineContext, out ScriptableCullingParameters cullingParameters){
			localToWorldMatrix.SetTRS(projector.transform.position, projector.transform.rotation, Vector3.one);
			for(int i=0; i<verticesVS.Length; ++i){
				verticesWS[i] = LocalToWorld(verticesVS[i]);
			}

			// Each plane's corner order makes its normal point into the frustum; for example, the
			// left plane built from corners 0, 1 and 4 has a +x normal in projector space. The
			// order is left, right, bottom, top, near, far.
			clipPlanes[0] = new Plane(verticesWS[0], verticesWS[1], verticesWS[4]);
			clipPlanes[1] = new Plane(verticesWS[3], verticesWS[2], verticesWS[7]);
			clipPlanes[2] = new Plane(verticesWS[2], verticesWS[0], verticesWS[6]);
			clipPlanes[3] = new Plane(verticesWS[1], verticesWS[3], verticesWS[5]);
			clipPlanes[4] = new Plane(verticesWS[0], verticesWS[2], verticesWS[1]);
			clipPlanes[5] = new Plane(verticesWS[4], verticesWS[5], verticesWS[6]);

			// Culling starts from the camera's parameters, but its planes are replaced by the
			// projector's six, and culling options are cleared.
			pipelineContext.camera.TryGetCullingParameters(out cullingParameters);
			cullingParameters.cullingOptions = CullingOptions.None;
			cullingParameters.cullingPlaneCount = 6;
			cullingParameters.isOrthographic = projector.orthographic;

			for(int i=0; i<6; ++i){
				cullingParameters.SetCullingPlane(i, clipPlanes[i]);
			}
		}

		Vector3 LocalToWorld(Vector3 localPos){
			return localToWorldMatrix.MultiplyPoint(localPos);
		}


	}

}
