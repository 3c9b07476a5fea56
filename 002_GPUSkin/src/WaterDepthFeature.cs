/*
 * Draws nothing, since both Execute methods are empty; its only effect is the NeedDepth flag it
 * reports, and SceneWaterDepthCom adds and removes it.
 */
using SrpEngine;

using UnityEngine;
using UnityEngine.Rendering;

public class WaterDepthFeature : IFeature, IExecute
{
    public WaterDepthFeature() { }

    public void Execute(PassEvent passEvent, PipelineContext pipelineContext)
    {
    }

    public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
    {
    }

    public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
    {
        return AttributeFlag.NeedDepth;
    }
}
