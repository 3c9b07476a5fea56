/*
 * Loads the sprite of a UI Image from a bundle and asset name through SpriteAtlasPools, and
 * assigns it once it is ready. The names come from uiData string ids in asset-bundle mode or from
 * LoadSprite. TryUseAliasAtlasName can swap them for alias atlas names while keeping the originals
 * for LOD fallback and ReloadAliasAtlas. ImageAttachs drives loading by calling UpdateLoadSprite
 * each frame until it returns true, and OnEnable, LoadSprite and ReloadAliasAtlas queue the
 * component there. LoadState records whether the sprite is still requested, held and owed a
 * ReleaseSprite, or assigned without a held reference, and TryReleaseSprite settles that state on
 * disable, destroy and reload.
 */
namespace SrpEngine.WebGL
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(Image)), DisallowMultipleComponent]
    public class ImageAttach : MonoBehaviour
    {
        /// <summary>
        /// These are the current names, which may be alias names. When either is null or empty
        /// there is nothing to load.
        /// </summary>
        private string bundleName;
        private string assetName;
        /// <summary>
        /// TryReadData reads this once, using bundleNameStrId and assetNameStrId as keys.
        /// </summary>
        public UIDataAttach uiData;
        public short bundleNameStrId;
        public short assetNameStrId;
        [SerializeField]
        private WebGLAliasAtlas.AliasAtlasType useAliasAtlasType;
        private Image image;
        /// <summary>
        /// Holds the pending callback from LoadSprite. While it is set, UpdateLoadSprite keeps
        /// working and the component stays queued even when disabled.
        /// </summary>
        private Action loadComplete;
        /// <summary>
        /// Set by LoadSprite. It lets UpdateLoadSprite turn the Image on or off by whether a sprite
        /// arrived, unless SetImageEnabled has been called.
        /// </summary>
        private bool isDynamicLoad;
        private bool isDataReaded;
        private LoadState loadState;
        private bool isActive;
        private bool isUseNativeSize;
        private bool isHadSetImageEnableState;
        /// <summary>
        /// Names from before aliasing. They are empty when no alias applies, and ReloadAliasAtlas
        /// uses that to tell whether it has anything to redo.
        /// </summary>
        private string aliasOrignalAbName;
        private string aliasOrignalAssetName;

        private void OnEnable()
        {
            // The Image is fetched only on the first enable, and that is also when the serialized
            // names are read and aliased.
            if (null == this.image)
            {
                this.image = base.GetComponent<Image>();
                this.TryReadData();
                this.TryUseAliasAtlasName();
            }

            if ((null != this.image) && !string.IsNullOrEmpty(this.bundleName) && !string.IsNullOrEmpty(this.assetName))
            {
                // Rendering is forced off while the sprite or its texture is missing, so nothing
                // is drawn until a load assigns one.
                this.image.SetIsForceRenderingOff(null == this.image.sprite || null == this.image.sprite.texture);
            }

            this.isActive = true;
            ImageAttachs.AddImageAttach(this);
            SpriteAtlasPools.Instance.TryAddXinshou0AliasAtlasImageAttach(this, this.bundleName);
        }

        private void OnDisable()
        {
            this.isActive = false;
            // With a pending callback the component stays queued, so the load can finish and call
            // back while disabled.
            if (null == this.loadComplete)
            {
                ImageAttachs.RemoveImageAttach(this);
            }
            this.TryReleaseSprite();
        }

        private void OnDestroy()
        {
            this.TryReleaseSprite();
            ImageAttachs.RemoveImageAttach(this);
            SpriteAtlasPools.Instance.TryRemoveXinshou0AliasAtlasImageAttach(this);
        }

        public void Clear()
        {
        }

        public void SetImageEnabled(bool enabled)
        {
            if (null != this.image)
            {
                this.image.enabled = enabled;
            }
            // Once this is set, dynamic loads no longer change whether the Image is enabled.
            this.isHadSetImageEnableState = true;
        }

        public void SetUseAliasType(WebGLAliasAtlas.AliasAtlasType aliasAtlasType)
        {
            this.useAliasAtlasType = aliasAtlasType;
        }

        /// <summary>
        /// Returns true when nothing more is to be done, which lets ImageAttachs drop the
        /// component, and false to be polled again next frame. An inactive component with no
        /// callback returns false.
        /// </summary>
        public bool UpdateLoadSprite(bool isRetryDownloadAgain)
        {
            if (!this.isActive && (null == this.loadComplete))
            {
                return false;
            }

            // This branch covers a component whose Image has not been fetched yet, such as one
            // given LoadSprite before its first OnEnable.
            if (null == this.image)
            {
                if ((this.loadState == LoadState.LoadedAndDonotRelease) || string.IsNullOrEmpty(this.bundleName) || string.IsNullOrEmpty(this.assetName))
                {
                    return true;
                }

                if (!SpriteAtlasPools.Instance.IsExistsSprite(this.bundleName, this.assetName))
                {
                    // IncReqLoadCount runs only on the first poll of a load, so polling every
                    // frame still counts the request once.
                    bool isLoadAssetReqCount = this.loadState != LoadState.Loading;
                    this.loadState = LoadState.Loading;
                    SpriteAtlasPools.Instance.TryLoadSprite(this.bundleName, this.assetName, this.useAliasAtlasType,
                        WebGLLoadUtility.LoadPriority.UISprite, isRetryDownloadAgain);
                    if (isLoadAssetReqCount)
                    {
                        SpriteAtlasPools.Instance.IncReqLoadCount(this.bundleName);
                    }
                    // The load may finish inside TryLoadSprite, so the sprite is checked again
                    // before waiting another frame.
                    if (!SpriteAtlasPools.Instance.IsExistsSprite(this.bundleName, this.assetName))
                    {
                        return false;
                    }
                }

                if (this.loadState == LoadState.Loading)
                {
                    // The sprite is served, so this load leaves the atlas's reqLoadCount.
                    SpriteAtlasPools.Instance.TryCancleLoadAsset(this.bundleName, this.assetName);
                }
                this.loadState = LoadState.LoadedAndDonotRelease;
                this.image = base.GetComponent<Image>();
                // The sprite is assigned here only when a callback is waiting. It is taken and
                // released at once, so no reference is held and the state stays
                // LoadedAndDonotRelease.
                if ((null != this.image) && (null != this.loadComplete))
                {
                    this.image.SetIsForceRenderingOff(false);
                    this.image.sprite = null;
                    this.image.sprite = SpriteAtlasPools.Instance.TryGetSprite(this.bundleName, this.assetName);
                    if (isUseNativeSize)
                    {
                        this.image.SetNativeSize();
                    }
                    SpriteAtlasPools.Instance.ReleaseSprite(this.bundleName, this.assetName);
                }
            }
            else
            {
                if ((this.loadState == LoadState.LoadedAndNeedRelease) || string.IsNullOrEmpty(this.bundleName) || string.IsNullOrEmpty(this.assetName))
                {
                    return true;
                }

                // As in the other branch, the request is counted once per load rather than once
                // per poll.
                bool isLoadAssetReqCount = this.loadState != LoadState.Loading;
                this.loadState = LoadState.Loading;
                Sprite sprite = SpriteAtlasPools.Instance.TryGetOrLoadSprite(this.bundleName, this.assetName, this.useAliasAtlasType,
                    WebGLLoadUtility.LoadPriority.UISprite, isRetryDownloadAgain);
                if (isLoadAssetReqCount)
                {
                    SpriteAtlasPools.Instance.IncReqLoadCount(this.bundleName);
                    // On the first poll of a load that is not ready, a LOD sprite found under the
                    // original, pre-alias names stands in until the real sprite arrives.
                    if (null == sprite)
                    {
                        Sprite spriteLod;
                        if (UILods.TryGetLodSprite(!string.IsNullOrEmpty(this.aliasOrignalAbName) ? this.aliasOrignalAbName : this.bundleName,
                            !string.IsNullOrEmpty(this.aliasOrignalAssetName) ? this.aliasOrignalAssetName : this.assetName, out spriteLod))
                        {
                            this.image.sprite = spriteLod;
                            this.image.SetIsForceRenderingOff(false);
                        }
                    }
                }

                if (null == sprite)
                {
                    return false;
                }
                // The sprite is served, so this load leaves the atlas's reqLoadCount.
                SpriteAtlasPools.Instance.TryCancleLoadAsset(this.bundleName, this.assetName);
                // The reference from TryGetOrLoadSprite is held until TryReleaseSprite hands it
                // back.
                this.loadState = LoadState.LoadedAndNeedRelease;
                this.image.SetIsForceRenderingOff(false);
                this.image.sprite = sprite;
                if (isUseNativeSize)
                {
                    this.image.SetNativeSize();
                }

                if (this.isDynamicLoad && !isHadSetImageEnableState)
                {
                    this.image.enabled = (null != this.image.sprite);
                }
            }

            if (null != this.loadComplete)
            {
                // The field is cleared before the call, so a callback that calls LoadSprite again
                // can set a new callback without it being wiped afterwards.
                Action callbackAction = this.loadComplete;
                this.loadComplete = null;
                callbackAction();
            }
            return true;
        }

        /// <summary>
        /// Hands back a held sprite, or cancels a request still loading when no callback waits for
        /// it; a load with a callback keeps going. LoadedAndDonotRelease holds nothing and is kept.
        /// The Image is then emptied and forced off.
        /// </summary>
        private void TryReleaseSprite()
        {
            if (LoadState.LoadedAndNeedRelease == this.loadState)
            {
                this.loadState = LoadState.None;
                SpriteAtlasPools.Instance.ReleaseSprite(this.bundleName, this.assetName);
            }
            else if ((LoadState.Loading == this.loadState) && (null == this.loadComplete))
            {
                this.loadState = LoadState.None;
                SpriteAtlasPools.Instance.TryCancleLoadAsset(this.bundleName, this.assetName);
            }

            if ((null != image) && (null != image.sprite))
            {
                image.sprite = null;
                image.SetIsForceRenderingOff(true);
            }
        }

        public void LoadNativeSizeSpriteInId(int bundleNameId, int assetNameId, Action loadComplete)
        {
            this.isUseNativeSize = true;
            this.LoadSprite(StringPool.IdToLuaString(bundleNameId), StringPool.IdToLuaString(assetNameId), loadComplete);
        }

        public void LoadSpriteInId(int bundleNameId, int assetNameId, Action loadComplete)
        {
            this.isUseNativeSize = false;
            this.LoadSprite(StringPool.IdToLuaString(bundleNameId), StringPool.IdToLuaString(assetNameId), loadComplete);
        }

        /// <summary>
        /// With a callback the sprite is always reloaded, even under the same names. Without one,
        /// an active component reloads only when the names change, and an inactive one just stores
        /// the names for OnEnable to queue.
        /// </summary>
        public void LoadSprite(string bundleName, string assetName, Action loadComplete)
        {
            this.TryReadData();

            // 是否需要强制刷新资源
            bool isRefresh = false;

            if(null != loadComplete)
            {
                isRefresh = true; // 有回调时，相同名字也强制刷新。
            }
            else
            {
                if (this.isActive)
                {
                    // 名称相同则不刷新
                    if (this.bundleName != bundleName || this.assetName != assetName)
                    {
                        isRefresh = true;
                    }
                    else
                    {
                        isRefresh = false;
                    }
                }
            }

            if (isRefresh)
            {
                // The old sprite is released under the old names, which is why this runs before
                // the name fields are overwritten.
                this.TryReleaseSprite();
                ImageAttachs.AddImageAttach(this);
            }

            this.isDynamicLoad = true;
            this.bundleName = bundleName;
            this.assetName = assetName;
            this.TryUseAliasAtlasName();
            this.loadComplete = loadComplete;
            if (isRefresh)
            {
                SpriteAtlasPools.Instance.TryAddXinshou0AliasAtlasImageAttach(this, this.bundleName);
            }

            if ((null != image) && !string.IsNullOrEmpty(bundleName) && !string.IsNullOrEmpty(assetName))
            {
                image.SetIsForceRenderingOff(null == image.sprite);
            }
        }

        /// <summary>
        /// Reads the names only once, and only when uiData is set and SystemInfos reports
        /// asset-bundle mode.
        /// </summary>
        private void TryReadData()
        {
            if (!this.isDataReaded && (null != this.uiData) && SystemInfos.GetIsAssetBundle())
            {
                this.isDataReaded = true;
                this.bundleName = this.uiData.GetString(this.bundleNameStrId);
                this.assetName = this.uiData.GetString(this.assetNameStrId);
            }
        }

        private void TryUseAliasAtlasName()
        {
            string aliasAbName;
            string aliasAssetName;
            if (WebGLAliasAtlas.TryGetAliasName(this.bundleName, this.assetName, this.useAliasAtlasType, out aliasAbName, out aliasAssetName))
            {
                this.aliasOrignalAbName = this.bundleName;
                this.aliasOrignalAssetName = this.assetName;
                this.bundleName = aliasAbName;
                this.assetName = aliasAssetName;
            }
            else
            {
                this.aliasOrignalAbName = string.Empty;
                this.aliasOrignalAssetName = string.Empty;
            }
        }

        /// <summary>
        /// Runs only for a component whose names were aliased. It restores the original names and
        /// looks up the alias again, so a changed mapping takes effect. It then tries one load at
        /// once and queues the component to finish it.
        /// </summary>
        public void ReloadAliasAtlas()
        {
            if ((null != this.uiData) && SystemInfos.GetIsAssetBundle())
            {
                if(string.IsNullOrEmpty(this.aliasOrignalAbName) || string.IsNullOrEmpty(this.aliasOrignalAssetName))
                {
                    return;
                }
                this.TryReleaseSprite();
                this.bundleName = this.aliasOrignalAbName;
                this.assetName = this.aliasOrignalAssetName;
                this.aliasOrignalAbName = string.Empty;
                this.aliasOrignalAssetName = string.Empty;
                this.TryUseAliasAtlasName();

                this.UpdateLoadSprite(false);
                ImageAttachs.AddImageAttach(this);
            }
        }

        /// <summary>
        /// None means nothing is requested or held. Loading means a request is counted with
        /// IncReqLoadCount. LoadedAndNeedRelease means a sprite reference is held, and
        /// LoadedAndDonotRelease means the sprite is assigned with no held reference.
        /// </summary>
        private enum LoadState
        {
            None,
            Loading,
            LoadedAndNeedRelease,
            LoadedAndDonotRelease
        }
    }
}
