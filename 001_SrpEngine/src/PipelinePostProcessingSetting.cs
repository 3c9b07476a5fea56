/*
 * Chooses which post effects run, with one flag set for UI cameras and another for scene cameras,
 * and holds the bloom parameters. Both query methods pick the flag set from
 * pipelineContext.isUIcamera, then test it against zero or against a given effect bit.
 */
using System;
using UnityEngine;

namespace SrpEngine
{
    [Serializable]
    public class PipelinePostProcessingSetting
    {
        /// <summary>
        /// These are bit flags that combine: Bloom | ColorLut is 0b0101, and Off has no bits set.
        /// </summary>
        public enum PostProcessingFlag
        {
            Off = 0,
            Bloom = 0b0001,
            DepthOfField = 0b0010,
            ColorLut = 0b0100,
            Distortion = 0b1000,
            AmbientOcclusion = 0b10000,
        }
        [EnumMulti]
        public PostProcessingFlag scenePostProcessing;
        [EnumMulti]
        public PostProcessingFlag uiPostProcessing;
        public BloomFeatureSetting bloomFeatureSetting;
        [Serializable]
        public class BloomFeatureSetting
        {
            /// <summary>
            /// -1 sets every bit, so the mask includes every layer.
            /// </summary>
            public int cullingMask = -1;
            public RtDimensionSize prefilterSize = RtDimensionSize.Percent50;
            [UnityEngine.Range(2,8)]
            public int pyramidSize = 2;
            [Range(0f, 3f)]
            public float intensity = 1f;
            public float clamp = 3.0f;
            public float threshold = 1.2f;
            [Range(0.05f, 0.95f)]
            public float scatter = 0.95f;
        }
        public bool IsOpenPostProcessing(PipelineContext pipelineContext)
        {
            return (pipelineContext.isUIcamera ? uiPostProcessing : scenePostProcessing) != 0;
        }

        public bool IsOpenPostComponent(PipelineContext pipelineContext, PostProcessingFlag postProcessing)
        {
            // The mask test already implies the leading non-zero test. Example: scene flags of
            // Bloom | Distortion (0b1001) tested for ColorLut (0b0100) give 0, so the method
            // returns false.
            return (pipelineContext.isUIcamera ? uiPostProcessing : scenePostProcessing) != 0 && ((pipelineContext.isUIcamera ? uiPostProcessing : scenePostProcessing) & postProcessing) != 0;
        }

        public RtDimensionSize bloomPrefilterSize = RtDimensionSize.Full;
        [Tooltip("Bloom高斯模糊的纹理格式，为了性能建议使用RGB565将达到更好的性能，而且效果不会有大的变化")]
        public ColorRtForamt bloomPyramidFormat = ColorRtForamt.RGB111110Float;
        [Range(2, 8)]
        public int bloomPyramidSize = 8;
        [Tooltip("场景体积光帧率到后处理帧率")]
        public int bloomFrameRate = 30;
    }
}
