/*
 * Debug settings for profiling the pipeline. A level from 0 to 4 sets how deep profiling goes,
 * with 0 turning it off. A Lua memory block sets the loop count and the precision and allocation
 * ranges, and each of these trades accuracy for cost.
 */
using System;
using UnityEngine;

namespace SrpEngine
{
    [Serializable]
    public class PipelineAnalyzeSetting
    {
        [Tooltip("用于分析管线性能，0表示不分析，值越大分析将越详细，但是相应帧率会更低。 1-管线级  2-ForwardRender级 3-Executer和Feature, 4-Lua级"), Range(0, 4)]
        public int profillingLevel;
        [Tooltip("Lua内存检测，可在UnityEditor的Profiler窗口查看每一帧的Lua函数内存分配（要求底层开启Debug）")]
        public LuaMemorySetting luaMemorySetting;

        [Serializable]
        public class LuaMemorySetting
        {
            [Tooltip("for循环空跑的次数，这个值越大越精确，但是性能开销也会增加")]
            public int runCount = 100;
            /// <summary>
            /// The slider limits run from 1000 to 1000000, while the default range is 1000 to
            /// 100000.
            /// </summary>
            [SrpEngine.Attribute.MinMaxFloat(1000, 1000000, "精度大小，这个值越大越精确，但是性能开销也会增加")]
            public SrpEngine.Attribute.MinMaxFloat precisionRange = new SrpEngine.Attribute.MinMaxFloat(1000, 100000);
            [SrpEngine.Attribute.MinMaxFloat(1, 2048, "分配的内存越接近Max值，CPU峰值会越高")]
            public SrpEngine.Attribute.MinMaxFloat memoryRange = new SrpEngine.Attribute.MinMaxFloat(8, 512);
        }
    }
}
