/*
 * Holds resource rules loaded from a WebGLBaseResSetting: the set of cached bundles, unload and
 * destroy policies per bundle or asset name, and the assets to preload when the role is born into
 * a scene. Initialize fills these tables. TryAddBornScenePreloadAsset builds the preload queue,
 * StartLoadEnterGameSceneRes arms it, and Update passes it to WebGLPreLoad one load at a time.
 * SetDonotDestroyGoAndAttach and TryChangeDestroyPolicy pin a prefab and the assets found through
 * its MaterialAttach and MeshAttach, and tell the static listeners NotUnload.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine.WebGL
{
	public class WebGLBaseRes
	{
		/// <summary>
		/// 常驻AB
		/// </summary>
		private HashSet<string> cacheAbNameSet = new HashSet<string>();

		/// <summary>
		/// 资源卸载策略
		/// </summary>
		private Dictionary<string, WebGLMemory.AssetUnloadPolicy> assetUnloadPolicyDic = new Dictionary<string, WebGLMemory.AssetUnloadPolicy>();

		/// <summary>
		/// 资源销毁策略
		/// </summary>
		private Dictionary<string, WebGLMemory.GoDestroyPolicy> goDestroyPolicyDic = new Dictionary<string, WebGLMemory.GoDestroyPolicy>();

		/// <summary>
		/// 角色出生场景预加载的资源
		/// </summary>
		private List<string> enterBornScenePreloadAsset = new List<string>();

		/// <summary>
		/// 进入游戏场景之后需要下载的预加载资源列表
		/// </summary>
		private List<PreloadAssetItem> enterScenePreloadAssets = new List<PreloadAssetItem>();

		/// <summary>
		/// Go, true, 不销毁，false: 需要销毁
		/// </summary>
		private Dictionary<string, bool> donotDestroyGoAndAttachDic = new Dictionary<string, bool>();

		/// <summary>
		/// This list is static, so every instance shares it, and Dispose on any instance clears it;
		/// listeners must register again after that. Duplicate registrations are kept and each one
		/// is called.
		/// </summary>
		static private List<System.Action<string, string, WebGLMemory.AssetUnloadPolicy>> ChangeAssetPolicyActions = new List<System.Action<string, string, WebGLMemory.AssetUnloadPolicy>>();

		public class PreloadAssetItem
		{
			public string bundleName;
			public string assetName;
			public int prof = -1;
			public int sex = -1;
		}

		/// <summary>
		/// Only StartLoadEnterGameSceneRes sets this, and only in asset-bundle mode; while it is
		/// false, Update does nothing.
		/// </summary>
		private bool isLoadingEnterGameSceneRes = false;
		private int curLoadingEnterScenePreloadAssetCount = 0;
		/// <summary>
		/// This index survives Stop and Start, so loading resumes where it left off; only
		/// TryAddBornScenePreloadAsset and Dispose reset it.
		/// </summary>
		private int curLoadingEnterScenePreloadAssetIndex = 0;

		bool isInitialized;
		public void Initialize(WebGLBaseResSetting setting)
		{
			isInitialized = true;

			// 常驻AB
			cacheAbNameSet = new HashSet<string>(setting.cacheAbNames);

			// 角色出生场景预加载的资源
			enterBornScenePreloadAsset = setting.enterBornScenePreloadAsset;

			// 资源卸载策略
			foreach (var name in setting.unloadInMemWarmNames)
			{
				// TryAdd keeps the first policy given to a name, so list order sets precedence: a
				// name in both unloadInMemWarmNames and notUnloadNames ends up UnloadInMemWarm.
				assetUnloadPolicyDic.TryAdd(name, WebGLMemory.AssetUnloadPolicy.UnloadInMemWarm);
			}

			foreach (var name in setting.unloadInMemDangerousNames)
			{
				assetUnloadPolicyDic.TryAdd(name, WebGLMemory.AssetUnloadPolicy.UnloadInMemDangerous);
			}

			foreach (var name in setting.notUnloadNames)
			{
				assetUnloadPolicyDic.TryAdd(name, WebGLMemory.AssetUnloadPolicy.NotUnload);
			}

			// 资源销毁策略
			foreach (var name in setting.destoryInMemWarmNames)
			{
				goDestroyPolicyDic.TryAdd(name, WebGLMemory.GoDestroyPolicy.DestroyInMemWarm);
			}

			foreach (var name in setting.destoryInMemDangerousNames)
			{
				goDestroyPolicyDic.TryAdd(name, WebGLMemory.GoDestroyPolicy.DestroyInMemDangerous);
			}

			foreach (var name in setting.notDestoryNames)
			{
				goDestroyPolicyDic.TryAdd(name, WebGLMemory.GoDestroyPolicy.NotDestroy);
			}
		}

		public void Dispose()
		{
			isInitialized = false;

			isLoadingEnterGameSceneRes = false;
			curLoadingEnterScenePreloadAssetCount = 0;
			curLoadingEnterScenePreloadAssetIndex = 0;
			enterScenePreloadAssets.Clear();

			donotDestroyGoAndAttachDic.Clear();

			ChangeAssetPolicyActions.Clear();
		}

		public void Update()
		{
			TryUpdateEnterScenePreloadAssets();
		}

		public static void SetAssetPolicyChangeAction(System.Action<string, string, WebGLMemory.AssetUnloadPolicy> action)
		{
			ChangeAssetPolicyActions.Add(action);
		}

		public bool IsHoldCacheAb(string abName)
		{
			return cacheAbNameSet.Contains(abName);
		}

		/// <summary>
		/// The bundle name is looked up first, so a bundle-wide policy overrides any per-asset one.
		/// On a miss, the second TryGetValue writes default(AssetUnloadPolicy) into policy, so a
		/// pair with neither name listed yields the enum's default value.
		/// </summary>
		public WebGLMemory.AssetUnloadPolicy GetAssetUnloadPolicy(string abName, string assetName)
		{
			WebGLMemory.AssetUnloadPolicy policy = WebGLMemory.AssetUnloadPolicy.Normal;

			if (assetUnloadPolicyDic.TryGetValue(abName, out policy))
			{
				return policy;
			}

			assetUnloadPolicyDic.TryGetValue(assetName, out policy);

			return policy;
		}

		public WebGLMemory.GoDestroyPolicy GetGoDestroyPolicy(string abName, string assetName)
		{
			WebGLMemory.GoDestroyPolicy policy = WebGLMemory.GoDestroyPolicy.Normal;

			if (goDestroyPolicyDic.TryGetValue(abName, out policy))
			{
				return policy;
			}

			goDestroyPolicyDic.TryGetValue(assetName, out policy);

			return policy;
		}

		/// <summary>
		/// Entries are split on commas. Two parts (bundle,asset) apply to every role. Three parts
		/// (prof_sex,bundle,asset) are kept only on a match: with roleProf 2 and roleSex 1,
		/// "2_1,b,a" is queued and "3_1,b,a" is skipped. Other shapes are ignored, and a
		/// non-numeric number makes Convert.ToInt32 throw.
		/// </summary>
		public void TryAddBornScenePreloadAsset(int roleProf, int roleSex)
		{
			// Each call rebuilds the queue for the given class and gender and restarts it.
			enterScenePreloadAssets.Clear();
			curLoadingEnterScenePreloadAssetIndex = 0;

			foreach (var str in enterBornScenePreloadAsset)
			{
				var split = str.Split(",");
				if (split.Length == 2)
				{
					var item = new PreloadAssetItem();
					item.bundleName = split[0];
					item.assetName = split[1];
					enterScenePreloadAssets.Add(item);
				}
				else if (split.Length == 3)
				{
					var profSex = split[0].Split("_");
					if (profSex.Length == 2)
					{
						var prof = System.Convert.ToInt32(profSex[0]);
						var sex = System.Convert.ToInt32(profSex[1]);
						if (prof == roleProf && sex == roleSex)
						{
							var item = new PreloadAssetItem();
							item.prof = prof;
							item.sex = sex;
							item.bundleName = split[1];
							item.assetName = split[2];
							enterScenePreloadAssets.Add(item);
						}
					}
				}
			}
		}

		/// <summary>
		/// This does not build the queue; TryAddBornScenePreloadAsset must supply the items first.
		/// </summary>
		public void StartLoadEnterGameSceneRes()
		{
			if (SystemInfos.GetIsAssetBundle())
			{
				isLoadingEnterGameSceneRes = true;
			}
		}

		public void StopLoadEnterGameSceneRes()
		{
			isLoadingEnterGameSceneRes = false;
		}

		/// <summary>
		/// At most one preload is in flight at a time. With three items, one Update starts item 0
		/// and the count rises to 1, which breaks the loop. Later Updates start nothing until the
		/// callback returns the count to 0, and then item 1 starts.
		/// </summary>
		private void TryUpdateEnterScenePreloadAssets()
		{
			if (!isLoadingEnterGameSceneRes)
			{
				return;
			}

			if (curLoadingEnterScenePreloadAssetIndex >= enterScenePreloadAssets.Count)
			{
				return;
			}

			for (int i = curLoadingEnterScenePreloadAssetIndex; i < enterScenePreloadAssets.Count; i++)
			{
				if (curLoadingEnterScenePreloadAssetCount >= 1)
				{
					break;
				}

				var item = enterScenePreloadAssets[curLoadingEnterScenePreloadAssetIndex];
				curLoadingEnterScenePreloadAssetIndex++;
				curLoadingEnterScenePreloadAssetCount++;

				WebGLPreLoad.LoadAsset(item.bundleName, item.assetName, typeof(GameObject), () =>
				{
					curLoadingEnterScenePreloadAssetCount--;
				}, WebGLLoadUtility.LoadPriority.Normal, 30, true);
			}
		}

		/// <summary>
		/// Entries are keyed by asset name alone, so a repeat call for the same asset is ignored. A
		/// prefab already in PrefabPools is pinned now. Otherwise false is recorded, and
		/// TryChangeDestroyPolicy pins the first instance reported later.
		/// </summary>
		public void SetDonotDestroyGoAndAttach(string abName, string assetName)
		{
			if (donotDestroyGoAndAttachDic.ContainsKey(assetName))
			{
				return;
			}

			var go = PrefabPools.Instance.DetectionPrefab(abName, assetName);
			if (null != go)
			{
				InternalSetGoAndAttachtDonotDestroy(go, assetName);
			}
			else
			{
				donotDestroyGoAndAttachDic.Add(assetName, false);
			}

			NotifyAssetChangePolicy(abName, assetName, WebGLMemory.AssetUnloadPolicy.NotUnload);
		}

		public void TryChangeDestroyPolicy(string assetName, GameObject gameObject)
		{
			bool isDonotDestroy;
			if (donotDestroyGoAndAttachDic.TryGetValue(assetName, out isDonotDestroy) && !isDonotDestroy)
			{
				InternalSetGoAndAttachtDonotDestroy(gameObject, assetName);
			}
		}

		private static void NotifyAssetChangePolicy(string abName, string assetName, WebGLMemory.AssetUnloadPolicy policy)
		{
			foreach (var action in ChangeAssetPolicyActions)
			{
				action.Invoke(abName, assetName, policy);
			}
		}

		/// <summary>
		/// A null object changes nothing, so a pending false entry stays pending. Otherwise the
		/// asset gets NotDestroy unless it already has a destroy policy. Each resolvable
		/// material-property and mesh guid is then forced to NotUnload by asset name, overwriting
		/// any earlier policy, and the listeners are told.
		/// </summary>
		private void InternalSetGoAndAttachtDonotDestroy(GameObject gameObject, string goAssetName)
		{
			if (null == gameObject)
			{
				return;
			}

			donotDestroyGoAndAttachDic[goAssetName] = true;

			goDestroyPolicyDic.TryAdd(goAssetName, WebGLMemory.GoDestroyPolicy.NotDestroy);

			var materialAttach = gameObject.GetComponent<MaterialAttach>();
			if (null != materialAttach)
			{
				foreach (var material in materialAttach.materials)
				{
					foreach (var pi in material.properties)
					{
						if (WebGLDatabase.GuidToPath(pi.assetGuidStrId, out var abName, out var assetName))
						{
							assetUnloadPolicyDic[assetName] = WebGLMemory.AssetUnloadPolicy.NotUnload;
							NotifyAssetChangePolicy(abName, assetName, WebGLMemory.AssetUnloadPolicy.NotUnload);
						}
					}
				}
			}

			var meshAttach = gameObject.GetComponent<MeshAttach>();
			if (null != meshAttach)
			{
				foreach (var mi in meshAttach.meshs)
				{
					if (WebGLDatabase.GuidToPath(mi.guidStrId, out var abName, out var assetName))
					{
						assetUnloadPolicyDic[assetName] = WebGLMemory.AssetUnloadPolicy.NotUnload;
						NotifyAssetChangePolicy(abName, assetName, WebGLMemory.AssetUnloadPolicy.NotUnload);
					}
				}
			}
		}
	}
}
