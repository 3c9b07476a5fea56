/*
 * Editor-created settings asset for loading prefabs in the background on the map interface. It
 * holds an on/off switch, a per-memory-tier cap on how many to load with a cache time in minutes,
 * and the list of prefabs to load. The code here only stores these values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine.WebGL
{
    [CreateAssetMenu(menuName = "SrpEngine/UIViewStealLoad")]
    public class UIViewStealLoadSetting : ScriptableObject
    {
        [System.Serializable]
        public class PrefabItem
        {
            public int abNameStrId;             //ab包名字的字符串id
            public int assetNameStrId;          //资源名字的字符串id
        }

        //地图界面偷偷加载配置
        public bool isUseStealLoad;                                       //是否开启偷偷加载
        /// <summary>
        /// Defaults rise with the memory tier: 200 and 10 for low, 400 and 20 for normal, 400 and
        /// 60 for big.
        /// </summary>
        [Tooltip("限定在低内存模式下偷偷下载的最大数量")]
        public int lowMemStealCount = 200;                             //低内存模式下偷偷下载的最大数量
        [Tooltip("限定在低内存模式下的缓存时间(分钟)")]
        public int lowMemCacheTime = 10;                           //低内存模式下的缓存时间(设置为0表示永久缓存)
        [Tooltip("限定在中等内存模式下偷偷下载的最大数量")]
        public int normalMemStealCount = 400;                          //中等内存模式下偷偷下载的最大数量
        [Tooltip("限定在中等内存模式下的缓存时间(分钟)")]
        public int normalMemCacheTime = 20;                      //中等内存模式下的缓存时间(设置为0表示永久缓存)
        [Tooltip("限定在大内存模式下偷偷下载的最大数量")]
        public int bigMemStealCount = 400;                              //大内存模式下偷偷下载的最大数量
        [Tooltip("限定在大内存模式下的缓存时间(分钟)")]
        public int bigMemCacheTime = 60;                           //大内存模式下的缓存时间(设置为0表示永久缓存)

        //偷偷加载的资源
        public List<PrefabItem> prefabs = new List<PrefabItem>();
    }
}
