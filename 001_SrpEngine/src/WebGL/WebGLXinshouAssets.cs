/*
 * Editor-created ScriptableObject that lists newbie-period assets by path and guid, each with
 * character-creation, profession, sex and level filters, together with a switch that turns
 * collection on and the role level up to which bundles are collected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine.WebGL
{
    [CreateAssetMenu(menuName = "SrpEngine/WebGL/WebGLXinshouAssets")]
    public class WebGLXinshouAssets : ScriptableObject
    {
        /// <summary>
        /// Marked Serializable so the entries in assetList are saved with the asset and shown in
        /// the inspector.
        /// </summary>
        [Serializable]
        public class AssetItem
        {
            public string path;
            public string guid;

            //创角开发
            public bool chuangjue;
            
            //职业,0通用，1到5战士法师射手野蛮人刺客牧师
            //battle_role_prof\csv_battle_role_prof.txt
            public int profFlag;
            //性别，0通用，1男，2女
            public int sexFlag;
            //等级，0为不限制
            public int level;
        }
        [Tooltip("是否开启收集")]
        public bool isUseCollect = false;
        
        [Tooltip("只收集该等级内的AB")]
        public int xinshouRoleLevel = 20;

        [Tooltip("新手期的资源")]
        public List<AssetItem> assetList = new List<AssetItem>();
        Dictionary<string, AssetItem> assetDic = new Dictionary<string, AssetItem>();
      
    }
}
