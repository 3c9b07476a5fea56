/*
 * Gives each Renderer a pooled MaterialPropertyBlock. The Set* calls write values into that block
 * and mark the renderer dirty, and OnPipelineMonitorRenderBegin pushes each dirty block to its
 * renderer once. When sharing is on, effects instantiated from the same prefab are grouped in
 * Update, after their Awake. Each renderer maps to a block id made of its group's base id plus its
 * index in the effect's renderer list. For properties set with isShared, the first value written
 * for a block id after each render begin is copied to every other renderer with that id and the
 * same sorting order. The shared values are discarded at the next render begin, while per-renderer
 * blocks live until UnRegister.
 */
using System.Collections.Generic;
using UnityEngine;
using SrpEngine.Modules;
using SrpEngine.Particle;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// MaterialPropertyBlock封装。
    /// Effect、粒子、MeshParticle等可共用MaterialPropertyBlock，代替每个物体一个MaterialPropertyBlock。
    /// </summary>
    public class MaterialPropertyBlocks
    {
        /// <summary>
        /// Property ids computed once through Shader.PropertyToID, so callers can pass integer ids
        /// to the Set* methods.
        /// </summary>
        public class ShaderID
        {
            public static int zTest = Shader.PropertyToID("_ZTest");
            public static int stencilComp = Shader.PropertyToID("_StencilComp");
            public static int stencil = Shader.PropertyToID("_Stencil");
            public static int stencilOp = Shader.PropertyToID("_StencilOp");
            public static int stencilWriteMask = Shader.PropertyToID("_StencilWriteMask");
            public static int stencilReadMask = Shader.PropertyToID("_StencilReadMask");
            public static int stencilRea_ColorMaskdMask = Shader.PropertyToID("_StencilRea_ColorMaskdMask");
            public static int clipRect = Shader.PropertyToID("_ClipRect");
            public static int alphaMultiplier = Shader.PropertyToID("_AlphaMultiplier");
            public static int postEffectType = Shader.PropertyToID("_PostEffectType");
        }

        static ObjectPool<MaterialPropertyBlock> propertyBlockPool = new ObjectPool<MaterialPropertyBlock>((MaterialPropertyBlock l) => { l.Clear(); });
        static ObjectPool<SharedPropertyBlockItem> sharedPropertyBlockItemObjPool = new ObjectPool<SharedPropertyBlockItem>(l => { l.Clear(); });
        static ObjectPool<GroupItem> groupItemObjPool = new ObjectPool<GroupItem>(l => { l.Clear(); });

        /// <summary>
        /// Effects that have run Awake but are not yet grouped; Update drains this set, and
        /// OnEffectDestroy removes an effect destroyed before that.
        /// </summary>
        static HashSet<SRPEffect> waitGroupEffectSet = new HashSet<SRPEffect>();        // 等待CalcEffectGroup
        /// <summary>
        /// Keyed by prefab; all live instances of a prefab share one GroupItem, and one base block
        /// id, until the last one is destroyed.
        /// </summary>
        static Dictionary<GameObject, GroupItem> groupIdDic = new Dictionary<GameObject, GroupItem>();      // Effect、粒子分组id
        /// <summary>
        /// Cached per prefab: whether its renderers may share values, so the component scan runs
        /// once per prefab.
        /// </summary>
        static Dictionary<GameObject, bool> isCanUseSharedBlockDic = new Dictionary<GameObject, bool>();
        static Dictionary<SRPEffect, GameObject> effectPrefabDic = new Dictionary<SRPEffect, GameObject>();

        /// <summary>
        /// Block id of each grouped renderer: its group's base id plus its index in
        /// cullingRendererList.
        /// </summary>
        static Dictionary<Renderer, int> rendererBlockIdDic = new Dictionary<Renderer, int>();        // 渲染器对应的blockId
        // key blockId, 使用blockId，可以解决复用Effect挂在同一个物体上不同渲染器的情况；使用goId，可以解决复用Effect挂不同物体上，且渲染器个数、顺序、渲染层级相同的情况
        static Dictionary<int, SharedPropertyBlockItem> sharedPropertyBlockDic = new Dictionary<int, SharedPropertyBlockItem>();

        public static bool isUseSharedProperytBlock = true;     // 是否使用共享MaterialPropertyBlock，不使用时每个物体会复制一份MaterialPropertyBlock
        static Dictionary<Renderer, MaterialPropertyBlock> propertyBlockDic = new Dictionary<Renderer, MaterialPropertyBlock>();

        /// <summary>
        /// Renderers whose block changed since the last render begin; collecting them means several
        /// writes to one renderer cost a single SetPropertyBlock call.
        /// </summary>
        static HashSet<Renderer> dirtyRenderers = new HashSet<Renderer>();

        /// <summary>
        /// Next free base block id; it grows by each new prefab's renderer count and never shrinks
        /// until OnGameStop.
        /// </summary>
        static int incGroupId;

        /// <summary>
        /// Makes the leak warning fire once; OnGameStop turns it back on.
        /// </summary>
        private static bool isWarmingLog = true;

        // 登录后重置
        public static void OnGameStop()
        {
            // Resets every table and the id counter, so block ids start from zero again after this
            // call.
            waitGroupEffectSet.Clear();
            groupIdDic.Clear();
            isCanUseSharedBlockDic.Clear();
            effectPrefabDic.Clear();
            rendererBlockIdDic.Clear();
            sharedPropertyBlockDic.Clear();
            incGroupId = 0;

            propertyBlockDic.Clear();
            dirtyRenderers.Clear();

            isWarmingLog = true;
        }

        public static void Update()
        {
            if (isUseSharedProperytBlock && waitGroupEffectSet.Count > 0)
            {
                // 计算SRPEffect分组
                foreach (var item in waitGroupEffectSet)
                {
                    // Grouping runs here, one Update after Awake, rather than inside Awake itself.
                    CalcEffectGroup(item);
                }
                waitGroupEffectSet.Clear();
            }
        }

        /// <summary>
        /// 渲染开始时回调
        /// </summary>
        public static void OnPipelineMonitorRenderBegin()
        {
            if (isUseSharedProperytBlock && sharedPropertyBlockDic.Count > 0)
            {
                // The shared item objects go back to their pool, and the renderers' own blocks
                // keep the values already copied into them.
                foreach (var item in sharedPropertyBlockDic)
                {
                    sharedPropertyBlockItemObjPool.Release(item.Value);
                }
                sharedPropertyBlockDic.Clear();
            }

            // 渲染器脏的，设置一次MaterialPropertyBlock到渲染器
            if (dirtyRenderers.Count > 0)
            {
                foreach (var item in dirtyRenderers)
                {
                    // Dirty renderers that were destroyed compare equal to null under Unity's
                    // equality operator and are skipped.
                    if (null != item)
                    {
                        if (propertyBlockDic.TryGetValue(item, out MaterialPropertyBlock propertyBlock))
                        {
                            item.SetPropertyBlock(propertyBlock);
                        }
                    }
                }
                dirtyRenderers.Clear();
            }
        }

        #region SRPEffect 的MaterialPropertyBlock共享
        /// <summary>
        /// Effect的Awake 回调
        /// </summary>
        public static void OnEffectAwake(SRPEffect effect)
        {
            if (!isUseSharedProperytBlock)
                return;

            waitGroupEffectSet.Add(effect);
        }

        /// <summary>
        /// Effect的OnDestroy回调
        /// </summary>
        public static void OnEffectDestroy(SRPEffect effect)
        {
            if (!isUseSharedProperytBlock)
                return;

            // Removing the effect first means a destroyed effect that was never grouped is not
            // processed by the next Update.
            waitGroupEffectSet.Remove(effect);

            // effect id
            if (!effectPrefabDic.TryGetValue(effect, out GameObject prefab))
                return;

            effectPrefabDic.Remove(effect);
            if (null == prefab)
                return;
            if (!groupIdDic.TryGetValue(prefab, out GroupItem groupItem))
            {
                return;
            }

            // The group and the prefab's cached sharing decision are dropped only when the last
            // live instance of the prefab is destroyed.
            groupItem.effectCount--;

            if (groupItem.effectCount > 0)
                return;

            groupItemObjPool.Release(groupItem);
            groupIdDic.Remove(prefab);
            isCanUseSharedBlockDic.Remove(prefab);
        }

        /// <summary>
        /// 计算SRPEffect 分组
        /// </summary>
        private static void CalcEffectGroup(SRPEffect effect)
        {
            if (null == effect)
                return;

            if (!effectPrefabDic.TryGetValue(effect, out GameObject prefab))
            {
                // The prefab lookup is cached per effect even when it returns null, so a failed
                // lookup is not retried.
                prefab = GameObjects.TryGetGoPrefab(effect.gameObject);
                effectPrefabDic.Add(effect, prefab);
            }

            if (null == prefab)
                return;

            if (!CalcIsCanUseSharedPropertyBlock(prefab))
                return;

            if (!groupIdDic.TryGetValue(prefab, out GroupItem groupItem))
            {
                groupItem = groupItemObjPool.Get();
                // Example: prefab A with 3 renderers gets base 0 and moves the counter to 3;
                // prefab B with 2 renderers then gets base 3; a second instance of A reuses base
                // 0, so its renderer 1 also gets block id 1.
                groupItem.groupId = incGroupId;
                groupIdDic.Add(prefab, groupItem);

                incGroupId += effect.cullingRendererList.Count;
            }

            groupItem.effectCount++;
            for (int i = 0; i < effect.cullingRendererList.Count; i++) 
            {
                var item = effect.cullingRendererList[i];
                if (null == item.renderer)
                    continue;

                // 缓存renderer对应的blockdid
                rendererBlockIdDic.Add(item.renderer, groupItem.groupId + i);
            }
        }

        /// <summary>
        /// 计算：effect中哪些renderer的MaterialPropertyBlock可以被其它effect共享使用
        /// </summary>
        static bool CalcIsCanUseSharedPropertyBlock(GameObject prefab)
        {
            if (null == prefab)
                return false;

            if (isCanUseSharedBlockDic.TryGetValue(prefab, out bool isCanUseSharedBlock))
                return isCanUseSharedBlock;

            // A prefab without an SRPEffect returns false without caching the result, so it is
            // checked again on its next grouping.
            isCanUseSharedBlock = true;
            var effect = prefab.GetComponent<SRPEffect>();
            if (null == effect)
                return false;

            for (int i = 0; i < effect.cullingRendererList.Count; i++) 
            {
                var item = effect.cullingRendererList[i];
                if (item.renderer == null)
                    continue;

                var ps = item.renderer.GetComponent<ParticleSystem>();
                if (null != ps)
                {
                    // Any non-looping particle system or mesh particle makes the whole prefab
                    // non-sharing.
                    if (!ps.main.loop)
                    {
                        isCanUseSharedBlock = false;
                        break;
                    }
                }

                var mp = item.renderer.GetComponent<MeshParticleRenderer>();
                if (null != mp && !mp.isLoop)
                {
                    isCanUseSharedBlock = false;
                    break;
                }
            }

            isCanUseSharedBlockDic.Add(prefab, isCanUseSharedBlock);
            return isCanUseSharedBlock;
        }
        #endregion

        /// <summary>
        /// 立即应用缓存的属性
        /// </summary>
        public static void UpdatePropertyBlock(Renderer renderer)
        {
            // Applies the block at once, without waiting for the dirty pass at render begin.
            if (null == renderer)
                return;

            if (propertyBlockDic.TryGetValue(renderer, out MaterialPropertyBlock propertyBlock))
            {
                renderer.SetPropertyBlock(propertyBlock);
            }
        }

        public static void SetPropertyBlockTexture(Renderer renderer, int nameID, Texture texture, bool isShared = false)
        {
            if (null == renderer)
                return;

            dirtyRenderers.Add(renderer);    // 延迟设置到renderer

            // The renderer's own block is created even when a shared value is used, because the
            // shared value is copied into it.
            MaterialPropertyBlock propertyBlock = GetOrNewMaterialPropertyBlock(renderer);

            if (isShared && isUseSharedProperytBlock)
            {
                var item = TryGetSharedPropertyBlockItem(renderer);
                if (item != null)
                {
                    // On the shared path the value passed in is ignored if another renderer with
                    // this block id already set this property since the last render begin.
                    item.SetTexture(propertyBlock, nameID, texture);
                    return;
                }
            }

            // 材质自身的属性，由shader自行持有，MaterialPropertyBlock设置null会出错
            if (null != texture)
                propertyBlock.SetTexture(nameID, texture);
        }

        public static void SetPropertyBlockColor(Renderer renderer, int nameID, Color value, bool isShared = false)
        {
            if (null == renderer)
                return;

            dirtyRenderers.Add(renderer);    // 延迟设置到renderer

            MaterialPropertyBlock propertyBlock = GetOrNewMaterialPropertyBlock(renderer);

            if (isShared && isUseSharedProperytBlock)
            {
                var item = TryGetSharedPropertyBlockItem(renderer);
                if (item != null)
                {
                    item.SetColor(propertyBlock, nameID, value);
                    return;
                }
            }

            propertyBlock.SetColor(nameID, value);
        }

        public static void SetPropertyBlockVector(Renderer renderer, int nameID, Vector4 value, bool isShared = false)
        {
            if (null == renderer)
                return;

            dirtyRenderers.Add(renderer);    // 延迟设置到renderer

            MaterialPropertyBlock propertyBlock = GetOrNewMaterialPropertyBlock(renderer);

            if (isShared && isUseSharedProperytBlock)
            {
                var item = TryGetSharedPropertyBlockItem(renderer);
                if (item != null)
                {
                    item.SetVector(propertyBlock, nameID, value);
                    return;
                }
            }

            propertyBlock.SetVector(nameID, value);
        }

        public static void SetPropertyBlockFloat(Renderer renderer, int nameID, float value, bool isShared = false)
        {
            if (null == renderer)
                return;

            dirtyRenderers.Add(renderer);    // 延迟设置到renderer

            MaterialPropertyBlock propertyBlock = GetOrNewMaterialPropertyBlock(renderer);

            if (isShared && isUseSharedProperytBlock)
            {
                var item = TryGetSharedPropertyBlockItem(renderer);
                if (item != null)
                {
                    item.SetFloat(propertyBlock, nameID, value);
                    return;
                }
            }

            propertyBlock.SetFloat(nameID, value);
        }

        public static void SetPropertyBlockInt(Renderer renderer, int nameID, int value, bool isShared = false)
        {
            if (null == renderer)
                return;

            dirtyRenderers.Add(renderer);    // 延迟设置到renderer

            MaterialPropertyBlock propertyBlock = GetOrNewMaterialPropertyBlock(renderer);

            if (isShared && isUseSharedProperytBlock)
            {
                var item = TryGetSharedPropertyBlockItem(renderer);
                if (item != null)
                {
                    item.SetInt(propertyBlock, nameID, value);
                    return;
                }
            }

            propertyBlock.SetInt(nameID, value);
        }

        private static MaterialPropertyBlock GetOrNewMaterialPropertyBlock(Renderer renderer)
        {
            if (!propertyBlockDic.TryGetValue(renderer, out MaterialPropertyBlock propertyBlock))
            {
                propertyBlock = propertyBlockPool.Get();
                propertyBlockDic.Add(renderer, propertyBlock);

                // 数量过多时提示可能的内存泄漏
                if (propertyBlockDic.Count > 10000 && isWarmingLog)
                {
                    isWarmingLog = false;
                    Debug.LogErrorFormat("[MaterialPropertyBlocks] GetOrNewMaterialPropertyBlock, 数量超过预期值10000，可能已经泄漏！{0}", propertyBlockDic.Count);
                }
            }
            return propertyBlock;
        }

        private static SharedPropertyBlockItem TryGetSharedPropertyBlockItem(Renderer renderer)
        {
            if (!rendererBlockIdDic.TryGetValue(renderer, out int blockId))
                return null;

            // The first renderer to ask for a block id after each render begin creates its shared
            // item and fixes its sorting order.
            if (!sharedPropertyBlockDic.TryGetValue(blockId, out SharedPropertyBlockItem item))
            {
                item = sharedPropertyBlockItemObjPool.Get();
                item.sortingOrder = renderer.sortingOrder;
                sharedPropertyBlockDic.Add(blockId, item);
            }

            // A renderer whose sorting order differs from the one that created the shared item
            // does not share, and keeps its own values.
            if (item.sortingOrder != renderer.sortingOrder)
                return null;

            return item;
        }

        public static void UnRegister(Renderer renderer) 
        {
            // Removing the renderer from the dirty set as well prevents the render-begin pass from
            // touching a block that has gone back to the pool.
            dirtyRenderers.Remove(renderer);
            rendererBlockIdDic.Remove(renderer);
            if(propertyBlockDic.TryGetValue(renderer, out MaterialPropertyBlock propertyBlock))
            { 
                propertyBlockDic.Remove(renderer);
                propertyBlockPool.Release(propertyBlock);
            }
        }

        /// <summary>
        /// One per prefab: groupId is the base block id, and effectCount counts live instances of
        /// the prefab that have been grouped.
        /// </summary>
        private class GroupItem
        {
            public int groupId;
            public int effectCount;      // 每次effect效果实例化增加一个
            public void Clear()
            {
                groupId = 0;
                effectCount = 0;
            }
        }

        /// <summary>
        /// Holds the first value written for each property of one block id during the current
        /// frame, one dictionary per value type.
        /// </summary>
        private class SharedPropertyBlockItem
        {
            public int sortingOrder;

            Dictionary<int, int> intPropertysDic = new Dictionary<int, int>();
            Dictionary<int, float> floatPropertysDic = new Dictionary<int, float>();
            Dictionary<int, Vector4> vectorPropertysDic = new Dictionary<int, Vector4>();
            Dictionary<int, Color> colorPropertysDic = new Dictionary<int, Color>();
            Dictionary<int, Texture> texturesDic = new Dictionary<int, Texture>();

            public void Clear()
            {
                sortingOrder = 0;

                intPropertysDic.Clear();
                floatPropertysDic.Clear();
                vectorPropertysDic.Clear();
                colorPropertysDic.Clear();
                texturesDic.Clear();
            }

            public void SetInt(MaterialPropertyBlock propertyBlock, int nameID, int value)
            {
                // First write wins: a later value for the same name id is discarded, and the
                // stored value is copied into the caller's block instead.
                if (!intPropertysDic.TryGetValue(nameID, out int sharedValue))
                {
                    sharedValue = value;
                    intPropertysDic.Add(nameID, value);
                }

                propertyBlock.SetInt(nameID, sharedValue);
            }

            public void SetFloat(MaterialPropertyBlock propertyBlock, int nameID, float value)
            {
                if (!floatPropertysDic.TryGetValue(nameID, out float sharedValue))
                {
                    sharedValue = value;
                    floatPropertysDic.Add(nameID, value);
                }

                propertyBlock.SetFloat(nameID, sharedValue);
            }

            public void SetVector(MaterialPropertyBlock propertyBlock, int nameID, Vector4 value)
            {
                if (!vectorPropertysDic.TryGetValue(nameID, out Vector4 sharedValue))
                {
                    sharedValue = value;
                    vectorPropertysDic.Add(nameID, value);
                }

                propertyBlock.SetVector(nameID, sharedValue);
            }

            public void SetColor(MaterialPropertyBlock propertyBlock, int nameID, Color value)
            {
                if (!colorPropertysDic.TryGetValue(nameID, out Color sharedValue))
                {
                    sharedValue = value;
                    colorPropertysDic.Add(nameID, value);
                }

                propertyBlock.SetColor(nameID, sharedValue);
            }

            public void SetTexture(MaterialPropertyBlock propertyBlock, int nameID, Texture value)
            {
                // A null texture is stored when it is the first write, so later writers of this
                // block id also skip setting a texture.
                if (!texturesDic.TryGetValue(nameID, out Texture sharedValue))
                {
                    sharedValue = value;
                    texturesDic.Add(nameID, value);
                }

                if (null != sharedValue)
                    propertyBlock.SetTexture(nameID, sharedValue);
            }
        }
    }
}
