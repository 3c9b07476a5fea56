/*
 * Asset holding the strings that TextWarmup loads by name from a bundle; each TextItem's content
 * and fontSize become one queued item.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine.WebGL
{
    [CreateAssetMenu(menuName = "SrpEngine/TextWarmupSetting")]
    public class TextWarmupSetting : ScriptableObject
    {
        // 是否开启本地收集
        public bool isUseCollect;
        // 所有字体名称
        public List<string> fontNames = new List<string>();
        // 预烘文本内容
        public List<TextItem> textList = new List<TextItem>();

        // 本地收集的内容
        private List<HashSet<char>> collectSets = new List<HashSet<char>>();

        /// <summary>
        /// Serializable so the list can be edited in the inspector.
        /// </summary>
        [System.Serializable]
        public class TextItem
        {
            public string fontName;
            public int fontSize;
            public string content;
        }
    }
}
