/*
 * Asset holding the UI LOD configuration that UILods.Initialize reads: an on/off switch, a
 * megabyte memory cap per memory tier, the participating prefabs with their package ids, and
 * bundle prefixes excluded from the debug check.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine.WebGL
{
    [CreateAssetMenu(menuName = "SrpEngine/UILods")]
    public class UILodsSetting: ScriptableObject
    {
        [System.Serializable]
        public class PrefabItem
        {
            public int abNameStrId;
            public int assetNameStrId;
            /// <summary>
            /// StringPool ids resolved into the names of the packages this prefab's LOD assets come
            /// from.
            /// </summary>
            public List<int> packageStrIdList;
        }

        public bool isUse;
        [Tooltip("限定在低内存模式下的最大内存占用(单位M)")]
        public int lowMemSizeLimit = 10;
        [Tooltip("限定在中等内存模式下的最大内存占用(单位M)")]
        public int normalMemSizeLimit = 20;
        [Tooltip("限定在大内存模式下的最大内存占用(单位M)")]
        public int bigMemSizeLimit = 50;
        [Tooltip("参与使用Lod的prefab")]
        public List<PrefabItem> prefabs = new List<PrefabItem>();
        [Tooltip("线上收集时排除一类raimage，如SceneLoading相关")]
        public List<string> excludeCollectRawimagePrefixList = new List<string>();
    }
}
