/*
 * Assigns shared materials from MaterialDatas, by material id, to the listed renderers and UI
 * graphics. It also manages the texture assets of its material items through AttachItem groups.
 * The group under key -1 holds this component's own materials, and AddAttachItem adds more groups
 * under non-negative ids; each group comes from a static pool and goes back on removal or destroy.
 * OnEnable and OnDisable request and release every group's eligible assets, while EnableMaterial
 * and DisableMaterial switch one material under a trigger flag in every group. Enables made while
 * the component is inactive are collected in waitEnableDic and replayed in the next OnEnable.
 */
namespace SrpEngine.WebGL
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.Pool;
    using UnityEngine.UI;

    [DisallowMultipleComponent]
    public class MaterialAttach : MonoBehaviour
    {
        public RendererItem[] renderers = new RendererItem[0];
        public MaterialItem[] materials = new MaterialItem[0];
        public GraphicItem[] graphics = new GraphicItem[0];
        public bool isUseLodPlaceHolder;
        /// <summary>
        /// Used for every later request. SetLoadPriority pushes only raised priorities to requests
        /// already made.
        /// </summary>
        private WebGLLoadUtility.LoadPriority loadPriority = WebGLLoadUtility.LoadPriority.Normal;
        /// <summary>
        /// Key -1 holds this component's own materials, and other keys come from AddAttachItem.
        /// TryInitialize takes the dictionary from CollectionPool.
        /// </summary>
        private Dictionary<int, AttachItem> attachGroupDic;
        private bool isInitialized;
        private bool isActive;
        /// <summary>
        /// Pending trigger masks per material, built while the component is inactive. It is null
        /// when nothing is pending.
        /// </summary>
        private Dictionary<Material, int> waitEnableDic;
        private WebGLMemory.MemoryTag memoryTag;
        /// <summary>
        /// A single pool shared by all components. The callback given to it calls Clear on an item.
        /// </summary>
        private static SrpEngine.ObjectPool<AttachItem> attachItemPool = new SrpEngine.ObjectPool<AttachItem>((l) => {l.Clear(); });
        /// <summary>
        /// The last isUseLod passed to EnableMaterial, reused by OnEnable and AddAttachItem.
        /// </summary>
        private bool isUseLod;

        /// <summary>
        /// Runs once until TryDestroy. The AttachItem keeps the materials array itself, so the
        /// properties filled in below are seen when it later enables those materials.
        /// </summary>
        private void TryInitialize()
        {
            if (isInitialized)
            {
                return;
            }
            isInitialized = true;
            this.attachGroupDic = CollectionPool<Dictionary<int, AttachItem>, KeyValuePair<int, AttachItem>>.Get();
            var attachItem = attachItemPool.Get();
            attachItem.Initialize(materials, isUseLodPlaceHolder);
            this.attachGroupDic.TryAdd(-1, attachItem);
            for (int i = 0; i < materials.Length; i++)
            {
                materials[i].properties = MaterialDatas.GetSharedMaterialAttachTextures(materials[i].materialId);
            }
        }

        /// <summary>
        /// Returns every group's AttachItem to the pool and the dictionary to CollectionPool.
        /// Assets are released by OnDisable, which Unity runs before OnDestroy for an enabled
        /// component.
        /// </summary>
        private void TryDestroy()
        {
            if (!isInitialized)
            {
                return;
            }
            isInitialized = false;
            foreach (var item in this.attachGroupDic)
            {
                var attach = item.Value;
                attachItemPool.Release(attach);
            }
            CollectionPool<Dictionary<int, AttachItem>, KeyValuePair<int, AttachItem>>.Release(this.attachGroupDic);
        }

        /// <summary>
        /// MaterialItem is a class, so assigning its fields in the last loop updates the array
        /// entry in place.
        /// </summary>
        public void CreateSharedMaterials()
        {
            for (int i = 0; i < this.renderers.Length; i++)
            {
                RendererItem item = renderers[i];
                Material sharedMaterial = MaterialDatas.GetSharedMaterial(item.materialId);
                if (null != item.renderer)
                {
                    item.renderer.sharedMaterial = sharedMaterial;
                }
            }

            for (int i = 0; i < this.graphics.Length; i++)
            {
                GraphicItem item = graphics[i];
                Material sharedMaterial = MaterialDatas.GetSharedMaterial(item.materialId);
                if (null != item.graphic)
                {
                    item.graphic.material = sharedMaterial;
                }
            }

            for (int i = 0; i < materials.Length; i++)
            {
                MaterialItem item = materials[i];
                item.material = MaterialDatas.GetSharedMaterial(item.materialId);
                item.properties = MaterialDatas.GetSharedMaterialAttachTextures(item.materialId);
            }

            // Reload.
            if (isInitialized && isActive)
            {
                // Toggling enabled runs OnDisable and then OnEnable synchronously. Because
                // TryDestroy runs in between, OnEnable's TryInitialize builds fresh groups indexed
                // by the new materials and requests their assets.
                this.enabled = false;
                this.TryDestroy();
                this.enabled = true;
            }
        }

        /// <summary>
        /// Makes one ReleaseSharedMaterial call for each GetSharedMaterial call that
        /// CreateSharedMaterials makes, one per listed material id.
        /// </summary>
        public void ReleaseMaterials()
        {
            for (int i = 0; i < this.renderers.Length; i++)
            {
                MaterialDatas.ReleaseSharedMaterial(this.renderers[i].materialId);
            }
            for (int i = 0; i < this.graphics.Length; i++)
            {
                MaterialDatas.ReleaseSharedMaterial(this.graphics[i].materialId);
            }
            for (int i = 0; i < this.materials.Length; i++)
            {
                MaterialDatas.ReleaseSharedMaterial(this.materials[i].materialId);
            }
        }

        /// <summary>
        /// Adds the bundle name for every property texture guid that resolves, and skips guids that
        /// do not.
        /// </summary>
        public void GetAttachABNames(HashSet<string> attachAbNameSet)
        {
            for (int i = 0; i < this.materials.Length; i++)
            {
                PropertyItem[] properties = this.materials[i].properties;
                foreach (PropertyItem prop in properties)
                {
                    string bundleName;
                    string assetName;
                    if (WebGLDatabase.GuidToPath(prop.assetGuidStrId, out bundleName, out assetName))
                    {
                        attachAbNameSet.Add(bundleName);
                    }
                }
            }
        }

        private void OnDestroy()
        {
            TryDestroy();
        }

        /// <summary>
        /// Pending enables are replayed before the auto-enable pass, so their trigger masks are
        /// recorded. Each group ignores materials it does not index.
        /// </summary>
        private void OnEnable()
        {
            TryInitialize();
            isActive = true;

            if (null != this.waitEnableDic)
            {
                foreach (var item in this.waitEnableDic)
                {
                    foreach (var attachItem in attachGroupDic)
                    {
                        attachItem.Value.EnableMaterial(item.Key, item.Value,
                            loadPriority, isUseLod, memoryTag);
                    }
                }
                CollectionPool<Dictionary<Material, int>, KeyValuePair<Material, int>>.Release(waitEnableDic);
                waitEnableDic = null;
            }
            foreach (var attachItem in attachGroupDic)
            {
                attachItem.Value.TryEnableMatAttach(loadPriority, isUseLod, memoryTag);
            }
        }

        private void OnDisable()
        {
            isActive = false;

            if (null != this.waitEnableDic)
            {
                CollectionPool<Dictionary<Material, int>, KeyValuePair<Material, int>>.Release(waitEnableDic);
                waitEnableDic = null;
            }

            // Trigger masks stay in the groups. OnEnable's pass therefore re-requests disabled
            // slots, and EnableMaterial adds to the old bits.
            foreach (var attachItem in attachGroupDic)
            {
                attachItem.Value.TryDisableMatAttach();
            }
        }

        /// <summary>
        /// Materials with no texture properties have nothing to load and are skipped.
        /// </summary>
        public bool IsAllMaterialCanRendering()
        {
            foreach (var item in materials)
            {
                if (item.properties.Length == 0)
                {
                    continue;
                }
                if (!IsMaterialCanRendering(item.material))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// In placeholder mode this always returns true, and before initialization it returns
        /// false. Otherwise every group must report the material as enabled and loaded, and a group
        /// that does not index it counts as ready.
        /// </summary>
        public bool IsMaterialCanRendering(Material material)
        {
            if (isUseLodPlaceHolder)
            {
                return true;
            }
            if ((null == attachGroupDic) || (null == material))
            {
                return false;
            }
            bool allLoad = true;
            foreach (var attachItem in attachGroupDic)
            {
                if (!attachItem.Value.IsMaterialCanRendering(material))
                {
                    allLoad = false;
                }
            }
            return allLoad;
        }

        public void SetLoadPriority(WebGLLoadUtility.LoadPriority loadPriority)
        {
            // This is an enum comparison: only a higher priority is pushed to the pending loads of
            // enabled materials. Lowering the priority only changes what later requests use.
            if ((loadPriority > this.loadPriority) && (null != attachGroupDic))
            {
                foreach (var attachItem in attachGroupDic)
                {
                    attachItem.Value.TryChangePriority(loadPriority);
                }
            }
            this.loadPriority = loadPriority;
        }

        /// <summary>
        /// Applies to requests made after this call; requests already made keep their tag.
        /// </summary>
        public void SetMemoryTag(WebGLMemory.MemoryTag memoryTag)
        {
            this.memoryTag = memoryTag;
        }

        /// <summary>
        /// Each value is a distinct bit, so several triggers combine in one mask.
        /// </summary>
        public enum EnableTriggerFlag
        {
            SRPEffect = 1,
            Actor = 2,
            Scene = 8,
            LOD = 16,
            LoadingBlackHoleMap = 32,
        }

        public void EnableAllMaterials(MaterialAttach.EnableTriggerFlag enableTriggerFlag, bool isUseLod)
        {
            foreach (var item in materials)
            {
                EnableMaterial(item.material, enableTriggerFlag, isUseLod);
            }
        }

        /// <summary>
        /// While inactive, the flag is ORed into waitEnableDic; for example, Actor then LOD leaves
        /// 2 | 16 = 18 pending for that material. While active, the flag goes to every group at
        /// once. isUseLod is stored even when the call is queued, so OnEnable uses the latest
        /// value.
        /// </summary>
        public void EnableMaterial(Material material, EnableTriggerFlag enableTriggerFlag, bool isUseLod)
        {
            if (null == material)
            {
                return;
            }

            this.isUseLod = isUseLod;
            if (!isActive)
            {
                if (null == waitEnableDic)
                {
                    waitEnableDic = CollectionPool<Dictionary<Material, int>, KeyValuePair<Material, int>>.Get();
                    
                }
                int flag;
                // A missing entry leaves flag at 0, so the OR below starts from this trigger
                // alone.
                if (!waitEnableDic.TryGetValue(material, out flag))
                {
                    waitEnableDic.Add(material, 0);
                }
                waitEnableDic[material] = flag | (int)enableTriggerFlag;
                return;
            }

            TryInitialize();

            foreach (var attachItem in attachGroupDic)
            {
                attachItem.Value.EnableMaterial(material, (int)enableTriggerFlag,
                    loadPriority, this.isUseLod, memoryTag);
            }
        }

        public void DisableMaterial(Material material, EnableTriggerFlag enableTriggerFlag)
        {
            // Before the groups exist, nothing is disabled and any pending entry in waitEnableDic
            // stays as it is.
            if ((null == attachGroupDic) || (null == material))
            {
                return;
            }

            // This trigger's pending enable is dropped so it is not replayed on OnEnable.
            int pendingFlag;
            if ((null != waitEnableDic) && waitEnableDic.TryGetValue(material, out pendingFlag))
            {
                pendingFlag &= ~(int)enableTriggerFlag;
                if (pendingFlag == 0)
                {
                    waitEnableDic.Remove(material);
                }
                else
                {
                    waitEnableDic[material] = pendingFlag;
                }
            }

            foreach (var attachItem in attachGroupDic)
            {
                attachItem.Value.DisableMaterial(material, (int)enableTriggerFlag);
            }
        }

        /// <summary>
        /// Negative ids are refused because -1 is the component's own group. Any group already
        /// under the same id is disabled and returned to the pool first. The new group's eligible
        /// materials are requested at once, using the current priority, LOD setting and memory tag.
        /// </summary>
        public void AddAttachItem(int id, MaterialItem[] materials)
        {
            if (id < 0 || materials == null)
            {
                return;
            }
            this.TryInitialize();
            this.RemoveAttachItem(id);

            var attach = attachItemPool.Get();
            attachGroupDic.Add(id, attach);
            attach.Initialize(materials, isUseLodPlaceHolder);
            attach.TryEnableMatAttach(loadPriority, isUseLod, memoryTag);
        }

        /// <summary>
        /// Negative ids are ignored, so the own group under -1 is released only through TryDestroy.
        /// </summary>
        public void RemoveAttachItem(int id)
        {
            if (id < 0)
            {
                return;
            }

            if (null == attachGroupDic)
            {
                return;
            }

            AttachItem attach;
            if (!attachGroupDic.TryGetValue(id, out attach))
            {
                return;
            }
            attach.TryDisableMatAttach();
            attachGroupDic.Remove(id);
            attachItemPool.Release(attach);
        }

        /// <summary>
        /// nameId is turned into the shader property name through StringPool. assetGuidStrId and
        /// assetGuidStrIdLod1 are texture guids resolved by WebGLDatabase.GuidToPath, the second
        /// being used by placeholder mode. A value of 0 or less is skipped.
        /// </summary>
        public class PropertyItem
        {
            public int nameId;
            public int assetGuidStrId;
            public int assetGuidStrIdLod1;
        }
        
        [Serializable]
        public class RendererItem
        {
            public Renderer renderer;
            public int materialId;
        }

        [Serializable]
        public class GraphicItem
        {
            public UnityEngine.UI.Graphic graphic;
            public int materialId;
        }

        [Serializable]
        public class MaterialItem
        {
            [Tooltip("True: 当Attach激活时，自动启动加载。 False：当Attach激活时，并不马上加载，而是等待外部接口主动激活，如用于角色多品质材质球")]
            public bool isAutoEnable = true;
            public Material material;
            public int materialId;
            /// <summary>
            /// PropertyItem is not marked Serializable, so Unity does not save this array.
            /// TryInitialize and CreateSharedMaterials fill it from MaterialDatas.
            /// </summary>
            public PropertyItem[] properties;
        }
    }
}
