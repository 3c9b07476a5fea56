/*
 * Runs indexed jobs spread over frames (WebGL has no worker threads): each frame every scheduled
 * WebGLJobHandle executes up to loopCountInFrame more indices until it is complete.
 */
using System;
using System.Collections.Generic;
using SrpEngine.WebGL;

namespace SrpEngine.Modules
{
    public class WebGLJobs
    {
        static WebGLJobs impl;
        public static WebGLJobs Instance => impl ??= new WebGLJobs();

        List<WebGLJobHandle> handles = new List<WebGLJobHandle>();
        LinkedListNode<Action> updateHandle;

        public void Initialize()
        {
            if (null == updateHandle)
            {
                updateHandle = SRPScheduler.Instance.AddFrameListener(Update);
            }
        }

        /// <summary>
        /// Pending jobs are finished at once before the frame listener is removed.
        /// </summary>
        public void Dispose()
        {
            if (null == updateHandle)
            {
                return;
            }
            SRPScheduler.Instance.RemoveFrameListener(updateHandle);
            updateHandle = null;
            foreach (var handle in handles)
            {
                handle.Complete();
            }
            handles.Clear();
        }

        public WebGLJobHandle Schedule(IWebGLJobParallelFor job, int length, int loopCountInFrame)
        {
            var handle = new WebGLJobHandle { webGLJobParallelFor = job, length = length, loopCountInFrame = Math.Max(1, loopCountInFrame) };
            handles.Add(handle);
            return handle;
        }

        void Update()
        {
            foreach (var handle in handles)
            {
                for (int i = 0; i < handle.loopCountInFrame && !handle.IsCompleted; i++)
                {
                    handle.webGLJobParallelFor.Execute(handle.curIndex++);
                }
            }
            handles.RemoveAll(h => h.IsCompleted);
        }
    }
}
