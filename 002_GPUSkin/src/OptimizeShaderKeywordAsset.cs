/*
 * Holds a serialized list of keyword names with bit masks and uses it to set or clear post-effect
 * flags on materials, acting as a static instance that is assigned in OnEnable. Callers look up a
 * mask by name or pass one directly. On the effect shader, the flags are written into the integer
 * _PostEffectType property together with the ENABLE_POST_EFFECT keyword. On the role and hair
 * shaders, they go into the y component of _VectorParams1. Materials using any other shader are
 * left unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = nameof(OptimizeShaderKeywordAsset), menuName = "CaldadexRender/OptimizeShaderKeywordAsset")]
public class OptimizeShaderKeywordAsset : ScriptableObject
{
    static Nirvana.AssetID asset = new Nirvana.AssetID("misc/optimizeshaderkeywordasset", "OptimizeShaderKeywordAsset");
    
    public static string effectShaderName = "Srp/Standard/Effect";
    public static string roleShaderName = "Srp/Standard/SrpRole";
    public static string hairShaderName = "Srp/Standard/SrpRoleHairAlphaTestPass_Pbr";
    
    public static int postEffectTypeID = Shader.PropertyToID("_PostEffectType");
    public static int hairRolePostEffectID = Shader.PropertyToID("_VectorParams1");
        
    public static OptimizeShaderKeywordAsset Instance => instance;
    private static OptimizeShaderKeywordAsset instance;

    /// <summary>
    /// Returns false and logs an error when the key is unknown, leaving mask at 0; it reads
    /// Instance, which OnEnable assigns.
    /// </summary>
    public static bool TryGetMask(string key, out int mask)
    {
        if (null == Instance)
        {
            mask = 0;
            return false;
        }

        if (!Instance.key2IndexMap.TryGetValue(key, out mask))
        {
            Debug.LogErrorFormat("EnableKeyword Fail! Not Exist Key:{0}", key);
            return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// Returns silently when no instance is loaded, but logs an error when the key is unknown.
    /// </summary>
    public static void EnableKeyword(Material material, string key, bool isSingle = true)
    {
        if (null == Instance)
            return;
        
        if (!Instance.key2IndexMap.TryGetValue(key, out var mask))
        {
            Debug.LogErrorFormat("EnableKeyword Fail! Not Exist Key:{0}", key);
            return;
        }
        
        EnableKeyword(material, mask, isSingle);
    }

    /// <summary>
    /// With isSingle the mask replaces every existing flag; otherwise it is OR-ed in. Example: a
    /// current value of 5 and a mask of 2 give 2 when single and 7 otherwise. A missing material,
    /// shader or property means nothing is written.
    /// </summary>
    public static void EnableKeyword(Material material, int mask, bool isSingle = true)
    {
        if (null == material || null == material.shader)
        {
            return;
        }

        var shaderName = material.shader.name;

        if (shaderName == effectShaderName)
        {
            if (!material.HasProperty(postEffectTypeID))
                return;

            var old = material.GetInt(postEffectTypeID);
            if (isSingle)
            {
                old = mask;
            }
            else
            {
                old |= mask;
            }

            material.SetInt(postEffectTypeID, old);
            material.EnableKeyword("ENABLE_POST_EFFECT");
        }
        else if (shaderName == roleShaderName || shaderName == hairShaderName)
        {
            if (!material.HasProperty(hairRolePostEffectID))
                return;

            // Role and hair shaders keep the flags as a float in the y component; the other
            // components are written back unchanged, and no keyword is toggled.
            var vector = material.GetVector(hairRolePostEffectID);
            if (isSingle)
            {
                vector.y = mask;
            }
            else
            {
                var old = (int)vector.y;
                old |= mask;
                vector.y = old;
            }
            material.SetVector(hairRolePostEffectID, vector);
        }   
    }
    
    public static void DisableKeyword(Material material, string key)
    {
        if (null == Instance)
            return;

        if (!Instance.key2IndexMap.TryGetValue(key, out var mask))
        {
            Debug.LogErrorFormat("DisableKeyword Fail! Not Exist Key:{0}", key);
            return;
        }
        
        DisableKeyword(material, mask);
    }

    /// <summary>
    /// Clears only the mask's bits, so 7 with a mask of 2 leaves 5. On the effect shader, the
    /// keyword is turned off once no bits remain.
    /// </summary>
    public static void DisableKeyword(Material material, int mask)
    {
        if (null == material || null == material.shader)
        {
            return;
        }

        var shaderName = material.shader.name;

        if (shaderName == effectShaderName)
        {
            if (!material.HasProperty(postEffectTypeID))
                return;

            var old = material.GetInt(postEffectTypeID);
            old &= ~mask;

            material.SetInt(postEffectTypeID, old);
            if (old <= 0)
            {
                material.DisableKeyword("ENABLE_POST_EFFECT");
            }
        }
        else if (shaderName == roleShaderName || shaderName == hairShaderName)
        {
            if (!material.HasProperty(hairRolePostEffectID))
                return;

            var vector = material.GetVector(hairRolePostEffectID);
            var old = (int)vector.y;
            old &= ~mask;
            vector.y = old;
            material.SetVector(hairRolePostEffectID, vector);
        }

    }
    
    /// <summary>
    /// Clears all flags at once without using the keyword list, so it works even when no instance
    /// is loaded.
    /// </summary>
    public static void DisablePostEffect(Material material)
    {
        if (null == material || null == material.shader)
        {
            return;
        }

        var shaderName = material.shader.name;
        if (shaderName == effectShaderName)
        {
            if (!material.HasProperty(postEffectTypeID))
                return;

            material.SetInt(postEffectTypeID, 0);
            material.DisableKeyword("ENABLE_POST_EFFECT");
            return;
        }

        if (shaderName == roleShaderName || shaderName == hairShaderName)
        {
            if (!material.HasProperty(hairRolePostEffectID))
                return;

            var vector = material.GetVector(hairRolePostEffectID);
            vector.y = 0;
            material.SetVector(hairRolePostEffectID, vector);
        }
    }
    
    
    [System.Serializable]
    public struct Keyword
    {
        public int mask;
        public string key;
    }

    /// <summary>
    /// Each key and each mask must be unique, because OnEnable adds both directions with
    /// Dictionary.Add, which throws on a duplicate.
    /// </summary>
    [SerializeField] private Keyword[] keywords = new Keyword[] { };
    
    private Dictionary<string, int> key2IndexMap;
    private Dictionary<int, string> index2Keymap;
    
    /// <summary>
    /// Whichever asset is enabled last becomes Instance; both maps are rebuilt from keywords every
    /// time.
    /// </summary>
    private void OnEnable()
    {
        instance = this;
        key2IndexMap = new Dictionary<string, int>();
        index2Keymap = new Dictionary<int, string>();
        for (var i = 0; i < keywords.Length; i++)
        {
            var item = keywords[i];
            key2IndexMap.Add(item.key, item.mask);
            index2Keymap.Add(item.mask, item.key);
        }
    }

    /// <summary>
    /// Unloads the asset through Resources.UnloadAsset and clears the static reference; after this,
    /// EnableKeyword and DisableKeyword by name do nothing until an asset is enabled again.
    /// </summary>
    public static void ClearInstance()
    {
        if (instance != null)
        {
            Resources.UnloadAsset(instance);
            instance = null;
        }
    }
    
    /// <summary>
    /// Reverse lookup; any mask not listed in keywords, including a combination of listed masks,
    /// gives an empty string.
    /// </summary>
    public string GetKeyword(int mask)
    {

        if (!index2Keymap.TryGetValue(mask, out var key))
        {
            return string.Empty;
        }

        return key;
    }

    /// <summary>
    /// Returns 0 for an unknown key, so callers cannot tell that result apart from a keyword whose
    /// mask is 0.
    /// </summary>
    public int GetKeywordMask(string key)
    {
        if (!key2IndexMap.TryGetValue(key, out var mask))
        {
            return 0;
        }

        return mask;
    }
}
