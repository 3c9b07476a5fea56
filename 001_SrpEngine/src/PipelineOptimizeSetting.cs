/*
 * Opt-in optimization switches for the pipeline, each tagged as a possible source of rendering
 * bugs: render buffer load and store actions, splitting forward drawing into Forward and
 * ForwardMidLod, a depth-only pre-pass, and replacement sort criteria. The desc text is for people
 * reading the asset and advises turning the optimizations off when rendering goes wrong.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    [CreateAssetMenu(menuName = "SrpEngine/OptimizeSetting")]
    public class PipelineOptimizeSetting : ScriptableObject
    {
        [TextArea]
        public string desc = "该优化文件配置得当将带来不少的性能提升，其他不影响品质效果，但却可能是各种奇奇怪怪的渲染Bug之源，使用该文件优化的人应该相当理解其优化原理和可能导致的渲染问题。因此出现渲染问题可以尝试关掉优化";
        [Tooltip("[注意]该优化可能会是Bug之源 \n是否使用LoadAction和StoreAction优化，留意RenderBufferAction ")]
        public bool useRenderBuffAction;
        [Tooltip("[注意]该优化可能会是Bug之源 \n是否使用ForwardLod, 将drawpass拆分为Forward和ForwardMidLod渲染，该优化需结合LOD系统和ShaderLOD")]
        public bool useForwardMidLod;

        [Tooltip("[注意]该优化可能会是Bug之源 \n是否开启提前Z，开启则会为指定的物体进行depthOnly预渲染，在TBR架构上减少渲染压力")]
        public PreZSetting preZSetting;
        [Serializable]
        public class PreZSetting
        {
            [Tooltip("是否使用Prz优化，该优化理论上能减少PS的开销，但需要把所有应用到的shader添加DepthonlyPass, 并为forwardPass里使用_OFF_ALPHA_TEST关掉clip")]
            public bool usePreZ;
            /// <summary>
            /// Defaults to true, so per the tooltip only alpha-tested objects such as foliage get
            /// the depth-only pre-pass.
            /// </summary>
            [Tooltip("是否只应用在Alphatest，一般只有类似植物才会有较大的overdraw处理才有大的意义，这里不通过renderlaymask来进行更细的区分处理是代码复杂度较大")]
            public bool onlyAlphaTest = true;
        }

        [Tooltip("[注意]该优化可能会是Bug之源 \n重写渲染顺序 ")]
        public SortSettting sortSettting;
        [Serializable]
        public class SortSettting
        {
            [Tooltip("是否使用Sort优化，如果项目中的SRPBatch断批很严重，而又没法处理，此时放弃从前向后渲染来换取CPU可能是值得的，特别是在TBDR架构上。注意：这里可能因为没有对某种类型进行排序导致逻辑层渲染不符预期")]
            public bool useSortOptimize;
            /// <summary>
            /// The default leaves SortingLayer, QuantizedFrontToBack and CanvasOrder out of the
            /// usual opaque order, giving up front-to-back drawing to reduce state changes and
            /// batch breaks.
            /// </summary>
            [Tooltip("不透明度的排序，默认是SortingLayer|RenderQueue|QuantizedFrontToBack|OptimizeStateChanges|CanvasOrder。优化建议其一种搭配是RenderQueue|OptimizeStateChange")]
            public SortingCriteria opaqueSortingCriteria = SortingCriteria.RenderQueue | SortingCriteria.OptimizeStateChanges;
            [Tooltip("透明度的排序，默认是SortingLayer|RenderQueue|BackToFront|OptimizeStateChanges")]
            public SortingCriteria transparentSortingCriteria = SortingCriteria.SortingLayer | SortingCriteria.RenderQueue | SortingCriteria.BackToFront | SortingCriteria.OptimizeStateChanges;
        }
    }
}
