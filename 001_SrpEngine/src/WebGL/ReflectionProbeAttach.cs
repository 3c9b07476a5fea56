/*
 * Assigns baked textures to a set of ReflectionProbe components when the game runs from asset
 * bundles. On enable, each serialized entry whose guid id resolves through WebGLDatabase becomes a
 * LoadItem that holds bundle and asset names, and entries that don't resolve are dropped. Update
 * then asks TexturePools each frame until every item has a texture, and only then writes all of
 * them into customBakedTexture in one pass. On destroy, the textures of items that reached Loaded
 * are released back to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine.WebGL
{
    [DisallowMultipleComponent]
    public class ReflectionProbeAttach : MonoBehaviour
    {
        /// <summary>
        /// Each guidStrId is turned into bundle and asset names in TryInitialize, and an entry
        /// whose id can't be resolved is skipped, so its probe keeps its own texture.
        /// </summary>
        public ReflectionProbeItem[] probes = new ReflectionProbeItem[0];
        private bool isInitialized = false;
        /// <summary>
        /// Once this is Loaded, Update returns at its first line, so the probes are assigned
        /// exactly once per component.
        /// </summary>
        private LoadState allProbeLoadState = LoadState.None;
        private List<LoadItem> loadProbeList = new List<LoadItem>();

        [System.Serializable]
        public class ReflectionProbeItem
        {
            public ReflectionProbe reflectionProbe;
            public int guidStrId;
        }

        public enum LoadState
        {
            None,
            Loading,
            Loaded,//加载完成，texture有数据
        }
        public class LoadItem
        {
            public string abName;
            public string assetName;
            public ReflectionProbe reflectionProbe;
            public LoadState loadState;
            public Texture texture;

            public void Clear()
            {
                abName = string.Empty;
                assetName = string.Empty;
                loadState = LoadState.None;
            }
        }

        private void TryInitialize()
        {
            // Without asset bundles the list stays empty, and the first Update then counts 0 of 0
            // as complete and assigns nothing.
            if (isInitialized || !SystemInfos.GetIsAssetBundle())
            {
                return;
            }

            isInitialized = true;
            // Initialization runs once, because isInitialized stays true until OnDestroy.
            loadProbeList = new List<LoadItem>();
            for (int i = 0; i < probes.Length; i++)
            {
                ReflectionProbeItem item = probes[i];
                string abName, assetName;
                if (WebGLDatabase.GuidToPath(item.guidStrId, out abName, out assetName))
                {
                    LoadItem loadItem = new LoadItem();
                    loadItem.abName = abName;
                    loadItem.assetName = assetName;
                    loadItem.reflectionProbe = item.reflectionProbe;
                    loadItem.loadState = LoadState.None;
                    loadProbeList.Add(loadItem);
                }
            }
        }


        private void OnEnable()
        {
            TryInitialize();
        }

        private void OnDestroy()
        {
            if (!isInitialized)
            {
                return;
            }

            isInitialized = false;
            foreach (LoadItem loadItem in loadProbeList)
            {
                // Only Loaded items got a texture from TryGetOrLoadTexture, so only those are
                // released; items still Loading have nothing to give back.
                if (loadItem.loadState == LoadState.Loaded)
                {
                    TexturePools.Instance.ReleaseTexture(loadItem.abName, loadItem.assetName);
                }
            }
        }

        //loadState=LoadState.None => Loading
        private void Update()
        {
            if (allProbeLoadState == LoadState.Loaded)
                return;
            int loadedCount = 0;
            {
                allProbeLoadState = LoadState.Loading;
                for (int i = 0; i < loadProbeList.Count; i++)
                {
                    LoadItem loadItem = loadProbeList[i];
                    // An item stuck in Loading is asked again every frame, and the request repeats
                    // until the pool returns a non-null texture.
                    if (loadItem.loadState == LoadState.None || loadItem.loadState == LoadState.Loading)
                    {
                        loadItem.loadState = LoadState.Loading;
                        Texture tempReflection = TexturePools.Instance.TryGetOrLoadTexture(loadItem.abName, loadItem.assetName, WebGLLoadUtility.LoadPriority.Sync, true, WebGLMemory.MemoryTag.Defualt);
                        if (null != tempReflection)
                        {
                            loadItem.texture = tempReflection;
                            loadItem.loadState = LoadState.Loaded;
                        }
                    }
                    if (loadItem.loadState == LoadState.Loaded)
                    {
                        loadedCount++;
                    }
                }
                // Probes are applied only when every item is loaded. For example, with 3 items and
                // 2 loaded nothing is assigned this frame. An empty list passes at once because 0
                // >= 0.
                if (loadedCount >= loadProbeList.Count)
                {
                    allProbeLoadState = LoadState.Loaded;
                    ApplyReflctionProbes();
                }
            }
        }

        /// <summary>
        /// Entries with a null probe are skipped, but their textures still count toward completion
        /// and are still released on destroy.
        /// </summary>
        private void ApplyReflctionProbes() 
        {
            foreach (LoadItem loadItem in loadProbeList)
            {
                if (null != loadItem.reflectionProbe)
                {
                    loadItem.reflectionProbe.customBakedTexture = loadItem.texture;
                }
            }
        }
    }
}
