/*
 * Runs deferred work from a single Update call: persistent per-frame listeners, tasks posted from
 * other threads, tasks queued for the next frame and tasks due after a delay. Update first calls
 * every frame listener, then moves posted, next-frame and due delayed tasks into one executing
 * list and runs it. Exceptions from any callback are logged, so the remaining callbacks still run.
 * Only PostTask takes a lock, so the other entry points must be called on the thread that calls
 * Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SrpEngine.WebGL;
using UnityEngine;

namespace SrpEngine.Modules
{
    public sealed class SRPScheduler 
    {
        /// <summary>
        /// A delayed task paired with the absolute frame time at which it becomes due.
        /// </summary>
        struct DelayTime
        {
            public float Time;
            public Action Task;
        }

        private static SRPScheduler instance;

        private bool isInitialized = false;
        /// <summary>
        /// A linked list, so the node returned by AddFrameListener serves as the removal handle.
        /// </summary>
        LinkedList<Action> frameTasks = new LinkedList<Action>();
        /// <summary>
        /// Tasks gathered for the current Update; the list is cleared after they all run.
        /// </summary>
        List<Action> executing = new List<Action>();
        List<Action> nextFrameTasks = new List<Action>();
        List<DelayTime> delayTasks = new List<DelayTime>();
        List<Action> postTasks = new List<Action>();


        static private SRPScheduler impl = null;

        /// <summary>
        /// first be call SRPScheduler.Instance 
        /// if SubProcess be block, PostTask maybe main thread be block
        /// </summary>
        public static SRPScheduler Instance
        {
            get
            {
                if (null == impl)
                {
                    impl = new SRPScheduler();
                    impl.Initialize();
                }

                return impl;
            }
        }

        public void Initialize()
        {
            if (isInitialized)
            {
                return;
            }
            isInitialized = true;
        }
        /// <summary>
        /// Stops coroutines only in play mode, then drops every pending listener and task.
        /// </summary>
        public void Dispose()
        {
            if (!isInitialized)
            {
                return;
            }
            isInitialized = false;

            if (Application.isPlaying)
            {
                SRPEngine.ExecuteStopAllCoroutines();
            }
            frameTasks.Clear();
            executing.Clear();
            nextFrameTasks.Clear();
            delayTasks.Clear();
            postTasks.Clear();
        }

        public Coroutine RunCoroutine(IEnumerator coroutine)
        {
            return SRPEngine.ExecuteStartCoroutine(coroutine);
        }
        public void StopShcCoroutine(Coroutine coroutine)
        {
            SRPEngine.ExecuteStopCoroutine(coroutine);
        }

        public LinkedListNode<Action> AddFrameListener(Action action)
        {
            return frameTasks.AddLast(action);
        }
        /// <summary>
        /// LinkedList.Remove throws on a null node or a node no longer in the list, so each handle
        /// may be removed only once.
        /// </summary>
        public void RemoveFrameListener(LinkedListNode<Action> handle)
        {
            frameTasks.Remove(handle);
        }

        /// <summary>
        /// 下一帧执行(不同于延迟0秒，延迟可能会在当前帧执行)
        /// </summary>
        public void Delay(Action task)
        {
            // Tasks queued while Executing runs land here and wait for the next Update.
            nextFrameTasks.Add(task);
        }
        /// <summary>
        /// N秒之后执行
        /// </summary>
        /// <param name="task"></param>
        /// <param name="time"></param>
        public void Delay(Action task, float time)
        {
            DelayTime delayTask = new DelayTime();
            delayTask.Task = task;
            // The due time is based on the cached frame time, but Update compares it against the
            // live clock, so a zero delay is already due at the next check, which may come later
            // in the same frame.
            delayTask.Time = SRPTime.GetFrameTime() + time;
            delayTasks.Add(delayTask);
        }
        /// <summary>
        /// 线程任务，默认Task将在下一次(Frame)执行
        /// </summary>
        public void PostTask(Action task)
        {
            // Locked because other threads may add tasks here while Update drains the list.
            lock (postTasks)
            {
                postTasks.Add(task);
            }
        }

        /// <summary>
        /// 通常应该在BeginFrame或AfterFrame执行
        /// </summary>
        public void Update()
        {
            // FrameTask ----------------------
            LinkedListNode<Action> actionNode = frameTasks.First;
            while (null != actionNode)
            {
                // Reads the next node before invoking the listener, so a listener may remove its
                // own node during the call.
                LinkedListNode<Action> next = actionNode.Next;
                Action action = actionNode.Value;
                actionNode = next;
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    WebGLLogs.LogError(WebGLLogType.Error_More, e.ToString());
                }
            }

            // PostTask -----------------------
            lock (postTasks)
            {
                // Copies tasks under the lock and runs them outside it, so a slow task does not
                // block posting threads.
                if (postTasks.Count > 0)
                {
                    for (int i = 0; i < postTasks.Count; i++)
                    {
                        executing.Add(postTasks[i]);
                    }
                    postTasks.Clear();
                }
            }

            // NextFrameTask ------------------
            if (nextFrameTasks.Count > 0)
            {
                for (int i = 0; i < nextFrameTasks.Count; i++)
                {
                    executing.Add(nextFrameTasks[i]);
                }
                nextFrameTasks.Clear();
            }

            // DelayTask ----------------------
            if (delayTasks.Count > 0)
            {
                // 时间检测花费很多CPU，尽量减少检测数量
                float now = Time.realtimeSinceStartup;
                // Due tasks move to executing in list order; the rest stay queued.
                delayTasks.RemoveAll((task) =>
                {
                    if (now >= task.Time)
                    {
                        executing.Add(task.Task);
                        return true;
                    }
                    return false;
                });
            }

            // ExecutingTask ------------------
            Executing();

        }
        /// <summary>
        /// 在执行的过程中可能会添加任务到执行列表里，如果加到Update会让任务无法及时执行
        /// </summary>
        private void Executing()
        {
            // Count is re-read on every iteration, so tasks appended to executing during the run
            // execute in the same pass.
            for (int i = 0; i < executing.Count; i++)
            {
                Action task = executing[i];
                try
                {
                    task();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                }
            }
            executing.Clear();
        }
    }
}
