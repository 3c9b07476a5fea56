/*
 * Turns a list of terrain splat layers into what a terrain material samples: three Texture2DArrays
 * (splat, normal and mask) plus a flat Vector4 array of per-layer parameters. ApplyForRendering is
 * the entry point. While isDirty is set, it destroys and rebuilds the arrays and drops the cached
 * parameter array, then binds all four to the material. SetDirty must be called after
 * splatItemList changes, or the old arrays keep being bound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Terrain
{
    /// <summary>
    /// 地形SplatInfo
    /// </summary>
    [System.Serializable]
    public class TerrainSplats
    {

        public List<TerrainSplatItem> splatItemList;

        /// <summary>
        /// Cached result of GetSplatInfos; null means it must be rebuilt from splatItemList.
        /// </summary>
        private Vector4[] splatInfoArray;

        private Texture2DArray splatTexture2DArray;

        private Texture2DArray normalMap2DArray;

        private Texture2DArray maskMap2DArray;

        /// <summary>
        /// Starts true so that the first ApplyForRendering builds everything. ApplyForRendering
        /// clears it and SetDirty sets it again.
        /// </summary>
        private bool isDirty = true;

        /// <summary>
        /// Per-layer values that GetSplatInfos packs into three Vector4 slots. The index fields
        /// point into the compacted normal and mask arrays, not at layer positions.
        /// </summary>
        private struct SplatStructBufferItem
        {
            public int normalMapIndex;
            public int maskMapIndex;
            public bool hasNormalMap;
            public bool hasMaskMap;
            public float normalScale;
            public float height;
            public float metallic;
            public float roughness;
            public Vector4 splatUV;
        }

        public TerrainSplats()
        {
            splatItemList = new List<TerrainSplatItem>();
        }

        #region Textrue2DArray


        /// <summary>
        /// Rebuilding happens before binding, so the parameter array is always computed from the
        /// same splatItemList order as the texture arrays just built.
        /// </summary>
        public void ApplyForRendering(Material material)
        {
            if (isDirty)
            {
                isDirty = false;
                CreateSplatTexture2DArray();
                CreateNormalMap2DArray();
                CreateMaskMap2DArray();
                // Clearing the cache makes GetSplatInfos recompute indices that match the newly
                // built normal and mask arrays.
                splatInfoArray = null;
            }

            // With no layers, or no layer carrying a normal or mask map, the matching array stays
            // null and null is what gets bound.
            material.SetTexture(TerrainShaderID.SplatTexture2DArray, splatTexture2DArray);
            material.SetTexture(TerrainShaderID.NormalMap2DArray, normalMap2DArray);
            material.SetTexture(TerrainShaderID.MaskMap2DArray, maskMap2DArray);
            material.SetVectorArray(TerrainShaderID.TerrainSplatInfoArray, GetSplatInfos());
        }

        /// <summary>
        /// 计算SplatInfos
        /// </summary>
        /// <returns></returns>
        private Vector4[] GetSplatInfos()
        {
            if (splatInfoArray != null)
                return splatInfoArray;

            // Three Vector4 slots per layer. Slot 0 holds the normal index, the mask index and the
            // two has-flags as 1 or 0. Slot 1 holds normal scale, height, metallic and roughness.
            // Slot 2 holds the splat UV. For example, layer 2 occupies indices 6, 7 and 8.
            var count = 3;
            // Always sized for MaxSplatCount layers, however many exist, so the unused trailing
            // entries stay zero.
            splatInfoArray = new Vector4[TerrainCore.MaxSplatCount * count];


            var splatStructBufferItems = GetSplatStructBufferItemList();
            //此处根据Count取MaxSplatCount, 省了Shader Instro对数组的维度定义
            var total = Mathf.Min(splatStructBufferItems.Count, TerrainCore.MaxSplatCount);
            // Layers past MaxSplatCount are left out of the array.
            for (var i = 0; i < total; ++i)
            {
                var splatItem = splatStructBufferItems[i];
                int normalMapIndex = splatItem.normalMapIndex;
                int maskMapIndex = splatItem.maskMapIndex;
                int hasNormalMap = splatItem.hasNormalMap ? 1 : 0;
                int hasMaskMap = splatItem.hasMaskMap ? 1 : 0;

                splatInfoArray[i * count] = new Vector4(
                    normalMapIndex, maskMapIndex,
                    hasNormalMap, hasMaskMap);

                splatInfoArray[i * count + 1] = new Vector4(
                    splatItem.normalScale,
                    splatItem.height,
                    splatItem.metallic,
                    splatItem.roughness);

                splatInfoArray[i * count + 2] = splatItem.splatUV;

            }

            return splatInfoArray;


            // Counts normal maps and mask maps separately, in list order and only for layers that
            // have one, so each index equals that map's slice in the compacted arrays built by
            // CreateNormalMap2DArray and CreateMaskMap2DArray. Example: normal maps on layers 0
            // and 2 only give indices 0, -1 and 1.
            List<SplatStructBufferItem> GetSplatStructBufferItemList()
            {
                List<SplatStructBufferItem> splatStructBufferItemList = new List<SplatStructBufferItem>();

                int parentMaxIndex = 0;
                int maskMapMaxIndex = 0;
                for (var i = 0; i < splatItemList.Count; ++i)
                {
                    var splatItem = splatItemList[i];

                    var splatStructBufferItem = new SplatStructBufferItem();
                    splatStructBufferItem.normalMapIndex = null != splatItem.normalMap ? parentMaxIndex++ : -1;
                    splatStructBufferItem.maskMapIndex = null != splatItem.maskMap ? maskMapMaxIndex++ : -1;
                    splatStructBufferItem.normalScale = splatItem.normalScale;
                    splatStructBufferItem.height = splatItem.height;
                    splatStructBufferItem.metallic = splatItem.metallic;
                    splatStructBufferItem.roughness = splatItem.roughness;
                    splatStructBufferItem.splatUV = splatItem.splatUV;
                    // Both flags start true and are cleared in the loops below for layers that
                    // received -1.
                    splatStructBufferItem.hasNormalMap = true;
                    splatStructBufferItem.hasMaskMap = true;


                    splatStructBufferItemList.Add(splatStructBufferItem);
                }

                for (var i = 0; i < splatStructBufferItemList.Count; ++i)
                {
                    // The struct is a value copy, so each edit must be written back into the list.
                    var copy = splatStructBufferItemList[i];
                    // A missing normal map becomes slice 0 with scale 0 and hasNormalMap false, so
                    // the shader still gets a valid index while the flag marks it unused. In the
                    // example above, layer 1 ends as index 0 with the flag off.
                    if (copy.normalMapIndex == -1)
                    {
                        copy.normalMapIndex = 0;
                        copy.normalScale = 0;
                        copy.hasNormalMap = false;
                        splatStructBufferItemList[i] = copy;
                    }
                }

                for (var i = 0; i < splatStructBufferItemList.Count; ++i)
                {
                    var copy = splatStructBufferItemList[i];
                    if (copy.maskMapIndex == -1)
                    {
                        // Same fallback for a missing mask map, without touching any scale.
                        copy.maskMapIndex = 0;
                        copy.hasMaskMap = false;
                        splatStructBufferItemList[i] = copy;
                    }
                }


                return splatStructBufferItemList;
            }

        }

        /// <summary>
        /// 创建Terrain使用的Splat贴图, Array格式
        /// </summary>
        private void CreateSplatTexture2DArray()
        {
            // The previous array is destroyed immediately, assets included, before a rebuild, so
            // the old texture is not left allocated.
            if (null != splatTexture2DArray)
            {
                Object.DestroyImmediate(splatTexture2DArray, true);
                splatTexture2DArray = null;
            }

            if (splatItemList.Count <= 0)
                return;

            for (var i = 0; i < splatItemList.Count; ++i)
            {
                var splatItem = splatItemList[i];
                var splatTexture = splatItem.splatTexture;

                // The first layer's texture sets width, height, format and mip count for the whole
                // array, with one slice per layer. Every layer must have a splat texture, and
                // Graphics.CopyTexture needs each one to match the first.
                if (null == splatTexture2DArray)
                {
                    splatTexture2DArray = new Texture2DArray(
                        splatTexture.width,
                        splatTexture.height,
                        splatItemList.Count,
                        splatTexture.format,
                        splatTexture.mipmapCount,
                        false);

                    splatTexture2DArray.wrapMode = TextureWrapMode.Repeat;
                    splatTexture2DArray.filterMode = FilterMode.Bilinear;
                    splatTexture2DArray.name = "SplatTexture2DArray";
                }

                // Copies every mip of the layer's texture into slice i, so the slice index equals
                // the layer index.
                for (var m = 0; m < splatTexture.mipmapCount; ++m)
                    Graphics.CopyTexture(splatTexture, 0, m, splatTexture2DArray, i, m);

            }
        }


        public void CreateNormalMap2DArray()
        {
            if (null != normalMap2DArray)
            {
                Object.DestroyImmediate(normalMap2DArray, true);
                normalMap2DArray = null;
            }

            // Only layers with a normal map contribute, in list order. That is the same order in
            // which GetSplatStructBufferItemList numbers them.
            var list = new List<Texture2D>();

            for (var i = 0; i < splatItemList.Count; ++i)
            {
                if (null != splatItemList[i].normalMap)
                    list.Add(splatItemList[i].normalMap);
            }
            if (list.Count <= 0)
                return;

            // The first normal map found defines the size, format and mip count of the whole
            // array.
            var tex = list[0];

            normalMap2DArray = new Texture2DArray(
                tex.width,
                tex.height,
                list.Count,
                tex.format,
                tex.mipmapCount,
                false);

            normalMap2DArray.wrapMode = TextureWrapMode.Repeat;
            normalMap2DArray.filterMode = FilterMode.Bilinear;
            normalMap2DArray.name = "NormalMap2DArray";

            for (var i = 0; i < list.Count; ++i)
            {
                for (var m = 0; m < list[i].mipmapCount; ++m)
                    Graphics.CopyTexture(list[i], 0, m, normalMap2DArray, i, m);

            }
        }

        private void CreateMaskMap2DArray()
        {
            if (null != maskMap2DArray)
            {
                Object.DestroyImmediate(maskMap2DArray, true);
                maskMap2DArray = null;
            }

            // Collects mask maps in list order, matching the numbering of maskMapIndex.
            var list = new List<Texture2D>();

            for (var i = 0; i < splatItemList.Count; ++i)
            {
                if (null != splatItemList[i].maskMap)
                    list.Add(splatItemList[i].maskMap);
            }
            if (list.Count <= 0)
                return;

            var tex = list[0];

            maskMap2DArray = new Texture2DArray(
                tex.width,
                tex.height,
                splatItemList.Count,
                tex.format,
                tex.mipmapCount,
                false);

            maskMap2DArray.wrapMode = TextureWrapMode.Repeat;
            maskMap2DArray.filterMode = FilterMode.Bilinear;
            maskMap2DArray.name = "MaskMap2DArray";

            for (var i = 0; i < list.Count; ++i)
            {
                for (var m = 0; m < list[i].mipmapCount; ++m)
                    Graphics.CopyTexture(list[i], 0, m, maskMap2DArray, i, m);

            }
        }

        #endregion

        /// <summary>
        /// Call this after changing splatItemList or its textures, so that the next
        /// ApplyForRendering rebuilds.
        /// </summary>
        public void SetDirty()
        {
            isDirty = true;
        }

        /// <summary>
        /// Releases all three arrays through CoreUtils.Destroy and drops the cached parameters, but
        /// leaves isDirty unchanged. A later ApplyForRendering therefore rebuilds only if SetDirty
        /// is called first.
        /// </summary>
        public void OnDestory()
        {
            splatInfoArray = null;

            if (null != splatTexture2DArray)
            {
                CoreUtils.Destroy(splatTexture2DArray);
                splatTexture2DArray = null;
            }

            if (null != normalMap2DArray)
            {
                CoreUtils.Destroy(normalMap2DArray);
                normalMap2DArray = null;
            }

            if (null != maskMap2DArray)
            {
                CoreUtils.Destroy(maskMap2DArray);
                maskMap2DArray = null;
            }
        }
    }

}
