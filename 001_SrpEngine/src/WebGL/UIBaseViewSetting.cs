/*
 * Asset with full-screen settings: a reference size, bundle string ids treated as full-screen
 * backgrounds, and bundle names excluded from that treatment.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine.WebGL
{
    [CreateAssetMenu(menuName = "SrpEngine/UIBaseViewSettings")]
    public class UIBaseViewSetting : ScriptableObject
    {
        public Vector2 fullScreenSize = new Vector2(1334, 600);

        public List<int> fullScreenBgABStrIds = new List<int>();
        // 只有这些img的abName非以上名字才会起效
        [Tooltip("过滤掉部分特殊的全屏图，过滤掉后会认为该图不再是全屏图")]
        public List<string> excludeFullScreenBgAbNames = new List<string>();
    }
}
