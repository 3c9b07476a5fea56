/*
 * Runs the post-processing chain for a camera: a bloom pass followed by a combining pass, both
 * sharing one UberData. GetAttributeFlag updates the volume stack and collects the render
 * attributes each open pass needs. On the camera-render step, Execute clears UberData, updates the
 * stack and runs each open pass in list order, wrapped by the before- and after-post feature
 * events. Other steps, such as pipeline disposal, are forwarded to every pass, and edit-mode
 * cameras take their Volume from the main camera.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using PostProcessingType = SrpEngine.PipelinePostProcessingSetting.PostProcessingFlag;

namespace SrpEngine
{
    /// <summary>
    /// 后处理计算，使用中间渲染方式计算
    /// </summary>
    public class PostProcessing : IExecute
    {
        private UberData uberData;
        private BloomPost bloomPost;
        private UberPost uberPost;
        private List<IExecute> executeList;

        public PostProcessing()
        {
            executeList = new List<IExecute>();

            uberData = new UberData();

            // Bloom is added before the combining pass because the combining pass reads what bloom
            // writes into UberData.
            bloomPost = new BloomPost(uberData);
            executeList.Add(bloomPost);

            uberPost = new UberPost(uberData);
            executeList.Add(uberPost);
        }

        /// <summary>
        /// 此函数主要用于获取Volume组件，对应相机场景没Vlume,会自动向上遍历，如果遍历不到返回null或相机对应场景
        /// 没有该Volume组件则也返回null
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="camera"></param>
        /// <returns></returns>
        public static T GetProfileComponent<T>(Camera camera) where T : class
        {
            // Looks only at a Volume on the camera's own GameObject and returns the first profile
            // component of type T. It returns null when the camera, the Volume or a matching
            // component is missing.
            if (null == camera)
            {
                return null;
            }
            if (!camera.TryGetComponent(out Volume volume))
            {
                return null;
            }
            List<VolumeComponent> components = volume.profile.components;
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i] is T)
                {
                    return components[i] as T;
                }
            }
            return null;
        }

        /// <summary>
        /// 用于判断当前Volume能否工作，自身open会受管线本身设置影响
        /// </summary>
        /// <param name="pipelineContext"></param>
        /// <returns></returns>
        public bool IsOpen(PipelineContext pipelineContext)
        {
            // Post-processing runs only when the pipeline allows it and the chosen camera has an
            // active, enabled Volume.
            if (!pipelineContext.postProcessing.IsOpenPostProcessing(pipelineContext))
            {
                return false;
            }

            Camera tagCamera = pipelineContext.camera;
            if (pipelineContext.isEditModeCamera)
            {
                tagCamera = Cameras.mainCamera;
            }
            if (null == tagCamera)
            {
                return false;
            }

            if (!tagCamera.TryGetComponent(out Volume volume) || !volume.isActiveAndEnabled)
            {
                return false;
            }
            return true;
        }

        public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
        {
            Camera tegCamera = pipelineContext.camera;
            if (pipelineContext.isEditModeCamera)
            {
                tegCamera = Cameras.mainCamera;
            }
            // Main and UI cameras return no attributes when their post-processing type is Off,
            // before any Volume is checked.
            if (pipelineContext.isMainCamera)
            {
                if (PostProcessingType.Off == pipelineContext.postProcessing.scenePostProcessing)
                {
                    return AttributeFlag.None;
                }
            }
            if (pipelineContext.isUIcamera)
            {
                if (PostProcessingType.Off == pipelineContext.postProcessing.uiPostProcessing)
                {
                    return AttributeFlag.None;
                }
            }

            int flag = 0;
            if (null == tegCamera)
            {
                return (AttributeFlag)flag;
            }
            if (!tegCamera.TryGetComponent(out Volume volume) || !volume.isActiveAndEnabled)
            {
                return (AttributeFlag)flag;
            }
            // The stack must be updated for this camera's layer before IsOpening is called,
            // because IsOpening reads VolumeManager.instance.stack.
            VolumeManager.instance.Update(tegCamera.transform, 1 << tegCamera.gameObject.layer);
            // The attributes of all open passes are OR-ed together; entries that are not IPost add
            // nothing.
            foreach (var it in executeList)
            {
                IPost post = it as IPost;
                if (null != post && post.IsOpening(pipelineContext))
                {
                    flag |= (int)post.GetAttributeFlag(pipelineContext);
                }
            }

            return (AttributeFlag)flag;
        }

        public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {
            if (ProcessStep.CamerRender == processStep)
            {
                // The feature events fire even when post-processing is closed for this camera.
                Features.Instance.Execute(PassEvent.BeforeRenderingPostProcessing, pipelineContext);
                if (IsOpen(pipelineContext))
                {
                    // Clearing first means an effect that is not opened this frame is not picked
                    // up from the previous camera.
                    uberData.Clear();
                    Camera volumeCamera = pipelineContext.isEditModeCamera ? Cameras.mainCamera : pipelineContext.camera;
                    VolumeManager.instance.Update(volumeCamera.transform, 1 << volumeCamera.gameObject.layer);
                    // Entries that are not IPost run unconditionally. IPost entries run only when
                    // IsOpening returns true, which for bloom also fetches the component it
                    // renders with.
                    foreach (var it in executeList)
                    {
                        IPost post = it as IPost;
                        if (null != post)
                        {
                            if (post.IsOpening(pipelineContext))
                            {
                                it.Execute(processStep, pipelineContext);
                            }
                        }
                        else
                        {
                            it.Execute(processStep, pipelineContext);
                        }
                    }
                }
                Features.Instance.Execute(PassEvent.AfterRenderingPostProcessing, pipelineContext);
            }
            else
            {
                // Other steps go to every entry, open or not, so pipeline disposal reaches bloom
                // and frees its texture.
                foreach (var it in executeList)
                {
                    it.Execute(processStep, pipelineContext);
                }
            }
        }
    }
}
