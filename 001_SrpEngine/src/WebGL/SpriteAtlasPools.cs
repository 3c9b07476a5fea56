/*
 * Keeps one record per atlas bundle for sprite atlases loaded through a shared WebGLAssetPools,
 * hands out sprites from them under a per-atlas reference count, and tracks the texture memory
 * they use. TryLoadSprite creates the record, choosing a load priority and memory tag from the
 * bundle name, asks the pool for the asset named by imageAtlasName, and caches each sprite it
 * resolves. TryGetSprite then serves cached sprites and raises refCount, and ReleaseSprite hands
 * the atlas back to the pool when that count reaches zero. When the pool unloads the atlas it
 * calls OnUnloadAsset, which unloads the textures, queues the sprites for destruction spread over
 * later Update calls, and returns the record to an object pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

namespace SrpEngine.WebGL {
    public class SpriteAtlasPools : ISpritePools, WebGLAssetPools.IAssetPool {
        /// <summary>
        /// Created on first access and then kept; OnGameStop clears its contents but never replaces
        /// the instance.
        /// </summary>
        private static SpriteAtlasPools impl;
        public static SpriteAtlasPools Instance {
            get {
                if (impl == null)
                {
                    impl = new SpriteAtlasPools();
                }
                return impl;
            }
        }

        enum LoadState {
            None,
            Loading,
            Loaded
        }

        /// <summary>
        /// Per-bundle record. refCount counts sprites handed out by TryGetSprite minus
        /// ReleaseSprite calls; reqLoadCount counts pending waits registered through
        /// IncReqLoadCount and removed by TryCancleLoadAsset.
        /// </summary>
        class SpriteAtlasItem {
            public SpriteAtlas         atlas;
            public LoadState           loadState;
            public Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
            /// <summary>
            /// Sprite names the atlas had no sprite for, so later calls return false at once and
            /// the error is logged once per record.
            /// </summary>
            public HashSet<string>     errorSprite = new HashSet<string>();
            /// <summary>
            /// Distinct textures behind the cached sprites; used to add up memory once per texture
            /// and to unload them in OnUnloadAsset.
            /// </summary>
            public List<UnityEngine.Texture> atlasTextures = new List<UnityEngine.Texture>();
            public WebGLLoadUtility.LoadPriority loadPriority = WebGLLoadUtility.LoadPriority.UISprite;
            public WebGLMemory.MemoryTag memoryTag = WebGLMemory.MemoryTag.Defualt;
            /// <summary>
            /// Sum of CalcAssetMemSize over atlasTextures; subtracted from the global counters when
            /// the atlas is unloaded.
            /// </summary>
            public int textureMemSize = 0;
            public int                 refCount;
            public int                 reqLoadCount;

            /// <summary>
            /// Restores every field to its starting value so a record reused from
            /// spriteAtlasItemPool carries nothing from its previous bundle.
            /// </summary>
            public void Clear() {
                atlas = null;
                loadState = LoadState.None;
                sprites.Clear();
                errorSprite.Clear();
                atlasTextures.Clear();
                textureMemSize = 0;
                refCount = 0;
                reqLoadCount = 0;
                loadPriority = WebGLLoadUtility.LoadPriority.UISprite;
                memoryTag = WebGLMemory.MemoryTag.Defualt;
            }
        }
        public WebGLAssetPools                                   pools = new WebGLAssetPools();
        private Dictionary<string, SpriteAtlasItem>              spriteAtlasDic = new Dictionary<string, SpriteAtlasItem>(); //按照uis/{abname}
        /// <summary>
        /// Priorities preset per bundle; TryLoadSprite looks here only when the caller passes
        /// UISprite and only when it first creates a bundle's record.
        /// </summary>
        public Dictionary<string, WebGLLoadUtility.LoadPriority> loadPriorityDic = new Dictionary<string, WebGLLoadUtility.LoadPriority>();
        /// <summary>
        /// Sprites from unloaded atlases, destroyed at most two per Update by UpdateDestroySprites.
        /// </summary>
        private List<Sprite>                                     waitDestroySprites = new List<Sprite>();
        /// <summary>
        /// Every bundle's atlas is requested from the pool under this one asset name, so the pool
        /// tells atlases apart by bundle name alone.
        /// </summary>
        private string                       imageAtlasName = "images_atlas.spriteatlas";
        /// <summary>
        /// Shared by all instances; the callback empties each record handed through the pool.
        /// </summary>
        private static ObjectPool<SpriteAtlasItem> spriteAtlasItemPool = new ObjectPool<SpriteAtlasItem>(delegate (SpriteAtlasItem l)
                                                                             {
                                                                                 l.Clear();
                                                                             }
                                                                         );

        /// <summary>
        /// Counts distinct atlas textures added by AddSpriteAtlasTexture, not atlas records; a
        /// bundle whose sprites sit on two textures adds 2.
        /// </summary>
        private int  atlasCount;
        private int  atlasMemSize;
        /// <summary>
        /// Only ever increased, so it reports all texture memory loaded since start; OnUnloadAsset
        /// and OnGameStop leave it.
        /// </summary>
        private int  totalLoadAssetSize;

        /// <summary>
        /// ImageAttach components showing sprites from the Xinshou0 alias atlas bundle, asked to
        /// reload once the role level passes aliasAtlasName_Xinshou0_MaxLevel.
        /// </summary>
        private HashSet<ImageAttach> aliasXinshou0AtlasImageAttachs = new HashSet<ImageAttach>();


        /// <summary>
        /// Turned off only while ReloadXinshuo0AliasAtalsImageAttach runs, so sprite loads made
        /// during it skip TryCheckAliasAtlasWarm.
        /// </summary>
        private bool isNeedCheckAliasAtlasWarm = true;

        /// <summary>
        /// Moves None to WaitReload on the first registration and to Reload once the reload has
        /// run; in Reload, registrations and removals are ignored until OnGameStop resets it.
        /// </summary>
        private enum Xinshuo0AliasImageAttachReloadState {
            None,
            WaitReload,
            Reload,
        }

        private Xinshuo0AliasImageAttachReloadState xinshuo0AliasAtalsReloadState = Xinshuo0AliasImageAttachReloadState.None;

        //初始化
        public void Initialize() {
            // Registers this object as the pool's asset callback, so the pool calls CanUnloadAsset
            // and OnUnloadAsset here. The per-group limits 8, 5, 3 and 1 are indexed by
            // LimitCountGroup; the overall per-frame limit is set apart to 7.
            WebGLAssetPools.Setting setting = new WebGLAssetPools.Setting();
            setting.loadRequester = WebGLLoadUtility.LoadRequester.SpriteAtlasPool;
            setting.maxTotalLoadCountInFrame = 7;     //如果在加载其他资源时触发，可能下载变深卡顿
            setting.maxLoadCountInFrames[(int)WebGLAssetPools.LimitCountGroup.Sync] = 8;  //不能设一个
            setting.maxLoadCountInFrames[(int)WebGLAssetPools.LimitCountGroup.High] = 5;  //不能设一个
            setting.maxLoadCountInFrames[(int)WebGLAssetPools.LimitCountGroup.Middle] = 3;  //不能设一个
            setting.maxLoadCountInFrames[(int)WebGLAssetPools.LimitCountGroup.Low] = 1;  //不能设一个
            setting.assetPool = this;
            setting.isLog = false;
            pools.Initialize(typeof(SpriteAtlas), setting);
            // Registers the pool with AssetLoadPools under the SpriteAtlas type.
            AssetLoadPools.AddBuiltinAssetPool(typeof(SpriteAtlas), pools);
        }

        //每帧更新
        public void Update() {
            // The pool runs first, so sprites queued by an OnUnloadAsset triggered in this call
            // start being destroyed in the same frame.
            pools.Update();
            UpdateDestroySprites();
        }

        //停止游戏
        public void OnGameStop() {
            // Drops every record without returning it to spriteAtlasItemPool; totalLoadAssetSize
            // is kept.
            pools.Destroy();
            spriteAtlasDic.Clear();
            loadPriorityDic.Clear();
            waitDestroySprites.Clear();
            atlasCount = 0;
            atlasMemSize = 0;
            aliasXinshou0AtlasImageAttachs.Clear();
            xinshuo0AliasAtalsReloadState = Xinshuo0AliasImageAttachReloadState.None;
            isNeedCheckAliasAtlasWarm = true;
        }

        /// <summary>
        /// True only when the atlas is Loaded and TryLoadSprite has already cached the sprite;
        /// unlike TryGetSprite it leaves refCount unchanged.
        /// </summary>
        public bool IsExistsSprite(string bundleName, string spriteName) {
            SpriteAtlasItem atlasItem;
            if (!spriteAtlasDic.TryGetValue(bundleName, out atlasItem))
            {
                return false;
            }
            if (atlasItem.loadState != LoadState.Loaded)
            {
                return false;
            }
            Sprite sprite;
            if (!atlasItem.sprites.TryGetValue(spriteName, out sprite) || null == sprite)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Looks only at the atlas reference, which stays set after ReleaseSprite sets loadState to
        /// None and is cleared by OnUnloadAsset.
        /// </summary>
        public bool IsExistsAtlas(string bundleName) {
            SpriteAtlasItem atlasItem;
            if (spriteAtlasDic.TryGetValue(bundleName, out atlasItem) 
                && null != atlasItem.atlas)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Does nothing when the bundle has no record yet; SpriteAttach calls it after
        /// TryGetOrLoadSprite, which creates the record.
        /// </summary>
        public void IncReqLoadCount(string bundleName) {
            SpriteAtlasItem atlasItem;
            if (spriteAtlasDic.TryGetValue(bundleName, out atlasItem)) {
                atlasItem.reqLoadCount++;
            }
        }

        //尝试取消加载
        public void TryCancleLoadAsset(string bundleName, string assetName) {
            // Example: two components wait on one atlas, reqLoadCount 2. The first cancel leaves 1
            // and does nothing else; the second leaves 0 and, if the atlas is still Loading,
            // cancels the pool load of imageAtlasName. The assetName argument is used only in the
            // log.
            SpriteAtlasItem atlasItem;
            if (!spriteAtlasDic.TryGetValue(bundleName, out atlasItem))
            {
                return;
            }
            atlasItem.reqLoadCount--;
            if (atlasItem.reqLoadCount < 0)
            {
                Debug.LogErrorFormat("[SpriteAtlasPools] TryCancleLoadAsset BigBug, 引用计数小于0, {0}, {1}, {2}", bundleName, assetName, atlasItem.reqLoadCount);
                return;
            }
            if (atlasItem.reqLoadCount == 0
                && atlasItem.loadState == LoadState.Loading) {
                pools.TryCancleLoadAsset(bundleName, imageAtlasName);
            }
        }

        /// <summary>
        /// Raises refCount only on a hit, so every non-null result must be matched by one
        /// ReleaseSprite call; a miss takes no reference.
        /// </summary>
        public Sprite TryGetSprite(string bundleName, string spriteName) {
            SpriteAtlasItem atlasItem;
            if (!spriteAtlasDic.TryGetValue(bundleName, out atlasItem))
            {
                return null;
            }
            if (atlasItem.loadState != LoadState.Loaded)
            {
                return null;
            }
            Sprite sprite;
            if (!atlasItem.sprites.TryGetValue(spriteName, out sprite) || null == sprite)
            {
                return null;
            }
            atlasItem.refCount++;
            return sprite;
        }

        //尝试获取Sprite, 获取图集有可能会加载资源后会同步阻塞。在Loading界面禁止调数
        public Sprite TryGetOrLoadSprite(string bundleName, string spriteName, WebGLAliasAtlas.AliasAtlasType aliasAtlasType
                , WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain) {
            // TryLoadSprite never touches refCount, so the second TryGetSprite is what takes the
            // reference for a freshly loaded sprite.
            Sprite sprite = TryGetSprite(bundleName, spriteName);
            if (null != sprite) {
                return sprite;
            }
            if (TryLoadSprite(bundleName, spriteName, aliasAtlasType, loadPriority, isRetryDownloadAgain)) {
                sprite = TryGetSprite(bundleName, spriteName);
            }
            return sprite;
        }

        /// <summary>
        /// Example: refCount 1 drops to 0 and the Loaded atlas is released to the pool. loadState
        /// becomes None even if the atlas was still Loading, so the next TryLoadSprite requests it
        /// from the pool again. Cached sprites stay until OnUnloadAsset. A drop below zero logs and
        /// releases nothing.
        /// </summary>
        public void ReleaseSprite(string bundleName, string spriteName) {
            SpriteAtlasItem atlasItem;
            if (!spriteAtlasDic.TryGetValue(bundleName, out atlasItem))
            {
                return;
            }
            atlasItem.refCount--;
            if (atlasItem.refCount < 0)
            {
                Debug.LogErrorFormat("[SpriteAtlasPools] ReleaseSprite!!! {0} {1}，引用小于0", bundleName, spriteName);
            }
            if (atlasItem.refCount == 0)
            {
                if (atlasItem.loadState == LoadState.Loaded) {
                    pools.ReleaseAsset(bundleName, imageAtlasName);
                }
                atlasItem.loadState = LoadState.None;
            }
        }

        /// <summary>
        /// True when the sprite is cached or newly resolved; false while the pool has not yet
        /// delivered the atlas, when the atlas has no such sprite, or when its texture is missing
        /// in asset bundle mode. Takes no reference.
        /// </summary>
        public bool TryLoadSprite(string bundleName, string spriteName, WebGLAliasAtlas.AliasAtlasType aliasAtlasType, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain) {
            SpriteAtlasItem atlasItem;
            if (!spriteAtlasDic.TryGetValue(bundleName, out atlasItem))
            {
                // Priority and memory tag are fixed when the record is created; later calls with
                // another priority do not change them.
                atlasItem = spriteAtlasItemPool.Get();
                WebGLLoadUtility.LoadPriority atlasLoadPriority = loadPriority;
                // A hit in loadPriorityDic uses the stored value. A miss makes TryGetValue
                // overwrite atlasLoadPriority with the default, so it is set back. Example:
                // uis/view/bag given UISprite becomes UIRenderSync. The four named WebGLAliasAtlas
                // bundles are checked last and become WxSync.
                if(loadPriority == WebGLLoadUtility.LoadPriority.UISprite && !loadPriorityDic.TryGetValue(bundleName, out atlasLoadPriority))
                {
                    atlasLoadPriority = loadPriority;  //默认用Sprite的优先级
                                                       //panel下同步资源都设为UIRenderSync优先级， uis/images, icons/aliasatlas优先级也提高
                    if (bundleName.StartsWith("uis/view/") || bundleName.StartsWith("uis/images/")
                        || bundleName.StartsWith("uis/icons/aliasatlas/")) {
                        atlasLoadPriority = WebGLLoadUtility.LoadPriority.UIRenderSync;
                    }
                    //限制一些重要ui的优先级
                    if (bundleName == WebGLAliasAtlas.aliasAtlasAbName_Xinshou0 || bundleName == WebGLAliasAtlas.aliasAtlasAbName_MainUI
                        || bundleName == WebGLAliasAtlas.atlasABName_MainUI || bundleName == WebGLAliasAtlas.aliasAtlasAbName_MainUITask) {
                        atlasLoadPriority = WebGLLoadUtility.LoadPriority.WxSync;
                    }
                }
                loadPriority = atlasLoadPriority;
                atlasItem.loadPriority = loadPriority;
                // Only atlases still at UISprite are tagged UI; one raised to UIRenderSync or
                // WxSync is tagged Defualt.
                atlasItem.memoryTag = loadPriority == WebGLLoadUtility.LoadPriority.UISprite ? WebGLMemory.MemoryTag.UI : WebGLMemory.MemoryTag.Defualt;
                spriteAtlasDic.Add(bundleName, atlasItem);
            }
            // Loading is set before the request so TryCancleLoadAsset can cancel it. When the pool
            // returns null the state stays Loading and a later call asks again.
            if (atlasItem.loadState != LoadState.Loaded)
            {
                atlasItem.loadState = LoadState.Loading;
                SpriteAtlas atlas = pools.TryGetOrLoadAsset(bundleName, imageAtlasName, atlasItem.loadPriority, isRetryDownloadAgain, atlasItem.memoryTag) as SpriteAtlas;
                if (null == atlas) {
                    return false;
                }
                atlasItem.atlas = atlas;
                atlasItem.loadState = LoadState.Loaded;
            }
            
            Sprite spr;
            if (atlasItem.sprites.TryGetValue(spriteName, out spr))
            {
                return true;
            }
            if (atlasItem.errorSprite.Contains(spriteName))
            {
                return false;
            }

            // SpriteAtlas.GetSprite returns a new Sprite copy on each call, so each name is
            // resolved once, cached, and the copies destroyed after unload.
            spr = atlasItem.atlas.GetSprite(spriteName);
            if (null == spr)
            {
                if (!atlasItem.errorSprite.Contains(spriteName))
                {
                    atlasItem.errorSprite.Add(spriteName);
                    WebGLLogs.LogError(WebGLLogType.Error_One, string.Format("[SpriteAtlasPools] TryLoadSprite，不存在Sprite {0} {1}", bundleName, spriteName), "");
                }
                return false;
            }
            atlasItem.sprites.Add(spriteName, spr);

            //预加载来优化
            if (SystemInfos.GetIsAssetBundle()) {
                if (null == spr.texture) {
                    Debug.LogErrorFormat("图集异常，尝试删除图集重新打包！ {0}", bundleName);
                    return false;
                }
                AddSpriteAtlasTexture(atlasItem, spr.texture, bundleName);

                // The first sprite resolved after the role level passes the limit triggers the
                // reload of the registered components once.
                if (xinshuo0AliasAtalsReloadState == Xinshuo0AliasImageAttachReloadState.WaitReload
                    && WebGLGameEngineEvent.roleLevel > WebGLAliasAtlas.aliasAtlasName_Xinshou0_MaxLevel) {
                    ReloadXinshuo0AliasAtalsImageAttach();
                }
            }
            if (isNeedCheckAliasAtlasWarm) {
                WebGLAliasAtlas.TryCheckAliasAtlasWarm(bundleName, spriteName, aliasAtlasType);
            }
            return true;
        }

        /// <summary>
        /// haveAtlas ends true only when the texture is not yet in the list. Example: an atlas on
        /// two textures adds each size once; the first sprite on the second texture makes the count
        /// 2 and, in debug mode, logs.
        /// </summary>
        private void AddSpriteAtlasTexture(SpriteAtlasItem atlasItem, Texture atlasTexture, string bundleName) {
            bool haveAtlas = true;
            for (int i = 0; i < atlasItem.atlasTextures.Count; i ++) {
                if (atlasItem.atlasTextures[i] == atlasTexture) {
                    haveAtlas = false;
                    break;
                }
            }
            if (haveAtlas) {
                int memSize = WebGLMemory.CalcAssetMemSize(atlasTexture);
                atlasItem.atlasTextures.Add(atlasTexture);
                atlasCount++;
                atlasItem.textureMemSize += memSize;
                atlasMemSize += memSize;
                totalLoadAssetSize += memSize;
                WebGLMemory.graphicMem += memSize;
                WebGLMemory.IncMemoryTagSize(atlasItem.memoryTag, memSize, imageAtlasName);
                if (SystemInfos.GetIsDebugMode()) {
                    // Debug mode renames the texture to its bundle name.
                    atlasTexture.name = bundleName;
                    if (atlasItem.atlasTextures.Count > 1) {
                        Debug.LogErrorFormat("[SpriteAtlasPools] 为了加载速度和内存释放，不建议使用1张以上2048图集，请拆分: {0}, {1}张2048", bundleName, atlasItem.atlasTextures.Count);
                    }
                }
            }
        }

        //----------WebGLAssetPools.IAssetPool-------------
        //加载完后调用
        public void OnLoadAsset(string bundleName, string assetName, AssetBundle assetBundle, UnityEngine.Object asset) {

        }

        //是否能释放对象, 不释放对象引用一直为0后进入回收等待队列
        public bool CanUnloadAsset(string bundleName, string assetName, UnityEngine.Object asset) {
            // Always allows unloading, so the pool may unload the atlas whenever its own handling
            // decides to.
            return true;
        }
        //释放时调用
        public void OnUnloadAsset(string bundleName, string assetName, UnityEngine.Object asset) {
            // Called by the pool when it unloads an atlas. Textures are unloaded at once; sprites
            // are only queued. Removing the record means the next TryLoadSprite creates a fresh
            // one and chooses its priority again.
            SpriteAtlasItem atlasItem;
            if (!spriteAtlasDic.TryGetValue(bundleName, out atlasItem))
            {
                return;
            }
            if (atlasItem.refCount != 0)
            {
                Debug.LogErrorFormat("[SpriteAtlasPools] OnUnloadAsset BigBug!!! {0} {1} {2}，引于不为0", bundleName, assetName, atlasItem.refCount);
            }

            //释放Texture
            for (int i = 0; i < atlasItem.atlasTextures.Count; i ++) {
                Resources.UnloadAsset(atlasItem.atlasTextures[i]);
            }

            //释放图集上的Sprite
            foreach(var sprite in atlasItem.sprites)
            {
                waitDestroySprites.Add(sprite.Value);
            }
            // Takes this record's totals back out of the counters that AddSpriteAtlasTexture
            // raised.
            atlasCount -= atlasItem.atlasTextures.Count;
            atlasMemSize -= atlasItem.textureMemSize;
            WebGLMemory.graphicMem -= atlasItem.textureMemSize;
            WebGLMemory.DecMemoryTagSize(atlasItem.memoryTag, atlasItem.textureMemSize, imageAtlasName);
            atlasItem.Clear();
            spriteAtlasDic.Remove(bundleName);
            spriteAtlasItemPool.Release(atlasItem);
        }

        /// <summary>
        /// Pops from the end of the list, at most two per call; example: five queued sprites are
        /// gone after three calls. DestroyImmediate is passed true because sprites made by
        /// GetSprite are not scene objects.
        /// </summary>
        private void UpdateDestroySprites() {
            if (waitDestroySprites.Count <= 0)
                return;

            //为了平滑过渡，每帧销毁Sprite
            int destroyOneFrameCount = 2;   //手机上性能可能不够
            while (waitDestroySprites.Count > 0 && destroyOneFrameCount > 0) {
                destroyOneFrameCount--;
                int index = waitDestroySprites.Count - 1;
                Sprite spr = waitDestroySprites[index];
                waitDestroySprites.RemoveAt(index);
                UnityEngine.Object.DestroyImmediate(spr, true);
            }
        }

        /// <summary>
        /// Accepted only for the Xinshou0 alias bundle and only before the reload has run; the
        /// first accepted one moves the state to WaitReload, and a repeated component is stored
        /// once.
        /// </summary>
        public void TryAddXinshou0AliasAtlasImageAttach(ImageAttach imageAttach, string bunleName) {
            if (Xinshuo0AliasImageAttachReloadState.Reload == xinshuo0AliasAtalsReloadState || bunleName != WebGLAliasAtlas.aliasAtlasAbName_Xinshou0) {
                return;
            }
            xinshuo0AliasAtalsReloadState = Xinshuo0AliasImageAttachReloadState.WaitReload;
            aliasXinshou0AtlasImageAttachs.Add(imageAttach);
        }
        /// <summary>
        /// After the reload has run the set is already empty, so removals are skipped.
        /// </summary>
        public void TryRemoveXinshou0AliasAtlasImageAttach(ImageAttach imageAttach) {
            if (Xinshuo0AliasImageAttachReloadState.Reload != xinshuo0AliasAtalsReloadState) {
                aliasXinshou0AtlasImageAttachs.Remove(imageAttach);
            }
        }
        /// <summary>
        /// Setting Reload before the loop makes TryAdd and TryRemove calls made from inside
        /// ReloadAliasAtlas return early, so the set is not changed while it is enumerated.
        /// </summary>
        private void ReloadXinshuo0AliasAtalsImageAttach() {
            xinshuo0AliasAtalsReloadState = Xinshuo0AliasImageAttachReloadState.Reload;
            isNeedCheckAliasAtlasWarm = false;
            foreach(ImageAttach imageAttach in aliasXinshou0AtlasImageAttachs) {
                imageAttach.ReloadAliasAtlas();
            }
            aliasXinshou0AtlasImageAttachs.Clear();
            isNeedCheckAliasAtlasWarm = true;
        }

        /// <summary>
        /// Counts textures, not bundles.
        /// </summary>
        public int GetSpriteAtlasCount() {
            return atlasCount;
        }

        public int GetSpriteAtlasMemSize() {
            return atlasMemSize;
        }

        public int GetTotalLoadTextureSize() {
            return totalLoadAssetSize;
        }
    }
}
