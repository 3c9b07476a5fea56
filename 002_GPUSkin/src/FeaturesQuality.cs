/*
 * Maps feature names to quality limit levels from a list authored on this asset and serves them
 * through a static lookup. Active must run first: it makes this asset the one GetLevel reads and
 * indexes its list by name.
 */
using System.Collections.Generic;
using UnityEngine;
using SrpEngine;

[CreateAssetMenu(menuName = "CaldadexRender/Pipeline FeaturesQuality")]
public class FeaturesQuality : ScriptableObject
{
    public List<FeaturesQualityItem> list = new List<FeaturesQualityItem>();
    private Dictionary<string, FeaturesQualityItem> featuresDic = new Dictionary<string, FeaturesQualityItem>();
    private static FeaturesQuality impl;

    public void Active()
    {
        impl = this;
        featuresDic.Clear();
        foreach (var v in list)
        {
            // When names repeat, the first entry in list order wins and later ones are ignored.
            if (!featuresDic.ContainsKey(v.name))
            {
                featuresDic.Add(v.name, v);
            }
        }
    }
    
    public static SRPQualityLevel GetLevel(string name)
    {
        // Before any Active call, and for names not in the list, the lookup falls back to High.
        if (null == impl)
        {
            return SRPQualityLevel.High;
        }

        if (impl.featuresDic.TryGetValue(name, out var item1))
        {
            return item1.limitLevel;
        }

        return SRPQualityLevel.High;
    }
}
