/*
 * Tracks which materials in one array of material items have their texture assets requested from
 * MaterialPools, and which triggers keep each request alive. Initialize indexes the array by
 * material. TryEnableMatAttach and TryDisableMatAttach switch every eligible slot at once, while
 * EnableMaterial and DisableMaterial switch one material under a trigger bit mask. A slot goes
 * from None to Enable on its first request, then moves between Enable and Disable, and each move
 * into Enable is paired with a ReleaseMatAssets on the way out. Clear must run before Initialize
 * is called again, because Initialize adds to matIndexDic without emptying it.
 */
namespace SrpEngine.WebGL
{
    using System.Collections.Generic;
    using UnityEngine;

    public class AttachItem
    {
        /// <summary>
        /// The caller's array itself is kept, and enableStates and enableTriggerFlags hold one
        /// entry per element at the same index.
        /// </summary>
        private MaterialAttach.MaterialItem[] materials;
        private bool isUseLodPlaceHolder;
        /// <summary>
        /// These arrays can be longer than materials when the item is reused, and only the first
        /// materials.Length entries are used.
        /// </summary>
        private MatState[] enableStates;
        /// <summary>
        /// Each slot holds a bit mask of trigger flags, and DisableMaterial releases the slot only
        /// when its mask drops to zero.
        /// </summary>
        private int[] enableTriggerFlags;
        /// <summary>
        /// Maps each non-null material to its slot. The per-material methods ignore materials that
        /// are not in this map.
        /// </summary>
        private Dictionary<Material, int> matIndexDic = new Dictionary<Material, int>();

        public void Initialize(MaterialAttach.MaterialItem[] materials, bool isUseLodPlaceHolder)
        {
            this.materials = materials;
            this.isUseLodPlaceHolder = isUseLodPlaceHolder;

            int length = this.materials.Length;
            // The arrays only grow, so an item reused from a pool keeps its larger arrays and
            // works on the first length entries.
            if ((null == enableStates) || (length > enableStates.Length))
            {
                enableStates = new MatState[length];
            }

            if ((null == enableTriggerFlags) || (length > enableTriggerFlags.Length))
            {
                enableTriggerFlags = new int[length];
            }

            for (int i = 0; i < length; i++)
            {
                // Null or destroyed materials get no index. Dictionary.Add throws if the same
                // material appears in two slots.
                if (materials[i].material)
                {
                    matIndexDic.Add(materials[i].material, i);
                }
            }
        }

        public void Clear()
        {
            if (null == this.materials)
            {
                return;
            }
            // Length is read before materials is nulled, so the loop resets exactly the slots that
            // the last Initialize used.
            int length = this.materials.Length;
            this.materials = null;
            this.matIndexDic.Clear();
            for (int i = 0; i < length; i++)
            {
                this.enableStates[i] = MatState.None;
                this.enableTriggerFlags[i] = 0;
            }
        }

        /// <summary>
        /// A material this item does not index counts as loaded, so a caller checking several items
        /// fails only on the item that owns the material.
        /// </summary>
        public bool IsMaterialLoaded(Material material)
        {
            int index;
            if ((null == material) || !matIndexDic.TryGetValue(material, out index))
            {
                return true;
            }

            return MaterialPools.Instance.IsMatAssetLoaded(material);
        }

        /// <summary>
        /// True only for an enabled slot that is either in placeholder mode, where LOD textures may
        /// stand in, or whose assets MaterialPools reports as loaded. Unknown materials count as
        /// ready.
        /// </summary>
        public bool IsMaterialCanRendering(Material material)
        {
            int index;
            if ((null == material) || !matIndexDic.TryGetValue(material, out index))
            {
                return true;
            }

            return (this.enableStates[index] == MatState.Enable) &&
                (isUseLodPlaceHolder ||
                MaterialPools.Instance.IsMatAssetLoaded(material));
        }

        /// <summary>
        /// Only slots in Enable have a request in MaterialPools, so only those have their priority
        /// changed.
        /// </summary>
        public void TryChangePriority(WebGLLoadUtility.LoadPriority loadPriority)
        {
            if (null == this.materials)
            {
                return;
            }
            for (int i = 0; i < this.materials.Length; i++)
            {
                var item = materials[i];
                if (enableStates[i] == MatState.Enable)
                {
                    MaterialPools.Instance.TryChangeLoadPriority(item.material, loadPriority);
                }
            }
        }

        public void TryEnableMatAttach(WebGLLoadUtility.LoadPriority loadPriority, bool useLOD,
            WebGLMemory.MemoryTag memoryTag)
        {
            for (int i = 0; i < this.materials.Length; i++)
            {
                MaterialAttach.MaterialItem item = materials[i];
                // A slot that is not auto-enabled is skipped until EnableMaterial first enables
                // it. After that it is in Disable or Enable, and this pass re-enables it like the
                // others.
                if (!item.isAutoEnable && (enableStates[i] == MatState.None))
                {
                    continue;
                }
                    
                // Slots already in Enable are left alone, so the pool gets one TryGetMatAssets per
                // enable.
                if (enableStates[i] != MatState.Enable)
                {
                    enableStates[i] = MatState.Enable;
                    TrySyncUseLodPlaceHolder(item.material, item.properties, useLOD);
                    MaterialPools.Instance.TryGetMatAssets(item.material, item.properties, loadPriority, useLOD, memoryTag);
                }
            }
        }

