/*
 * Lazily created singleton that, on first access, collects every type derived from
 * SrpFeaturesComponent and builds a default stack from them. CreateStack can be called again for a
 * separate stack holding its own new instances of the same types.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Components.Control
{
    public class SrpFeaturesManager
    {
        private static readonly Lazy<SrpFeaturesManager> s_Instance = new Lazy<SrpFeaturesManager>(() => new SrpFeaturesManager());

        public static SrpFeaturesManager instance => s_Instance.Value;


        public IEnumerable<Type> baseComponentTypes { get; private set; } // 管理器扩展fbxComponents注册使用, 渲染中不用
        public SrpFeaturesStack stack { get; private set; }

        private SrpFeaturesManager()
        {
            // The types must be loaded before CreateStack, because it reads baseComponentTypes.
            ReloadBaseTypes();
            stack = CreateStack();
        }

        private void ReloadBaseTypes()
        {
            baseComponentTypes = CoreUtils.GetAllTypesDerivedFrom<SrpFeaturesComponent>();
        }

        public SrpFeaturesStack CreateStack()
        {
            var stack = new SrpFeaturesStack();
            stack.Reload(baseComponentTypes);
            return stack;
        }
    }
}
