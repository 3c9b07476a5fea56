/*
 * PassEvent names the points in a frame where IFeature.Execute can run, from before early drawing
 * to after post-processing.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using Buffer = System.Buffer;
using static UnityEngine.Matrix4x4;

namespace SrpEngine
{
    public enum PassEvent
    {
        BeforeEarlyDrawPass,
        AfterRenderingOpaques,
        BeforeRenderingTransparents,
        AfterRenderingTransparents,
        BeforeRenderingPostProcessing,
        AfterRenderingPostProcessing,
        // Names other callers use for the same points.
        BeforeRendering = BeforeEarlyDrawPass,
        ShadowCasterAfterRender = BeforeEarlyDrawPass,
        AfterOpaque = AfterRenderingOpaques,
        AfterRenderingSkybox = BeforeRenderingTransparents,
        BeforeBlur = BeforeRenderingPostProcessing,
        AfterBlur = AfterRenderingPostProcessing,
        AfterRendering = AfterRenderingPostProcessing,
        LastPass = AfterRenderingPostProcessing,
        // After the camera's own drawing, before post-processing reads it.
        AfterCamera = AfterRenderingTransparents,
        // A projected shadow's receivers: after the opaques and sky in a scene, last in the UI.
        OpaqueBeforeRender = AfterRenderingSkybox,
        OpaqueAfterRender = LastPass,
    };
}
