/*
 * Supplies per-frame attach-point poses for one animation layer and loads their data lazily from
 * AttachPointPools. Initialize maps each state hash to a slot in attachPointABInfos. Each slot has
 * a state in assetStates that moves from None to Loading to Override. GetAttachPointLocalPos
 * answers from the cache or starts and polls a load, so callers retry on later frames until
 * success turns true. IncRef must come before any lookup, and when the last DecRef arrives,
 * ReleaseAll returns or cancels every slot it touched.
 */
using System;
using System.Collections.Generic;
using SrpEngine.WebGL;
using UnityEngine;
using LoadPriority = SrpEngine.WebGL.WebGLLoadUtility.LoadPriority;

namespace GPUSkin
{
    [Serializable]
    public class ActorAttachPointLayerController
    {
        public int defaultNameHash;
        public AttachPointABInfo[] attachPointABInfos;

        /// <summary>
        /// Holds loaded attach-point data by state hash, filled only through
        /// AddAnimAttachPointData.
        /// </summary>
        private Dictionary<int, AnimAttachPointData> attachPointAssetDic = new Dictionary<int, AnimAttachPointData>();
        public bool isAttachPointFinish { get; private set; }

        private bool isInit;
        private int refCount;

        /// <summary>
        /// Priority used for new load requests. SetLoadPriority raises the priority of loads
        /// already in flight only when the new value is greater.
        /// </summary>
        private LoadPriority loadPriority = LoadPriority.Default;
        /// <summary>
        /// Parallel to attachPointABInfos: one load state per slot.
        /// </summary>
        private GPUSkinAssetState[] assetStates;
        /// <summary>
        /// Loading slots are cancelled on release and loaded slots are released, so each slot sits
        /// in at most one of these lists at a time.
        /// </summary>
        private List<int> loadingSlotList = new List<int>();
        private List<int> loadedSlotList = new List<int>();
        /// <summary>
        /// Maps a state hash to the first slot index carrying it. A later duplicate hash is
        /// ignored.
        /// </summary>
        private Dictionary<int, int> stateIndexDic;
        
        /// <summary>
        /// Looks the pose up in three steps: the cache, then the slot index, then a load attempt.
        /// Returns success false before Initialize, for an unknown hash, or while the data is still
        /// loading.
        /// </summary>
        public void GetAttachPointLocalPos(int nameHash, int index, float passTime, out AttachPointData attachPointData, out bool success)
        {
            if (!isInit)
            {
                attachPointData = default;
                success = false;
                return;
            }

            //首先尝试直接拿 如果拿到了直接返回
            if (attachPointAssetDic.TryGetValue(nameHash, out AnimAttachPointData attachPointAnimData))
            {
                attachPointData = attachPointAnimData.GetAttachPointData(index, passTime);
                success = true;
                return;
            }

            if (!stateIndexDic.TryGetValue(nameHash, out int slotIndex))
            {
                attachPointData = default;
                success = false;
                return;
            }

            //尝试加载数据
            if (TryGetOrLoadData(slotIndex))
            {
                if (!attachPointAssetDic.TryGetValue(nameHash, out attachPointAnimData))
                {
                    Debug.LogError("出错 获取挂点 : " + nameHash);
                }
                // Reached on the same call that first finds the pool data ready, because
                // TryGetOrLoadData has just added it to attachPointAssetDic.
                attachPointData = attachPointAnimData.GetAttachPointData(index, passTime);
                success = true;
                return;
            }

            attachPointData = default;
            success = false;
        }

        public void AddAnimAttachPointData(AnimAttachPointData animAttachPointData)
        {
            if (animAttachPointData == null)
            {
                return;
            }

            // The first data for a hash wins. It is initialised once here so its index table
            // exists before any lookup.
            if (!attachPointAssetDic.ContainsKey(animAttachPointData.nameHash))
            {
                animAttachPointData.Init();
                attachPointAssetDic.Add(animAttachPointData.nameHash, animAttachPointData);
                // Finish turns true once the cached count reaches the number of slots. For
                // example, 3 infos need 3 distinct hashes added.
                if (attachPointAssetDic.Count >= attachPointABInfos.Length)
                {
                    isAttachPointFinish = true;
                }
            }
        }
        
