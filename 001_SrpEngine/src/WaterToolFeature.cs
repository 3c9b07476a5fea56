/*
 * WaterToolFeature is a scene component whose pass and step hooks do nothing; it only reports
 * itself as Expensive and LimitedRes. WaterToolSetting is an empty serializable settings entry
 * that its menu attribute links to WaterToolFeature.
 */
using System;
using SrpEngine.Components.Control;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    [ExecuteInEditMode]
    public class WaterToolFeature : MonoBehaviour, IFeature, IExecute
    {
        public void Execute(PassEvent passEvent, PipelineContext pipelineContext)
        {
        }

        public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {
        }

        public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
        {
            return AttributeFlag.Expensive| AttributeFlag.LimitedRes;
        }
    }

    [Serializable]
    [SrpFeaturesComponentMenu("SrpFeatures/WaterToolSetting", typeof(WaterToolFeature))]
    public class WaterToolSetting : SrpFeaturesComponent
    {
    }
}
