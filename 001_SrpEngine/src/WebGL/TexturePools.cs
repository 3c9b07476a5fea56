/*
 * Forwards each call to one WebGLAssetPools registered for the Texture type and with
 * AssetLoadPools, keyed by bundle and asset name. Callers balance each TryGetOrLoadTexture or
 * TryGetTexture hit with ReleaseTexture, as the pool counts references. Unlike SpritePools it
 * offers failure checks, DetectionAsset, priority changes for a request and a memory tag chosen by
 * the caller.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace SrpEngine.WebGL {
    public class TexturePools {
        private static TexturePools impl;
        /// <summary>
        /// Created on first access and then kept; OnGameStop destroys the pool's contents but keeps
        /// the instance.
        /// </summary>
        public static TexturePools Instance {
            get {
                if (impl == null)
                {
                    impl = new TexturePools();
                }
                return impl;
            }
        }

        /// <summary>
        /// Public, so other code can reach the pool directly besides these forwarding methods.
        /// </summary>
        public WebGLAssetPools pools = new WebGLAssetPools();
        //初始化
        public void Initialize() {
            WebGLAssetPools.Setting setting = new WebGLAssetPools.Setting();
            setting.loadRequester = WebGLLoadUtility.LoadRequester.TexturePool;            
            setting.isLog = false;
            pools.Initialize(typeof(Texture), setting);
            AssetLoadPools.AddBuiltinAssetPool(typeof(Texture), pools);
        }

        //每帧更新
        public void Update() {
            pools.Update();
        }
        //停止游戏
        public void OnGameStop() {
            pools.Destroy();
        }




        public bool IsExistsTexture(string bundleName, string assetName) {
            return pools.IsExistsAsset(bundleName, assetName);
        }
        /// <summary>
        /// The cast gives null when the pool returns nothing or an object that is not a Texture.
        /// </summary>
        public Texture DetectionTexture(string bundleName, string assetName) {
            return pools.DetectionAsset(bundleName, assetName) as Texture;
        }

        public bool IsLoadTextureFail(string bundleName, string assetName) {
            return pools.IsLoadAssetFail(bundleName, assetName);
        }

        //尝试取消加载
        public void TryCancleLoadTexture(string bundleName, string assetName) {
            pools.TryCancleLoadAsset(bundleName, assetName);
        }

        //尝试获取由CommonAssetPools管理的Texture, 可能会加载资源后会同步阻塞。在Loading界面禁止调数,会把不存在的或者加载失败的贴图也缓存，再次调用 IsLoadTextureFail 检查加载是否失败。
        public Texture TryGetOrLoadTexture(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain, WebGLMemory.MemoryTag memoryTag = WebGLMemory.MemoryTag.Defualt) {
            // Memory tag defaults to Defualt unless the caller passes one.
            return pools.TryGetOrLoadAsset(bundleName, assetName, loadPriority, isRetryDownloadAgain, memoryTag) as Texture;
        }

        //尝试获取已经缓存的Texture,不会加载资源，调用方应该确保Texture已被加载
        public Texture TryGetTexture(string bundleName, string assetName) {
            return pools.TryGetAsset(bundleName, assetName) as Texture;
        }

        //释放贴图，注意，这里没有ReleaseAllTexture，绝对不能清理贴图引用计数，切换场景时确保没贴图被引用了才可以手动GarbageCollection
        public void ReleaseTexture(string bundleName, string assetName) {
            pools.ReleaseAsset(bundleName, assetName);
        }

        /// <summary>
        /// Forwards the new priority for this bundle and asset to the pool.
        /// </summary>
        public void TryChangeLoadPriority(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority) {
            pools.TryChangeLoadPriority(bundleName, assetName, loadPriority);
        }

        //预加载Texture更高级的接口，尝试加载，不直接获取Texture
        public bool TryLoadTexture(string bundleName, string assetName, WebGLLoadUtility.LoadPriority loadPriority
                                , bool isRetryDownloadAgain, WebGLMemory.MemoryTag memoryTag = WebGLMemory.MemoryTag.Defualt) {
            return pools.TryLoadAsset(bundleName, assetName, loadPriority, isRetryDownloadAgain, memoryTag);
        }

        public int GetTextureCount() {
            return pools.assetCount;
        }
        public int GetTextureSize() {
            return pools.assetSize;
        }
        public int GetTotalLoadTextureSize() {
            return pools.totalLoadAssetSize;
        }

        /// <summary>
        /// Count of texture loads reported by the pool, beside the size totals above.
        /// </summary>
        public int GetTotalLoadTextureTimes() {
            return pools.totalLoadAssetTimes;
        }
    }
}
