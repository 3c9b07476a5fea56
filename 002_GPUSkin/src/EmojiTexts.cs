/*
 * Keeps one shared emoji material and a set of live EmojiText components, and loads the emoji
 * texture from an asset bundle at most once per game session. LoadAndBuildEmojiSetting supplies
 * the material and builds the emoji lookup from a text asset. TryLoadEmojiTexture later downloads
 * the texture bundle, binds the texture to that material and marks every registered text dirty so
 * it redraws. OnGameStop resets the state, the set and the material, so the next session loads
 * again.
 */
using System;
using System.Collections.Generic;
using EmojiTextSpace;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using Application = UnityEngine.Application;
using RuntimePlatform = UnityEngine.RuntimePlatform;
using SrpEngine;
using SrpEngine.WebGL;

public class EmojiTexts
{
    enum LoadState
    {
        None,
        Loading,
        Loaded,
    }

    /// <summary>
    /// Blocks repeated or overlapping downloads; a failed download sets it back to None so a later
    /// call can retry.
    /// </summary>
    private static EmojiTexts.LoadState loadState;


    /// <summary>
    /// Filled by AddEmojiText and RemoveEmojiText; adding the same text twice keeps one entry.
    /// </summary>
    private static HashSet<EmojiText> allEmojiTextSet = new HashSet<EmojiText>();
    
    private static Material emojiMat;

    public static void Initialize()
    {

    }

    public static void OnGameStop()
    {
        loadState = LoadState.None;
        allEmojiTextSet.Clear();
        
        if (null != emojiMat)
        {
            Resources.UnloadAsset(emojiMat);
            emojiMat = null;
        }
    }

    public static Material TryGetEmojiMat()
    {
        return emojiMat;
    }
    
    public static void TryLoadEmojiTexture()
    {
        // Outside asset-bundle builds nothing loads, so the state stays None and HasTexture stays
        // false.
        if (!SystemInfos.GetIsAssetBundle())
        {
            return;
        }
        
        if (LoadState.None != loadState)
        {
            return;
        }

        loadState = LoadState.Loading;
        
        string bundleName = "uis/emoji_atlas";
        
        WebGLLoadUtility.DownloadAssetBundle(bundleName, delegate(AssetBundle assetBundle, WebGLLoadUtility.LoadResult loadResult)
        {
            // OnGameStop ran while this download was pending; the session's state is gone.
            if (LoadState.Loading != loadState)
            {
                return;
            }

            if (null == assetBundle)
            {
                Debug.LogErrorFormat("[EmojiTexts] TryLoadEmoj 失败: {0}", bundleName);
                loadState = LoadState.None;
                return;
            }

            loadState = LoadState.Loaded;

            Texture emojiTex =  assetBundle.LoadAsset<Texture>("emoji_tex.png");
            // LoadAndBuildEmojiSetting must have set emojiMat before this callback runs.
            emojiMat.SetTexture("_EmojiTex", emojiTex);

            // Texts built before the texture arrived are rebuilt so they now show the emoji.
            foreach (var emojiText in allEmojiTextSet)
            {
                emojiText.ForceSetAllDirty();
            }

            WebGLBundleCache.TryAssetBundleUnloadFalse(bundleName);

        }, WebGLLoadUtility.LoadPriority._10);

    }

    public static void LoadAndBuildEmojiSetting(AssetBundle assetBundle)
    {
        TextAsset emojiText =  (TextAsset)assetBundle.LoadAsset<TextAsset>("emoji.txt");
        emojiMat =  assetBundle.LoadAsset<Material>("uguiemoji.mat");
        EmojiText.BuildEmojiLookUp(emojiText.text);
    }

    public static void OnPixelRatioChanged()
    {
        foreach (EmojiText item in allEmojiTextSet)
        {
            item.OnLayoutDirty();
        }
    }

    public static void AddEmojiText(EmojiText emojiText)
    {
        allEmojiTextSet.Add(emojiText);
    }

    public static void RemoveEmojiText(EmojiText emojiText)
    {
        allEmojiTextSet.Remove(emojiText);
    }

    /// <summary>
    /// True only after a download succeeded, and false again after OnGameStop.
    /// </summary>
    public static bool HasTexture
    {
        get
        {
            return loadState == LoadState.Loaded;
        }
    }


    public static void TryLoadEmojiEditor()
    { 
    }

}
