/*
 * A component that shows a sprite on the Image or SpriteRenderer of its GameObject, taking it from
 * SpriteAtlasPools when useAtlas is set and from SpritePools otherwise. OnEnable resolves the
 * bundle and asset names, from guidStrId when unset and then through alias atlas names, and tries
 * to get the sprite. Update retries until one arrives, and OnDisable releases the sprite or
 * cancels the pending load. LoadSprite switches to another sprite by releasing the current one
 * first. Awake applies a shared material in asset bundle mode, and OnDestroy releases it.
 */
using System;
using UnityEngine;
namespace SrpEngine.WebGL {
    public class SpriteAttach : MonoBehaviour {
        /// <summary>
        /// Read only when abName is still empty and the id is greater than zero.
        /// </summary>
        public int  guidStrId;
        public bool useAtlas;
        public int  materialId;
        public bool billBoard; //角度永远面向摄像机

        private Sprite sprite;
        private string abName;
        private string assetName;
        private Transform cameraTransform;
        enum LoadState {
            None,
            Loading,
            Loaded
        }
        /// <summary>
        /// Loading marks a wait already registered with SpriteAtlasPools.IncReqLoadCount, so
        /// repeated retries register it once.
        /// </summary>
        private LoadState               loadState;

        void Awake() {
            if(SystemInfos.GetIsAssetBundle()) {
                var material = MaterialDatas.GetSharedMaterial(materialId);
                if (null == material) {
                    return;
                }
                var image = GetComponent<UnityEngine.UI.Image>();
                if (null != image) {
                    image.material = material;
                }
                var renderer2D = GetComponent<SpriteRenderer>();
                if (null != renderer2D) {
                    renderer2D.sharedMaterial = material;
                }
            }
        }

        void OnDestroy() {
            MaterialDatas.ReleaseSharedMaterial(materialId);
        }

        void OnEnable() {
            if(SystemInfos.GetIsAssetBundle()) {
                // Resolved once; the names are kept across disable and enable.
                if (string.IsNullOrEmpty(abName) && guidStrId > 0) {
                    WebGLDatabase.GuidToPath(guidStrId, out abName, out assetName);
                }
                if (useAtlas) {
                    TryUseAliasAtlasName();
                }
            }
            // Passes true on enable, while the per-frame retries in Update pass false.
            TryGetSprite(true);
        }

        void OnDisable() {
            TryReleaseSprite();
        }

        void Update()
        {
            // Returns at once after a sprite is held, so only waiting components do work here.
            TryGetSprite(false);

            if (billBoard)
            {
                if(null == cameraTransform)
                {
                    // Camera.main is searched until one is found, then cached.
                    cameraTransform = Camera.main ? Camera.main.transform : null;
                }
                if (null != cameraTransform)
                {
                    // Pointing along the camera's forward keeps a sprite facing the
                    // camera.
                    transform.forward = cameraTransform.forward;
                }
            }
        }

        private ISpritePools GetPools() {
            return useAtlas ? (ISpritePools)SpriteAtlasPools.Instance : (ISpritePools)SpritePools.Instance;
        }

        /// <summary>
        /// Returns at once when a sprite is held or either name is empty.
        /// </summary>
        public void TryGetSprite(bool isRetryDownloadAgain) 
		{
            if(null != sprite || string.IsNullOrEmpty(abName) || string.IsNullOrEmpty(assetName)) {
                return;
            }
            ISpritePools pool = GetPools();

            // Cuts from the first dot, e.g. icon_sword.png becomes icon_sword.
            if(useAtlas && assetName.Contains(".")) {//资源里面带上了sprite元素，现在去掉
                assetName = assetName.Substring(0, assetName.IndexOf("."));
            }
            sprite = (Sprite)pool.TryGetOrLoadSprite(abName, assetName, WebGLAliasAtlas.AliasAtlasType.None, WebGLLoadUtility.LoadPriority.UISprite, isRetryDownloadAgain);
            // Example: the first miss registers one wait (reqLoadCount 1) and later retries add
            // none. A hit on the first call registers and then removes it, and TryCancleLoadAsset
            // cancels nothing because the atlas is Loaded.
            bool isInvokeIncReqLoadCount = LoadState.Loading != loadState;
            loadState = LoadState.Loading;
            if (useAtlas && isInvokeIncReqLoadCount) {
                SpriteAtlasPools.Instance.IncReqLoadCount(abName);
            }
            if(null != sprite) {
                // The sprite is served, so this load leaves the atlas's reqLoadCount.
                if (useAtlas) {
                    SpriteAtlasPools.Instance.TryCancleLoadAsset(abName, assetName);
                }
                loadState = LoadState.Loaded;
            }

            // Forcing rendering off while no sprite is held keeps the empty graphic hidden.
            bool isOff = (sprite == null);
            UnityEngine.UI.Image image = GetComponent<UnityEngine.UI.Image>();
            if (null != image)
            {
                image.SetIsForceRenderingOff(isOff);
                image.sprite = sprite;
                return;
            }
            SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
            if (null != spriteRenderer)
            {
                spriteRenderer.forceRenderingOff = isOff;
                spriteRenderer.sprite = sprite;
                return;
            }
        }

        /// <summary>
        /// A held sprite gives back its reference; otherwise the pending load is cancelled, which
        /// for atlases lowers reqLoadCount.
        /// </summary>
        private void TryReleaseSprite() {
            ISpritePools pool = GetPools();

            if (string.IsNullOrEmpty(abName) && guidStrId > 0) {
                WebGLDatabase.GuidToPath(guidStrId, out abName, out assetName);
            }
            if(!string.IsNullOrEmpty(abName) && !string.IsNullOrEmpty(assetName)) {
                if(null != sprite) {
                    sprite = null;
                    pool.ReleaseSprite(abName, assetName);
                }
                else {
                    pool.TryCancleLoadAsset(abName, assetName);
                }
            }
            loadState = LoadState.None;
        }

        private void TryUseAliasAtlasName() {
            string aliasAbName, aliasAssetName;
            if (WebGLAliasAtlas.TryGetAliasName(abName, assetName, WebGLAliasAtlas.AliasAtlasType.None, out aliasAbName, out aliasAssetName)) {
                abName = aliasAbName;
                assetName = aliasAssetName;
            }
        }

        /// <summary>
        /// Ids become strings through StringPool; the same bundle, asset and mode is a no-op. The
        /// sprite is fetched now only when active and enabled; otherwise OnEnable fetches it.
        /// </summary>
        public void LoadSprite(int bundleNameId, int assetNameId, bool useAtlas) {
            string abName = StringPool.IdToLuaString(bundleNameId);
            string assetName = StringPool.IdToLuaString(assetNameId);
            if (abName == this.abName && assetName == this.assetName
                && useAtlas == this.useAtlas) {
                return;
            }
            TryReleaseSprite();
            
            this.abName = abName;
            this.assetName = assetName;
            this.useAtlas = useAtlas;
            if (useAtlas) {
                TryUseAliasAtlasName();
            }
            if (isActiveAndEnabled) {
                TryGetSprite(true);
            }
        }
    }

}
