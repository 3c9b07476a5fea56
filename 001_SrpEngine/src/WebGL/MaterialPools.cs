/*
 * Keeps one shared record per material whose texture slots are loaded on demand from asset
 * bundles, and writes each texture back onto the material and its clones only once every slot has
 * finished loading. TryGetMatAssets creates or ref-counts a record and puts one entry per texture
 * slot into the wait queue for its priority. Update, or an immediate call for NativeUi priority
 * and above, walks those queues from highest priority down and polls TexturePools until each
 * texture arrives. ReleaseMatAssets drops a reference; at zero it cancels pending loads and
 * releases loaded textures. Initialize must run before the queues are used, and OnGameStop
 * disables everything until it runs again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// 材质池的实现
    /// </summary>
    public class MaterialPools
    {
        /// <summary>
        /// Lazily created singleton; the Instance getter also runs Initialize the first time it
        /// builds it.
        /// </summary>
        private static MaterialPools impl;
        private bool isInitialized;
        /// <summary>
        /// One wait queue per load priority, indexed by the priority's integer value; entries stay
        /// in the queue while waiting or loading and leave it once loaded, failed or cancelled.
        /// </summary>
        private LinkedList<PropertyItem>[] waitLoadLists;

        public static MaterialPools Instance
        {
            get
            {
                if (impl == null)
                {
                    impl = new MaterialPools();
                    impl.Initialize();
                }
                return impl;
            }
        }

        /// <summary>
        /// Per-slot progress: WaitLoad and Loading items live in a queue, Loaded and LoadFail items
        /// have left it, and LoadBeCancel items are still queued until UpdateLoadAssets removes and
        /// recycles them.
        /// </summary>
        public enum LoadState
        {
            None,
            WaitLoad,
            Loading,
            LoadFail,
            LoadBeCancel,
            Loaded,
        }


        /// <summary>
        /// One texture slot of a material: the shader property name, the bundle and asset it loads
        /// from, and the texture once it is loaded.
        /// </summary>
        private class PropertyItem
        {
            public MaterialItem ownMatItem;
            public string name;
            public string abName;
            public string assetName;
            public WebGLLoadUtility.LoadPriority loadPriority;
            public WebGLMemory.MemoryTag memoryTag;

            public Texture texture;
            public LoadState loadState;
            

            public void Clear()
            {
                ownMatItem = null;
                name = string.Empty;
                abName = string.Empty;
                assetName = string.Empty;
                loadPriority = WebGLLoadUtility.LoadPriority.Normal;
                memoryTag = WebGLMemory.MemoryTag.Defualt;
                texture = null;
                loadState = LoadState.None;
            }
        }

        /// <summary>
        /// Shared record for one source material; refCount counts TryGetMatAssets calls, and
        /// loadedAssetCount is compared with properties.Count to decide when the textures can be
        /// applied.
        /// </summary>
        private class MaterialItem
        {
            public Material orignalMat;
            public List<PropertyItem> properties = new List<PropertyItem>();
            public bool isAssetAllLoaded;
            public int loadedAssetCount;
            public int refCount;
            
            public void Clear()
            {
                orignalMat = null;
                loadedAssetCount = 0;
                refCount = 0;
                isAssetAllLoaded = false;
                foreach (var item in properties)
                {
                    // Cancelled items are still in a wait queue, and UpdateLoadAssets returns them
                    // to the pool when it reaches them, so they must not be released twice here.
                    if (item.loadState != LoadState.LoadBeCancel)
                        propertyItemPool.Release(item);
                }
                properties.Clear();
            }
        }

        private static ObjectPool<PropertyItem> propertyItemPool = new ObjectPool<PropertyItem>(l =>
        {
            l.Clear();
        });

        private static ObjectPool<MaterialItem> materialItemPool = new ObjectPool<MaterialItem>(l =>
        {
            l.Clear();
        });

        public void Initialize()
        {
            isInitialized = true;
            // The array length is the integer value of Highest, and Update walks indices from that
            // length minus one down to zero.
            waitLoadLists = new LinkedList<PropertyItem>[(int)WebGLLoadUtility.LoadPriority.Highest];
            for (int i = 0; i < waitLoadLists.Length; i++)
            {
                waitLoadLists[i] = new LinkedList<PropertyItem>();
            }
        }

        /// <summary>
        /// Clears the material table and the queues without returning pooled items; every public
        /// entry point checks isInitialized before touching the queues again.
        /// </summary>
        public void OnGameStop()
        {
            isInitialized = false;
            materialDic.Clear();
            waitLoadLists = null;
        }

        /// <summary>
        /// 贴图是否已经加载完成， 加载完成的才能调用get
        /// </summary>
        /// <returns></returns>
        public bool IsMatAssetLoaded(Material material)
        {
            // Materials with no record, including null, count as loaded so callers are not blocked
            // waiting for a texture set the pool never manages.
            if (null == material || !materialDic.TryGetValue(material, out MaterialItem materialItem))
            {
                // 基础版设置动态过滤关键字之后，材质池就不会加载关键字了
                return true;
            }
            return materialItem.isAssetAllLoaded;
        }

        /// <summary>
        /// 改变材质这个贴图采样器层级的加载优先级
        /// </summary>
        public void TryChangeLoadPriority(Material material, WebGLLoadUtility.LoadPriority loadPriority)
        {
            if (null == material || !materialDic.TryGetValue(material, out MaterialItem materialItem))
                return;
            // Once every texture is applied there is nothing left in any queue to reprioritise.
            if (materialItem.isAssetAllLoaded)
                return;

            // 尝试改变每个贴图加载优先级
            foreach (var item in materialItem.properties)
            {
                // 该贴图还没有加入加载队列
                if (item.loadState == LoadState.WaitLoad && waitLoadLists[(int)item.loadPriority].Contains(item))
                {
                    // Moves a waiting item from its old priority queue to the end of the new one,
                    // so it is picked up by the new level's pass in Update.
                    waitLoadLists[(int)item.loadPriority].Remove(item);
                    item.loadPriority = loadPriority;
                    waitLoadLists[(int)item.loadPriority].AddLast(item);
                }
                // 该贴图正在加载
                else if (item.loadState == LoadState.Loading)
                {
                    // A loading item stays in its original queue; only the request inside
                    // TexturePools is reprioritised.
                    TexturePools.Instance.TryChangeLoadPriority(item.abName, item.assetName, loadPriority);
                }
            }
        }

        /// <summary>
        /// 缓存是否存在，不存在就新增，存在直接返回
        /// </summary>
        public void TryGetMatAssets(Material material, MaterialAttach.PropertyItem[] properties, WebGLLoadUtility.LoadPriority loadPriority, bool useLOD, WebGLMemory.MemoryTag memoryTag)
        {
            if (null == material || properties == null)
                return;
            if (!SystemInfos.GetIsAssetBundle() || !isInitialized)
            {
                return;
            }

            // 这里不需要判断全部加载完了需要重新加载，而是只需检查引用计数
            // 为啥：因为属性标记的这个材质，肯定是有粒子之类的用，用到时引用计数一定不为0，会自动加载材质所有贴图
            if (materialDic.TryGetValue(material, out MaterialItem materialItem))
            {
                // A material that is already tracked only gains a reference; its textures are not
                // queued a second time.
                materialItem.refCount++;
                return;
            }

            materialItem = materialItemPool.Get();
            materialDic.Add(material, materialItem);

            materialItem.orignalMat = material;
            materialItem.refCount++;

            foreach (var item in properties)
            {
                var propertyItem = propertyItemPool.Get();
                propertyItem.ownMatItem = materialItem;
                propertyItem.name = StringPool.GetString(item.nameId);
                // The LOD1 asset is used only when LOD is requested and an LOD1 id is set (greater
                // than zero); otherwise the base asset id is used.
                var assetGuidStrId = useLOD && item.assetGuidStrIdLod1 > 0 ? item.assetGuidStrIdLod1 : item.assetGuidStrId; 

                if (!WebGLDatabase.GuidToPath(assetGuidStrId, out propertyItem.abName, out propertyItem.assetName))
                {
                    // The slot is still queued after a failed lookup, using whatever bundle and
                    // asset names the lookup produced.
                    WebGLLogs.LogError(WebGLLogType.Error_One, $"[MaterialPools] GuidToPath Fail! Material Name:{material.name} {useLOD} {assetGuidStrId}");
                }

                propertyItem.loadState = LoadState.WaitLoad;
                propertyItem.loadPriority = loadPriority;
                propertyItem.memoryTag = memoryTag;

                materialItem.properties.Add(propertyItem);
                waitLoadLists[(int)loadPriority].AddLast(propertyItem);
            }

            // 没有贴图槽位时直接视为全部加载完成
            TryAppyMatAsset(materialItem);

            // High priorities are processed right away instead of waiting for the next Update, so
            // a texture TexturePools already holds can be applied in this same call.
            if (loadPriority >= WebGLLoadUtility.LoadPriority.NativeUi)
            {
                UpdateLoadAssets(waitLoadLists[(int)loadPriority]);
            }
        }

        /// <summary>
        /// 说放材质相关，只有真的材质释放才执行
        /// </summary>
        public void ReleaseMatAssets(Material material)
        {
            if (!SystemInfos.GetIsAssetBundle() || !isInitialized || null == material)
            {
                return;
            }

            // A missing record or a reference count already at zero is logged and ignored, so the
            // count never goes negative.
            if (!materialDic.TryGetValue(material, out var materialItem) || materialItem.refCount <= 0)
            {
                Debug.LogErrorFormat("[MaterialPool] ReleaseMatAssets!!! {0} {1}，引于小于0", null != material ? material.name : "null", materialItem);
                return;
            }

            materialItem.refCount--;

            if (materialItem.refCount > 0)
                return;

            // What happens to each slot depends on its state: waiting slots are only flagged,
            // in-flight requests are cancelled in TexturePools, and loaded textures are released
            // there; failed slots need nothing.
            foreach (var item in materialItem.properties)
            {
                if (item.loadState == LoadState.WaitLoad)
                {
                    // 释放的时候尚未加载，就直接 cancel , 不等加载起来就停止
                    item.loadState = LoadState.LoadBeCancel;
                }
                else if (item.loadState == LoadState.Loading)
                {
                    // 释放的时候正在加载，就直接 cancel , 不等加载起来就停止
                    TexturePools.Instance.TryCancleLoadTexture(item.abName, item.assetName);
                    item.loadState = LoadState.LoadBeCancel;
                }
                else if (item.loadState == LoadState.Loaded)
                {
                    // 真正的释放
                    TexturePools.Instance.ReleaseTexture(item.abName, item.assetName);
                }
            }

            // Returning the record to the pool clears it, and that recycles every slot except the
            // cancelled ones, which stay queued for UpdateLoadAssets.
            materialItemPool.Release(materialItem);
            materialDic.Remove(material);
        }

        /// <summary>
        /// 这里的update专门用于取消和加载自己管的贴图请求
        /// </summary>
        public void Update()
        {
            if (!isInitialized)
            {
                return;
            }

            // 按加载优先级从高到低更新
            for (int i = (int)WebGLLoadUtility.LoadPriority.Highest - 1; i >= 0; i--)
            {
                UpdateLoadAssets(waitLoadLists[i]);
            }
        }

        /// <summary>
        /// 更新一个优先级的贴图是否加载完成
        /// </summary>
        private void UpdateLoadAssets(LinkedList<PropertyItem> waitLoadList)
        {
            var node = waitLoadList.First;
            while (node != null)
            {
                var item = node.Value;
                var oldNode = node;
                // The next node is read before the current one may be removed, so removing it does
                // not break the walk.
                node = node.Next;

                // 资源加载已经取消
                if (item.loadState == LoadState.LoadBeCancel)
                {
                    waitLoadList.Remove(oldNode);
                    propertyItemPool.Release(item);
                    continue;
                }

                // 贴图位于正在加载但是加载失败的list
                if (item.loadState == LoadState.Loading && TexturePools.Instance.IsLoadTextureFail(item.abName, item.assetName))
                {
                    // A failed load leaves the queue and is never counted as loaded, so its
                    // material's isAssetAllLoaded stays false.
                    item.loadState = LoadState.LoadFail;
                    waitLoadList.Remove(oldNode);
                }

                // 贴图位于等待加载状态，或者正在加载状态
                if (item.loadState == LoadState.WaitLoad || item.loadState == LoadState.Loading)
                {
                    // 到达这里就说明已经开始加载贴图了
                    item.loadState = LoadState.Loading;
                    // A waiting item starts loading here; on later passes the same call polls the
                    // pending request, until TexturePools returns a texture and the item leaves
                    // the queue.
                    var texture = TexturePools.Instance.TryGetOrLoadTexture(item.abName, item.assetName, item.loadPriority, true, item.memoryTag);
                    if (null != texture)
                    {
                        item.loadState = LoadState.Loaded;
                        item.texture = texture;
                        waitLoadList.Remove(oldNode);
                    }
                }

                // 贴图加载完成
                if (item.loadState == LoadState.Loaded)
                {
                    // An item reaches this point as Loaded only on the pass where it leaves the
                    // queue, so each slot adds one to the count; with 3 slots, the third arrival
                    // brings the count to 3 and triggers the apply.
                    item.ownMatItem.loadedAssetCount++;
                    TryAppyMatAsset(item.ownMatItem);
                    continue;
                }
            }

        }

        /// <summary>
        /// 材质上的才贴图加载完成的情况下尝试设置贴图到正在使用材质
        /// </summary>
        private void TryAppyMatAsset(MaterialItem materialItem)
        {
            // 已经应用过了，或者数量还没有全部加载
            if (materialItem.isAssetAllLoaded || materialItem.loadedAssetCount < materialItem.properties.Count)
                return;

            List<Material> sortedCloneMaterials = ListPool<Material>.Get();
            // Set before writing the textures so that later calls return early and the write
            // happens once per record.
            materialItem.isAssetAllLoaded = true;
            foreach (var item in materialItem.properties)
            {
                if (null != materialItem.orignalMat)
                {
                    // Editor AB模式下，且Shader用了包安装路径下的版本，强制用Editor下Shader
                    RenderPipelineUtil.TryUseEditorShaderInEditorAbMode(materialItem.orignalMat);
                    materialItem.orignalMat.SetTexture(item.name, item.texture);
                }
                
                sortedCloneMaterials.Clear();
                // 设置到所有克隆出的材质，实际上使用的都是克隆出来的这些材质
                MaterialDatas.TryGetClonedMaterials(materialItem.orignalMat, sortedCloneMaterials);
                foreach (var sortItem in sortedCloneMaterials)
                {
                    sortItem.SetTexture(item.name, item.texture);
                }
            }

            ListPool<Material>.Release(sortedCloneMaterials);
        }

        /// <summary>
        /// Keyed by the source material instance; each key holds exactly one record until its
        /// reference count reaches zero.
        /// </summary>
        private Dictionary<Material, MaterialItem> materialDic = new Dictionary<Material, MaterialItem>();

        public int GetMaterialCount()
        {
            return materialDic.Count;
        }
    }
}
