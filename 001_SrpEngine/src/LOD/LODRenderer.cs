/*
 * Wraps one scene mesh renderer for LOD culling and remembers its original mesh, rendering layer
 * mask and per-LOD lightmap data, so it can be switched to a lower mesh or hidden and later
 * restored. Culling code reads its state through the inlined getters and changes it only through
 * SetSharedMesh and SetActive, which both skip work when nothing changes.
 */
using SrpEngine;
using UnityEngine;
using SrpEngine.LOD;
using Unity.Mathematics;
using System.Runtime.CompilerServices;
using Unity.Collections;
using UnityEngine.Profiling;
using UnityEngine.Rendering;

namespace SrpEngine.LOD
{
	public class LODRenderer
	{
		public int index;
		public MeshFilter filter;
		public MeshRenderer renderer;
		public uint originalLayerMask;
		public Mesh originalMesh;
		public SceneLightMapInfo sceneLightMapInfos;
		int lodLevel;
		bool active = true;
		static uint defaultVisibleMask = 233u;
		
		public bool IsInValid()
		{
			return null == filter || null == renderer || null == originalMesh;
		}
		
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public Mesh GetSharedMesh()
		{
			return filter.sharedMesh;
		}
		
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public int GetLodLevel()
		{
			return lodLevel;
		}
		
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public bool IsActive()
		{
			return active;
		}

		/// <summary>
		/// The mesh and lightmap are swapped only when the mesh reference differs. Lightmap data
		/// comes from this level's entry when one exists, and the caller's index offset is added to
		/// it. The level is recorded even when the mesh stays the same.
		/// </summary>
		public void SetSharedMesh(Mesh mesh, int lodLevel, int lightMpaIndexOffset)
		{
			if(filter.sharedMesh != mesh)
			{
				filter.sharedMesh = mesh;
                if (lodLevel < sceneLightMapInfos.lightMapInfos.Length)
                {
                    var info = sceneLightMapInfos.lightMapInfos[lodLevel];
                    renderer.lightmapIndex = info.lightMapIndex + lightMpaIndexOffset;
                    renderer.lightmapScaleOffset = info.lightmapScaleOffset;
                }
			}
			this.lodLevel = lodLevel;
		}

		public void SetActive(bool active, bool isForceUpdateRendering = false)
		{
			if(this.active == active)
				return;
			
			this.active = active;
			if (active)
			{
				//sync mask
				renderer.renderingLayerMask = originalLayerMask;
			}
			else
			{
				// Hiding clears only the defaultVisibleMask bits and keeps the rest of the mask.
				// Showing restores the whole original mask.
				renderer.renderingLayerMask &= ~defaultVisibleMask;
			}
			//经过测试，这里只有在恢复时在强制设置下关闭，在关闭时会提高性能
			if(active || (!active &&isForceUpdateRendering))
				renderer.forceRenderingOff = !active;
		}
	}
}
