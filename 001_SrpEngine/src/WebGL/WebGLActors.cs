/*
 * Tracks render objects registered through IActorRender and, each frame, picks a mesh LOD level
 * for the enabled ones from their estimated screen size. AddActor wraps each render in an Actor
 * kept in actorDic. OnEnable puts that Actor on cullingActorList, and Update walks the list in
 * time-sliced chunks, resuming where the previous frame stopped through cullingActorIter. Actors
 * found in any state other than Enable are dropped from the list and are put back on it by their
 * next OnEnable. Update does nothing until Initialize has run, and OnGameStop clears the
 * dictionary, the list and the iterator.
 */
using System.Collections.Generic;
using UnityEngine;
using Unity.Mathematics;
using SrpEngine.Culling;

namespace SrpEngine.WebGL
{
    public class WebGLActors
    {
        public static bool isInitialized = false;
        public static void Initialize()
        {
            if (isInitialized)
            {
                return;
            }
            isInitialized = true;
        }

        /// <summary>
        /// Node where the next UpdateCulling call resumes; null means start again from the head of
        /// the list.
        /// </summary>
        static LinkedListNode<Actor> cullingActorIter = null;

        public static void OnGameStop()
        {
            if(!isInitialized)
            {
              return;
            }

            isInitialized = false;

            actorDic.Clear();
            cullingActorList.Clear();
            cullingActorIter = null;
        }
        public static void Update()
        {
            if (!isInitialized)
            {
                return;
            }

            UpdateCulling();
        }

        /// <summary>
        /// Dictionary.Add throws on a render that is already registered, so RemoveActor must run
        /// before the same render is added again.
        /// </summary>
        public static void AddActor(IActorRender actorRender)
        {
            Actor actor  = new Actor(actorRender);
            actorDic.Add(actorRender, actor);
        }

        public static void RemoveActor(IActorRender actorRender)
        {
            // Only the dictionary entry goes away; a wrapper already on cullingActorList stays
            // there until UpdateCulling finds it in a state other than Enable.
            actorDic.Remove(actorRender);
        }

        public static void SetBoundsDirty(IActorRender actorRender)
        {
            if(!actorDic.TryGetValue(actorRender, out var actor))
            {
              return;
            }
            actor.SetBoundsDirty();
        }

        public static void SetIsUseLODCulling(IActorRender actorRender, bool useCulling, int lodLevelBias)
        {
            if (!actorDic.TryGetValue(actorRender, out var actor))
            {
                return;
            }
            actor.SetIsUseLODCulling(useCulling,lodLevelBias);
        }
        public static void OnEnable(IActorRender actorRender)
        {
            WebGLProfiles.OnActorEnable(actorRender);

            if (!actorDic.TryGetValue(actorRender, out var actor))
            {
                return;
            }

            actor.OnEnable();
            // The flag stops repeated OnEnable calls from adding the same Actor to the list more
            // than once.
            if(!actor.isInCullingLinkList)
            {
                actor.isInCullingLinkList = true;
                cullingActorList.AddLast(actor);
            }
        }

        public static void OnDisable(IActorRender actorRender)
        {
            WebGLProfiles.OnActorDisable(actorRender);

            if (!actorDic.TryGetValue(actorRender, out var actor))
            {
                return;
            }
            actor.OnDisable();
        }

        /// <summary>
        /// Only the state is changed here; UpdateCulling removes the node later, and the dictionary
        /// entry stays until RemoveActor.
        /// </summary>
        public static void OnDestroy(IActorRender actorRender)
        {
            WebGLProfiles.OnActorDestroy(actorRender);

            if (actorDic.TryGetValue(actorRender, out var actor))
            {
                actor.OnDestroy();
            }
        }

        /// <summary>
        /// The budget counts the cost returned by CalcCulling: 0 for a skipped actor, 1 for a cheap
        /// exit and 2 for a full size evaluation. With 120 enabled actors that all need full
        /// evaluation, one call handles 50 of them, reaching 100. The next calls continue from the
        /// 51st, and once the iterator reaches null the following call restarts at the head. Actors
        /// that cost 0 never use up the budget.
        /// </summary>
        static void UpdateCulling()
        {
            // 这里要控制时间切片, 不能每帧做
            int cullingLimitCount = 100;
            int cullingNums = 0;
            if (null == cullingActorIter)
            {
                cullingActorIter = cullingActorList.First;
            }

            while (null != cullingActorIter)
            {
                if(cullingNums >= cullingLimitCount)
                {
                    break;
                }

                var curActor = cullingActorIter.Value;
                var curActorIter = cullingActorIter;
                // The iterator moves on before the current node may be removed, because a removed
                // node no longer links to its successor.
                cullingActorIter = cullingActorIter.Next;

                if (!curActor.IsEnable())
                {
                    curActor.isInCullingLinkList = false;
                    cullingActorList.Remove(curActorIter);
                }
                else
                {
                    cullingNums += curActor.CalcCulling();
                }
            }
        }

		// actor计算距离与剔除管理
		static Dictionary<IActorRender, Actor> actorDic = new Dictionary<IActorRender, Actor>();
        static LinkedList<Actor> cullingActorList = new LinkedList<Actor>();
        /// <summary>
        /// Per-render culling state. isVaildCulling is fixed at construction and is false when
        /// either attachment is missing or the bound extents are zero.
        /// </summary>
        class Actor
        {
                public  bool                  isInCullingLinkList = false;
                IActorRender                  actorRender;
                MeshAttach                    meshAttach;
                MaterialAttach                materialAttach;
                Vector3                       boundExtents;
                /// <summary>
                /// The state stays None until the first OnEnable, and only Enable lets the actor
                /// stay on the culling list and be evaluated.
                /// </summary>
                enum ActiveState
                {
                    None,
                    Enable,
                    Disable,
                    Destroy,
                }

