/*
 * Holds editor-authored settings for background asset loading as a ScriptableObject created from
 * the SrpEngine menu. It has a collect toggle, a role-level range, a flat asset list, and two
 * lists of per-profession-and-sex asset groups: one collected and one filled in by hand. Each
 * AssetItem names an asset key, its WebGLStealLoad.AssetType, a load priority and a level.
 */
using System;
using System.Collections.Generic;
using SrpEngine.Modules;
using UnityEngine;


namespace SrpEngine.WebGL
{
    [CreateAssetMenu(menuName = "SrpEngine/WebGLStealLoadSetting")]
    public class WebGLStealLoadSetting : ScriptableObject
    {
        [Tooltip("是否开启收集")]
        public bool isUseCollect;


        [Tooltip("只收集大于该等级内的AB")]
        public int minXinshouRoleLevel = 1;

        [Tooltip("只收集该等级内的Asset")]
        public int maxXinshouRoleLevel = 100;

        [Tooltip("只收集小于该等级内的AB")]
        public List<AssetItem> assetList = new List<AssetItem>();

        [Serializable]
        public class AssetItem
        {
            public string assetKey;
            public WebGLStealLoad.AssetType assetType;

            public WebGLLoadUtility.LoadPriority loadPriority;
            public int level;
        }

        [Tooltip("不同职业性别在新手需要预加载的资源（跑AB收集，新建角色后再次进入）")]
        public List<ProfSexAssetGroupItem> profSexXinshou0 = new List<ProfSexAssetGroupItem>();

        [Tooltip("不同职业性别在新手需要预加载的资源（手填）")]
        public List<ProfSexAssetGroupItem> builtinProfSexXinshou = new List<ProfSexAssetGroupItem>();


        [Serializable]
        public class ProfSexAssetGroupItem
        {
            public int prof;
            public int sex;
            public List<AssetItem> assetItems = new List<AssetItem>();
        }

        /// <summary>
        /// Starts empty. Unity does not serialize private Dictionary fields, so it is empty again
        /// whenever the asset loads.
        /// </summary>
        private Dictionary<string, AssetItem> assetDic = new Dictionary<string, AssetItem>();
    }
}
