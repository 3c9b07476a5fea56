/*
 * Attaches one part, either a skinned mesh or GPU skin renderers, to a BindBones skeleton.
 * BindBones maps the BonesIndex entries to the skeleton's bone transforms, or hands GPU renderers
 * to the skeleton's player. It also resolves the bones that attached objects follow in LateUpdate.
 * UnBindBones reverses this: it restores the original bones, disables the renderer and returns the
 * bone array to static pools bucketed by length 20 and 70.
 */
using System;
using System.Collections.Generic;
using GPUSkin;
using SrpEngine;
using SrpEngine.WebGL;
using UnityEngine;

[DisallowMultipleComponent]
public class Bones : MonoBehaviour
{
	[Serializable]
	private class BonesAttachObject
	{
		public Transform attachObject;
		public int boneIndex;
		[NonSerialized] public Transform parent;
	}

	public bool isGPUSkin;
	public GPUSkinRenderers skinRenderers;
	private ActorGPUSkinPlayer actorGPUSkinPlayer;
	[SerializeField] private List<BonesAttachObject> gameObjectAttachItems = new List<BonesAttachObject>();
	public BonesIndex bonesIndex;
	public SkinnedMeshRenderer skinnedMeshRenderer;

	private static List<Transform[]> ShortBonesPool = new List<Transform[]>();
	private static List<Transform[]> LongBonesPool = new List<Transform[]>();
	private Transform[] bones;
	/// <summary>
	/// Captured in Awake so unbinding can put the mesh back on its own bones.
	/// </summary>
	private Transform[] originalBones;

	private void Awake()
	{
		if (null == skinnedMeshRenderer)
		{
			skinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
		}
		
		if (this.skinnedMeshRenderer != null)
		{
			this.originalBones = this.skinnedMeshRenderer.bones;
		}

		this.actorRender = base.GetComponentInParent<ActorRender>();
	}

	/// <summary>
	/// In asset-bundle mode, an unbound renderer is hidden through RendererVisibles with the Error
	/// reason.
	/// </summary>
	private void OnEnable()
	{
		if (null == this.bindBones && SystemInfos.GetIsAssetBundle())
		{
			RendererVisibles.SetForceRenderingOff(this.skinnedMeshRenderer, true, RendererVisibles.RenderingReason.Error);
		}
	}

	public void OnDestroy()
	{
		RendererVisibles.UnRegister(this.skinnedMeshRenderer);
	}

	/// <summary>
	/// Arrays are sized by bucket, not by len. A request for 5 returns a 20-slot array and a
	/// request for 45 a 70-slot one, so unused trailing slots stay null. Requests above 70 get an
	/// exact-size array.
	/// </summary>
	private static Transform[] GetUseBonesArray(int len)
	{
		if (len > 70)
		{
			return new Transform[len];
		}

		if (len > 20)
		{
			if (Bones.LongBonesPool.Count > 0)
			{
				Transform[] result = Bones.LongBonesPool[Bones.LongBonesPool.Count - 1];
				Bones.LongBonesPool.RemoveAt(Bones.LongBonesPool.Count - 1);
				return result;
			}

			return new Transform[70];
		}
		else
		{
			if (Bones.ShortBonesPool.Count > 0)
			{
				Transform[] result = Bones.ShortBonesPool[Bones.ShortBonesPool.Count - 1];
				Bones.ShortBonesPool.RemoveAt(Bones.ShortBonesPool.Count - 1);
				return result;
			}

			return new Transform[20];
		}
	}

