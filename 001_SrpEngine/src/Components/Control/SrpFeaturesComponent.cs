/*
 * Base settings asset for one render feature. An Inspector edit sets isDirty. SrpFeaturesProfile
 * matches typeFeatureFullName against a feature type's FullName.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Components.Control
{
    [Serializable]
    public class SrpFeaturesComponent : ScriptableObject
    {
        public string typeFeatureFullName;

        public void OnValidate()
        {
            isDirty = true;
        }

        public string displayName { get; protected set; } = ""; // 用于在属性显示的名字
        public bool active = true;
        [HideInInspector]
        public bool isDirty = true;  // 上一次修改后, 已修改未保存

    }

}
