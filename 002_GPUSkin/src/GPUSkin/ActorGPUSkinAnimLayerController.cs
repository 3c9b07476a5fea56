/*
 * Manages one animation layer's clip data and the baked animation textures behind it. Clip data is
 * indexed by state hash at Initialize. Textures load lazily from AnimGPUSkinPools per slot of
 * animClipDatas and follow the same None, Loading, Override states used for attach points. The
 * layer is reference counted: IncRef initialises it, and the last DecRef cancels pending loads,
 * releases loaded textures and clears cached transition data. Lookups return null before
 * initialisation or while a texture is still loading, so callers poll.
 */
using System;
using System.Collections.Generic;
using SrpEngine.WebGL;
using UnityEngine;
using LoadPriority = SrpEngine.WebGL.WebGLLoadUtility.LoadPriority;

namespace GPUSkin
{
    [Serializable]
    public class ActorGPUSkinAnimLayerController
    {
        public int defaultNameHash;
        public AnimClipData[] animClipDatas;

        private Dictionary<int, AnimClipData> nameHash2AnimDataDic;
        private Dictionary<int, Texture> nameHash2AnimTexDic;
        public bool isAnimClipFinish { get; private set; }

        private Dictionary<int, AnimClipTransitionData> defaultTransitionDataDic = new Dictionary<int, AnimClipTransitionData>();

        private bool isInit;
        private int refCount;
        private LoadPriority loadPriority = LoadPriority.Default;
        /// <summary>
        /// Parallel to animClipDatas: one texture load state per slot.
        /// </summary>
        private GPUSkinAssetState[] texLoadStates;
        private List<int> loadingSlotList = new List<int>();
        private List<int> loadedSlotList = new List<int>();
        /// <summary>
        /// State hash to slot index. Built with Add, so two clip data entries with the same
        /// nameHash make Initialize throw.
        /// </summary>
        private Dictionary<int, int> stateIndexDic;

        public void Initialize()
        {
            if (isInit)
            {
                return;
            }
            isInit = true;
            
            texLoadStates = new GPUSkinAssetState[animClipDatas.Length];
            stateIndexDic = new Dictionary<int, int>();
            for (int i = 0; i < animClipDatas.Length; i++)
            {
                stateIndexDic.Add(animClipDatas[i].nameHash,i);
            }

            if (nameHash2AnimDataDic == null)
            {
                nameHash2AnimDataDic = new Dictionary<int, AnimClipData>();
            }
            // Null entries are skipped here, and for a duplicate hash the first entry is kept.
            nameHash2AnimDataDic.Clear();
            for (int i = 0; i < animClipDatas.Length; i++)
            {
                var data = animClipDatas[i];
                if (data == null)
                {
                    continue;
                }
                if (!nameHash2AnimDataDic.ContainsKey(data.nameHash))
                {
                    nameHash2AnimDataDic.Add(data.nameHash, data);
                }
            }

            // The texture cache is kept between init cycles and only cleared by ReleaseAll.
            if (nameHash2AnimTexDic == null)
            {
                nameHash2AnimTexDic = new Dictionary<int, Texture>();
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
                Debug.LogError($"[ActorAnimControllerSetting] BigBug!!! ，引用小于0");
            }

            // Zero or below releases all resources, including after an unmatched DecRef that has
            // already logged an error.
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

            // Cleared first so a repeated call returns early and lookups return null until the
            // next IncRef.
            isInit = false;
            
            foreach (var slotIndex in loadedSlotList)
            {
                var slotInfo = animClipDatas[slotIndex];
                AnimGPUSkinPools.Instance.ReleaseClip(slotInfo.abName, slotInfo.assetName);
            }
            loadedSlotList.Clear();
            // Dropped on release, so default transition data is rebuilt fresh after the next
            // IncRef.
            defaultTransitionDataDic.Clear();
            foreach (var slotIndex in loadingSlotList)
            {
                var slotInfo = animClipDatas[slotIndex];
                AnimGPUSkinPools.Instance.TryCancleLoadAsset(slotInfo.abName, slotInfo.assetName);
            }
            loadingSlotList.Clear();
            
            nameHash2AnimTexDic.Clear();
            isAnimClipFinish = false;
            for (int i = 0; i < texLoadStates.Length; i++)
            {
                texLoadStates[i] = GPUSkinAssetState.None;
            }
        }

        public AnimClipData GetAnimClipData(int nameHash)
        {
            if (!isInit)
            {
                return null;
            }
            nameHash2AnimDataDic.TryGetValue(nameHash, out var animData);
            return animData;
        }

