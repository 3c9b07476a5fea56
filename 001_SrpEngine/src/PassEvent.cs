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
    };
}
