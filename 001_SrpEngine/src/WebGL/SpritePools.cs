/*
 * Forwards every call to one WebGLAssetPools registered for the Sprite type, where each sprite is
 * its own asset keyed by bundle and asset name. Caching, reference counting and cancellation
 * therefore follow that pool's rules. Initialize sets isOnlyUseInAbMode on the pool setting.
 * SpriteAttach uses this class when useAtlas is off.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace SrpEngine.WebGL {
    public class SpritePools : ISpritePools {
        private static SpritePools impl;
        /// <summary>
        /// Created on first access and then kept; OnGameStop destroys the pool's contents but keeps
        /// the instance.
        /// </summary>
        public static SpritePools Instance {
            get {
                if (impl == null)
                {
                    impl = new SpritePools();
                }
                return impl;
            }
        }

        WebGLAssetPools pools = new WebGLAssetPools();
        //初始化
        public void Initialize() {
            WebGLAssetPools.Setting setting = new WebGLAssetPools.Setting();
            setting.loadRequester = WebGLLoadUtility.LoadRequester.SpritePool;           
            setting.isOnlyUseInAbMode = true;
            pools.Initialize(typeof(Sprite), setting);
            AssetLoadPools.AddBuiltinAssetPool(typeof(Sprite), pools);
        }

        //每帧更新
        public void Update() {
            pools.Update();
        }

        //停止游戏
        public void OnGameStop() {
            pools.Destroy();
        }

        public bool IsExistsSprite(string bundleName, string assetName) {
            return pools.IsExistsAsset(bundleName, assetName);
        }


        //尝试取消加载
        public void TryCancleLoadAsset(string bundleName, string assetName) {
            pools.TryCancleLoadAsset(bundleName, assetName);
        }

        //尝试获取由CommonAssetPools管理的Sprite, 可能会加载资源后会同步阻塞。在Loading界面禁止调数
        public Sprite TryGetOrLoadSprite(string bundleName, string assetName, WebGLAliasAtlas.AliasAtlasType aliasAtlasType
                                   , WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain) {
            // aliasAtlasType is ignored and the memory tag is always Defualt.
            return pools.TryGetOrLoadAsset(bundleName, assetName, loadPriority, isRetryDownloadAgain, WebGLMemory.MemoryTag.Defualt) as Sprite;
        }

        //尝试获取已经缓存的Sprite,不会加载资源，调用方应该确保Sprite已被加载。
        public Sprite TryGetSprite(string bundleName, string assetName) {
            return pools.TryGetAsset(bundleName, assetName) as Sprite;
        }

        //释放Sprite
        public void ReleaseSprite(string bundleName, string assetName) {
            pools.ReleaseAsset(bundleName, assetName);
        }

        /// <summary>
        /// Starts or checks a load without returning the sprite or taking a reference here.
        /// </summary>
        public bool TryLoadSprite(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain) {
            return pools.TryLoadAsset(bundleName, assetName, loadPriority, isRetryDownloadAgain, WebGLMemory.MemoryTag.Defualt);
        }

        /// <summary>
        /// Statistics read straight from the pool's counters.
        /// </summary>
        public int GetSpriteCount() {
            return pools.assetCount;
        }
        public int GetTextureSize() {
            return pools.assetSize;
        }
        public int GetTotalLoadTextureSize() {
            return pools.totalLoadAssetSize;
        }
    }
}
