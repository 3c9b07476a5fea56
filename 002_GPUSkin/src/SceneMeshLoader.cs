/*
 * Loads scene meshes on demand from asset bundles and puts them on the scene's mesh filters and
 * colliders. InitializeMeshRenderers clears each culled filter's mesh and maps its renderer to a
 * mesh id. It also maps each distinct id to an asset and bundle name. TryLoadMesh reuses a loaded
 * or pooled mesh; otherwise it queues the bundle for download and the renderer for loading, and
 * TryCancelLoadMesh withdraws such a request while it still waits. Update, once per frame, starts
 * downloads, requeues failed ones and loads meshes out of downloaded bundles, pausing the normal
 * list while a high-priority completion callback is pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SrpEngine;
using SrpEngine.WebGL;
using SrpEngine.Modules;
using Object = UnityEngine.Object;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using System.Collections;
using Debug = UnityEngine.Debug;
using Time = UnityEngine.Time;

public class SceneMeshLoader
    {
        /// <summary>
        /// Shared by renderer items and bundle items; LoadBeCancel marks a waiting request
        /// withdrawn by TryCancelLoadMesh, and LoadFail a download that returned no bundle.
        /// </summary>
        public enum LoadState{
            None,
            WaitLoad,
            Loading,
            LoadBeCancel,
            LoadFail,
            LoadSucc,
        }

        /// <summary>
        /// Per-renderer record made in InitializeMeshRenderers and keyed by its MeshRenderer in
        /// meshRendererDic; instances come from a static pool.
        /// </summary>
        public class MeshRendererItem
        {
            /// <summary>
            /// meshSizeType picks the bundle in CreateMeshAssetItems: 0 uses the shared base
            /// bundle, 2 the shared high bundle, any other value a bundle of its own.
            /// </summary>
            public int meshSizeType; //: 0、1、2
            public int meshId;
            public MeshFilter meshFilter;
            public MeshRenderer meshRenderer;
            public Mesh mesh;
            public MeshCollider collider;
            public LoadState loadState;
            /// <summary>
            /// Assigning the mesh already held does nothing; otherwise the item is marked loaded
            /// and both the filter and any collider point at the shared mesh instance.
            /// </summary>
            public void UseMesh(Mesh mesh)
            {
                if (this.mesh == mesh)
                {
                    return;
                }

                loadState = LoadState.LoadSucc;
                this.mesh = mesh;
                meshFilter.sharedMesh = mesh;
                if(null != collider)
                {
                    collider.sharedMesh = mesh;
                    // Toggling the collider off and on after swapping sharedMesh makes it rebuild
                    // from the new mesh.
                    collider.enabled = false;
                    collider.enabled = true;
                }
            }
            public void Clear()
            {
                meshSizeType = 0;
                meshId = 0;
                meshFilter = null;
                collider = null;
                meshRenderer = null;
                mesh = null;
                loadState = LoadState.None;
            }
        }
        /// <summary>
        /// These pools are static, so pooled items are shared by every SceneMeshLoader instance;
        /// each pool is given a callback that calls Clear on the item.
        /// </summary>
        private static ObjectPool<MeshRendererItem> meshRendererItemPool = new ObjectPool<MeshRendererItem>(l => { l.Clear();});
        /// <summary>
        /// One record per distinct meshId, shared by every renderer with that id, so each mesh is
        /// loaded once and then reused; mesh stays null until loaded.
        /// </summary>
        public class MeshAssetItem
        {
            public string abName;
            public string abMd5;
            public int abSize;
            public string assetName;
            public Mesh mesh;
            public void Clear()
            {
                abName = string.Empty;
                abMd5 = string.Empty;
                abSize = 0;
                assetName = string.Empty;
                mesh = null;
            }
        }
        private static ObjectPool<MeshAssetItem> meshAssetItemPool = new ObjectPool<MeshAssetItem>(l => { l.Clear();});
        /// <summary>
        /// Tracks one bundle from queueing through download to unload, keyed by abName in
        /// assetBundlePool.
        /// </summary>
        public class MeshAbItem
        {
            public string abName;
            public string md5;
            public int abSize;
            public LoadState loadState;
            public AssetBundle ab;
            /// <summary>
            /// totalAssetCount comes from the manifest; once loadedAssetCount reaches it in
            /// UpdateLoading, the bundle is offered for unload.
            /// </summary>
            public int totalAssetCount;
            public int loadedAssetCount;
            /// <summary>
            /// downloadRetryCount caps retries at 8 in ReqDownloadAssetBundle;
            /// downloadNextRetryTime is compared with SRPTime.GetFrameTime() in
            /// UpdateRetryReqDownload.
            /// </summary>
            public int downloadRetryCount;
            public int downloadNextRetryTime;
            public bool highPriority;
            /// <summary>
            /// totalReqLoadCount rises each time a renderer moves into WaitLoad for this bundle;
            /// TryCancelLoadMesh only cancels while it is at most 1.
            /// </summary>
            public int totalReqLoadCount;

            public void Clear()
            {
                abName = string.Empty;
                md5 = string.Empty;
                abSize = 0;
                loadState = LoadState.None;
                ab = null;
                totalAssetCount = 0;
                loadedAssetCount = 0;
                downloadRetryCount = 0;
                downloadNextRetryTime = 0;
                highPriority = false;
                totalReqLoadCount = 0;
            }
        }
        private static ObjectPool<MeshAbItem> meshAbItemPool = new ObjectPool<MeshAbItem>(l => { l.Clear();});
        /// <summary>
        /// meshRendererDic and meshAssetDic are filled by InitializeMeshRenderers and emptied only
        /// by OnDestroy.
        /// </summary>
        private Dictionary<Renderer, MeshRendererItem> meshRendererDic = new Dictionary<Renderer, MeshRendererItem>();
        private Dictionary<int, MeshAssetItem> meshAssetDic = new Dictionary<int, MeshAssetItem>();
        // key1=abName
        private Dictionary<string, MeshAbItem> assetBundlePool = new Dictionary<string, MeshAbItem>();
        // 下载优先级：高优先级+普通优先级
        private Queue<MeshAbItem> waitDownloadingABHighQueue = new Queue<MeshAbItem>();
        /// <summary>
        /// Every new bundle enters this normal queue; one promoted to high priority is also put on
        /// the high queue, and its normal-queue entry is then skipped.
        /// </summary>
        private Queue<MeshAbItem> waitDownloadingABQueue = new Queue<MeshAbItem>();
        // 每帧最大加载数量
        private int maxDownloadingCount = 5;
        /// <summary>
        /// maxDownloadingCount limits how many downloads may be in flight when starting
        /// normal-queue ones; maxLoadintAssetCount caps new LoadAsset calls per frame from the
        /// normal wait list.
        /// </summary>
        private int maxLoadintAssetCount = 5;
        /// <summary>
        /// Linked lists let UpdateLoading remove the current node while walking forward; renderers
        /// stay listed until their bundle is downloaded or they are cancelled.
        /// </summary>
        private LinkedList<MeshRendererItem> waitLoadMeshList = new LinkedList<MeshRendererItem>();
        private LinkedList<MeshRendererItem> waitLoadMeshHighList = new LinkedList<MeshRendererItem>();
        /// <summary>
        /// Bundles whose download returned null, held here until their retry time comes in
        /// UpdateRetryReqDownload.
        /// </summary>
        private List<MeshAbItem> downloadFailList = new List<MeshAbItem>();
        /// <summary>
        /// Returns false on a second call until OnDestroy resets isInitialized. It requires
        /// meshIds, meshSizeTypes and the culling mesh filters to have equal lengths, because entry
        /// i of each describes filter i.
        /// </summary>
        public bool InitializeMeshRenderers(SceneCullingModels cullingModels, string bundleDirName, Action<bool> highPriorityMeshLoadComplete)
        {
            if(isInitialized)
            {
                return false;
            }
            isInitialized = true;
            downloadingCount = 0;
            highPriorityDownloadingCount = 0;
            
            int[] meshIds = cullingModels.meshIds;
            int[] meshSizeTypes = cullingModels.meshSizeTypes;
            if(null == meshIds || meshIds.Length == 0)
            {
                Debug.LogErrorFormat("[SceneMeshLoader] InitializeMeshLoad 失败，请开启meshLoad功能, {0}", bundleDirName);
                return false;
            }
            if(meshIds.Length != meshSizeTypes.Length)
            {
                Debug.LogErrorFormat("[SceneMeshLoader] InitializeMeshLoad 失败，meshIds和meshSizeTypes长度不一致 {0} {1} {2}", bundleDirName, meshIds.Length, meshSizeTypes.Length);
                return false;
            }
            List<MeshFilter> meshFilters = ListPool<MeshFilter>.Get();
            cullingModels.GetCullingMeshFilters(meshFilters);
            if(meshFilters.Count != meshIds.Length)
            {
                Debug.LogErrorFormat("[SceneMeshLoader] InitializeMeshLoad Error!数量不一致，需要重新生成, {0} {1}, {2}", bundleDirName, meshFilters.Count, meshIds.Length);
                ListPool<MeshFilter>.Release(meshFilters);
                return false;
            }
            this.highPriorityMeshLoadComplete = highPriorityMeshLoadComplete;
            for(int i = 0; i < meshFilters.Count; ++i)
            {
                MeshFilter meshFilter = meshFilters[i];
                // Filters start empty; their mesh arrives later through TryLoadMesh and UseMesh.
                meshFilter.sharedMesh = null;
                MeshRenderer meshRenderer = meshFilter.GetComponent<MeshRenderer>();
                MeshRendererItem item = meshRendererItemPool.Get();
                item.meshRenderer = meshRenderer;
                item.meshFilter = meshFilter;
                item.meshSizeType = meshSizeTypes[i];
                item.meshId = meshIds[i];
                item.collider = meshFilter.GetComponent<MeshCollider>();
                // Dictionary.Add throws if the same renderer appears twice among the filters.
                meshRendererDic.Add(meshRenderer, item);
                
                Renderers.Add(meshRenderer, Renderers.RendererTag.SceneObstacle);
            }
            ListPool<MeshFilter>.Release(meshFilters);
            // Asset records are built only after every renderer is registered, since they are
            // derived from meshRendererDic.
            CreateMeshAssetItems(bundleDirName);
            return true;
        }
        private void CreateMeshAssetItems(string bundleDirName)
        {
            foreach(var i in meshRendererDic)
            {
                MeshRendererItem item = i.Value;
                // Only the first renderer with a given meshId creates the record; later ones share
                // it.
                if(!meshAssetDic.TryGetValue(item.meshId, out var info))
                {
                    info = meshAssetItemPool.Get();
                    // Example: with bundleDirName "scene", type 1 and id 42 give asset
                    // "1_42.asset" in bundle "scene/1_42"; type 0 and id 42 give "0_42.asset" in
                    // "scene/base".
                    string assetName = string.Format("{0}_{1}", item.meshSizeType, item.meshId);
                    info.assetName = string.Format("{0}.asset", assetName);
                    if(item.meshSizeType == 0)
                    {
                        info.abName = string.Format("{0}/base", bundleDirName);
                    }
                    else if(item.meshSizeType == 2)
                    {
                        info.abName = string.Format("{0}/high", bundleDirName);
                    }
                    else
                    {
                        info.abName = string.Format("{0}/{1}", bundleDirName, assetName);
                    }

                    // MD5 and size come from the WebGL bundle manifest and are copied into the
                    // bundle item when TryLoadMesh queues it.
                    WebGLAssetBundleManifest.TryGetInfo(info.abName, out var abMd5, out var abSize, out _);
                    info.abMd5 = abMd5;
                    info.abSize = abSize;
                    meshAssetDic.Add(item.meshId, info);
                }
            }
        }
        /// <summary>
        /// Withdraws a pending request only when nothing else depends on its bundle: the bundle
        /// must not be high priority, must hold at most one asset and must have at most one
        /// renderer request.
        /// </summary>
        public void TryCancelLoadMesh(MeshRenderer renderer)
        {
            if(null == renderer)
            {
                return;
            }
            if(!meshRendererDic.TryGetValue(renderer, out MeshRendererItem item))
            {
                return;
            }
            if(!meshAssetDic.TryGetValue(item.meshId, out MeshAssetItem asset))
            {
                return;
            }
            if(!assetBundlePool.TryGetValue(asset.abName, out MeshAbItem abItem))
            {
                return;
            }
            if(abItem.highPriority || abItem.totalAssetCount > 1 || abItem.totalReqLoadCount > 1)
            {
                return;
            }
            if(abItem.loadState == LoadState.WaitLoad)
            {
                // The bundle item leaves assetBundlePool but still sits in waitDownloadingABQueue,
                // where UpdateDownloading sees LoadBeCancel and returns it to the pool; a later
                // TryLoadMesh makes a fresh one.
                abItem.loadState = LoadState.LoadBeCancel;
                assetBundlePool.Remove(abItem.abName);
            }
            if(item.loadState == LoadState.WaitLoad)
            {
                // UpdateLoading drops cancelled renderer items from its list, and TryLoadMesh may
                // queue them again because LoadBeCancel is treated like None.
                item.loadState = LoadState.LoadBeCancel;
            }
        }
        /// <summary>
        /// Looks for a mesh in order: already on the renderer, already loaded for its meshId, then
        /// cached in SceneMeshPools; only when all miss does it queue the bundle and the renderer.
        /// A renderer already in WaitLoad is not queued again.
        /// </summary>
        public void TryLoadMesh(MeshRenderer renderer)
        {
            if(null == renderer)
            {
                return;
            }
            if(!meshRendererDic.TryGetValue(renderer, out MeshRendererItem item))
            {
                return;
            }
            if(null != item.mesh)
            {
                return;
            }
            if(!meshAssetDic.TryGetValue(item.meshId, out MeshAssetItem asset))
            {
                return;
            }
            if(null != asset.mesh)
            {
                item.UseMesh(asset.mesh);
                return;
            }
            // A pooled mesh is stored on the asset record, so other renderers with the same meshId
            // get it without another pool lookup.
            Mesh mesh = SceneMeshPools.Instance.GetMesh(asset.abName, asset.assetName);
            if(null != mesh)
            {
                asset.mesh = mesh;
                item.UseMesh(asset.mesh);
                return;
            }
            if(!assetBundlePool.TryGetValue(asset.abName, out MeshAbItem abItem))
            {
                abItem = meshAbItemPool.Get();
                abItem.abName = asset.abName;
                abItem.md5 = asset.abMd5;
                abItem.abSize = asset.abSize;
                abItem.loadState = LoadState.WaitLoad;

                // totalAssetCount is how many loads UpdateLoading must do before the bundle is
                // offered for unload.
                abItem.totalAssetCount = WebGLAssetBundleManifest.GetABAssetCount(abItem.abName);
                assetBundlePool.TryAdd(asset.abName, abItem);
                waitDownloadingABQueue.Enqueue(abItem);
            }

            // High-priority renderers are those with bit 15 of renderingLayerMask set (mask value
            // 32768).
            bool isHighBuild = (renderer.renderingLayerMask & (1u << 15)) != 0;
            // Promotion only happens while the bundle still waits, so one already downloading or
            // downloaded keeps its priority; the Contains check stops a second enqueue.
            if(!abItem.highPriority && isHighBuild && abItem.loadState == LoadState.WaitLoad && !waitDownloadingABHighQueue.Contains(abItem))
            {
                abItem.highPriority = isHighBuild;
                waitDownloadingABHighQueue.Enqueue(abItem);
            }

            // A renderer in WaitLoad is not added again, so each request is listed only once.
            if(item.loadState == LoadState.None || item.loadState == LoadState.LoadBeCancel)
            {
                abItem.totalReqLoadCount++;
                item.loadState = LoadState.WaitLoad;
                if(isHighBuild)
                {
                    waitLoadMeshHighList.AddLast(item);
                }
                else
                {
                    waitLoadMeshList.AddLast(item);
                }
            }
        }
        /// <summary>
        /// Kept from initialization until it fires; while it is non-null, Update leaves the normal
        /// wait list alone.
        /// </summary>
        private Action<bool> highPriorityMeshLoadComplete;
        /// <summary>
        /// Both counters rise in ReqDownloadAssetBundle and fall in the download callback, whatever
        /// the result.
        /// </summary>
        private int highPriorityDownloadingCount;
        private int downloadingCount;
        private bool isInitialized;

        

        /// <summary>
        /// isInitialized is reset first, so download callbacks still in flight release their bundle
        /// and return instead of touching the cleared dictionaries.
        /// </summary>
        public void OnDestroy()
        {
            isInitialized = false;
            highPriorityMeshLoadComplete = null;
            foreach(var i in meshRendererDic)
            {
                MeshRendererItem item = i.Value;
                Renderers.Remove(item.meshRenderer);
                if(item != null)
                {
                    meshRendererItemPool.Release(i.Value);
                }
            }
            meshRendererDic.Clear();
            // Names of bundles released through the cache here; meshes from those bundles are not
            // passed back to SceneMeshPools below.
            HashSet<string> hashABList = new HashSet<string>();
            foreach(var i in assetBundlePool)
            {
                if(null != i.Value.ab)
                {
                    // When the unload-false attempt is refused, the bundle is released through the
                    // cache instead.
                    if(!WebGLBundleCache.TryAssetBundleUnloadFalse(i.Value.abName))
                    {
                        hashABList.Add(i.Value.abName);
                        WebGLBundleCache.ReleaseAssetBundle(i.Value.abName);
                    }
                    meshAbItemPool.Release(i.Value);
                }
            }
            assetBundlePool.Clear();
            foreach(var i in meshAssetDic)
            {
                MeshAssetItem item = i.Value;
                if(item != null)
                {
                    if(null != item.mesh && !hashABList.Contains(item.abName))
                    {
                        // AB可能已经卸载Unload(true)，这里Mesh引用需要在SceneMeshPools中处理
                        SceneMeshPools.Instance.ReleaseMesh(item.abName, item.assetName, item.mesh);
                    }
                    meshAssetItemPool.Release(item);
                }
            }
            meshAssetDic.Clear();
        }

        /// <summary>
        /// Within a frame, downloads start first, then due retries are requeued for the next
        /// frame's pass, then up to 100 high-priority meshes are loaded before the completion check
        /// runs.
        /// </summary>
        public void Update()
        {
            if(!isInitialized)
            {
                return;
            }
            UpdateDownloading();
            UpdateRetryReqDownload();
            UpdateLoading(waitLoadMeshHighList, 100);
            
            UpdateCheckHighPriorityMeshLoadComplete();

            // 高优先级加载完成之前，暂停普通加载，推荐做加载场景loading显示
            if(null == highPriorityMeshLoadComplete)
            {
                UpdateLoading(waitLoadMeshList, maxLoadintAssetCount);
            }
        }

        private void UpdateCheckHighPriorityMeshLoadComplete()
        {
            // Fires once, when the high queue and in-flight high downloads are both empty; the
            // handler is cleared before it runs, so normal loading resumes in the same Update.
            if(null != highPriorityMeshLoadComplete && waitDownloadingABHighQueue.Count <= 0 && highPriorityDownloadingCount <= 0)
            {
                var lastHandler = highPriorityMeshLoadComplete;
                highPriorityMeshLoadComplete = null;
                lastHandler(true);
            }
        }

        private void UpdateDownloading()
        {
            // The high queue is drained fully each frame, with no cap on concurrent downloads.
            while(waitDownloadingABHighQueue.Count > 0)
            {
                MeshAbItem item = waitDownloadingABHighQueue.Dequeue();
                if(item.highPriority)
                {
                    // 可能已被取消，这里不检查了！
                    ReqDownloadAssetBundle(item);
                }
            }
            // Normal downloads stop starting when downloadingCount, which also counts
            // high-priority ones, reaches maxDownloadingCount; with 3 high downloads in flight,
            // only 2 normal ones start.
            while(waitDownloadingABQueue.Count > 0 && downloadingCount < maxDownloadingCount)
            {
                MeshAbItem item = waitDownloadingABQueue.Dequeue();
                // Items promoted after being queued here are skipped, because the high queue has
                // already requested them.
                if(!item.highPriority)
                {
                    // 可能已被取消，这里检查了！
                    if(item.loadState == LoadState.LoadBeCancel)
                    {
                        meshAbItemPool.Release(item);
                        continue;
                    }
                    ReqDownloadAssetBundle(item);
                }
            }
        }

        private void ReqDownloadAssetBundle(MeshAbItem item)
        {
            downloadingCount++;
            if(item.highPriority)
            {
                // 高优先级加载计数器
                highPriorityDownloadingCount++;
            }
            // Both counters go up before the request and come down first thing in the callback, so
            // the cap and the completion check stay in step.
            item.loadState = LoadState.Loading;
            WebGLLoadUtility.DownloadAssetBundle(item.abName, (ab, loadResult)=>
            {
                downloadingCount--;
                if(item.highPriority)
                {
                    highPriorityDownloadingCount--;
                }
                // If the loader was destroyed during the download, the bundle is released at once.
                if(!isInitialized)
                {
                    WebGLBundleCache.ReleaseAssetBundle(item.abName);
                    return;
                }
                if(null == ab)
                {
                    item.loadState = LoadState.LoadFail;
                    // After 8 retries the failure is logged and the item stays LoadFail, off every
                    // queue.
                    if(item.downloadRetryCount < 8)
                    {
                        item.downloadRetryCount++;
                        item.downloadNextRetryTime = (int)SRPTime.GetFrameTime() + 1;
                        downloadFailList.Add(item);
                        return;
                    }
                    WebGLLogs.LogError(WebGLLogType.UnityErrorCodeI, "[SceneMeshLoader] ReqDownloadAssetBundle，下载mesh失败", "");
                    return;
                }
                // The bundle is kept on the item; UpdateLoading takes meshes from it on its next
                // pass.
                item.loadState = LoadState.LoadSucc;
                item.ab = ab;
            }, item.highPriority ? WebGLLoadUtility.LoadPriority.Asset_30 : WebGLLoadUtility.LoadPriority.SceneObject_17, item.highPriority ? WebGLLoadUtility.LoadRequester.WebGLSceneObj_Skybox : WebGLLoadUtility.LoadRequester.WebGLSceneObj_Mesh);
        }

        
        

        /// <summary>
        /// Walks backwards so RemoveAt does not skip entries; retries go back on the queue that
        /// matches their priority.
        /// </summary>
        private void UpdateRetryReqDownload()
        {
            if(downloadFailList.Count <= 0)
            {
                return;
            }
            float curTime = SRPTime.GetFrameTime();
            for(int i = downloadFailList.Count - 1; i >= 0; --i)
            {
                MeshAbItem item = downloadFailList[i];
                // Example: a failure at frame time 10.4 stores (int)10.4 + 1 = 11, so the retry is
                // queued once frame time reaches 11.
                if(curTime >= item.downloadNextRetryTime)
                {
                    // Reset to WaitLoad before requeueing, the same state as a fresh request.
                    item.loadState = LoadState.WaitLoad;
                    downloadFailList.RemoveAt(i);
                    if(item.highPriority)
                    {
                        waitDownloadingABHighQueue.Enqueue(item);
                    }
                    else
                    {
                        waitDownloadingABQueue.Enqueue(item);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the list once, applying already-loaded meshes without limit and loading at most
        /// maxLoadingCount new ones from downloaded bundles; entries whose bundle is missing or not
        /// downloaded stay for a later frame.
        /// </summary>
        private void UpdateLoading(LinkedList<MeshRendererItem> waitList, int maxLoadingCount)
        {
            int loadingCount = 0;
            LinkedListNode<MeshRendererItem> tempNode = waitList.First;
            while(null != tempNode)
            {
                MeshRendererItem item = tempNode.Value;
                LinkedListNode<MeshRendererItem> node = tempNode;
                // Next is read before any Remove, because removing a node clears its links.
                tempNode = tempNode.Next;
                // 在等待加载mesh过程中取消
                if(item.loadState == LoadState.LoadBeCancel)
                {
                    waitList.Remove(node);
                    continue;
                }

                // Without an asset record or a bundle item the entry is left in place for a later
                // frame.
                if(!meshAssetDic.TryGetValue(item.meshId, out MeshAssetItem asset))
                {
                    continue;
                }
                if(null != asset.mesh)
                {
                    item.UseMesh(asset.mesh);
                    waitList.Remove(node);
                    continue;
                }
                if(!assetBundlePool.TryGetValue(asset.abName, out MeshAbItem abItem))
                {
                    continue;
                }
                // Past the cap, the rest of the list is still walked, so cancelled entries and
                // already-loaded meshes are handled this frame.
                if (loadingCount >= maxLoadingCount)
                {
                    continue;
                }
                if(null == abItem.ab)
                {
                    continue;
                }

                waitList.Remove(node);
                loadingCount++;

                // 检查被引用
                asset.mesh = abItem.ab.LoadAsset<Mesh>(asset.assetName);
                UnityEngine.Profiling.Profiler.BeginSample("[SceneMeshLoader] asset.mesh");
                SceneMeshPools.Instance.OnLoadMesh(asset.abName, asset.assetName, asset.mesh);
                UnityEngine.Profiling.Profiler.EndSample();
                if(null == asset.mesh)
                {
                    WebGLLogs.LogError(WebGLLogType.UnityErrorCodeI, "[SceneMeshLoader] UpdateLoading，加载mesh失败", "");
                }
                item.UseMesh(asset.mesh);
                // Counting each loaded asset lets the bundle be unloaded once all its assets have
                // been read.
                abItem.loadedAssetCount++;
                if(abItem.loadedAssetCount >= abItem.totalAssetCount)
                {
                    // 所有包里的mesh加载完成，释放bundle
                    if(WebGLBundleCache.TryAssetBundleUnloadFalse(abItem.abName))
                    {
                        // The item leaves assetBundlePool only when the unload-false call
                        // succeeds; otherwise it stays listed with its bundle.
                        assetBundlePool.Remove(abItem.abName);
                    }
                }
            }
        }
    }
