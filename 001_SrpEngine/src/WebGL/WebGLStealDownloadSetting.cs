/*
 * Asset holding two lists of bundle entries, each with a name, a level and a load priority,
 * created through the SrpEngine asset menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// 开始偷偷Ab的资源配置
    /// </summary>
    [CreateAssetMenu(menuName = "SrpEngine/WebGLStealDownloadSetting")]
    public class WebGLStealDownloadSetting : ScriptableObject
    {
        /// <summary>
        /// Marked Serializable so Unity stores the entries inside both lists.
        /// </summary>
        [Serializable]
        public class ABItem
        {
            public string name;
            public int level;
            public WebGLLoadUtility.LoadPriority loadPriority;
        }
        [Tooltip("收集到的AB")]
        public List<ABItem> abList = new List<ABItem>();
        [Tooltip("手填部分")]
        public List<ABItem> builtinABList = new List<ABItem>();
        /// <summary>
        /// Private and without SerializeField, so Unity does not save it with the asset.
        /// </summary>
        private Dictionary<string, ABItem> abDic = new Dictionary<string, ABItem>();
    }
}
