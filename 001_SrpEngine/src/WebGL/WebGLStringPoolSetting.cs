/*
 * Stores, as a ScriptableObject created from the SrpEngine menu, a serialized list of strings and
 * a build flag for including GUIDs, off by default.
 */
using System.Collections.Generic;
using SrpEngine.Modules;
using UnityEngine;


namespace SrpEngine.WebGL
{
    [CreateAssetMenu(menuName = "SrpEngine/StringPoolSetting")]
    public class WebGLStringPoolSetting : ScriptableObject
    {
        [Tooltip("是否在打包时包含Guid，GUID在运行时实际上是无用的，一般在做测试或收集资源时才会开启，发布请关闭以减少stringpool大小")]
        public bool isIncludeGuidInBuild = false;
        public List<string> strings = new List<string>();
    }
}
