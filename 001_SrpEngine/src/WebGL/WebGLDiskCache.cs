/*
 * Chooses a disk-cache mode from the memory class, login step and role level. It reports the mode,
 * along with the interval and count limits, through setDiskCacheMode, which must be assigned
 * before any report. OnAssetDelayCache sorts delayed asset paths into one queue per
 * DownloadPriority and counts them.
 */
using System;
using System.Collections.Generic;

namespace SrpEngine.WebGL
{
	public class WebGLDiskCache
	{
		public enum CacheMode
		{
			AllSave = 0,                        // 永久cache
			AllDonotSave,                       // 永久不cache
			DonotSave_AllUI_Actor_Effect,
			DonotSave_UIIcon_Actor_Effect,
			DonotSave_Actor_Effect,
			DonotSave_Effect,
		}

		/// <summary>
		/// Each value is also an index into waitCacheMap, and Max is the number of queues.
		/// </summary>
		enum DownloadPriority
		{
			Low = 0,
			Effect = 1,
			Anim = 2,
			Mesh = 3,
			Texture = 4,
			Actor = 5,
			UI = 6,
			Scene = 7,
			Max
		}

		enum LoadState
		{
			None = 0,
			WaitLoad = 1,
			Loading = 2,
		}

		private static CacheMode curCacheMode;
		private static Queue<string>[] waitCacheMap;
		private static int totalWaitCount;
		private static LoadState steaLoadState;

		static float cacheInterval = 0f;
		/// <summary>
		/// Set by Initialize; when true, cacheInterval takes the value of Interval in the last
		/// branch of CaclCacheMode.
		/// </summary>
		static bool useInterval = false;
		static float nextDownloadTime = 0f;

		static float Interval = 1f;
		static int MaxCacheCount = 20;
		static int MaxCountPerFrame = 3;

		public delegate void SetDiskCacheMode(int diskCacheMode, float interval, int cacheCount, int maxCountPerFrame);

		public static SetDiskCacheMode setDiskCacheMode;

		public static void Initialize(bool useInterval)
		{
			steaLoadState = LoadState.WaitLoad;
			totalWaitCount = 0;
			curCacheMode = CacheMode.AllSave;
			WebGLDiskCache.useInterval = useInterval;
			waitCacheMap = new Queue<string>[(int)DownloadPriority.Max];
			for (int i = 0; i < waitCacheMap.Length; i++)
            {
				waitCacheMap[i] = new Queue<string>();
			}
		}

		public static void OnGameStop()
		{
			waitCacheMap = null;
			totalWaitCount = 0;
			steaLoadState = LoadState.None;
		}

		/// <summary>
		/// Stores the new limits but reports them at once only when interval is 0, passing that 0.
		/// Otherwise they go out with the next report, which sends cacheInterval as the interval.
		/// </summary>
		public static void SetInterval(float interval, int cacheCount, int maxCountPerFrame)
		{
			Interval = interval;
			MaxCacheCount = cacheCount;
			MaxCountPerFrame = maxCountPerFrame;
			if (0 == interval)
			{
				setDiskCacheMode(((int)curCacheMode), interval, cacheCount, maxCountPerFrame);
			}
		}

		public static void OnRoleLevelChange()
		{
			UpdateCacheMode();
		}

		/// <summary>
		/// Always reports, even right after UpdateCacheMode has reported a change, so one call can
		/// send two reports.
		/// </summary>
		public static void OnEnterGameScene()
		{
			UpdateCacheMode();
			setDiskCacheMode(((int)curCacheMode), cacheInterval, MaxCacheCount, MaxCountPerFrame);
		}

		private static void UpdateCacheMode()
		{
			var cacheMode = CaclCacheMode();
			if (curCacheMode != cacheMode)
			{
				curCacheMode = cacheMode;

				setDiskCacheMode(((int)curCacheMode), cacheInterval, MaxCacheCount, MaxCountPerFrame);
			}
		}

