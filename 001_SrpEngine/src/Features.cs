/*
 * Keeps a lazily created singleton list of render feature registrations, each tied to a pass event
 * and to a camera or camera tag bits. Execute(PassEvent) runs the matching items in registration
 * order after checking camera, quality settings and an optional trigger. Execute(ProcessStep)
 * forwards process steps to registered features. While either Execute loop runs, additions and
 * removals are queued rather than applied, because linkList is being enumerated. The queues are
 * applied only after the MonitorRenderEnd step. GetAttributeFlag unions the flags of every item
 * that passes the same checks.
 */
using Unity.Mathematics;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Profiling;


namespace SrpEngine
{

    /// <summary>
    /// One registration: the feature, the pass event, and either a specific camera or camera tag
    /// bits.
    /// </summary>
    public struct FeatureItem
    {
        public Camera  camera;
        public bool    isMainCamera;
        public bool    isExecuteInEditMode;
        public PassEvent passEvent;
        public IFeature feature;
        public Type     featureType;
        public string   featureName;
        public CameraTagFlag cameraTagFlag;
        /// <summary>
        /// x marks that y holds an evaluated trigger result; y is that result.
        /// </summary>
        public bool2         isTrigger;
        public IFeatureTrigger featureTrigger;
        public string profillingName;
        public bool ignoreQualityCheck;

        /// <summary>
        /// Items without a trigger always pass. Otherwise OnCheckTrigger is called unless x already
        /// marks a stored result.
        /// </summary>
        public bool IsTrigger(PipelineContext pipelineContext) 
        {
            if (null != featureTrigger) {
                if (isTrigger.x) {
                    return isTrigger.y;
                }
                isTrigger.x = true;
                isTrigger.y = featureTrigger.OnCheckTrigger(pipelineContext);
                return isTrigger.y;
            }
            return true;
        }
        /// <summary>
        /// Resets only x, so the next IsTrigger call re-evaluates the trigger.
        /// </summary>
        public void Clear() 
        {
            isTrigger.x = false;
        }
    }

    public  class Features : IExecute
    {
        private static Features impl;
        private ISkybox overrideSkybox;

        public Features() { }

        public static Features Instance
        {
            get
            {
                if (null == impl)
                {
                    impl = new Features();
                    impl.Initialize();
                }
                return impl;
            }
        }


        private      List<FeatureItem> linkList;
        private      List<FeatureItem> waitAddLinkList;
        private      List<IFeature> waitDelLinkList;
        /// <summary>
        /// True during either Execute loop. AddFeature and RemoveFeature then queue their changes
        /// instead of editing linkList.
        /// </summary>
        private      bool isFeaturesExecuing;


        private bool isInitialized = false;
        //临时列表，存sigled 事件里面已经执行过的 feature
        private List<FeatureItem> tempFeatureItems = new List<FeatureItem>();

        public void Initialize() 
        {
            // Repeated calls keep the existing lists and their registrations.
            if (isInitialized) {
                return;
            }
            isInitialized = true;
            this.linkList = new List<FeatureItem>();
            this.waitAddLinkList = new List<FeatureItem>();
            this.waitDelLinkList = new List<IFeature>();
            isFeaturesExecuing = false;
        }


        public void Dispose() 
        {
            if (!isInitialized) {
                return;
            }
            // Only the flag is reset, so a later Initialize replaces all lists with new empty
            // ones.
            isInitialized = false;
        }


        public void SetOverrideSkybox(ISkybox overrideSkybox) 
        {
            this.overrideSkybox = overrideSkybox;
        }

        public ISkybox GetOVerrideSkybox() 
        {
            return overrideSkybox;
        }
        public void AddFeature(IFeature feature,
                                CameraTagFlag cameraTagFlag,
                                PassEvent passEvent,
                                bool isExecuteInEditMode = false,
                                IFeatureTrigger featureTrigger = null,
                                bool ignoreQualityCheck = false)
        {
            // An empty name makes IsQualityOpen look the feature up by type in
            // srpFeaturesSettings.
            InternalAddFeature(string.Empty, feature, null, cameraTagFlag, passEvent, isExecuteInEditMode, featureTrigger, ignoreQualityCheck);
        }

        public void AddFeature(IFeature feature,
                                CameraTagFlag cameraTagFlag,
                                PassEvent passEvent,
                                string featureName,
                                bool isExecuteInEditMode = false,
                                IFeatureTrigger featureTrigger = null)
        {
            InternalAddFeature(featureName, feature, null, cameraTagFlag, passEvent, isExecuteInEditMode, featureTrigger, false);
        }

        public void AddFeature(IFeature feature,
                                Camera camera,
                                PassEvent passEvent,
                                bool isExecuteInEditMode = false,
                                IFeatureTrigger featureTrigger = null)
        {
            if (null == camera)
            {
                Debug.LogErrorFormat("[Features] camera 不存在，考虑改用带{0} 参数的AddFeature接口", typeof(CameraTagFlag).Name);
                return;
            }
            // Camera-bound items get tag 0, so they are matched by their camera, by the
            // main-camera flag or by edit mode, never by tag bits.
            InternalAddFeature(string.Empty, feature, camera, 0, passEvent, isExecuteInEditMode, featureTrigger);
        }

