/*
 * Stores process-wide runtime settings and device capability answers in static fields. Most
 * settings are plain set/get pairs filled in by outside code. The capability checks query Unity's
 * SystemInfo once, cache the answer and return that cache from then on. The simulator flag forces
 * most of these checks to false, but only when it is set before a check's first call, because a
 * cached answer is never recomputed. The profile flag also makes GetIsDebugMode report true.
 */
using Unity.Mathematics;
using UnityEngine;

namespace SrpEngine
{
    /// <summary>
    /// 系统信息
    /// </summary>
    public class SystemInfos
    {
        static bool s_isAssetBundle = false;
        static bool s_DebugMode = false;
        static bool s_IsMobileDevice = false;
        /// <summary>
        /// Stays 0 until SetTargetFrameRate is called.
        /// </summary>
        static int s_targetFrameRate = 0;
        static float s_devicePixelRatio = 1; //设备比率
        static int s_batteryLevel = 0;
        static bool s_isInsideNetWork = false; //内网标识
        static bool s_isIosWeb = false;
        static bool s_isSimulator = false; //模拟器
        /// <summary>
        /// In each bool2 cache, x marks that the check has run and y holds its answer; both start
        /// false, so the first call computes.
        /// </summary>
        static bool2 s_IsSupportComputeShader = false;
        static bool2 s_IsSupportBufferInputsVertex = false;
        static bool2 s_supportsAsyncCompute = false;
        static bool2 s_useLoadStoreActions = false;
        static bool2 s_supportsAsyncGPUReadback = false;
        static bool2 s_supportsInstancing = false;
        static bool s_isOpenProfile = false;//屏蔽性能数据

        /// <summary>
        /// A w of -1 marks the limits as not yet read from the device.
        /// </summary>
        private static int4 s_maxComputeGroupSize = new int4(-1, -1, -1, -1);

        public static void SetIsAssetBundle(bool isAssetBundle)
        {
            s_isAssetBundle = isAssetBundle;
        }

        public static bool GetIsAssetBundle()
        {
            return s_isAssetBundle;
        }

        public static void SetIsDebugMode(bool isDebugMode)
        {
            s_DebugMode = isDebugMode;
        }

        public static bool GetIsDebugMode()
        {
            // While the profile flag is on, this returns true whatever s_DebugMode holds.
            if (s_isOpenProfile)
                return true;

            return s_DebugMode;
        }

        public static void SetIsMobileDevice(bool isMobileDevice)
        {
            s_IsMobileDevice = isMobileDevice;
        }

        public static bool GetIsMobileDevice()
        {
            return s_IsMobileDevice;
        }

        public static void SetTargetFrameRate(int framerate)
        {
            s_targetFrameRate = framerate;
        }

        public static int GetTargetFrameRate()
        {
            return s_targetFrameRate;
        }

        public static void SetDevicePixelRatio(float pixelRatio)
        {
            s_devicePixelRatio = pixelRatio;
        }

        public static float GetDevicePixelRatio()
        {
            return s_devicePixelRatio;
        }

        public static void SetBatteryLevel(int batteryLevel)
        {
            s_batteryLevel = batteryLevel;
        }

        public static int GetBatteryLevel()
        {
            return s_batteryLevel;
        }

        public static void SetIsInsideNetWork(bool isInsideNetWork)
        {
            s_isInsideNetWork = isInsideNetWork;
        }

        public static bool GetIsInsideNetWork()
        {
            return s_isInsideNetWork;
        }

        public static void SetIsIosWeb(bool isIosWeb)
        {
            s_isIosWeb = isIosWeb;
        }

        public static bool GetIsIosWeb()
        {
            return s_isIosWeb;
        }

        public static void SetIsSimulator(bool isSimulator)
        {
            s_isSimulator = isSimulator;
        }

        public static bool GetIsSimulator()
        {
            return s_isSimulator;
        }

        public static bool IsSupportComputeShader()
        {
            if (s_IsSupportComputeShader.x)
                return s_IsSupportComputeShader.y;

            // x is set before the answer is worked out, so every later call returns this first
            // result even if s_isSimulator changes afterwards.
            s_IsSupportComputeShader.x = true;
            s_IsSupportComputeShader.y = true;
            if (!SystemInfo.supportsComputeShaders || s_isSimulator)
            {
                s_IsSupportComputeShader.y = false;
            }

            return s_IsSupportComputeShader.y;
        }

