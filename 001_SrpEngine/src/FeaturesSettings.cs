/*
 * Maps feature names to per-feature settings so quality checks can be made by name. OnEnable
 * registers the UI and water reflection settings under the names in FeaturesName.
 * AddFeatureSetting writes the name onto the setting and replaces any earlier entry under that
 * name. IsQualityEnable(string) returns the registered setting's enable flag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine
{
    public class FeaturesName
    {
        public static string UIReflection = "UIReflection";
        public static string WaterReflection = "WaterReflection";
    }

    [System.Serializable]
    public class BaseFeatureSetting
    {
        public bool enable;
        [HideInInspector]
        public string featureName;
    }
    
    [System.Serializable]
    public class WaterReflectionSetting : BaseFeatureSetting
    {
        public RtDimensionSize reflectionSize = RtDimensionSize.Percent50;
        public RtDimensionSize grabSize = RtDimensionSize.Percent50;
    }

    [System.Serializable]
    public class UIReflectionSetting : BaseFeatureSetting
    {
        public RtDimensionSize reflectionSize = RtDimensionSize.Percent50;
        public RtDimensionSize grabSize = RtDimensionSize.Percent50;
    }

    [CreateAssetMenu(menuName = "SrpEngine/FeaturesSettings")]
    public class FeaturesSettings : ScriptableObject
    {
        public SRPQualityLevel qualityLevel;
        public UIReflectionSetting uiReflection;
        public WaterReflectionSetting waterReflection;

        protected Dictionary<string, BaseFeatureSetting> featureSettingDic = new Dictionary<string, BaseFeatureSetting>();
        public void AddFeatureSetting(string featureName, BaseFeatureSetting featureSetting)
        {
            // A null setting is ignored, so a name with no registration stays unknown and
            // IsQualityEnable reports false for it.
            if (featureSetting == null) { return; }

            // The old entry is removed first because Dictionary.Add throws on a duplicate key; a
            // later registration therefore overwrites the earlier one.
            if (featureSettingDic.ContainsKey(featureName)) { featureSettingDic.Remove(featureName); }

            featureSetting.featureName = featureName;
            featureSettingDic.Add(featureName, featureSetting);
        }

        /// <summary>
        /// The lookup by type is only a hook: the base class returns false for every type.
        /// </summary>
        public virtual bool IsQualityEnable(System.Type feature)
        {
            return false;
        }

        public bool IsQualityEnable(string featureName)
        {
            BaseFeatureSetting featureSetting = null;
            if (!featureSettingDic.TryGetValue(featureName, out featureSetting))
            {
                return false;
            }
            else
            {
                return featureSetting.enable;
            }
        }

        public void OnEnable()
        {
            AddFeatureSetting(SrpEngine.FeaturesName.UIReflection, uiReflection);
            AddFeatureSetting(SrpEngine.FeaturesName.WaterReflection, waterReflection);
        }
    }
}