        /// <summary>
        /// Despite its parameter name, this compares the state name string. It is a linear search
        /// over the clip data and returns the first match.
        /// </summary>
        public AnimClipData TryGetAnimClipData(string stateNameHash)
        {
            if (!isInit)
            {
                return null;
            }
            foreach (var kv in nameHash2AnimDataDic)
            {
                if (kv.Value.stateName == stateNameHash)
                {
                    return kv.Value;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Does not check isInit, so it still answers from the last built map after a release.
        /// </summary>
        public bool ExistState(int nameHash)
        {
            return nameHash2AnimDataDic.ContainsKey(nameHash);
        }

        /// <summary>
        /// Same lookup order as the attach points: the cache, the slot index, then a load attempt.
        /// Returns null while the texture is loading.
        /// </summary>
        public Texture GetAnimTex(int nameHash)
        {
            if (!isInit)
            {
                return null;
            }
            
            //首先尝试直接拿 如果拿到了直接返回
            if (nameHash2AnimTexDic.TryGetValue(nameHash, out var tex))
            {
                return tex;
            }

            if (!stateIndexDic.TryGetValue(nameHash, out var slotIndex))
            {
                return null;
            }
            //尝试加载数据
            if (TryGetOrLoadTex(slotIndex))
            {
                nameHash2AnimTexDic.TryGetValue(nameHash, out tex);
                return tex;
            }
            return null;
        }

        public void AddAnimTex(int nameHash, Texture animTex)
        {
            if (animTex == null)
            {
                return;
            }
            if (!nameHash2AnimTexDic.ContainsKey(nameHash))
            {
                nameHash2AnimTexDic.Add(nameHash, animTex);
                // The finish flag becomes true once the texture count reaches the number of slots;
                // ReleaseAll clears it.
                if (nameHash2AnimTexDic.Count >= animClipDatas.Length)
                {
                    isAnimClipFinish = true;
                }
            }
        }

        /// <summary>
        /// Raising the priority also updates loads already in flight. Lowering it only affects
        /// loads started later.
        /// </summary>
        public void SetLoadPriority(LoadPriority loadPriority)
        {
            if (loadPriority > this.loadPriority)
            {
                TryChangePriority(loadPriority);
            }
            this.loadPriority = loadPriority;
        }

        /// <summary>
        /// A slot in Loading state only polls the pool. When the texture arrives, the slot moves to
        /// the loaded list, is marked Override, and the texture is cached under the slot's own
        /// nameHash.
        /// </summary>
        private bool TryGetOrLoadTex(int slotIndex)
        {
            if (texLoadStates[slotIndex] == GPUSkinAssetState.Override)
            {
                return true;
            }

            var slotInfo = animClipDatas[slotIndex];
            var assetData = AnimGPUSkinPools.Instance.TryGetData(slotInfo.abName, slotInfo.assetName);
            if (null == assetData)
            {
                if (texLoadStates[slotIndex] == GPUSkinAssetState.None)
                {
                    texLoadStates[slotIndex] = GPUSkinAssetState.Loading;
                    loadingSlotList.Add(slotIndex);
                    AnimGPUSkinPools.Instance.TryLoadClip(slotInfo.abName, slotInfo.assetName, loadPriority, true);
                }

                return false;
            }
            loadingSlotList.Remove(slotIndex);
            loadedSlotList.Add(slotIndex);
            texLoadStates[slotIndex] = GPUSkinAssetState.Override;
            AddAnimTex(slotInfo.nameHash, assetData);
            return true;
        }
        
        private void TryChangePriority(LoadPriority loadPriority)
        {
            for (int i = loadingSlotList.Count - 1; i >= 0 ; i--)
            {
                var slotIndex = loadingSlotList[i];
                var slotInfo = animClipDatas[slotIndex];
                AnimGPUSkinPools.Instance.TryChangeLoadPriority(slotInfo.abName, slotInfo.assetName, loadPriority);
            }
        }

        /// <summary>
        /// Default transition for a destination state, cached per hash until release: no exit time,
        /// and a 0.3 duration that is not fixed (hasFixedDuration is false).
        /// </summary>
        public AnimClipTransitionData GetDefaultTransitionData(int nameHash)
        {
            if (defaultTransitionDataDic.TryGetValue(nameHash, out var data))
            {
                return data;
            }
            data = new AnimClipTransitionData()
            {
                destNameHash = nameHash,
                destStateTime = 0.9f,
                duration = 0.3f,
                offset = 0f,
                orderedInterruption = true,
                exitTime = 1f,
                hasExitTime = false,
                hasFixedDuration = false,
                canTransitionToSelf = true,
            };
            defaultTransitionDataDic.Add(nameHash, data);
            return data;
        }
    }
}
