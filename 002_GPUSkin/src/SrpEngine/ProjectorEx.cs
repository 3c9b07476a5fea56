/*
 * Draws scene objects that fall inside a projector's box, using the projector's material as an
 * override. The constructor builds eight local-space corners once. On each Execute,
 * GetCullingParameters moves those corners to world space and turns them into six culling planes
 * on top of the camera's culling parameters. RenderInCullingResults then draws whatever that cull
 * returns in the opaque or transparent queue.
 */
namespace SrpEngine
{
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.Rendering;

	public class ProjectorEx : IFeature, IExecute
	{
		private Projector projector;
		/// <summary>
		/// World-space corners, rewritten on every cull and indexed the same way as verticesVS.
		/// </summary>
		private Vector3[] verticesWS;
		/// <summary>
		/// Local-space box corners are indexed by bits: 2 picks +x, 1 picks +y and 4 picks the far
		/// plane, so index 6 is (+x, -y, far).
		/// </summary>
		private Vector3[] verticesVS;
		private Plane[] clipPlanes;
		
		protected bool isDraw = true;
		protected Matrix4x4 projectionMatrix;

		/// <summary>
		/// Picks the queue range and sorting in RenderInCullingResults; it stays false (opaque,
		/// front to back) unless a subclass sets it.
		/// </summary>
		protected bool isTransparent;
		private Matrix4x4 localToWorldMatrix = Matrix4x4.identity;
		protected List<ShaderTagId> shaderTagIdList;

		public ProjectorEx(Projector projector)
		{
			if (this.shaderTagIdList == null)
			{
				this.shaderTagIdList = new List<ShaderTagId>();
				this.shaderTagIdList.Add(new ShaderTagId("Forward"));
				this.shaderTagIdList.Add(new ShaderTagId("SRPDefaultUnlit"));
			}
			this.projector = projector;
			if (this.verticesVS == null)
			{
				this.verticesVS = new Vector3[8];
			}
			if (this.verticesWS == null)
			{
				this.verticesWS = new Vector3[8];
			}
			if (clipPlanes == null)
			{
				clipPlanes = new Plane[6];
			}
			this.UpdateFrustum();
		}

		/// <summary>
		/// Runs only from the constructor, so later changes to the projector's size, aspect or clip
		/// distances are not seen. Example: orthographicSize 5 and aspectRatio 2 give x = ±10 and y
		/// = ±5, with z at the near and far clip distances.
		/// </summary>
		private void UpdateFrustum()
		{
			float num = 0f;
			float orthographicSize = projector.orthographicSize;
			num = orthographicSize * projector.aspectRatio;
			this.verticesVS[0].x = (this.verticesVS[1].x = (this.verticesVS[4].x = (this.verticesVS[5].x = -num)));
			this.verticesVS[2].x = (this.verticesVS[3].x = (this.verticesVS[6].x = (this.verticesVS[7].x = num)));
			this.verticesVS[0].y = (this.verticesVS[2].y = (this.verticesVS[4].y = (this.verticesVS[6].y = -orthographicSize)));
			this.verticesVS[1].y = (this.verticesVS[3].y = (this.verticesVS[5].y = (this.verticesVS[7].y = orthographicSize)));
			this.verticesVS[0].z = (this.verticesVS[1].z = (this.verticesVS[2].z = (this.verticesVS[3].z = projector.nearClipPlane)));
			this.verticesVS[4].z = (this.verticesVS[5].z = (this.verticesVS[6].z = (this.verticesVS[7].z = projector.farClipPlane)));
		}

		public void Execute(PassEvent passEvent, PipelineContext pipelineContext)
		{
			if (projector == null)
			{
				return;
			}

			if (projector.material == null)
			{
				return;
			}
			
			ScriptableCullingParameters cullingParameters;
			this.GetCullingParameters(pipelineContext, out cullingParameters);
			CullingResults cullingResults = pipelineContext.context.Cull(ref cullingParameters);
			this.RenderInCullingResults(pipelineContext, ref cullingResults);

		}

		protected void RenderInCullingResults(PipelineContext pipelineContext, ref CullingResults cullingResults)
		{
			Material material = this.projector.material;

			RenderQueueRange queueRange = isTransparent 
				? RenderQueueRange.transparent : RenderQueueRange.opaque;

			SortingCriteria sortingCriteria = isTransparent
				? SortingCriteria.CommonTransparent : SortingCriteria.QuantizedFrontToBack | SortingCriteria.CommonOpaque;

			// The layer mask keeps every layer except the projector's ignoreLayers, and
			// uint.MaxValue admits all rendering layers.
			FilteringSettings filteringSettings = new FilteringSettings(queueRange, ~projector.ignoreLayers, uint.MaxValue);
			
			DrawingSettings drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext, this.shaderTagIdList, sortingCriteria);
			// Every matched renderer draws with pass 0 of the override material, with no
			// per-object data.
			drawingSettings.perObjectData = PerObjectData.None;
			drawingSettings.overrideMaterial = material;
			drawingSettings.overrideMaterialPassIndex = 0;

			pipelineContext.context.DrawRenderers(cullingResults, ref drawingSettings, ref filteringSettings);
		}

		protected void GetCullingParameters(PipelineContext pipelineContext, out ScriptableCullingParameters cullingParameters)
		{
			// Scale is fixed at one, so only the projector's size values, not the transform's
			// scale, set the box.
			this.localToWorldMatrix.SetTRS(projector.transform.position, projector.transform.rotation, Vector3.one);
			for (int i = 0; i < 8; i++)
			{
				this.verticesWS[i] = this.LocalToWorld(verticesVS[i]);
			}

			// Each plane takes three corners of one face (left, right, bottom, top, near, far),
			// and the winding of those corners decides which side counts as inside.
			clipPlanes[0] = new Plane(this.verticesWS[0], this.verticesWS[1], this.verticesWS[4]);
			clipPlanes[1] = new Plane(this.verticesWS[3], this.verticesWS[2], this.verticesWS[7]);
			clipPlanes[2] = new Plane(this.verticesWS[2], this.verticesWS[0], this.verticesWS[6]);
			clipPlanes[3] = new Plane(this.verticesWS[1], this.verticesWS[3], this.verticesWS[5]);
			clipPlanes[4] = new Plane(this.verticesWS[0], this.verticesWS[2], this.verticesWS[1]);
			clipPlanes[5] = new Plane(this.verticesWS[4], this.verticesWS[5], this.verticesWS[6]);

			// Starts from the camera's parameters for the remaining settings, then replaces the
			// planes with the projector box.
			pipelineContext.camera.TryGetCullingParameters(out cullingParameters);
			cullingParameters.cullingOptions = CullingOptions.None;
			cullingParameters.cullingPlaneCount = 6;
			cullingParameters.isOrthographic = this.projector.orthographic;

			for (int i = 0; i < 6; i++)
			{
				cullingParameters.SetCullingPlane(i, clipPlanes[i]);
			}
		}

		
		private Vector3 LocalToWorld(Vector3 localPos)
		{
			return this.localToWorldMatrix.MultiplyPoint(localPos);
		}

		public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
		{
		}

		public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
		{
			return AttributeFlag.AfterOpaqueOnly;
		}
	}
}
