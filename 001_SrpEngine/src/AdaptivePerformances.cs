/*
 * Measures frame rate and CPU/GPU frame times once per frame, feeds them to registered
 * adaptive-performance handlers and drives DynamicResoluction during camera rendering. A lazily
 * built singleton wires itself in on first access: Update joins the scheduler's frame listeners,
 * and the instance joins the Executers list, whose CamerRender step reaches the dynamic resolution
 * tween. The frame counters and timings are static, so any code can read the latest values.
 */
using SrpEngine.Modules;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine
{
    public class AdaptivePerformances : IExecute
    {
        private bool isInitialized;
        public static int fameCount;
        private float fpsTimePassed;
        public static float totalTimePassed;
        public static int fps;
        public static float cpuFrameTime;
        public static float gpuFrameTime;
        /// <summary>
        /// GetLatestTimings is asked for two entries, but only element 0 is read after each
        /// capture.
        /// </summary>
        private FrameTiming[] frameTimings = new FrameTiming[3];
        private System.Collections.Generic.LinkedListNode<System.Action> updateHandle;
        private List<IAdaptivePerformance> adaptiveList = new List<IAdaptivePerformance>();
        public DynamicResoluction dynamicResoluction;

        private static AdaptivePerformances impl;
        /// <summary>
        /// First access creates and initializes the instance, so registration happens on the first
        /// use of Instance.
        /// </summary>
        public static AdaptivePerformances Instance
        {
            get
            {
                if(null == impl)
                {
                    impl = new AdaptivePerformances();
                    impl.Initialize();
                }
                return impl;
            }
        }
        public void Initialize()
        {
            // The guard makes repeated calls no-ops, so the frame listener and executer are not
            // registered twice by this method.
            if (isInitialized)
                return;
            isInitialized = true;
            dynamicResoluction = new DynamicResoluction();
            updateHandle = SRPScheduler.Instance.AddFrameListener(Update);
            Executers.Instance.AddExecuter(this);
        }

        public void Dispose()
        {
            if (!isInitialized)
                return;
            isInitialized = false;
            // The handle kept from AddFrameListener is what removes this listener.
            SRPScheduler.Instance.RemoveFrameListener(updateHandle);
            Executers.Instance.RemoveExectuter(this);
        }

        private void Update()
        {
            fameCount++;

            float deltaTime = Time.deltaTime;
            fpsTimePassed += deltaTime;
            totalTimePassed += deltaTime;

            // Frames are averaged over a window of at least one second, and then the counters
            // restart. Example: 61 frames over 1.02 s gives floor(59.8) = 59 fps.
            if (fpsTimePassed >= 1)
            {
                fps = (int)(Math.Floor(fameCount / fpsTimePassed));
                fpsTimePassed = 0;
                fameCount = 0;
            }

            FrameTimingManager.CaptureFrameTimings();
            FrameTimingManager.GetLatestTimings(2, frameTimings);

            cpuFrameTime = (float)frameTimings[0].cpuFrameTime;
            gpuFrameTime = (float)frameTimings[0].gpuFrameTime;

            // Handlers get the accumulated total time, not the fps window time.
            foreach (IAdaptivePerformance item in adaptiveList)
            {
                item.Update(totalTimePassed, deltaTime, fps, cpuFrameTime, gpuFrameTime);
            }
        }        

        public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {
            if(processStep == ProcessStep.CamerRender)
            {
                dynamicResoluction.Execute(pipelineContext);
            }
        }
    }
}
