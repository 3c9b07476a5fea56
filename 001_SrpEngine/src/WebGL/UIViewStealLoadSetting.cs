/*
 * Asset holding the background preload configuration that UIViewStealLoad.Initialize reads: an
 * on/off switch, a cap on saved entries and a cache time in minutes for each memory tier, and the
 * prefabs eligible for preloading as StringPool ids.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace SrpEngine.WebGL
{
    [CreateAssetMenu(menuName = "SrpEngine/StealLoad")]
    public class UIViewStealLoadSetting: ScriptableObject
    {
        [Serializable]
        public class PrefabItem
        {
            public int abNameStrId;
            public int assetNameStrId;
        }

        public bool isUseStealLoad;
        
        [Tooltip("在低内存模式下，最大的恳求缓存数量")]
        public int lowMemStealCount = 100;
        [Tooltip("在低内存模式下，偷加载时间小于该时间的界面，下次加载会被优先缓存(单位:分)")]
        public int lowMemCacheTime = 5;
        
        [Tooltip("在中等内存模式下，最大的恳求缓存数量")]
        public int normalMemStealCount = 300;
        [Tooltip("在中等内存模式下，偷加载时间小于该时间的界面，下次加载会被优先缓存(单位:分)")]
        public int normalMemCacheTime = 5;
        
        [Tooltip("在高内存模式下，最大的恳求缓存数量")]
        public int bigMemStealCount = 500;
        [Tooltip("在高内存模式下，偷加载时间小于该时间的界面，下次加载会被优先缓存(单位:分)")]
        public int bigMemCacheTime = 5;

        [Tooltip("参与使用Lod的prefab")]
        public List<PrefabItem> prefabs = new List<PrefabItem>();

    }
}
