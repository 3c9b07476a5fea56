/*
 * Pools meshes baked from SkinnedMeshRenderers and reuses them by vertex count. GetBakeMesh bakes
 * into a parked mesh of the same vertex count, or into a new one, and returns an id.
 * ReleaseBakeMesh parks the mesh in that count's queue with a release time. Update destroys meshes
 * that stay parked long enough, a few list nodes per call. The memory of every created mesh is
 * added to WebGLMemory.graphicMem and removed when the mesh is destroyed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SrpEngine.Modules;
using UnityEngine.Events;

//网页端不支持 SkinnedMeshRenderer.BakeMesh(bakeMesh, true);
namespace SrpEngine.WebGL
{
    public class BakeMeshPools
    {
        /// <summary>
        /// Instance creates and initializes only on first use; OnGameStop leaves the instance in
        /// place, so Initialize has to be called again after a stop before GetBakeMesh hands out
        /// meshes.
        /// </summary>
        static BakeMeshPools impl;
        public static BakeMeshPools Instance
        {
            get
            {
                if(impl == null)
                {
                    impl = new BakeMeshPools();
                    impl.Initialize();
                }
                return impl;
            }
        }
        enum State
        {
            None,
            Active,
            Disable,
        }

        class BakeMeshItem
        {
            public int bakeId;
            public State state;
            public int vertCount;
            public Mesh mesh;
            public int mem;
            public float releaseTime;
            public void Clear()
            {
                bakeId = 0;
                state = State.None;
                vertCount = 0;
                mesh = null;
                mem = 0;
                releaseTime = 0;
            }
        }

        private bool isInitialized = false;

        static ObjectPool<BakeMeshItem> meshItemPool = new ObjectPool<BakeMeshItem>(delegate (BakeMeshItem l) { l.Clear(); });
        /// <summary>
        /// Meshes currently handed out, by bake id.
        /// </summary>
        Dictionary<int, BakeMeshItem> activeDic = new Dictionary<int, BakeMeshItem>();
        Dictionary<int, Queue<BakeMeshItem>> bakeMeshPool = new Dictionary<int, Queue<BakeMeshItem>>(); //key是顶点数，网格重用
        /// <summary>
        /// Every mesh this pool created, in creation order, whether active or parked; only
        /// UpdateDestroy removes entries.
        /// </summary>
        LinkedList<BakeMeshItem> waitDestroyList = new LinkedList<BakeMeshItem>();
        /// <summary>
        /// Where UpdateDestroy resumes on its next call, so the walk spreads over frames.
        /// </summary>
        LinkedListNode<BakeMeshItem> destroyIter = null;

        int bakeIncId = 0;
        int totalMeshCount = 0;
        /// <summary>
        /// Sum of CalcAssetMemSize over the meshes not yet destroyed.
        /// </summary>
        int totalMeshSize = 0;
        public void Initialize()
        {
            isInitialized = true;
        }

        public void OnGameStop()
        {
            isInitialized = false;
            activeDic.Clear();
            bakeMeshPool.Clear();
            waitDestroyList.Clear();
            destroyIter = null;
            bakeIncId = 0;
            totalMeshCount = 0;
            totalMeshSize = 0;
        }

        public void Update()
        {
            if (!isInitialized)
                return;

            UpdateDestroy();
        }

        public int GetBakeMesh(SkinnedMeshRenderer renderer, out Mesh bakeMesh)
        {
            int bakeId = 0;
            bakeMesh = null;
            if (!isInitialized)
                return 0;

            if (null == renderer || null == renderer.sharedMesh)
            {
                return 0;
            }

            int vertexCount = renderer.sharedMesh.vertexCount;
            // Ids start at 1; 0 is returned when the pool is stopped or the renderer has no shared
            // mesh.
            bakeId = ++bakeIncId;

            //池子里获取
            BakeMeshItem item;
            // A reused mesh is baked over in place and keeps its first memory size, since its
            // vertex count matches.
            if (TryGetMeshItemInPool(vertexCount, out item))
            {
                activeDic.Add(bakeId, item);
                item.bakeId = bakeId;
                bakeMesh = item.mesh;
                renderer.BakeMesh(bakeMesh);
                // Emptying uv and tangents drops those channels from the baked copy, and
                // UploadMeshData(false) keeps the mesh readable so it can be baked into again
                // after reuse.
                bakeMesh.uv = new Vector2[0];
                bakeMesh.tangents = new Vector4[0];
                bakeMesh.UploadMeshData(false);
                return bakeId;
            }

            //网页端不支持 SkinnedMeshRenderer.BakeMesh(bakeMesh, true);
            bakeMesh = new Mesh();    
            renderer.BakeMesh(bakeMesh);

            bakeMesh.uv = new Vector2[0];
            bakeMesh.tangents = new Vector4[0];
            bakeMesh.UploadMeshData(false);

            item = meshItemPool.Get();
            item.bakeId = bakeId;
            item.vertCount = vertexCount;
            item.mesh = bakeMesh;  
            item.mem = WebGLMemory.CalcAssetMemSize(bakeMesh);
            item.state = State.Active;

            activeDic.Add(bakeId, item);
            totalMeshCount += 1;
            totalMeshSize += item.mem;
            WebGLMemory.graphicMem += item.mem;
            waitDestroyList.AddLast(item);
       
            // The list holds active and parked meshes together, so more than 40 means that many
            // baked meshes are alive at once.
            if (waitDestroyList.Count > 40)
            {
                UnityEngine.Debug.LogErrorFormat("[BakeMeshPools] GetBakeMesh，BigBug!!!， 内存可能泄漏!!!!，数量为 {0}, {1}, {2}", waitDestroyList.Count, renderer.name, bakeMesh.name);
            }
            return bakeId;
        }

        public void ReleaseBakeMesh(int bakeId)
        {
            if(false == isInitialized)
            {
                return;
            }
            BakeMeshItem item;
            if (!activeDic.TryGetValue(bakeId, out item))
            {
                UnityEngine.Debug.LogErrorFormat("[BakeMeshPools] ReleaseBakeMesh BigBug!!, 不存在对应的id, {0}", bakeId);
                return;
            }
            activeDic.Remove(bakeId);
    
            // The item stays in waitDestroyList, and the release time starts its countdown there;
            // until it expires, GetBakeMesh can take the item back from the queue.
            item.state = State.Disable;
            item.releaseTime = SRPTime.GetFrameTime();
            Queue<BakeMeshItem> queue;
            if(!bakeMeshPool.TryGetValue(item.vertCount, out queue))
            {
                queue = new Queue<BakeMeshItem>();
                bakeMeshPool.Add(item.vertCount, queue);
            }

            queue.Enqueue(item);
        }


        bool TryGetMeshItemInPool(int vertexCount, out BakeMeshItem meshItem)
        {
            meshItem = null;
            Queue<BakeMeshItem> queue;
            if (!bakeMeshPool.TryGetValue(vertexCount, out queue))
            {
                return false;
            }

            // Entries that are not Disable, or belong to another vertex count, are dropped from the queue while searching.
            while(queue.Count > 0)
            {
                BakeMeshItem item = queue.Dequeue();
                // A destroyed mesh's item stays queued after UpdateDestroy recycles it, cleared to
                // None or reused for another mesh, so state and vertex count are checked again
                // here.
                if(item.state == State.Disable && item.vertCount == vertexCount)
                {
                    item.state = State.Active;
                    item.releaseTime = 0;
                    meshItem = item;
                    break;
                }
            }

            return null != meshItem;
        }

        void UpdateDestroy()
        {
            if (null == destroyIter)
            {
                destroyIter = waitDestroyList.First;
            }

            // Each visited node costs 10 and each destroyed mesh 10 more against the cap of 20, so
            // one call looks at no more than two nodes. Example: first node active, second
            // expired: both are visited, the second is destroyed, and the loop ends at 30.
            int maxDestroyCount = 20;//每次销毁太多对象，会有卡顿
            int loopCount = 0;
            float frameTime = SRPTime.GetFrameTime();
            while (null != destroyIter && loopCount < maxDestroyCount) //Iter会变化，导致死循环
            {
                var value = destroyIter.Value;
                var tempIter = destroyIter;
                // Advancing before a possible removal keeps the saved position valid; reaching the
                // end resets the walk to the first node on the next call.
                destroyIter = destroyIter.Next;
           
                loopCount += 10;

                // Parked meshes are destroyed once GetFrameTime has moved more than 60 past their
                // release; active ones are skipped.
                if (value.state == State.Disable && frameTime - value.releaseTime > 60)
                {
                    value.mesh.Clear();
                    UnityEngine.Object.DestroyImmediate(value.mesh, true);
                    waitDestroyList.Remove(tempIter);

                    totalMeshCount -= 1;
                    totalMeshSize -= value.mem;
                    WebGLMemory.graphicMem -= value.mem;

                    // The item may still sit in its vertex-count queue after recycling; the state
                    // check in TryGetMeshItemInPool discards it there.
                    meshItemPool.Release(value);
                    loopCount += 10;
                }
            }
        }

        public int GetMeshCount()
        {
            return totalMeshCount;
        }

        public int GetMeshSize()
        {
            return totalMeshSize;
        }
    }
}
