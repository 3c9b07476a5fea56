/*
 * Adds up the byte sizes reported for GL buffer uploads. Once 100 MB have built up and at least 5
 * frame-time units have passed since the last trigger, Update calls the trigger action given to
 * Initialize. The start action runs on entering the game scene only when memory capacity is Low.
 */
using System;
using System.Runtime.CompilerServices;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    public class WebGLJSGC
    {
        private static System.Action startAction;
        private static System.Action<int> triggerGCAction;
        private static int allocateMem;
        private static float lastGCTime;
        private static readonly int minGCTime = 5;
        private static readonly int gcMemThreshold = 100 * 1024 * 1024;


        public static void Initialize(System.Action _startAction, System.Action<int> _triggerGCAction)
        {
            allocateMem = 0;
            startAction = _startAction;
            triggerGCAction = _triggerGCAction;
        }
        public static void OnEnterGameScene()
        {
            if (WebGLMemory.memoryCapacity == WebGLMemory.MemoryCapacity.Low)
            {
                startAction?.Invoke();
            }
        }

        public static void OnRecordGLBufferData(int glBufferDataSize)
        {
            allocateMem += glBufferDataSize;
        }


        public static void Update()
        {
            if (allocateMem <= 0 || SRPTime.GetFrameTime() - lastGCTime < minGCTime)
            {
                return;
            }
            if (allocateMem >= gcMemThreshold)
            {
                // Scales the ratio of the accumulated size to the threshold by one million: 150 MB
                // gives a ratio of 1.5 and so 1,500,000.
                int greenhan = Convert.ToInt32(1f * allocateMem / (1f * gcMemThreshold) * 1000000);
                
                lastGCTime = SRPTime.GetFrameTime();
                allocateMem = 0;
                triggerGCAction?.Invoke(greenhan);
            }
        }
    }
}