        public static bool IsSupportBufferInputsVertex()
        {
            if (s_IsSupportBufferInputsVertex.x)
                return s_IsSupportBufferInputsVertex.y;

            s_IsSupportBufferInputsVertex.x = true;
            s_IsSupportBufferInputsVertex.y = true;
            // Requires at least 4 compute buffer inputs in the vertex stage; a device that reports
            // 3 gets false.
            if (SystemInfo.maxComputeBufferInputsVertex < 4 || s_isSimulator)
            {
                s_IsSupportBufferInputsVertex.y = false;
            }
            return s_IsSupportBufferInputsVertex.y;
        }

        /// <summary>
        /// 是否支持异步Compute
        /// </summary>
        /// <returns></returns>
        public static bool IsSupportsAsyncCompute()
        {
            if (s_supportsAsyncCompute.x)
                return s_supportsAsyncCompute.y;

            s_supportsAsyncCompute.x = true;
            s_supportsAsyncCompute.y = true;
            if (!SystemInfo.supportsAsyncCompute || s_isSimulator)
            {
                s_supportsAsyncCompute.y = false;
            }
            return s_supportsAsyncCompute.y;
        }

        /// <summary>
        /// 获取GPU的最大工作组合
        /// </summary>
        /// <returns>x, y, z是工作组合,w是工作组的最大线程数</returns>
        public static int4 GetMaxComputeGroup()
        {
            // Only w is checked; the first call fills all four components at once.
            if(s_maxComputeGroupSize.w == -1)
            {
                s_maxComputeGroupSize = new int4(SystemInfo.maxComputeWorkGroupSizeX, SystemInfo.maxComputeWorkGroupSizeY, SystemInfo.maxComputeWorkGroupSizeZ, SystemInfo.maxComputeWorkGroupSize);
            }

            return s_maxComputeGroupSize;
        }

        /// <summary>
        /// 是否支持这个组合大小
        /// </summary>
        /// <param name="groupX"></param>
        /// <param name="groupY"></param>
        /// <param name="groupZ"></param>
        /// <returns></returns>
        public static bool IsSupportComputeGroupSize(int groupX = 0, int groupY = 0, int groupZ = 0)
        {
            int4 maxGroupSize = GetMaxComputeGroup();
            // Each axis must fit its limit and the product must fit w; with limits (1024, 1024,
            // 64, 1024), a 32x32x1 group gives 1024 and passes, while 32x32x2 gives 2048 and
            // fails. The default zeros give a product of 0 and pass.
            if (groupX > maxGroupSize.x || groupY > maxGroupSize.y || groupZ > maxGroupSize.z
                || (groupX * groupY * groupZ) > maxGroupSize.w)
                return false;

            return true;
        }

        public static bool IsUseLoadSoreActions()
        {
            if (s_useLoadStoreActions.x)
                return s_useLoadStoreActions.y;

            s_useLoadStoreActions.x = true;
            s_useLoadStoreActions.y = true;
            if (!SystemInfo.usesLoadStoreActions || s_isSimulator)
            {
                s_useLoadStoreActions.y = false;
            }
            return s_useLoadStoreActions.y;
        }

        public static bool IsSupportsAsyncGPUReadback()
        {
            if (s_supportsAsyncGPUReadback.x)
                return s_supportsAsyncGPUReadback.y;

            s_supportsAsyncGPUReadback.x = true;
            s_supportsAsyncGPUReadback.y = true;
            if (!SystemInfo.supportsAsyncGPUReadback || s_isSimulator)
            {
                s_supportsAsyncGPUReadback.y = false;
            }
            return s_supportsAsyncGPUReadback.y;
        }

        public static bool IsSupportsInstancing()
        {
            if (s_supportsInstancing.x)
                return s_supportsInstancing.y;

            s_supportsInstancing.x = true;
            // Unlike the other checks, the simulator flag is not consulted here.
            s_supportsInstancing.y = SystemInfo.supportsInstancing;
            return s_supportsInstancing.y;
        }

        /// <summary>
        /// 目前不支持RT动态缩放
        /// </summary>
        /// <returns></returns>
        public static bool IsSupportsDynamicScale()
        {
            // Always returns false, whatever the device supports.
            return false;
        }

        /// <summary>
        /// 屏蔽性能数据
        /// </summary>
        /// <param name="isOpen"></param>
        public static void SetIsOpenProfile(bool isOpen)
        {
            s_isOpenProfile = isOpen;
        }

        public static bool GetIsOpenProfile()
        {
            return s_isOpenProfile;
        }
    }
}