		/// <summary>
		/// Checks run in order and the first match wins. With a non-low memory class, a login step
		/// at Normal and role level 75, the 50 check fails and the 80 check returns
		/// DonotSave_AllUI_Actor_Effect. cacheInterval resets to 0 on each call and takes Interval
		/// only above level 150 with useInterval set.
		/// </summary>
		private static CacheMode CaclCacheMode()
		{
			cacheInterval = 0f;

			// 低端机基本都是全Cache的
			if (WebGLMemory.MemoryCapacity.Low == WebGLMemory.memoryCapacity)
			{
				return CacheMode.AllSave;
			}

			if(WebGLGameEngineEvent.loginStepAction < WebGLGameEngineEvent.LoginStepAction.Normal)
			{
				return CacheMode.AllSave;
			}

			// 30-50级 全不Cache
			if (50 >= WebGLGameEngineEvent.roleLevel)
			{
				return CacheMode.AllDonotSave;
			}

			// 51-80级 不Cache 界面和角色特效
			if (80 >= WebGLGameEngineEvent.roleLevel)
			{
				return CacheMode.DonotSave_AllUI_Actor_Effect;
			}

			// 81-100级 不Cache 界面图标，角色，特效
			if (100 >= WebGLGameEngineEvent.roleLevel)
			{
				return CacheMode.DonotSave_UIIcon_Actor_Effect;
			}

			// 101-120级 不Cache 角色，特效
			if (120 >= WebGLGameEngineEvent.roleLevel)
			{
				return CacheMode.DonotSave_Actor_Effect;
			}

			// 121-150级 不Cache 特效
			if (150 >= WebGLGameEngineEvent.roleLevel)
			{
				return CacheMode.DonotSave_Effect;
			}

			if (useInterval)
			{
				cacheInterval = Interval;
			}

			// 151级之后 全Cache
			return CacheMode.AllSave;
		}

		public static void Update()
		{
		}

		/// <summary>
		/// Ignored after OnGameStop. The part after StreamingAssets/ is cut at its last underscore,
		/// so .../StreamingAssets/actors/role_a1 queues actors/role under Actor. A path with no
		/// StreamingAssets/, or with no underscore after it, is dropped and not counted.
		/// </summary>
		public static void OnAssetDelayCache(string path)
		{
			if(null == waitCacheMap)
			{
				return;
			}

			int idx = path.IndexOf("StreamingAssets/");
			if (idx >= 0)
			{
				string p = path.Substring(idx + "StreamingAssets/".Length);

				var lastIndex = p.LastIndexOf('_');
				if(lastIndex < 0)
				{
					return;
				}

				p = p.Substring(0, lastIndex);

				if (p.StartsWith("actors/"))
				{
					waitCacheMap[(int)DownloadPriority.Actor].Enqueue(p);
				}
				else if (p.StartsWith("anims/"))
				{
					waitCacheMap[(int)DownloadPriority.Anim].Enqueue(p);
				}
				else if (p.StartsWith("environments/") || p.StartsWith("scenes/") || p.StartsWith("skyboxs/") || p.StartsWith("lightmaps/"))
				{
					waitCacheMap[(int)DownloadPriority.Scene].Enqueue(p);
				}
				else if (p.StartsWith("uis/") || p.StartsWith("uiscene/"))
				{
					waitCacheMap[(int)DownloadPriority.UI].Enqueue(p);
				}
				else if (p.StartsWith("effects2/"))
				{
					waitCacheMap[(int)DownloadPriority.Effect].Enqueue(p);
				}
				else if (p.StartsWith("textures/"))
				{
					waitCacheMap[(int)DownloadPriority.Texture].Enqueue(p);
				}
				else if (p.StartsWith("meshs/"))
				{
					waitCacheMap[(int)DownloadPriority.Mesh].Enqueue(p);
				}
				else
				{
					waitCacheMap[(int)DownloadPriority.Low].Enqueue(p);
				}

				// Nothing here dequeues, so this count returns to 0 only through Initialize or
				// OnGameStop.
				totalWaitCount++;
			}
		}

		/// <summary>
		/// Returns the state to WaitLoad and sets nextDownloadTime to 0.3 past the current frame
		/// time.
		/// </summary>
		private static void OnDownloadComplete(string bundleName, bool isSucc)
        {
			steaLoadState = LoadState.WaitLoad;
			nextDownloadTime = SrpEngine.Modules.SRPTime.GetFrameTime() + 0.3f;
		}

		public static int GetWaitCount()
        {
			return totalWaitCount;
        }
	}
}
