/*
 * Keeps the AssetBundles passed to CacheAssetBundle in a static map, each with its size, state and
 * reference count, and keeps the memory totals in step. GetAssetBundle adds a reference.
 * ReleaseAssetBundle, TryAssetBundleUnloadFalse and the timed entries from DelayReleaseAssetBundle
 * remove references and unload through InternalUnloadAB, which returns the item to the pool.
 * Bundles in the baseRes cache set are marked LoadedAndDontDestroy, and every unload path except
 * OnGameStop skips them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SrpEngine.WebGL
{
	public class WebGLBundleCache
	{
		private enum AssetBundleState
		{
			None,
			Loaded,
			LoadedAndDontDestroy,
		}

		private class AssetBundleItem
		{
			public string bundleName;
			public AssetBundle assetBundle;
			public AssetBundleState bundleState;

			public int size;
			public int refCount;

			public void Clear()
			{
				bundleName = string.Empty;
				assetBundle = null;
				bundleState = AssetBundleState.None;
				size = 0;
				refCount = 0;
			}
		}

		static ObjectPool<AssetBundleItem> abObjectPool = new ObjectPool<AssetBundleItem>(l => l.Clear());

		static Dictionary<string, AssetBundleItem> abDic = new Dictionary<string, AssetBundleItem>();

		static List<DelayReleaseItem> delayReleaseList = new List<DelayReleaseItem>();

		public static int totalABMemSize = 0;
		public static int totalAbCount = 0;
		/// <summary>
		/// This is the sum of LoadedAndDontDestroy bundle sizes; no unload path here touches such
		/// bundles, so only OnGameStop lowers it.
		/// </summary>
		public static int totalABSizeInMemPolicy = 0;
		/// <summary>
		/// Manifest sizes of pending delayed releases: a size is added when its entry is queued and
		/// removed when the entry falls due.
		/// </summary>
		public static int totalDelayUnloadAbMemSize = 0;

		/// <summary>
		/// Must be set before OnBaseResInitialize or IsBundleDontDestory runs, since both use it
		/// without a null check; CacheAssetBundle treats null as plain Loaded.
		/// </summary>
		public static WebGLBaseRes baseRes;

		static bool isInitialized;
		public static void Initialize()
		{
			isInitialized = true;
		}

		public static void OnGameStop()
		{
			isInitialized = false;

			foreach (var kv in abDic)
			{
				if (null != kv.Value.assetBundle)
				{
					kv.Value.assetBundle.Unload(true);
				}
			}

			abDic.Clear();

			delayReleaseList.Clear();

			baseRes = null;

			totalABMemSize = 0;
			totalAbCount = 0;
			totalABSizeInMemPolicy = 0;
			totalDelayUnloadAbMemSize = 0;
		}

		public static void Update()
		{
			UpdateDelayReleaseAssetBundles();
		}

		/// <summary>
		/// 收到角色基础资源初始化通知
		/// </summary>
		public static void OnBaseResInitialize()
		{
			// Promotes bundles that were cached before baseRes was set: each Loaded bundle in the
			// cache set becomes LoadedAndDontDestroy and adds its size once. Bundles already
			// promoted are skipped, so a second call adds nothing.
			foreach (var kv in abDic)
			{
				var abItem = kv.Value;
				if (abItem.bundleState == AssetBundleState.Loaded && baseRes.IsHoldCacheAb(abItem.bundleName))
				{
					totalABSizeInMemPolicy += abItem.size;
					abItem.bundleState = AssetBundleState.LoadedAndDontDestroy;
				}
			}
		}

		public static bool IsBundleDontDestory(string bundleName)
		{
			return baseRes.IsHoldCacheAb(bundleName);
		}

		public static bool IsExistsBundle(string bundleName)
		{
			if (abDic.TryGetValue(bundleName, out var ai))
			{
				if (null != ai.assetBundle)
				{
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// A name already in the map is logged and skipped, so the totals count each bundle once. A
		/// size of 0 is used when the caller passes none.
		/// </summary>
		public static void CacheAssetBundle(string bundleName, AssetBundle assetBundle, int size = 0)
		{
			if (!isInitialized)
			{
				return;
			}

			if (abDic.ContainsKey(bundleName))
			{
				Debug.LogErrorFormat("[WebGLBundleCache] BigBug!!! CacheAssetBundle 重复Cache, {0}", bundleName);
				return;
			}

			(WebGLProfiles.GetProfile(WebGLProfileType.WebGLABProfile) as WebGLABProfile).OnCacheAssetBundle(bundleName, size);

			totalABMemSize += size;
			totalAbCount += 1;

			var bundleItem = abObjectPool.Get();

			bundleItem.assetBundle = assetBundle;
			bundleItem.bundleName = bundleName;
			bundleItem.size = size;

			if (bundleItem.bundleState == AssetBundleState.None)
			{
				if (null != baseRes && baseRes.IsHoldCacheAb(bundleName))
				{
					totalABSizeInMemPolicy += size;
					bundleItem.bundleState = AssetBundleState.LoadedAndDontDestroy;
				}
				else
				{
					bundleItem.bundleState = AssetBundleState.Loaded;
				}
			}

			abDic.Add(bundleName, bundleItem);
		}

		public static AssetBundle PeekAssetBundle(string bundleName)
		{
			if (abDic.TryGetValue(bundleName, out var bundleItem))
			{
				return bundleItem.assetBundle;
			}

			return null;
		}

		/// <summary>
		/// Lowers the count but never unloads, even at zero; a negative result is only logged.
		/// </summary>
		public static void TryDecAssetBundleRef(string bundleName)
		{
			if (abDic.TryGetValue(bundleName, out var bundleItem) && null != bundleItem.assetBundle)
			{
				bundleItem.refCount -=1;

				if (bundleItem.refCount < 0)
				{
					Debug.LogErrorFormat("[WebGLBundleCache] BigBug!!! TryDefAssetBundle 释放引用小于0， {0}, {1}", bundleName, bundleItem.refCount);
				}
			}
		}

		/// <summary>
		/// Each non-null return adds one reference that a later release must give back; a missing
		/// bundle returns null and adds nothing.
		/// </summary>
		public static AssetBundle GetAssetBundle(string bundleName)
		{
			if (!abDic.TryGetValue(bundleName, out var bundleItem))
			{
				return null;
			}

			if (null == bundleItem.assetBundle)
			{

				Debug.LogErrorFormat("[WebGLBundleCache] BigBug!!! GetAssetBundle, AssetBundle已被其他地方非法释放, {0}", bundleName);
				return null;
			}

			bundleItem.refCount++;

			(WebGLProfiles.GetProfile(WebGLProfileType.WebGLABProfile) as WebGLABProfile).OnUseBundle(bundleName);

			return bundleItem.assetBundle;
		}

		struct DelayReleaseItem
		{
			public string bundleName;
			public float unloadTime;
			public int size;
			public bool isOnlyTryUnloadTrue;
		}

		/// <summary>
		/// Each call queues its own entry, so two calls for one bundle release it twice. With frame
		/// time 100 and cacheTime 5, the entry falls due at 105.
		/// </summary>
		public static void DelayReleaseAssetBundle(string bundleName, int cacheTime, bool isOnlyTryUnloadTrue = false)
		{
			DelayReleaseItem dri = new DelayReleaseItem();
			dri.bundleName = bundleName;
			dri.unloadTime = SrpEngine.Modules.SRPTime.GetFrameTime() + cacheTime;
			dri.size = WebGLAssetBundleManifest.TryGetABSize(bundleName);
			dri.isOnlyTryUnloadTrue = isOnlyTryUnloadTrue;

			totalDelayUnloadAbMemSize += dri.size;
			delayReleaseList.Add(dri);
		}

		private static void UpdateDelayReleaseAssetBundles()
		{
			if (delayReleaseList.Count <= 0)
			{
				return;
			}

			float time = SrpEngine.Modules.SRPTime.GetFrameTime();
			// The loop walks backwards so that RemoveAt(i) cannot shift entries not yet visited.
			for (int i = delayReleaseList.Count - 1; i >= 0; i--)
			{
				var item = delayReleaseList[i];
				if (time >= item.unloadTime)
				{
					totalDelayUnloadAbMemSize -= item.size;
					// This path unloads with true when at most one reference remains, and
					// otherwise drops one reference. Pinned, missing or cleared bundles are
					// skipped, but the entry is still removed.
					if (item.isOnlyTryUnloadTrue)
					{
						if (abDic.TryGetValue(item.bundleName, out var bundleItem))
						{
							if (AssetBundleState.LoadedAndDontDestroy != bundleItem.bundleState && null != bundleItem.assetBundle)
							{
								if (bundleItem.refCount <= 1)
								{
									InternalUnloadAB(bundleItem, true);
								}
								else
								{
									bundleItem.refCount--;
								}
							}
						}
					}
					else
					{
						ReleaseAssetBundle(item.bundleName);
					}
					delayReleaseList.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Unloads with false, which keeps objects already loaded from the bundle, and only when
		/// exactly one reference remains. The entry leaves the map; the result is true only when
		/// the unload happened.
		/// </summary>
		public static bool TryAssetBundleUnloadFalse(string bundleName)
		{
			if (!isInitialized)
			{
				return false;
			}

			if (!abDic.TryGetValue(bundleName, out var bundleItem))
			{
				Debug.LogErrorFormat("[WebGLBundleCache] BigBug!!! ReleaseAssetBundle 释放一个不存在的AB, {0}", bundleName);
				return false;
			}

			if (AssetBundleState.LoadedAndDontDestroy == bundleItem.bundleState)
			{
				return false;
			}

			if (null == bundleItem.assetBundle)
			{
				return false;
			}

			if (bundleItem.refCount != 1)
			{
				return false;
			}

			InternalUnloadAB(bundleItem, false);
			return true;
		}

		public static void ReleaseAssetBundle(string bundleName)
		{
			if (!isInitialized)
			{
				return;
			}

			if (!abDic.TryGetValue(bundleName, out var bundleItem))
			{
				Debug.LogErrorFormat("[WebGLBundleCache] BigBug!!! ReleaseAssetBundle 释放一个不存在的AB, {0}", bundleName);
				return;
			}

			if (AssetBundleState.LoadedAndDontDestroy == bundleItem.bundleState)
			{
				return;
			}

			// The count drops before the null check. At 0 the bundle is unloaded together with its
			// loaded objects; above 0 it stays cached.
			bundleItem.refCount -= 1;
			if (bundleItem.refCount < 0)
			{
				Debug.LogErrorFormat("[WebGLBundleCache] BigBug!!! ReleaseAssetBundle 释放引用小于0， {0}, {1}", bundleName, bundleItem.refCount);
				return;
			}

			if (null == bundleItem.assetBundle)
			{
				Debug.LogErrorFormat("[WebGLBundleCache] BigBug!!! ReleaseAssetBundle， AssetBunle被非法释放了 {0}, {1}", bundleName, bundleItem.refCount);
				return;
			}

			if (bundleItem.refCount > 0)
			{
				return;
			}

			InternalUnloadAB(bundleItem, true);
		}

		/// <summary>
		/// Every caller checks that assetBundle is not null. The item goes back to the pool after
		/// it is removed, so it must not be used afterwards.
		/// </summary>
		private static void InternalUnloadAB(AssetBundleItem bundleItem, bool unloadAllLoadedObjects)
		{
			(WebGLProfiles.GetProfile(WebGLProfileType.WebGLABProfile) as WebGLABProfile).OnUnloadAssetBundle(bundleItem.bundleName);

			totalABMemSize -= bundleItem.size;
			totalAbCount -= 1;

			bundleItem.assetBundle.Unload(unloadAllLoadedObjects);
			abDic.Remove(bundleItem.bundleName);
			abObjectPool.Release(bundleItem);
		}
	}
}
