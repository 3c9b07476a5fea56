/*
 * Drives a GPU-skinned actor from a regular Animator. While enabled, it holds references on the
 * shared animation and attach-point assets, swaps in the override controller, and registers itself
 * so state-machine callbacks can reach it. Every LateUpdate it updates all layer controllers,
 * picks up to two ready layers to blend, and builds material data from them. It then positions the
 * attach points and pushes the result to every registered renderer set. Rendering stays off until
 * both the bind-pose texture and the bone texture exist. Play, preload and length queries go
 * through the layer controllers in layer order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GPUSkin
{
    /// <summary>
    /// Pairs an attach-point transform with its index from attachPointIndexs. The local pose fields
    /// are not written in this file.
    /// </summary>
    public class AttachPointTrs
    {
        public Transform transform;
        public int firstIndex;

        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale;
    }

    public class ActorGPUSkinPlayer : MonoBehaviour
    {
        public ActorAttachPointController attachPointController;
        public ActorGPUSkinAnimController animController;

        public Animator animator;
        
        public ActorAttachment actorAttachment;
        
        private bool isInit;
        [Header("主角这里一定是空的")]
        public GPUSkinRenderers skinRenderers;
        
        #region 主逻辑
        
        /// <summary>
        /// Renderer sets that receive material data each frame. They only change through OnEnable
        /// and the Add and Remove methods.
        /// </summary>
        private List<GPUSkinRenderers> gpuSkinRenderers = new List<GPUSkinRenderers>();

        private AttachPointTrs[] attachPointTrsArray;
        private GPUSkinLayerController[] layerControllers;
        /// <summary>
        /// The Animator's own controller, captured on first enable and restored on disable.
        /// </summary>
        private RuntimeAnimatorController runtimeController;
        
        private void OnEnable()
        {
            // isInit keeps the references balanced: one IncRef per enable and one DecRef per
            // disable.
            if (isInit)
            {
                return;
            }
            isInit = true;
            if (runtimeController == null)
            {
                runtimeController = animator.runtimeAnimatorController;
            }
            if (attachPointController != null)
            {
                attachPointController.IncRef();
            }
            if (animController != null)
            {
                animController.IncRef();
            }

            // Layer controllers and attach-point transforms are built once and reused across
            // disable and enable. OnDisable only releases their resources.
            if (layerControllers == null)
            {
                layerControllers = new GPUSkinLayerController[animController.layerControllers.Length];
                
                for (int i = 0; i < animController.layerControllers.Length; i++)
                {
                    layerControllers[i] = new GPUSkinLayerController(attachPointController,animController,animator,i);
                }
            }


            if (attachPointController != null)
            {
                var indexs = attachPointController.attachPointIndexs;
                if (indexs != null && attachPointTrsArray == null)
                {
                    attachPointTrsArray = new AttachPointTrs[indexs.Length];
                    for (int i = 0; i < indexs.Length; i++)
                    {
                        var firstIndex = indexs[i];
                        attachPointTrsArray[i] = new AttachPointTrs()
                        {
                            transform = actorAttachment.GetAttachPoint(firstIndex),
                            firstIndex = firstIndex
                        };
                    }
                }
            }
            
            GPUSkinStateMachineBehaviours.AddRenderer(this);
            // The serialized renderer set is added only when the list is empty, and it starts
            // hidden until LateUpdate decides whether it can render.
            if (gpuSkinRenderers.Count <= 0 && skinRenderers != null)
            {
                gpuSkinRenderers.Add(skinRenderers);
                skinRenderers.SetRenderingOff(true);
            }
            if (animController != null)
            {
                animController.TryLoadAllClip();
            }

            // Swapped in last, after clip loading has started, so override clips already in the
            // pool are assigned before the Animator uses the controller.
            animator.runtimeAnimatorController = animController.GetOverrideController();
        }

        private void OnDisable()
        {
            if (!isInit)
            {
                return;
            }
            // Restores the original controller before releasing references, so the Animator stops
            // using the override while its clips are released.
            animator.runtimeAnimatorController = runtimeController;
            isInit = false;
            GPUSkinStateMachineBehaviours.RemoveRenderer(this);
            if (attachPointController != null)
            {
                attachPointController.DecRef();
            }
            if (animController != null)
            {
                animController.DecRef();
            }
            if (layerControllers != null)
            {
                for (int i = 0; i < layerControllers.Length; i++)
                {
                    layerControllers[i].ReleaseAll();
                }
            }
        }

        private void OnDestroy()
        {
            gpuSkinRenderers?.Clear();
        }

        private void LateUpdate()
        {
            if (layerControllers == null || layerControllers.Length == 0 || animController == null)
            {
                return;
            }
            var bindPoseTex = animController.TryGetBindPosesTex();

            //更新所有层级Controller状态
            for (int i = 0; i < layerControllers.Length; i++)
            {
                layerControllers[i].Update();
            }
        
            // 1设置渲染材质
            // 1.1 选出两层动画
            GPUSkinMaterialData gpuSkinMatData = layerControllers[0].GetMaterialData();
            int startIndex = 0;
            int endIndex = 0;
            // Picks the highest ready layer above 0 as startIndex and the ready layer before it as
            // endIndex. For example, if layers 1 and 2 of 3 are ready: i=1 gives end 0 and start
            // 1, then i=2 gives end 1 and start 2, so layer 2 blends over layer 1.
            for (int i = 0; i < layerControllers.Length; i++)
            {
                if (startIndex < i && layerControllers[i].IsReadlyRender())
                {
                    endIndex = startIndex;
                    startIndex = i;
                }
            }
            // 1.2 更新材质
            if (startIndex != endIndex && startIndex >0 && layerControllers[startIndex].layerBlendWeight >0)
            {
                // The data taken from layer 0 is passed through the main layer first and then the
                // secondary layer. The blend progress is the main layer's weight.
                gpuSkinMatData = layerControllers[startIndex].SetBlendMainMatData(gpuSkinMatData);
                gpuSkinMatData = layerControllers[endIndex].SetBlendMatData(gpuSkinMatData);
                gpuSkinMatData.blendProgress = layerControllers[startIndex].layerBlendWeight;
                
                //更新混合挂点
                layerControllers[startIndex].SetBlendMainAttachPoint(attachPointTrsArray);
                layerControllers[endIndex].SetBlendAttachPoint(attachPointTrsArray,gpuSkinMatData.blendProgress);
            }
            else
            {
                gpuSkinMatData = layerControllers[startIndex].GetMaterialData();

                // 设置挂点偏移
                layerControllers[startIndex].UpdateAttachPoint(attachPointTrsArray);
            }

            // 2 设置各种参数
            // 2.1 设置骨骼动画纹理
            gpuSkinMatData.bindPosesTex = bindPoseTex;

            // 2.2 设置Renderer状态
            var isRenderingOff = bindPoseTex == null || gpuSkinMatData.boneTex == null;

            gpuSkinMatData.isFrameRate60 = animController.isFrameRate60;

            for (int i = 0; i < gpuSkinRenderers.Count; i++)
            {
                var skinRenderer = gpuSkinRenderers[i];
                skinRenderer.SetRenderingOff(isRenderingOff);
                skinRenderer.PlayState(gpuSkinMatData);
            }
            // Runs after the renderers have been fed, so each layer's per-frame bookkeeping comes
            // after the frame's material data is used.
            for (int i = 0; i < layerControllers.Length; i++)
            {
                layerControllers[i].LateUpdate();
            }
        }
        
        #endregion

        /// <summary>
        /// 只增加显示，不处理资源引用
        /// </summary>
        public void AddRenderers(GPUSkinRenderers skinRenderers)
        {
            if (skinRenderers == null || gpuSkinRenderers.Contains(skinRenderers))
            {
                return;
            }
            
            gpuSkinRenderers.Add(skinRenderers);
            skinRenderers.SetRenderingOff(true);
        }

        public void RemoveRenderers(GPUSkinRenderers skinRenderers)
        {
            if (skinRenderers == null)
            {
                return;
            }
            
            // Removing a set does not change its rendering-off state.
            if (gpuSkinRenderers.Contains(skinRenderers))
            {
                gpuSkinRenderers.Remove(skinRenderers);
            }
        }

        /// <summary>
        /// The state goes to the layers in order, and the first layer that accepts it stops the
        /// search.
        /// </summary>
        public void PlayState(int stateNameHash)
        {
            if (layerControllers == null)
            {
                return;
            }
            for (int i = 0; i < layerControllers.Length; i++)
            {
                if (layerControllers[i].PlayState(stateNameHash))
                {
                    break;
                }
            }
        }

        public void PlayState(int stateNameHash,int layer)
        {
            if (layerControllers == null)
            {
                return;
            }

            // Only the upper bound is checked. A layer index past the end is ignored.
            if (layerControllers.Length > layer)
            {
                layerControllers[layer].PlayState(stateNameHash);
            }
        }
        
        public bool PreLoadState(string stateName)
        {
            if (layerControllers == null)
            {
                return false;
            }
            for (int i = 0; i < layerControllers.Length; i++)
            {
                if (layerControllers[i].PreLoadState(stateName))
                {
                    return true;
                }
            }
            return false;
        }
        
        public bool PreLoadState(int stateNameHash)
        {
            if (layerControllers == null)
            {
                return false;
            }
            for (int i = 0; i < layerControllers.Length; i++)
            {
                if (layerControllers[i].PreLoadState(stateNameHash))
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Searches the layers in order. Returns 1 when no layer knows the state or no layers
        /// exist.
        /// </summary>
        public float GetAnimLength(string stateName)
        {
            if (layerControllers == null)
            {
                return 1;
            }
            for (int i = 0; i < layerControllers.Length; i++)
            {
                var data = layerControllers[i].GetAnimClip(stateName);
                if (data != null)
                {
                    return data.ConsistentAnimLength();
                }
            }
            return 1;
        }
        
        /// <summary>
        /// Single-layer version of the name lookup. Falls back to 1 when the layer index is out of
        /// range or the state is unknown.
        /// </summary>
        public float GetAnimLength(string stateName, int layer)
        {
            if (layerControllers == null || layerControllers.Length <= layer)
            {
                return 1;
            }
            
            var data = layerControllers[layer].GetAnimClip(stateName);
            if (data != null)
            {
                return data.ConsistentAnimLength();
            }
            return 1;
        }
        
        /// <summary>
        /// Same as the name lookup but by state hash, searching layers in order with a fallback of
        /// 1.
        /// </summary>
        public float GetAnimLength(int nameHash)
        {
            if (layerControllers == null)
            {
                return 1;
            }
            for (int i = 0; i < layerControllers.Length; i++)
            {
                var data = layerControllers[i].GetAnimClip(nameHash);
                if (data != null)
                {
                    return data.ConsistentAnimLength();
                }
            }
            return 1;
        }
        
        /// <summary>
        /// Single-layer version of the hash lookup, with the same fallback of 1.
        /// </summary>
        public float GetAnimLength(int nameHash, int layer)
        {
            if (layerControllers == null || layerControllers.Length <= layer)
            {
                return 1;
            }
            
            var data = layerControllers[layer].GetAnimClip(nameHash);
            if (data != null)
            {
                return data.ConsistentAnimLength();
            }
            return 1;
        }
    }
}
