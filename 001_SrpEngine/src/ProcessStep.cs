/*
 * ProcessStep names the stages passed to IExecute.Execute, from the start of monitor rendering to
 * disposal of the pipeline.
 */
using UnityEngine;
using UnityEngine.Rendering;
using SrpEngine.Modules;

namespace SrpEngine
{
    public enum ProcessStep
    {
        MonitorRenderBegin,
        CameraRenderBegin,
        CamerRender,
        CamerRenderEnd,
        MonitorRenderEnd,
        PipelineDispose,
        ExecuteBefore = CameraRenderBegin,
    }
}