        public void AddFeature(IFeature feature,
                                Camera camera,
                                PassEvent passEvent,
                                string featureName,
                                bool isExecuteInEditMode = false,
                                IFeatureTrigger featureTrigger = null)
        {
            if (null == camera)
            {
                Debug.LogErrorFormat("[Features] camera 不存在，考虑改用带{0} 参数的AddFeature接口", typeof(CameraTagFlag).Name);
                return;
            }
            InternalAddFeature(featureName, feature, camera, 0, passEvent, isExecuteInEditMode, featureTrigger);
        }

        private void InternalAddFeature(string featureName, IFeature feature, Camera camera, CameraTagFlag cameraTagFlag,
                                        PassEvent passEvent, bool isExecuteInEditMode,
                                        IFeatureTrigger featureTrigger, bool ignoreQualityCheck = false)
        {
            if (null == feature)
            {
                Debug.LogErrorFormat("[Features] AddFeature，feauter is null");
                return;
            }
            // A duplicate means the same feature in the same pass event; the same feature may be
            // registered in several events. A feature queued for removal skips the linkList
            // duplicate check and is queued for addition, so it is added after the removal is
            // applied.
            bool isWaitDel = waitDelLinkList.Contains(feature);
            foreach (FeatureItem item in linkList)
            {
                if (item.feature == feature && item.passEvent == passEvent && !isWaitDel)
                {
                    Debug.LogErrorFormat("[Features] AddFeature，不允许重复添加Feature到同个pass中");
                    return;
                }
            }

            foreach (FeatureItem item in waitAddLinkList)
            {
                if (item.feature == feature && item.passEvent == passEvent)
                {
                    Debug.LogErrorFormat("[Features] AddFeature，不允许重复添加Feature到同个pass中");
                    return;
                }
            }
            FeatureItem featureItem;
            featureItem = new FeatureItem();
            featureItem.feature = feature;
            featureItem.camera = camera;
            featureItem.passEvent = passEvent;
            // Decided at registration; the flag does not follow a later change of
            // Cameras.mainCamera.
            featureItem.isMainCamera = null != camera && camera == Cameras.mainCamera;
            featureItem.isExecuteInEditMode = isExecuteInEditMode;
            featureItem.featureType = feature.GetType();
            featureItem.featureName = featureName;
            featureItem.cameraTagFlag = cameraTagFlag;
            featureItem.featureTrigger = featureTrigger;
            featureItem.profillingName = featureItem.featureType.Name;
            featureItem.ignoreQualityCheck = ignoreQualityCheck;
            if (isFeaturesExecuing || isWaitDel)
            {
                waitAddLinkList.Add(featureItem);
            }
            else
            {
                linkList.Add(featureItem);
            }
        }