                ActiveState activeState;
                bool isVaildCulling = true;
                bool isUseCulling = false;
                int lodLevelBias = 0;

                /// <summary>
                /// The LOD level is the index of the first threshold the screen size reaches, and
                /// the final 0.0 matches every size. A size at or below forceRenderingOffScreenSize
                /// asks for level 3, one past the last threshold index.
                /// </summary>
                static float[] lodScreenSizes = new float[] { 0.3f, 0.15f, 0.0f };
                static float forceRenderingOffScreenSize = 0.04f;

                public Actor(IActorRender actorRender)
                {
                    this.actorRender = actorRender;
                    this.actorRender.GetAttach(out meshAttach, out materialAttach);
                    boundExtents = actorRender.GetBoundExtents();
                    activeState = ActiveState.None;
                    if(null == meshAttach || null == materialAttach || boundExtents.sqrMagnitude <= 0.0f)
                    {
                        isVaildCulling = false;
                    }
                }

                /// <summary>
                /// This only acts when the flag or the bias changes. Turning culling off sets level
                /// 0 here, because CalcCulling then returns early and never sets a level itself.
                /// </summary>
                public void SetIsUseLODCulling(bool useCulling, int lodLevelBias)
                {
                    if(this.isUseCulling != useCulling || this.lodLevelBias != lodLevelBias)
                    {
                        bool isCullingTurnedOff = this.isUseCulling && !useCulling;
                        this.isUseCulling = useCulling;
                        this.lodLevelBias = lodLevelBias;
                        if (isCullingTurnedOff)
                        {
                            TryUseLodLevel(0);
                        }
                        CalcCulling();
                    }
                }

                public void OnEnable()
                {
                    activeState = ActiveState.Enable;
                }

                public void OnDisable()
                {
                    activeState = ActiveState.Disable;
                }

                public void OnDestroy()
                {
                    activeState = ActiveState.Destroy;
                }

                /// <summary>
                /// Holds the world scale last seen; it starts as the zero vector, so the first
                /// evaluation with a non-zero scale re-reads the extents.
                /// </summary>
                Vector3 oldWScale;
                bool boundsDirty = false;
                public bool IsEnable()
                {
                    return activeState == ActiveState.Enable;
                }

                public void SetBoundsDirty()
                {
                    boundsDirty = true;
                }
                /// <summary>
                /// Returns the cost that UpdateCulling charges against its budget. For example, a
                /// screen size of 0.2 fails 0.3 and meets 0.15, giving level 1; a bias of 1 makes
                /// it 2, and a bias of 2 makes it 3, which is clamped to 2. A size of 0.03 is at or
                /// below 0.04 and asks for level 3 whatever the bias.
                /// </summary>
                public int CalcCulling()
                {
                    if (!isUseCulling || !isVaildCulling || activeState != ActiveState.Enable)
                    {
                        return 0;
                    }

                    if(!isVaildCulling)
                    {
                        TryUseLodLevel(0);
                        return 1;
                    }

                    UnityEngine.GameObject gameObj = actorRender.GetGameObject();
                    if (null == gameObj)
                    {
                        return 1;
                    }

                    // The extents are fetched again only when SetBoundsDirty was called or the
                    // lossy scale changed, so an unchanged actor does not query its bounds every
                    // pass.
                    bool update_bound_extents = boundsDirty;
                    var worldScale = gameObj.transform.lossyScale;
                    if (oldWScale != worldScale)
                    {
                        oldWScale = worldScale;
                        update_bound_extents = true;
                    }

                    if (update_bound_extents)
                    {
                        boundExtents = actorRender.GetBoundExtents();
                        boundsDirty = false;
                    }

                    // EvaluteSize：最大半径占屏幕的渲染比
                    
                    float3 cameraPos = Cameras.mainCameraPosition;
                    float fov = Cameras.mainCameraFOV;
                    float3 position = gameObj.transform.position;
                    float3 extents = boundExtents;
                    float screenSize = CPUCullingUtility.CalcEvaluteSize(cameraPos, fov, position, extents);

                    if(screenSize <= forceRenderingOffScreenSize)
                    {
                        TryUseLodLevel(lodScreenSizes.Length);
                        return 2;
                    }

                    int lodLevelNew = 0;
                    for (int i = 0; i < lodScreenSizes.Length; ++i)
                    {
                        if (screenSize >= lodScreenSizes[i])
                        {
                            lodLevelNew = i;
                            break;
                        }
                    }

                    lodLevelNew += lodLevelBias;
                    if (lodLevelNew >= lodScreenSizes.Length)
                    {
                        lodLevelNew = lodScreenSizes.Length - 1;
                    }

                    TryUseLodLevel(lodLevelNew);
                    return 2;
                }

                /// <summary>
                /// TryDynamicEnable is called only when the requested level differs from the mesh's
                /// current one, so repeated evaluations at the same level do not switch again.
                /// </summary>
                void TryUseLodLevel(int lodLevel)
                {
                    if (null == meshAttach)
                    {
                        return;
                    }

                    if (meshAttach.GetUseLodLevel() != lodLevel)
                    {
                        meshAttach.TryDynamicEnable(lodLevel);
                    }
                }
        }
    }
}