        /// <summary>
        /// Trigger masks are not cleared here, so a later EnableMaterial adds to the bits already
        /// set.
        /// </summary>
        public void TryDisableMatAttach()
        {
            for (int i = 0; i < this.materials.Length; i++)
            {
                if (enableStates[i] == MatState.Enable)
                {
                    enableStates[i] = MatState.Disable;
                    MaterialPools.Instance.ReleaseMatAssets(materials[i].material);
                }
            }
        }

        public void EnableMaterial(Material material, int flag,
            WebGLLoadUtility.LoadPriority loadPriority, bool isUseLod,
            WebGLMemory.MemoryTag memoryTag)
        {
            int index;
            if ((null == material) || !matIndexDic.TryGetValue(material, out index))
            {
                return;
            }

            MaterialAttach.MaterialItem item = this.materials[index];
            // Every trigger's flag is kept, so the material stays until the last of them disables it.
            enableTriggerFlags[index] |= flag;
            if (enableStates[index] != MatState.Enable)
            {
                enableStates[index] = MatState.Enable;
                TrySyncUseLodPlaceHolder(material, item.properties, isUseLod);
                MaterialPools.Instance.TryGetMatAssets(item.material, item.properties, loadPriority, isUseLod, memoryTag);
             }
        }
        
        public void DisableMaterial(Material material, int flag)
        {
            int index;
            if ((null == material) || !matIndexDic.TryGetValue(material, out index))
            {
                return;
            }

            MaterialAttach.MaterialItem item = this.materials[index];
            // Bits are cleared only on an enabled slot. For example, Actor (2) plus LOD (16) gives
            // a mask of 18. Disabling Actor leaves 16 and the assets stay; disabling LOD then
            // leaves 0 and releases them.
            if (enableStates[index] == MatState.Enable)
            {
                enableTriggerFlags[index] &= ~flag;
                if (enableTriggerFlags[index] == 0)
                {
                    enableStates[index] = MatState.Disable;
                    MaterialPools.Instance.ReleaseMatAssets(item.material);
                }
            }
        }

        /// <summary>
        /// Runs only in placeholder mode when LOD is not requested. For each property with a
        /// positive guid whose main texture TexturePools does not report, it loads the LOD1 texture
        /// synchronously if that bundle is already cached. It then sets the texture on the material
        /// under the property name, before TryGetMatAssets requests the full assets.
        /// </summary>
        private void TrySyncUseLodPlaceHolder(Material material, MaterialAttach.PropertyItem[] properties,
            bool isUseLod)
        {
            if (isUseLod || !isUseLodPlaceHolder)
            {
                return;
            }
            if ((null == material) || (null == properties))
            {
                return;
            }

            if (MaterialDatas.IsCloneMaterial(material))
            {
                return;
            }

            for (int i = 0; i < properties.Length; i++)
            {
                var item = properties[i];
                int guid = item.assetGuidStrId;
                string nameLua = StringPool.GetString(item.nameId);
                if (guid > 0)
                {
                    string bundleName;
                    string assetName;
                    if (WebGLDatabase.GuidToPath(guid, out bundleName, out assetName) &&
                        (null == TexturePools.Instance.DetectionTexture(bundleName, assetName)))
                    {
                        int guidLod1 = item.assetGuidStrIdLod1;
                        string bundleNameLod;
                        string assetNameLod;
                        if ((guidLod1 > 0) &&
                            WebGLDatabase.GuidToPath(guidLod1, out bundleNameLod, out assetNameLod) &&
                            WebGLBundleCache.IsExistsBundle(bundleNameLod))
                        {
                            Texture texture = TexturePools.Instance
							    .TryGetOrLoadTexture(bundleNameLod, assetNameLod, WebGLLoadUtility.LoadPriority.WxSync, false,
                                    WebGLMemory.MemoryTag.Defualt);
                            // If the LOD1 load fails, that property is left unchanged and the loop
                            // moves to the next one.
                            if (null == texture)
                            {
                                continue;
                            }
                            
                            material.SetTexture(nameLua, texture);
                            // The pool reference taken by TryGetOrLoadTexture is handed back
                            // straight away, while the material keeps the texture set on it.
                            TexturePools.Instance.ReleaseTexture(bundleNameLod, assetNameLod);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// None means never enabled since Initialize, Disable means enabled before and released
        /// since, and Enable means assets are requested and held.
        /// </summary>
        private enum MatState
        {
            None,
            Disable,
            Enable
        }
    }
}
