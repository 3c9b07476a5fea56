/*
 * Holds the baked attach-point tracks for one animation state. Init builds, once, a map from each
 * attach-point index to the track that lists it. GetAttachPointData then samples that track at a
 * time, or returns a default pose for an index with no track. Init must be called before lookups;
 * the layer controller does this when it caches the data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GPUSkin
{
    [Serializable]
    public class AnimAttachPointData : ScriptableObject
    {
        public int nameHash;
        public AnimAttachPointTrsData[] trsDataArray;
        
        private Dictionary<int, AnimAttachPointTrsData> indexDataDic = new Dictionary<int, AnimAttachPointTrsData>();
        private bool isInit;

        public void Init()
        {
            if (isInit)
            {
                return;
            }
            // Set before the null check, so a null array leaves the map empty for good.
            isInit = true;
            
            if (trsDataArray == null)
            {
                return;
            }
            indexDataDic.Clear();
            for (int i = 0; i < trsDataArray.Length; i++)
            {
                var trsData = trsDataArray[i];
                if (trsData.indexs == null || trsData.indexs.Length == 0)
                {
                    continue;
                }
                for (int j = 0; j < trsData.indexs.Length; j++)
                {
                    // Uses Add, so an index listed by two tracks makes Init throw.
                    indexDataDic.Add(trsData.indexs[j], trsData);
                }
            }
        }

        public AttachPointData GetAttachPointData(int index, float passTime)
        {
            if (!indexDataDic.TryGetValue(index, out var trsData))
            {
                return default;
            }

            return trsData.GetLocalPosition(passTime);
        }
    }
}