        /// <summary>
        /// Removes every registration of the feature across all pass events. During execution it
        /// also drops the feature's pending additions and queues the removal.
        /// </summary>
        public void RemoveFeature(IFeature feature)
        {
            if (isFeaturesExecuing)
            {
                for (int i = waitAddLinkList.Count - 1; i >= 0; i--)
                {
                    if (waitAddLinkList[i].feature == feature)
                    {
                        waitAddLinkList.Remove(waitAddLinkList[i]);
                    }
                }
                waitDelLinkList.Add(feature);
            }
            else
            {
                for (int i = linkList.Count - 1; i >= 0; i--)
                {
                    if (linkList[i].feature == feature)
                    {
                        linkList.Remove(linkList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Pending removals go in before pending adds, so a feature removed and then re-added within
        /// one frame stays registered.
        /// </summary>
        private void TryHandleWaitLinkList()
        {
            if (isFeaturesExecuing)
            {
                return;
            }
            if (waitDelLinkList.Count > 0)
            {
                // isFeaturesExecuing is false here, so each RemoveFeature call deletes from
                // linkList directly.
                for (int i = waitDelLinkList.Count - 1; i >= 0; i--)
                {
                    RemoveFeature(waitDelLinkList[i]);
                }
                waitDelLinkList.Clear();
            }
            if (waitAddLinkList.Count > 0)
            {
                foreach (FeatureItem item in waitAddLinkList)
                {
                    linkList.Add(item);
                }
                waitAddLinkList.Clear();
            }
        }

        /// <summary>
        /// Any one of four matches admits the item: the same camera, both sides being the main
        /// camera, an edit-mode registration on an edit-mode camera, or the camera's tag bit. For
        /// example, cameraTag 2 tests bit 1&lt;&lt;2 = 4 of cameraTagFlag.
        /// </summary>
        private bool IsVisitCamera(FeatureItem featureItem, PipelineContext pipelineContext)
        {
            bool isCanVisit = false;
            if (featureItem.camera == pipelineContext.camera)
            {
                isCanVisit = true;
            }
            else if (featureItem.isMainCamera && pipelineContext.isMainCamera)
            {
                isCanVisit = true;
            }
            else if (featureItem.isExecuteInEditMode && pipelineContext.isEditModeCamera)
            {
                isCanVisit = true;
            }
            else if (0 != ((int)featureItem.cameraTagFlag & (1 << (int)pipelineContext.cameraTag)))
            {
                isCanVisit = true;
            }
            return isCanVisit;
        }

        /// <summary>
        /// Named items are checked by name in featuresSetting. Unnamed items are checked by type
        /// full name in srpFeaturesSettings and fail when those settings are absent.
        /// </summary>
        private bool IsQualityOpen(FeatureItem featureItem, PipelineContext pipelineContext)
        {
            if (featureItem.ignoreQualityCheck)
            {
                return true;
            }
            if (!string.IsNullOrEmpty(featureItem.featureName))
            {
                return pipelineContext.featuresSetting.IsQualityEnable(featureItem.featureName);
            }

            if (null == pipelineContext.srpFeaturesSettings)
            {
                return false;
            }
            return pipelineContext.srpFeaturesSettings.IsQualityEnable(featureItem.featureType.FullName, featureItem.featureType);
        }


        /// <summary>
        /// The trigger is checked last, so OnCheckTrigger is only called for items that already
        /// passed the camera and quality checks.
        /// </summary>
        private bool IsExecuteInPass(PipelineContext pipelineContext, FeatureItem item) 
        {
            if (!IsVisitCamera(item, pipelineContext))
            {
                return false;
            }
            if (!IsQualityOpen(item, pipelineContext))
            {
                return false;
            }
            if (!item.IsTrigger(pipelineContext))
            {
                return false;
            }
            return true;
        }


        public void Execute(PassEvent passEvent, PipelineContext pipelineContext)
        {
            isFeaturesExecuing = true;
            foreach (FeatureItem item in linkList)
            {
                // The do/while(false) lets break act as a continue to the next item.
                do
                {
                    if (item.passEvent != passEvent)
                    {
                        break;
                    }
                    if (!IsExecuteInPass(pipelineContext, item))
                    {
                        break;
                    }

                    bool isExecute = true;
                    // For SingleInPassEvent features, only the first item of each feature type
                    // runs within one Execute call; later items of that type are skipped.
                    if (0 != (item.feature.GetAttributeFlag(pipelineContext) & AttributeFlag.SingleInPassEvent))
                    {
                        foreach (FeatureItem temp in tempFeatureItems)
                        {
                            if (temp.featureType == item.featureType)
                            {
                                isExecute = false;
                            }
                        }
                        if (isExecute)
                        {
                            tempFeatureItems.Add(item);
                        }
                    }
                    if (isExecute)
                    {
                        item.feature.Execute(passEvent, pipelineContext);
                    }
                }
                while (false);
            }
            tempFeatureItems.Clear();
            isFeaturesExecuing = false;
        }


        /// <summary>
        /// Quality is checked for every step. Camera and trigger are checked only for the three
        /// camera steps, so any other step reaches every quality-enabled feature regardless of
        /// camera. Every registered feature must implement IExecute, or the cast below throws.
        /// </summary>
        public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {
            isFeaturesExecuing = true;
            foreach (FeatureItem item in linkList)
            {
                bool isPass = IsQualityOpen(item, pipelineContext);
                if ((ProcessStep.CameraRenderBegin == processStep) ||
                    (ProcessStep.CamerRender == processStep) ||
                    (ProcessStep.CamerRenderEnd == processStep))
                {
                    if (isPass && !IsVisitCamera(item, pipelineContext))
                    {
                        isPass = false;
                    }
                    if (isPass && !item.IsTrigger(pipelineContext))
                    {
                        isPass = false;
                    }
                }

                if (isPass)
                {
                    ((IExecute)item.feature).Execute(processStep, pipelineContext);
                }
            }
            isFeaturesExecuing = false;
            // Queued additions and removals from any earlier Execute call are applied only here,
            // after isFeaturesExecuing has been reset.
            if (ProcessStep.MonitorRenderEnd == processStep)
            {
                foreach (FeatureItem item in linkList)
                {
                    item.Clear();
                }
                TryHandleWaitLinkList();
            }
        }

        /// <summary>
        /// The union ignores pass events. For example, an active AreaGradientBlendSetting adds
        /// GetIntermediateFormat | Intermediate.
        /// </summary>
        public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
        {
            AttributeFlag attributeFlag = AttributeFlag.None;
            foreach (FeatureItem item in linkList)
            {
                if (IsExecuteInPass(pipelineContext, item))
                {
                    attributeFlag |= item.feature.GetAttributeFlag(pipelineContext);
                }
            }
            return attributeFlag;
        }
    }
}
