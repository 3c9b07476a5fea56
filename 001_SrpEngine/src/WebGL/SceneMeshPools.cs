/*
 * Keeps track of the sizes of scene meshes loaded from bundles, and unloads released meshes while
 * memory is under pressure. OnLoadMesh registers one entry per bundle and asset name and adds its
 * size to the WebGLMemory totals. GetMesh marks an entry Active, and ReleaseMesh marks it Disable
 * and queues it once on waitDestroyList. Update walks that list only while the SceneMesh tag is
 * warning or the memory state is Crash, with a fixed budget per frame, picking up where it stopped
 * through destroyIter. A Disable entry released at least five seconds earlier is unloaded, its
 * size is subtracted, and it goes back to the pools; entries that became Active again are only
 * taken off the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Pool;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    public class SceneMeshPools
    {
        private class MeshItem
        {
            public string abName;
            public string assetName;
            public State state;
            public Mesh mesh;
            public int memSize;
            public float lastReleaseTime;
            /// <summary>
            /// This flag keeps an item from being added to waitDestroyList twice when it is
            /// released again.
            /// </summary>
            public bool inWaitRelease;//在待释放列表中

            public void Clear()
            {
                abName = string.Empty;
                assetName = string.Empty;
                state = State.None;
                mesh = null;
                memSize = 0;
                lastReleaseTime = 0;
            }
        }

        private enum State
        {
            None,
            Active,
            Disable,
        }

        /// <summary>
        /// The release action clears an item as it returns to the pool, so Get hands out entries
        /// with state None and size 0.
        /// </summary>
        private static ObjectPool<MeshItem> sceneMeshPool = new ObjectPool<MeshItem>((MeshItem l) =>
        {
            l.Clear();
        });

        private static SceneMeshPools impl;
        private bool isInitialized = false;
        /// <summary>
        /// Maps bundle name to asset name to entry. Inner dictionaries come from DictionaryPool and
        /// go back to it once their last entry is removed.
        /// </summary>
        private Dictionary<string, Dictionary<string, MeshItem>> meshAbDic = new Dictionary<string, Dictionary<string, MeshItem>>();
        private LinkedList<MeshItem> waitDestroyList = new LinkedList<MeshItem>();
        /// <summary>
        /// Marks where the scan resumes on the next frame. A null value means the scan restarts at
        /// the head of the list.
        /// </summary>
        private LinkedListNode<MeshItem> destroyIter = null;

        /// <summary>
        /// The instance is created and initialized on first access. OnGameStop leaves it in place
        /// but uninitialized, so Update does nothing until Initialize is called again.
        /// </summary>
        public static SceneMeshPools Instance
        {
            get
            {
                if (impl == null)
                {
                    impl = new SceneMeshPools();
                    impl.Initialize();
                }
                return impl;
            }
        }

        public void Initialize()
        {
            isInitialized = true;
            meshAbDic.Clear();
        }

        public void OnGameStop()
        {
            isInitialized = false;
            meshAbDic.Clear();
            waitDestroyList.Clear();
            destroyIter = null;
        }

        public void Update()
        {
            if (!isInitialized)
                return;

            UpdateUnloadMesh();
        }

        public void OnLoadMesh(string abName, string assetName, Mesh mesh)
        {
            if (null == mesh)
            {
                return;
            }
            if (!meshAbDic.TryGetValue(abName, out Dictionary<string, MeshItem> meshNameDic))
            {
                meshNameDic = DictionaryPool<string, MeshItem>.Get();
                meshAbDic.Add(abName, meshNameDic);
            }
            if (!meshNameDic.TryGetValue(assetName, out MeshItem meshItem))
            {
                meshItem = sceneMeshPool.Get();
                meshNameDic.Add(assetName, meshItem);
            }
            else
            {
                // A repeated load of the same asset first subtracts the old size so the totals
                // aren't counted twice.
                WebGLMemory.graphicMem -= meshItem.memSize;
                WebGLMemory.DecMemoryTagSize(WebGLMemory.MemoryTag.SceneMesh, meshItem.memSize, assetName);
            }
            meshItem.abName = abName;
            meshItem.assetName = assetName;
            // Calling this again for an existing entry replaces its size in the memory totals.
            meshItem.memSize = WebGLMemory.CalcAssetMemSize(mesh);
            WebGLMemory.graphicMem += meshItem.memSize;
            WebGLMemory.IncMemoryTagSize(WebGLMemory.MemoryTag.SceneMesh, meshItem.memSize,assetName);
        }

        public Mesh GetMesh(string abName, string assetName)
        {
            if (TryGetMeshItem(abName, assetName, out MeshItem meshItem))
            {
                meshItem.state = State.Active;
                return meshItem.mesh;
            }
            return null;
        }

        public void ReleaseMesh(string abName, string assetName,Mesh mesh)
        {
            if (TryGetMeshItem(abName, assetName, out MeshItem meshItem))
            {
                meshItem.state = State.Disable;
                meshItem.mesh = mesh;
                // Each release refreshes the time, so the five-second wait in UpdateUnloadMesh
                // counts from the latest release.
                meshItem.lastReleaseTime = SRPTime.GetFrameTime();
                if (!meshItem.inWaitRelease)
                {
                    meshItem.inWaitRelease = true;
                    waitDestroyList.AddLast(meshItem);
                }
            }
        }

        private bool TryGetMeshItem(string abName, string assetName, out MeshItem meshItem)
        {
            meshItem = null;
            if (!meshAbDic.TryGetValue(abName, out Dictionary<string, MeshItem> meshNameDic))
            {
                return false;
            }
            return meshNameDic.TryGetValue(assetName, out meshItem);
        }

        private void UpdateUnloadMesh()
        {
            if (WebGLMemory.IsMemoryTagWarming(WebGLMemory.MemoryTag.SceneMesh) || 
                WebGLMemory.memoryState == WebGLMemory.MemoryState.Crash)
            {
                // Visiting a node costs 2 and an unload adds 5. A frame therefore checks at most
                // 10 nodes without unloads, or unloads at most 3 meshes (7, 14, 21).
                int maxUpdateCount = 20;
                int updateCount = 0;
                float curTime = SRPTime.GetFrameTime();
                if (null == destroyIter)
                {
                    destroyIter = waitDestroyList.First;
                }
                while (null != destroyIter && updateCount < maxUpdateCount)
                {
                    MeshItem meshItem = destroyIter.Value;
                    LinkedListNode<MeshItem> currentIter = destroyIter;
                    // The iterator moves on before the current node may be removed, so removal
                    // doesn't break the walk.
                    destroyIter = destroyIter.Next;
                    updateCount += 2;
                    // An item taken again with GetMesh leaves the list, and its next ReleaseMesh
                    // queues it again.
                    if (meshItem.state != State.Disable)
                    {
                        meshItem.inWaitRelease = false;
                        waitDestroyList.Remove(currentIter);
                        continue;
                    }
                    // Items released less than five seconds ago stay in the list and are checked
                    // on a later pass.
                    if (curTime - meshItem.lastReleaseTime >= 5.0f)
                    {
                        WebGLMemory.graphicMem -= meshItem.memSize;
                        WebGLMemory.DecMemoryTagSize(WebGLMemory.MemoryTag.SceneMesh, meshItem.memSize, meshItem.assetName);
                        Resources.UnloadAsset(meshItem.mesh);
                        meshItem.inWaitRelease = false;
                        waitDestroyList.Remove(currentIter);
                        updateCount += 5;
                        if (meshAbDic.TryGetValue(meshItem.abName, out var meshNameDic))
                        {
                            meshNameDic.Remove(meshItem.assetName);
                            if (meshNameDic.Count <= 0)
                            {
                                meshAbDic.Remove(meshItem.abName);
                                DictionaryPool<string, MeshItem>.Release(meshNameDic);
                            }
                            // The entry goes back to the pool only when its inner dictionary was
                            // found; otherwise the error below is logged and the item is left out
                            // of both the maps and the pool.
                            sceneMeshPool.Release(meshItem);
                        }
                        else
                        {
                            WebGLLogs.LogError(WebGLLogType.Error_One, string.Format("[SceneMeshPols] BigBug!!对象管理错乱，可能导致渲染错误  {0}", meshItem.abName), "");
                        }
                    }
                }
            }
            else 
            {
                // When pressure ends, the scan is reset so the next pass starts from the oldest
                // release.
                destroyIter = waitDestroyList.First;
            }
        }
    }
}
