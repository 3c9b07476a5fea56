using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

namespace SrpEngine.WebGL
{
    // WebGL.baseView管理器
    public class UIBaseViews
    {
        // 是否使用遮罩优化
        private static bool isUseMaskOptimize = true;
        // 全屏RawImage的AB名称
        private static HashSet<string> fullScreenRawImageAbNameSet = new HashSet<string>();
        // 所有激活中的UIBaseView
        private static HashSet<UIBaseView> enableViews = new HashSet<UIBaseView>();

        // 状态是否变化
        private static bool isMaskRenderingDirty = false;
        private static bool isFullScreenBackgroundDirty = false;

        private static bool isSnapshoting = false;

        private static bool isInitialized;
        // 全屏参考尺寸
        public static int referenceResolutionWidth;
        public static int referenceResolutionHeight;

        // 全屏遮罩优化
        private static bool isInFullScreen = false;
        private static Camera mainCamera = null;
        // 黑底用于全屏遮罩优化
        private static RawImage snapShotBackground = null;

        public static void Initialize(UIBaseViewSetting setting)
        {
            isInitialized = true;
            ReadFullScreennRawImageAbNames(setting);
            ReadResolutionInfo();
        }
        public static void OnGameStop()
        {
            isInitialized = false;

            fullScreenRawImageAbNameSet.Clear();
            enableViews.Clear();
            snapShotBackground = null;
            isMaskRenderingDirty = false;
            isFullScreenBackgroundDirty = false;
            isSnapshoting = false;
            isInFullScreen = false;
            mainCamera = null;
            warmingNameSet.Clear();
        }

        public static void Update()
        {
            if (!isInitialized)
            {
                return;
            }

            if (isFullScreenBackgroundDirty)
            {
                isFullScreenBackgroundDirty = false;
                UpdateFullScreen();
            }
            if (isUseMaskOptimize && isMaskRenderingDirty)
            {
                isMaskRenderingDirty = false;
                UpdateMaskRendering();
            }
        }

        private static void ReadResolutionInfo()
        {
            // If the object or the scaler is missing, the reference width and height stay at their
            // old values, which start at 0.
            var canvasGo = GameObject.Find("GameRoot/BaseView");
            if (null == canvasGo)
            {
                return;
            }
            var canvasScaler = canvasGo.GetComponent<UnityEngine.UI.CanvasScaler>();
            if (null == canvasScaler)
            {
                return;
            }
            var referenceResolution = canvasScaler.referenceResolution;
            referenceResolutionWidth = (int)referenceResolution.x;
            referenceResolutionHeight = (int)referenceResolution.y;
        }

        // 读取GlobalUI路径下所有RawImage的GlobalAB名称
        private static void ReadFullScreennRawImageAbNames(UIBaseViewSetting setting)
        {
            if (SystemInfos.GetIsAssetBundle())
            {
                foreach (var stringId in setting.fullScreenBgABStrIds)
                {
                    var abName = StringPool.GetString(stringId);
                    fullScreenRawImageAbNameSet.Add(abName);
                }
            }

            // Exclusions are applied after the bundle names are added. This way they take effect
            // even when the same name is also listed by id.
            foreach (var abName in setting.excludeFullScreenBgAbNames)
            {
                fullScreenRawImageAbNameSet.Remove(abName);
            }
        }

        public static bool IsFullScreenViewRawImage(string abName)
        {
            return fullScreenRawImageAbNameSet.Contains(abName);
        }

        public static void SetIsUseBaseViewMaskOptimize(bool value)
        {
            isUseMaskOptimize = value;
        }

        public static void SetSnapShotMainCamera(Camera camera)
        {
            mainCamera = camera;
        }

        public static void SetSnapShotBackground(RawImage rawImage)
        {
            snapShotBackground = rawImage;
        }

        public static void OnSnapShotStart(RawImage rawImage)
        {
            snapShotBackground = rawImage;
            SetMaskRenderingDirty();
            isSnapshoting = true;
        }

        public static void OnSnapShotEnd()
        {
            isSnapshoting = false;
            SetMaskRenderingDirty();
        }

        public static void OnViewAwake(UIBaseView view)
        {
            if (!isInitialized)
            {
                return;
            }
        }

        public static void OnViewDestroy(UIBaseView view)
        {
            if (!isInitialized)
            {
                return;
            }
            enableViews.Remove(view);
            SetMaskRenderingDirty();
        }

        // 只响应打开界面的OnView
        public static void OnViewEnable(UIBaseView view)
        {
            if (!isInitialized)
            {
                return;
            }
            enableViews.Add(view);
            SetMaskRenderingDirty();
        }

        // 只响应关闭界面的OnView
        public static void OnViewDisable(UIBaseView view)
        {
            if (!isInitialized)
            {
                return;
            }
            enableViews.Remove(view);
            SetMaskRenderingDirty();
        }

        public static void SetFullScreenBackgroundDirty()
        {
            isFullScreenBackgroundDirty = true;
        }

        public static void SetMaskRenderingDirty()
        {
            isMaskRenderingDirty = true;
        }