	/// <summary>
	/// Only arrays of length 70 or less are cleared and pooled, sorted by length; larger ones are
	/// dropped.
	/// </summary>
	private static void ReleaseUseBonesArray(Transform[] array)
	{
		int num = array.Length;
		if (num <= 70)
		{
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = null;
			}

			if (num > 20)
			{
				Bones.LongBonesPool.Add(array);
			}
			else
			{
				Bones.ShortBonesPool.Add(array);
			}
		}
	}

	/// <summary>
	/// Empties both pools. Arrays still held by bound parts rejoin them when those parts unbind.
	/// </summary>
	public static void ClearBoneArray()
	{
		if (Bones.LongBonesPool != null)
		{
			Bones.LongBonesPool.Clear();
		}

		if (Bones.ShortBonesPool != null)
		{
			Bones.ShortBonesPool.Clear();
		}
	}

	/// <summary>
	/// Attach parents are resolved before the GPU-skin early return, so both paths get them.
	/// </summary>
	public void BindBones(BindBones bb)
	{
		this.bindBones = bb;

		if (null != actorRender && SystemInfos.GetIsAssetBundle())
		{
			bb.AddActorRender(actorRender);
		}
		foreach (BonesAttachObject current in this.gameObjectAttachItems)
		{
			current.parent = bb.GetBoneByIndex(current.boneIndex);
			if (null == current.parent)
			{
				Debug.LogErrorFormat("[Bones]找不到特效挂点!  attachObject:{0} boneIndex:{1}", current.attachObject.name,
					current.boneIndex);
			}
		}

		if (this.isGPUSkin)
		{
			this.actorGPUSkinPlayer = bb.skinPlayer;
			this.actorGPUSkinPlayer.AddRenderers(this.skinRenderers);
			return;
		}
		// The skinned path needs bonesIndex to be set. Bone lookups that are out of range store
		// null entries.
		int[] indexes = this.bonesIndex.Indexes;
		this.bones = Bones.GetUseBonesArray(indexes.Length);
		for (int i = 0; i < indexes.Length; i++)
		{
			this.bones[i] = bb.GetBoneByIndex(indexes[i]);
		}

		if (this.skinnedMeshRenderer != null)
		{
			this.skinnedMeshRenderer.enabled = true;
			this.skinnedMeshRenderer.bones = this.bones;
			// The root bone goes through the same lookup, so an out-of-range RootBone gives a null
			// root.
			this.skinnedMeshRenderer.rootBone = bb.GetBoneByIndex(this.bonesIndex.RootBone);
		}
	}

	/// <summary>
	/// Copies world position and rotation but not scale. Entries missing a parent or an object are
	/// skipped.
	/// </summary>
	private void LateUpdate()
	{
		if (this.gameObjectAttachItems.Count <= 0)
		{
			return;
		}
		foreach (BonesAttachObject current in this.gameObjectAttachItems)
		{
			if (null == current.parent)
			{
				continue;
			}

			if (null == current.attachObject)
			{
				continue;
			}

			Quaternion rotation = current.parent.transform.rotation;
			Vector3 position = current.parent.transform.position;

			current.attachObject.SetPositionAndRotation(position, rotation);
		}
	}

	public void UnBindBones()
	{
		// Clearing parents first stops LateUpdate from moving the attached objects.
		foreach (BonesAttachObject current in this.gameObjectAttachItems)
		{
			current.parent = null;
		}
		if (null != actorRender && null != bindBones && SystemInfos.GetIsAssetBundle())
		{
			bindBones.RemoveActorRender(actorRender);
		}
		this.bindBones = null;
		if (this.isGPUSkin)
		{
			if (this.actorGPUSkinPlayer != null)
			{
				this.actorGPUSkinPlayer.RemoveRenderers(this.skinRenderers);
				this.actorGPUSkinPlayer = null;
			}
		}
		else
		{
			if (this.skinnedMeshRenderer != null)
			{
				this.skinnedMeshRenderer.enabled = false;
				this.skinnedMeshRenderer.bones = this.originalBones;
			}
			if (this.bones != null)
			{
				// The array goes back to the pool only after the renderer has been switched to its
				// original bones.
				Bones.ReleaseUseBonesArray(this.bones);
				this.bones = null;
			}
		}
	}

	private BindBones bindBones;
	private ActorRender actorRender;
}