        /// <summary>
        /// Runs only once per init cycle. ReleaseAll clears isInit, so the next IncRef rebuilds the
        /// state array and the hash map from scratch.
        /// </summary>
        public void Initialize()
        {
            if (isInit)
            {
                return;
            }
            isInit = true;

            assetStates = new GPUSkinAssetState[attachPointABInfos.Length];
            stateIndexDic = new Dictionary<int, int>();
            for (int i = 0; i < attachPointABInfos.Length; i++)
            {
                if (!stateIndexDic.ContainsKey(attachPointABInfos[i].nameHash))
                {
                    stateIndexDic.Add(attachPointABInfos[i].nameHash,i);
                }
            }
        }

        public void IncRef()
        {
            Initialize();
            refCount++;
        }

        public void DecRef()
        {
            refCount--;
            if (refCount < 0)
            {
                Debug.LogErrorFormat("[ActorAnimControllerSetting] BigBug!!! {0}，引用小于0", "");
            }

            // Zero or below releases everything, so a DecRef without a matching IncRef also
            // triggers a release.
            if (refCount <= 0)
            {
                ReleaseAll();
            }
        }

        private void ReleaseAll()
        {
            if (!isInit)
            {
                return;
            }

            // Cleared first so that a repeated call returns early and any lookup made after
            // release reports failure.
            isInit = false;
            
            foreach (var slotIndex in loadedSlotList)
            {
                var slotInfo = attachPointABInfos[slotIndex];
                AttachPointPools.Instance.ReleaseData(slotInfo.abName, slotInfo.assetName);
            }
            loadedSlotList.Clear();
            foreach (var slotIndex in loadingSlotList)
            {
                var slotInfo = attachPointABInfos[slotIndex];
                AttachPointPools.Instance.TryCancleLoadAsset(slotInfo.abName, slotInfo.assetName);
            }
            loadingSlotList.Clear();
            
            attachPointAssetDic.Clear();
            isAttachPointFinish = false;
            // Resetting every slot to None lets a later load restart it from the beginning.
            for (int i = 0; i < assetStates.Length; i++)
            {
                assetStates[i] = GPUSkinAssetState.None;
            }
        }

        public void SetLoadPriority(LoadPriority loadPriority)
        {
            if (loadPriority > this.loadPriority)
            {
                TryChangePriority(loadPriority);
            }
            this.loadPriority = loadPriority;
        }

        /// <summary>
        /// While a slot is Loading, each call just polls the pool and never requests the load
        /// again. When data arrives, the slot moves from the loading list to the loaded list and is
        /// marked Override.
        /// </summary>
        private bool TryGetOrLoadData(int slotIndex)
        {
            if (assetStates[slotIndex] == GPUSkinAssetState.Override)
            {
                return true;
            }

            var slotInfo = attachPointABInfos[slotIndex];
            var assetData = AttachPointPools.Instance.TryGetData(slotInfo.abName, slotInfo.assetName);
            if (null == assetData)
            {
                if (assetStates[slotIndex] == GPUSkinAssetState.None)
                {
                    assetStates[slotIndex] = GPUSkinAssetState.Loading;
                    loadingSlotList.Add(slotIndex);
                    AttachPointPools.Instance.TryLoadData(slotInfo.abName, slotInfo.assetName, loadPriority, true);
                }

                return false;
            }
            loadingSlotList.Remove(slotIndex);
            loadedSlotList.Add(slotIndex);
            assetStates[slotIndex] = GPUSkinAssetState.Override;
            AddAnimAttachPointData(assetData);
            return true;
        }

        /// <summary>
        /// Resends the new priority for every slot still in flight. Slots that are already loaded
        /// are not touched.
        /// </summary>
        private void TryChangePriority(LoadPriority loadPriority)
        {
            for (int i = loadingSlotList.Count - 1; i >= 0 ; i--)
            {
                var slotIndex = loadingSlotList[i];
                var slotInfo = attachPointABInfos[slotIndex];
                AttachPointPools.Instance.TryChangeLoadPriority(slotInfo.abName, slotInfo.assetName, loadPriority);
            }
        }
    }
}