        // Mask遮罩优化
        private static void UpdateMaskRendering()
        {
            // 主要业务逻辑:
            // 目标：只保留最高有效层界面，其余界面不在渲染，大量节省性能
            int needMaskOrderId = 999999;
            // Zero means no view is in that role. Orders of 0 or below can never win the max
            // comparisons, and the mask check also requires an order above 0.
            int fullScreenBackgroundOrderId = 0;
            int snapShotBackgroundOrderId = 0;

            // 计算不透明黑色遮罩生效的order
            foreach (var view in enableViews)
            {
                if (!view.IsInScreen())
                {
                    continue;
                }

                var order = view.GetCanvasOrder();
                if (order > 0 && view.IsMaskBgHistoryActive())
                {
                    needMaskOrderId = (order < needMaskOrderId) ? order : needMaskOrderId;
                }
                if (view.IsUseFullScreenBackground() || view.GetBgType() == 1)
                {
                    fullScreenBackgroundOrderId = (order > fullScreenBackgroundOrderId) ? order : fullScreenBackgroundOrderId;
                }
                if (view.GetBgType() == 2)
                {
                    snapShotBackgroundOrderId = (order > snapShotBackgroundOrderId) ? order : snapShotBackgroundOrderId;
                }
            }

            if (fullScreenBackgroundOrderId > 0)
            {
                // When the mask view sits above the highest full-screen background, it is dropped.
                // The branch below returns early either way.
                if (needMaskOrderId > fullScreenBackgroundOrderId)
                {
                    needMaskOrderId = 999999;
                }
            }

            // A full-screen background hides the snapshot and the mask of every view at or below
            // its order. Masks above it stay rendered.
            if (fullScreenBackgroundOrderId > 0)
            {
                // snapShotBackground must be set through OnSnapShotStart or SetSnapShotBackground
                // before this runs, because it is used without a null check.
                snapShotBackground.SetIsForceRenderingOff(true);
                foreach (var view in enableViews)
                {
                    if (view.GetCanvasOrder() <= fullScreenBackgroundOrderId)
                    {
                        view.SetMaskBgIsForceRenderingOff(true);
                    }
                    else
                    {
                        view.SetMaskBgIsForceRenderingOff(false);
                    }
                }
                return;
            }

            if (snapShotBackgroundOrderId > 0)
            {
                foreach (var view in enableViews)
                {
                    if (view.GetCanvasOrder() >= snapShotBackgroundOrderId)
                    {
                        if (view.GetBgType() == 2)
                        {
                            snapShotBackground.SetIsForceRenderingOff(false);
                            break;
                        }
                    }
                }
            }

            // Masking is only handed to the snapshot when exactly one view at the chosen order
            // owns it. If any other view has an active mask, everything is reset below.
            if (snapShotBackground.enabled && needMaskOrderId != 999999)
            {
                UIBaseView needMaskView = null;
                bool isSubViewActive = false;
                foreach (var view in enableViews)
                {
                    if (view.GetCanvasOrder() == needMaskOrderId)
                    {
                        needMaskView = view;
                    }
                    else
                    {
                        view.SetMaskBgIsForceRenderingOff(false);
                        if (view.IsMaskBgActive())
                        {
                            isSubViewActive = true;
                        }
                    }
                }
                // 需要变化的界面
                if ((null != needMaskView) && !isSubViewActive)
                {
                    needMaskView.SetMaskBgIsForceRenderingOff(true);
                    float alpha = needMaskView.GetMaskBgAlpha();
                    // The snapshot gets the inverse of the mask's alpha as a grey. For example, a
                    // mask alpha of 0.6 gives the snapshot a colour of 0.4 grey with full opacity.
                    snapShotBackground.color = new Color(1 - alpha, 1 - alpha, 1 - alpha, 1);
                    return;
                }
            }
            // 非变化界面都要恢复不变化
            snapShotBackground.SetIsForceRenderingOff(false);
            foreach (var view in enableViews)
            {
                view.SetMaskBgIsForceRenderingOff(false);
            }
        }

        // 全屏黑遮罩优化
        private static void UpdateFullScreen()
        {
            // This only warns and changes no state, so outside debug mode it does nothing.
            if (!SystemInfos.GetIsDebugMode())
            {
                return;
            }

            foreach (var view in enableViews)
            {
                if (!view.IsUseFullScreenBackground())
                {
                    continue;
                }

                if (view.GetBgType() != 1)
                {
                    TryWaringLogicNotSetFullScreen(view);
                }
            }
        }

        private static HashSet<string> warmingNameSet = new HashSet<string>();
        private static void TryWaringLogicNotSetFullScreen(UIBaseView baseView)
        {
            string name = baseView.gameObject.name;
            // Warnings are deduplicated by GameObject name, so views that share a name warn only
            // once. The set is emptied in OnGameStop.
            if (warmingNameSet.Contains(name))
            {
                return;
            }
            warmingNameSet.Add(name);
            WebGLLogs.LogError(WebGLLogType.Error_One, $"[UIBaseView] 使用了全屏背景图，却没有设置该View为全屏，为了性能，请在Lua设置：{name}");
        }
    }
}
