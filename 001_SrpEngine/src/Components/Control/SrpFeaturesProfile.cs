/*
 * Asset holding the feature components set up for one quality level, and answering whether a
 * feature is enabled there. IsQualityEnable finds the component whose stored type name matches the
 * feature type and caches the answer per feature name. OnValidate clears that cache after an
 * Inspector edit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Components.Control
{
    [CreateAssetMenu(menuName = "SrpRender/FeaturesProfile")]
    public class SrpFeaturesProfile : ScriptableObject
    {
        public SrpQualityLevel qualityLevel;

        public List<SrpFeaturesComponent> components = new List<SrpFeaturesComponent>();
        private Dictionary<string, bool> qualityEnableDic = new Dictionary<string, bool>();

        [NonSerialized]
        public bool isDirty = true; //上一次修改后, 已修改未保存

        /// <summary>
        /// Compares the exact runtime type, so a subclass of T is not returned; returns null when
        /// nothing matches.
        /// </summary>
        public T GetCom<T>() where T : SrpFeaturesComponent
        {
            foreach (var component in components)
            {
                if (component.GetType() == typeof(T))
                    return component as T;
            }
            return null;
        }

        public bool IsQualityEnable(string featureName, Type typeFeature)
        {
            var hasComponentSet = false;
            var isComponentEnable = false;

            bool isEnableCom;

            // Cached answers, false ones included, skip the scan until OnValidate clears the
            // dictionary. The dictionary is not serialized, so it starts empty on each load.
            if (qualityEnableDic.TryGetValue(featureName, out isEnableCom))
            {
                return isEnableCom;
            }

            // Only the first component whose typeFeatureFullName equals typeFeature.FullName
            // decides. It enables the feature only if it is active. With no match the answer stays
            // false, because the failed TryGetValue left isEnableCom at false.
            foreach (var component in components)
            {
                if (component.typeFeatureFullName == typeFeature.FullName)
                {
                    hasComponentSet = true;
                    if (component.active == false)
                    {
                        break;
                    }

                    isComponentEnable = true;
                    break;
                }
            }

            if (hasComponentSet && isComponentEnable)
            {
                isEnableCom = true;
            }

            qualityEnableDic.TryAdd(featureName, isEnableCom);

            return isEnableCom;
        }

        private void OnEnable()
        {
            components.RemoveAll(x => x == null); // 以前可能加入null类型
        }

        public bool Has(Type type)
        {
            foreach (var component in components)
            {
                if (component.GetType() == type)
                    return true;
            }

            return false;
        }

        public void OnValidate()
        {
            qualityEnableDic.Clear();
        }
    }
}
