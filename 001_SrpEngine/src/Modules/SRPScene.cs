/*
 * Registers each serialized GPU instancing batch with the GPUInstances singleton while the
 * component is enabled, in edit mode as well, and removes the batches when it is disabled. The
 * keys returned on registration are kept, so exactly those batches can be removed later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Modules
{
	/// <summary>
	/// SRPSceneComponents for Game Scene
	/// </summary>
	[DisallowMultipleComponent, ExecuteInEditMode]
	public class SRPScene : MonoBehaviour
	{
		[Tooltip("资源标记，可在Modules文件中新增配置，该值可用于过滤资源检验策略和性能优化等"),
		 SrpEngine.Attribute.AssetMaskAtrribute]
		public AssetMaskFlag assetMask = AssetMaskFlag.Scene;
		
		#region GPU_Instancing
		public GameObject instancingObjectsBake;

		[System.Serializable]
		public class InstancingDrawItem
		{
			public Mesh mesh;
			public Material material;
			public bool oddNegativeScaling;
			public Matrix4x4[] matrices;
			public int lightmapIndex;
			public List<Vector4> lightmapScaleOffsets;
		}
		[SerializeField] public List<InstancingDrawItem> instances = new List<InstancingDrawItem>();
		private List<int> instatncingKeys = new List<int>();
		
		public void OnEnable()
		{
			CreateInstancing();
		}

		public void OnDisable()
		{
			DelInstancing();
		}

		public void SetInstances(List<InstancingDrawItem> instances)
		{
			// Old batches are removed while the previous key list is still valid, and only then is
			// the new list registered. Swapping lists therefore leaves no stale registrations.
			DelInstancing();
			this.instances = instances;
			CreateInstancing();
		}

		private void CreateInstancing()
		{
			foreach (var item in instances)
			{
				var registerKey = GPUInstances.Instance.AddInstancing(item.mesh, item.material, item.matrices,
			   							  item.oddNegativeScaling, item.lightmapIndex, item.lightmapScaleOffsets);
				instatncingKeys.Add(registerKey);
			}
		}
		
		private void DelInstancing()
		{
			foreach (var key in instatncingKeys)
			{
				GPUInstances.Instance.RemoveInstancing(key);
			}
			instatncingKeys.Clear();
		}
		#endregion
		
	}
}
