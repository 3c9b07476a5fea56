/*
 * Loads UI fonts on demand for WebGL builds and swaps them into Text components once they arrive.
 * TryLoadFont routes each request by font type: texts needing a font still in flight are parked in
 * per-type dirty sets, and the asynchronous download callbacks later assign the font or atlas
 * texture and show them again. Load progress lives in a static state array indexed by the font
 * type's integer value, so one download serves every waiting text. The art font loads in two
 * steps, a low-resolution atlas first and then the full one, which replaces it on the shared
 * material. OnGameStop resets this shared state and unloads what was kept.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SrpEngine.WebGL
{
    public class FontAttachs
    {
        /// <summary>
        /// Low-resolution art font atlas, held only until the full atlas replaces it on the
        /// material and then unloaded.
        /// </summary>
        private static Texture artFonTextureLod1 = null; //低精度LOD
        /// <summary>
        /// Full-resolution art font atlas, kept until OnGameStop unloads it.
        /// </summary>
        private static Texture artFonTexture = null;

        /// <summary>
        /// Returns every state to None so later requests start fresh downloads, and unloads kept
        /// fonts and textures; texts still parked in dirty sets are dropped without getting a font.
        /// </summary>
        public static void OnGameStop()
        {
            for (int i = 0; i < fontLoadStates.Length; i++)
            {
                fontLoadStates[i] = LoadState.None;
            }
            foreach (var font in fontSet)
            {
                Resources.UnloadAsset(font);
            }
            fontSet.Clear();
            defaultFontDirtyTextSet.Clear();
            artFontDirtyTextSet.Clear();
            mainSceneDefaultFontDirtyTextSet.Clear();
            if (null != artFonTextureLod1)
            {
                Resources.UnloadAsset(artFonTextureLod1);
                artFonTextureLod1 = null;
            }

            if (null != artFonTexture)
            {
                Resources.UnloadAsset(artFonTexture);
                artFonTexture = null;
            }
        }

        /// <summary>
        /// Texts wait in a dirty set and stay hidden until their font arrives; a Loaded default
        /// type gets the loaded font, other Loaded types return early, leaving the caller's
        /// current font as is.
        /// </summary>
        public static void TryLoadFont(FontAttach.FontType fontType, FontAttach fontAttach)
        {
            if (WebGLChannelAgent.IsMgc() && 
                (fontType == FontAttach.FontType.Default || fontType == FontAttach.FontType.MainSceneDefaultTTF))
            {
                LoadMgcDefaultFont(fontAttach);
                return;
            }
            // MainSceneDefaultTTF shares the default font but never starts a load itself; it only
            // waits for one started by a Default request.
            if (FontAttach.FontType.MainSceneDefaultTTF == fontType)
            {
                LoadMainSceneDefaultFont(fontAttach);
                return;
            }

            if (fontLoadStates[(int)fontType] == LoadState.Loaded)
            {
                if (FontAttach.FontType.Default == fontType && null != FontData.defaultFont)
                {
                    var loadedText = fontAttach.GetComponent<Text>();
                    if (null != loadedText)
                    {
                        loadedText.font = FontData.defaultFont;
                        loadedText.SetAllDirty();
                    }
                }
                return;
            }

            // Outside asset bundle builds nothing is downloaded and the text keeps its current
            // font.
            if (!SystemInfos.GetIsAssetBundle())
            {
                return;
            }

            var text = fontAttach.GetComponent<Text>();
            if (null == text) { return; }

            // The minimal built-in font comes synchronously from Resources, so it needs no state
            // tracking or dirty set.
            if (fontType == FontAttach.FontType.BuildinMinTTF)
            {
                text.font = Resources.Load<Font>(string.Format("TTF/{0}", builitinMinTTFName));
                text.SetAllDirty();
                return;
            }

            // In LODLoaded the art font material already has the low-resolution atlas, so the text
            // stays visible while it waits for the full one.
            if (fontLoadStates[(int)fontType] != LoadState.LODLoaded)
            {
                text.SetIsForceRenderingOff(true); //默认贴图效果很难看，暂时不显示
            }

            // The text is parked before the load call; the Load methods return at once when a
            // download is already under way, so one callback serves every waiting text.
            if (FontAttach.FontType.Default == fontType)
            {
                defaultFontDirtyTextSet.Add(text);
                LoadDefaultFont();

            }
            else if (FontAttach.FontType.ArtFont == fontType)
            {
                artFontDirtyTextSet.Add(text);
                LoadArtFont();
            }
        }

        private static void LoadMainSceneDefaultFont(FontAttach fontAttach)
        {
            var text = fontAttach.GetComponent<Text>();
         
            if (null != text)
            {
                if (null != FontData.defaultFont)
                {
                    text.font = FontData.defaultFont;
                    text.SetAllDirty();
                }
                else
                {
                    mainSceneDefaultFontDirtyTextSet.Add(text);
                }
            }
        }
        
        /// <summary>
        /// None means not started or a failed attempt, which allows a retry; LODLoaded is set only
        /// for the art font, between its two downloads.
        /// </summary>
        private enum LoadState
        {
            None,
            Loading,
            LODLoaded,
            Loaded
        }

        /// <summary>
        /// Indexed by (int)FontAttach.FontType and sized 4, so every font type used as an index
        /// must convert to a value below 4.
        /// </summary>
        private static LoadState[] fontLoadStates = new LoadState[4];
        /// <summary>
        /// Fonts loaded from bundles, remembered so OnGameStop can unload them.
        /// </summary>
        private static HashSet<Font> fontSet = new HashSet<Font>();
        /// <summary>
        /// Texts waiting for the default font, hidden until the LoadDefaultFont callback assigns it
        /// and clears the set.
        /// </summary>
        private static HashSet<Text> defaultFontDirtyTextSet = new HashSet<Text>();
        /// <summary>
        /// Texts waiting for the art font atlas; filled by TryLoadFont and cleared only after the
        /// full-resolution atlas arrives.
        /// </summary>
        private static HashSet<Text> artFontDirtyTextSet = new HashSet<Text>();
        /// <summary>
        /// MainSceneDefaultTTF texts queued while FontData.defaultFont is null; they are served by
        /// the default font callback, never by a load of their own.
        /// </summary>
        private static HashSet<Text> mainSceneDefaultFontDirtyTextSet = new HashSet<Text>();

        /// <summary>
        /// Resource name under TTF/ used for BuildinMinTTF; it is read at each request, so a change
        /// applies to later requests.
        /// </summary>
        public static string builitinMinTTFName = "FZLTHK_MIN";

        private static void LoadDefaultFont()
        {
            // Only a None state starts a download; Loading or Loaded return at once, and the
            // caller's text already sits in the dirty set.
            if (fontLoadStates[(int)FontAttach.FontType.Default] != LoadState.None) { return; }
            fontLoadStates[(int)FontAttach.FontType.Default] = LoadState.Loading;

            string ttfsBundleName = "font_ttfs";
            WebGLLoadUtility.DownloadAssetBundle(ttfsBundleName, (assetBundle, loadResult) => {
                if (null == assetBundle)
                {
                    Debug.LogErrorFormat("[FontAttachs] LoadDefaultFont：Fail");
                    // Resetting to None on failure lets the next Default request try again; texts
                    // already parked stay hidden until then.
                    fontLoadStates[(int)FontAttach.FontType.Default] = LoadState.None;
                    return;
                }
                fontLoadStates[(int)FontAttach.FontType.Default] = LoadState.Loaded;

                var font = assetBundle.LoadAsset<Font>("fzhtjw.ttf");
                fontSet.Add(font);
                // A Text destroyed while waiting compares equal to null under Unity's object rules
                // and is skipped.
                foreach (var defaultDirtyText in defaultFontDirtyTextSet)
                {
                    if (null != defaultDirtyText)
                    {
                        defaultDirtyText.font = font;
                        defaultDirtyText.SetIsForceRenderingOff(false);
                    }
                }
                defaultFontDirtyTextSet.Clear();

                foreach (var text in mainSceneDefaultFontDirtyTextSet)
                {
                    if (null != text)
                    {
                        text.font = font;
                        text.SetIsForceRenderingOff(false);
                    }
                }
                mainSceneDefaultFontDirtyTextSet.Clear();

                // Published after both sets are drained, so later Default and MainSceneDefaultTTF
                // requests apply it directly.
                FontData.defaultFont = font;
                    
                FontUpdateTracker.RebuildForFont(font);
                WebGLBundleCache.TryAssetBundleUnloadFalse(ttfsBundleName);
            }, WebGLLoadUtility.LoadPriority.UrgentMeduim);
        }

        private static void LoadArtFont()
        {
            if (fontLoadStates[(int)FontAttach.FontType.ArtFont] != LoadState.None) { return; }

            // The material comes from a fonts bundle that must already be cached; if it is absent
            // the state stays None and the parked text stays hidden until a later request
            // succeeds.
            var fontsBundle = WebGLBundleCache.GetAssetBundle("uis/fonts_bundle");
            if (null == fontsBundle)
            {
                Debug.LogErrorFormat("[FontAttachs] LoadArtFont Error!!!!!, fonts_bundle不存在");
                return;
            }
           
            fontLoadStates[(int)FontAttach.FontType.ArtFont] = LoadState.Loading;

            string artFontLodBundleName = "uis/fonts_texture_lod1";
            // 先加载低精度的图片
            WebGLLoadUtility.DownloadAssetBundle(artFontLodBundleName, (textureAb, loadResult) => {
                if (null == textureAb)
                {
                    Debug.LogErrorFormat("[FontAttachs] LoadArtFont：Fail. {0}", artFontLodBundleName);
                    fontLoadStates[(int)FontAttach.FontType.ArtFont] = LoadState.None;
                    return;
                }
                fontLoadStates[(int)FontAttach.FontType.ArtFont] = LoadState.LODLoaded;

                var artFontMat = fontsBundle.LoadAsset<Material>("fontatlas.mat");
                string texName = "fontatlas_lod1.png";
                artFonTextureLod1 = textureAb.LoadAsset<Texture>(texName);
               
                if (null == artFontMat || null == artFonTextureLod1)
                {
                    artFontDirtyTextSet.Clear();
                    Debug.LogErrorFormat("[FontAttachs] LoadArtFont：BigBug!!!! mat或者texture不存在, {0}, {1}", artFontMat, artFonTextureLod1);
                    return;
                }

                artFontMat.mainTexture = artFonTextureLod1;
                // The set is shown and refreshed but not cleared, so the full-resolution callback
                // can redraw the same texts with the sharp atlas.
                foreach (var artFontDirtyText in artFontDirtyTextSet)
                {
                    if (null != artFontDirtyText)
                    {
                        artFontDirtyText.SetIsForceRenderingOff(false);
                        artFontDirtyText.SetAllDirty();
                    }
                }
                
                (WebGLProfiles.GetProfile(WebGLProfileType.Asset) as WebGLAssetProfile).OnLoadAsset(artFontLodBundleName, texName, artFonTextureLod1, WebGLMemory.CalcAssetMemSize(artFonTextureLod1));

                // The full atlas download starts only after the low-resolution one succeeded, and
                // it reuses that material.
                LoadHDArtFont(artFontMat);
                WebGLBundleCache.TryAssetBundleUnloadFalse(artFontLodBundleName);

            }, WebGLLoadUtility.LoadPriority.UrgentLow);
        }

        private static void LoadHDArtFont(Material mat)
        {
            string artFontBundleName = "uis/fonts_texture";
            WebGLLoadUtility.DownloadAssetBundle(artFontBundleName, (textureAb, loadResult) => {
                if (null == textureAb)
                {
                    Debug.LogErrorFormat("[FontAttachs] LoadHDArtFont：Fail, {0}", artFontBundleName);
                    // Failure here returns the state to None, so the next ArtFont request restarts
                    // from the low-resolution download.
                    fontLoadStates[(int)FontAttach.FontType.ArtFont] = LoadState.None;
                    return;
                }
                fontLoadStates[(int)FontAttach.FontType.ArtFont] = LoadState.Loaded;
                string texName = "fontatlas.png";
                artFonTexture = textureAb.LoadAsset<Texture>(texName);
                if (null == mat || null == artFonTexture)
                {
                    artFontDirtyTextSet.Clear();
                    Debug.LogErrorFormat("[FontAttachs] LoadHDArtFont：BigBug!!!! mat或者texture不存在, {0}, {1}", mat, artFonTexture);
                    return;
                }

                // Assigned before the loop, so the material gets the sharp texture even with no
                // waiting texts.
                mat.mainTexture = artFonTexture;
                foreach (var artFontDirtyText in artFontDirtyTextSet)
                {
                    if (null != artFontDirtyText)
                    {
                        artFontDirtyText.SetAllDirty();
                    }
                }
                // Cleared only here, after the final atlas is set, so texts added during the
                // low-resolution stage are redrawn too.
                artFontDirtyTextSet.Clear();

                (WebGLProfiles.GetProfile(WebGLProfileType.Asset) as WebGLAssetProfile).OnLoadAsset(artFontBundleName, texName, artFonTexture, WebGLMemory.CalcAssetMemSize(artFonTexture));
                WebGLBundleCache.TryAssetBundleUnloadFalse(artFontBundleName);
                // The low-resolution atlas is unloaded only after the material has switched to the
                // full one.
                if(null != artFonTextureLod1)
                {
                    Resources.UnloadAsset(artFonTextureLod1);
                    artFonTextureLod1 = null;
                }
            }, WebGLLoadUtility.LoadPriority.UrgentMax);
        }

        // 微信的Mgc模式下，字体有特殊处理
        private static void LoadMgcDefaultFont(FontAttach fontAttach)
        {
        }
    }
}
