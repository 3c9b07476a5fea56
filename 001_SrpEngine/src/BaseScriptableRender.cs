/*
 * A configurable render feature asset that registers itself with the shared Features registry.
 * Startup removes the feature and then adds it again with its camera flags, pass event and
 * edit-mode setting, while Stop and OnDisable only remove it. OnValidate and OnEnable set isDirty,
 * and both Execute overloads are empty hooks for subclasses.
 */
using System;
using UnityEngine;

namespace SrpEngine
{
    public class BaseScriptableRender : ScriptableObject, IFeature, IExecute
    {
        [Header("BaseSetting")]
        [Tooltip("需要挂载在哪类摄象机上")][EnumMulti]
        public CameraTagFlag cameraTagFlag = CameraTagFlag.MainCamera;
        [Tooltip("是否在编辑模式下也有效果")]
        public bool isExecuteInEditMode = false;
        [Tooltip("在哪个阶段绘制")]
        public PassEvent passEvent = PassEvent.AfterRenderingOpaques;
        [Tooltip("需要哪些属性标记")][EnumMulti]
        public AttributeFlag attributeFlag;

        [NonSerialized]
        public bool isDirty = true;

        public virtual void OnValidate()
        {
            isDirty = true;
        }

        public virtual void OnEnable()
        {
            isDirty = true;
        }

        public virtual void OnDisable()
        {
            Features.Instance.RemoveFeature(this);
        }

        public void Startup()
        {
            // The removal comes before the add, so each Startup call passes the current field
            // values to AddFeature.
            Features.Instance.RemoveFeature(this);
            Features.Instance.AddFeature(this, cameraTagFlag, passEvent, isExecuteInEditMode, null);
        }

        public void Stop()
        {
            Features.Instance.RemoveFeature(this);
        }

        public virtual void Execute(PassEvent passEvent, PipelineContext pipelineContext)
        {

        }

        public virtual void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {

        }

        /// <summary>
        /// Returns the serialized flags unchanged; a subclass can override this to derive flags
        /// from the pipeline context instead.
        /// </summary>
        public virtual AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
        {
            return attributeFlag;
        }
    }
}
