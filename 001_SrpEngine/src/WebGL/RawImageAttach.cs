/*
 * Loads a RawImage's texture from a bundle on demand and gives it back when it is no longer
 * needed. The names come from uiData or are passed to LoadTexture. Components do not load in their
 * own Update: enabling or LoadTexture registers them with RawImageAttachs, whose static Update
 * calls UpdateLoadTexture each frame until it returns true. A texture assigned to a live RawImage
 * keeps its TexturePools reference until TryReleaseTexture, while one loaded before the RawImage
 * was fetched is assigned and released at once. SetIsForceRenderingOff keeps the image hidden
 * until a texture or LOD placeholder is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// 有一个要求：RawImage下不能有其他UI操作，否则会导致大图透明(等触发重新渲染的代码)
    /// </summary>
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RawImage))]
    public class RawImageAttach : MonoBehaviour
    {
        /// <summary>
        /// LoadedAndNeedRelease holds a TexturePools reference that TryReleaseTexture must return.
        /// LoadedAndDonotRelease already gave its reference back right after assigning the texture.
        /// </summary>
        enum LoadState
        {
            None,
            Loading,
            LoadedAndNeedRelease,
            LoadedAndDonotRelease,
        }

        string callbackKey = string.Empty;

        string bundleName;
        string assetName;
        RawImage rawImage;
        //动态加载图片需要要回调
        System.Action loadComplete;
        /// <summary>
        /// Called with callbackKey each time a texture becomes visible, including on re-enable
        /// while a texture is still assigned.
        /// </summary>
        System.Action<string> renderingCallback;

        public UIDataAttach uiData;

        public short bundleNameStrId;

        public short assetNameStrId;

        public bool isSyncLoad;
        
        [Tooltip("是否根据大小来缩放比例(如果勾上那么图片会根据分辨率来对图片进行缩放，如果不勾那么图片超过分辨率大小不进行缩放，默认1倍)")]
        public bool isResolutionImageAdapter;

        [Tooltip("是否根据大小来缩放比例(如果勾上那么图片会根据分辨率来对图片进行缩放，如果不勾那么图片超过分辨率大小不进行缩放，默认1倍)")]
        public bool isLimitScale;

        bool isDynamicLoad = false;
        LoadState loadState = LoadState.None;
        bool isActive;
        bool isDataReaded;
        UIBaseView uibaseView;

        private void OnEnable()
        {
            // rawImage is null only before the first enable, so uiData names are read at that
            // point.
            if (null == rawImage)
            {
                rawImage = GetComponent<RawImage>();
                TryReadData();
            }
            isActive = true;
            RawImageAttachs.AddImageAttach(this);
            // If a texture is still assigned, the image is shown right away. Otherwise it stays
            // hidden until a load assigns one.
            if (null != rawImage && !string.IsNullOrEmpty(bundleName) && !string.IsNullOrEmpty(assetName))
            {
                if (null != rawImage.texture)
                {
                    rawImage.SetIsForceRenderingOff(false);
                    if (null != renderingCallback)
                    {
                        renderingCallback(callbackKey);
                    }
                    return;
                }
                else
                {
                    rawImage.SetIsForceRenderingOff(true);
                }
            }
        }

        private void OnDisable()
        {
            isActive = false;
            // A pending loadComplete keeps the component registered, so a callback-driven load can
            // finish while the component is disabled.
            if (null == loadComplete)
            {
                RawImageAttachs.RemoveImageAttach(this);
            }
            TryReleaseTexture();
            TryResumeUIBaseViewFullScreen();
        }

        private void OnDestroy()
        {
            renderingCallback = null;
            callbackKey = string.Empty;
            TryReleaseTexture();
            RawImageAttachs.RemoveImageAttach(this);
        }

        /// <summary>
        /// The callback is dropped before releasing, so a request still Loading is cancelled as
        /// well. Names are wiped only when they came from LoadTexture; names read from uiData are
        /// kept.
        /// </summary>
        public void Clear()
        {
            this.loadComplete = null;
            TryReleaseTexture();
            if (isDynamicLoad)
            {
                bundleName = string.Empty;
                assetName = string.Empty;
                isDynamicLoad = false;
            }
        }

        /// <summary>
        /// Returns true when nothing more is needed and the component can leave the update set, or
        /// false to be polled again next frame.
        /// </summary>
        public bool UpdateLoadTexture(bool isRetryDownloadAgain)
        {
            if (!isActive && null == loadComplete)
            {
                return false;
            }
            if (null == rawImage)
            {
                // The RawImage has not been fetched yet, so the texture is only loaded into
                // TexturePools. It is assigned only if a callback is waiting for it.
                if (LoadState.LoadedAndDonotRelease == loadState || string.IsNullOrEmpty(bundleName) || string.IsNullOrEmpty(assetName))
                {
                    return true;
                }
                loadState = LoadState.Loading;
                if (!TexturePools.Instance.IsExistsTexture(bundleName, assetName))
                {
                    TexturePools.Instance.TryLoadTexture(bundleName, assetName, isSyncLoad? WebGLLoadUtility.LoadPriority.Highest : WebGLLoadUtility.LoadPriority.High, isRetryDownloadAgain, WebGLMemory.MemoryTag.UIRawImage);
                    if (!TexturePools.Instance.IsExistsTexture(bundleName, assetName))
                    {
                        return false;
                    }
                }
                loadState = LoadState.LoadedAndDonotRelease;
                rawImage = GetComponent<RawImage>();
                if (null != rawImage && null != loadComplete)
                {
                    rawImage.SetIsForceRenderingOff(false);
                    rawImage.texture = TexturePools.Instance.TryGetTexture(bundleName, assetName);
                    // The reference is returned right after the texture is assigned, so this
                    // texture is not tracked for a later release (LoadedAndDonotRelease).
                    TexturePools.Instance.ReleaseTexture(bundleName, assetName);
                    if (null != renderingCallback)
                    {
                        renderingCallback(callbackKey);
                    }
                }
            }
            else
            {
                if (LoadState.LoadedAndNeedRelease == loadState || string.IsNullOrEmpty(bundleName) || string.IsNullOrEmpty(assetName))
                {
                    return true;
                }
                // True on the first poll of a load, when the state is not yet Loading. Only then
                // is a UILods texture shown as a placeholder while the real texture loads.
                bool isLoadingBefore = LoadState.Loading != loadState;
                loadState = LoadState.Loading;
                var texture = TexturePools.Instance.TryGetOrLoadTexture(bundleName, assetName, isSyncLoad? WebGLLoadUtility.LoadPriority.Highest : WebGLLoadUtility.LoadPriority.High, isRetryDownloadAgain, WebGLMemory.MemoryTag.UIRawImage);
                if (isLoadingBefore && null == texture && UILods.TryGetLodTexture(assetName, out var lodTexture))
                {
                    rawImage.texture = lodTexture;
                    rawImage.SetIsForceRenderingOff(false);
                }
                if (null == texture)
                {
                    return false;
                }
                loadState = LoadState.LoadedAndNeedRelease;
                rawImage.SetIsForceRenderingOff(false);
                rawImage.texture = texture;
                // For dynamic loads the RawImage is enabled to match the texture now assigned.
                if (isDynamicLoad)
                {
                    rawImage.enabled = rawImage.texture != null;
                }
                //设置材质贴图
                if (null != rawImage.material && rawImage.material != Graphic.defaultGraphicMaterial)
                {
                    rawImage.material.mainTexture = texture;
                }
                TrySetUIBaseViewFullScreen();
                //用于判断UI包内的贴图是否更小了，如果更小则跟新版本号并删除面板
                UILods.OnCollectLoadTexture(this, bundleName, assetName, texture);
                if (null != renderingCallback)
                {
                    renderingCallback(callbackKey);
                }
            }
            
            // loadComplete is cleared before it runs, so the callback can call LoadTexture to
            // start another load without its new callback being wiped.
            if (null != loadComplete)
            {
                System.Action oldAction = loadComplete;
                loadComplete = null;
                oldAction();
            }
            return true;
        }

        /// <summary>
        /// A Loading request with a pending callback is left running, which lets such loads finish
        /// after OnDisable.
        /// </summary>
        void TryReleaseTexture()
        {
            if (LoadState.LoadedAndNeedRelease == loadState)
            {
                loadState = LoadState.None;
                TexturePools.Instance.ReleaseTexture(bundleName, assetName);
            }
            else if (LoadState.Loading == loadState && null == loadComplete)
            {
                loadState = LoadState.None;
                TexturePools.Instance.TryCancleLoadTexture(bundleName, assetName);
            }
        }

        public void LoadTextureInId(int bundleNameId, int assetNameId, System.Action loadComplete)
        {
            LoadTexture(StringPool.IdToLuaString(bundleNameId), StringPool.IdToLuaString(assetNameId), loadComplete);
        }

        public void SetRenderingCallback(System.Action<string> renderingCallback, string key)
        {
            this.callbackKey = key;
            this.renderingCallback = renderingCallback;
        }

        //不要走缓存了，加载器现在会自己缓存
        public void LoadTexture(string bundleName, string assetName, System.Action loadComplete)
        {
            TryReadData();

            //如果没有加载完成，我要取消原来的加载要切换资源，如果我已经是激活状态,我要切换我的材质名字或者啊需要重新引用计数就切换
            bool isNeedUpdate = false;
            // The old texture is released and the component re-registered only when a caller waits
            // for a callback, or when an active component switches asset. An inactive component
            // just stores the names and registers on its next OnEnable.
            if (null != loadComplete)
            {
                isNeedUpdate = true;
            }
            else if (isActive)
            {
                if (this.bundleName != bundleName || this.assetName != assetName)
                {
                    isNeedUpdate = true;
                }
            }
            if (isNeedUpdate)
            {
                TryReleaseTexture();
                RawImageAttachs.AddImageAttach(this);
            }

            isDynamicLoad = true;
            this.bundleName = bundleName;
            this.assetName = assetName;
            this.loadComplete = loadComplete;
            if (null != rawImage && !string.IsNullOrEmpty(bundleName) && !string.IsNullOrEmpty(assetName))
            {
                // Hides the image while it has no texture, and shows it if an earlier texture is
                // still assigned.
                rawImage.SetIsForceRenderingOff(null == rawImage.texture);
            }
        }

        /// <summary>
        /// Marks the parent UIBaseView as using a full-screen background only when this bundle is a
        /// full-screen view image and the scaled texture covers the reference resolution. In every
        /// other case it undoes that mark.
        /// </summary>
        void TrySetUIBaseViewFullScreen()
        {
            if (null == rawImage)
            {
                return;
            }
            var texture = rawImage.texture;
            if (null == texture)
            {
                return;
            }
            if (!UIBaseViews.IsFullScreenViewRawImage(bundleName))
            {
                TryResumeUIBaseViewFullScreen();
                return;
            }
            var localScale = transform.localScale;
            // Example: with a 1920x1080 reference, a 2048x1024 texture at scale 1 fails on height
            // (1024 < 1080), so the view is not marked. A zero or negative reference size also
            // skips marking.
            if (UIBaseViews.referenceResolutionWidth <= 0 || UIBaseViews.referenceResolutionHeight <= 0 ||
                texture.width * localScale.x < UIBaseViews.referenceResolutionWidth ||
                texture.height * localScale.y < UIBaseViews.referenceResolutionHeight)
            {
                TryResumeUIBaseViewFullScreen();
                return;
            }
            if (null == uibaseView)
            {
                // Searches parents, inactive ones included, and caches the result for later calls
                // and for TryResumeUIBaseViewFullScreen.
                uibaseView = GetComponentInParent<UIBaseView>(true);
            }
            if (null != uibaseView)
            {
                uibaseView.SetIsUseFullScreenBackground(true);
            }
        }

        void TryResumeUIBaseViewFullScreen()
        {
            if (null != uibaseView)
            {
                uibaseView.SetIsUseFullScreenBackground(false);
            }
        }

        void TryReadData()
        {
            // Runs at most once, and only in asset-bundle mode with uiData set. Later LoadTexture
            // calls overwrite the names read here.
            if (!isDataReaded && null != uiData && SystemInfos.GetIsAssetBundle())
            {
                isDataReaded = true;
                bundleName = uiData.GetString(bundleNameStrId);
                assetName = uiData.GetString(assetNameStrId);
            }
        }
    }

    /// <summary>
    /// Static registry polled once per frame. Adds and removes are queued in separate sets, so
    /// calls made from inside UpdateLoadTexture, such as from a loadComplete callback, never change
    /// updateAttachSet while it is being enumerated.
    /// </summary>
    public static class RawImageAttachs
    {
        static HashSet<RawImageAttach> updateAttachSet = new HashSet<RawImageAttach>();
        static HashSet<RawImageAttach> waitAddAttachSet = new HashSet<RawImageAttach>();
        static HashSet<RawImageAttach> waitDelAttachSet = new HashSet<RawImageAttach>();

        /// <summary>
        /// Cancels any queued removal, so whichever of Add and Remove comes last before the next
        /// Update wins.
        /// </summary>
        public static void AddImageAttach(RawImageAttach attach)
        {
            waitDelAttachSet.Remove(attach);
            waitAddAttachSet.Add(attach);
        }

        public static void RemoveImageAttach(RawImageAttach attach)
        {
            waitAddAttachSet.Remove(attach);
            waitDelAttachSet.Add(attach);
        }

        public static void OnGameStop()
        {
            updateAttachSet.Clear();
            waitAddAttachSet.Clear();
            waitDelAttachSet.Clear();
        }

        /// <summary>
        /// Applies queued adds, then queued removes, then polls every member. Members that return
        /// true, and destroyed components that compare equal to null, are queued and removed after
        /// the loop.
        /// </summary>
        public static void Update()
        {
            //更新标记
            foreach (var attach in waitAddAttachSet)
            {
                updateAttachSet.Add(attach);
            }
            waitAddAttachSet.Clear();
            foreach (var attach in waitDelAttachSet)
            {
                updateAttachSet.Remove(attach);
            }
            waitDelAttachSet.Clear();

            //执行更新
            foreach (var attach in updateAttachSet)
            {
                if (null == attach || attach.UpdateLoadTexture(false))
                {
                    waitDelAttachSet.Add(attach);
                }
            }
            foreach (var attach in waitDelAttachSet)
            {
                updateAttachSet.Remove(attach);
            }
            waitDelAttachSet.Clear();
        }
    }
}
