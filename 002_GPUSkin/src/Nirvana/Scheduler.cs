/*
 * Runs code off the frame loop for objects that are not MonoBehaviours. The first use creates one
 * persistent "Scheduler" GameObject. Frame listeners run every Update; Delay runs a call at the
 * scheduler's next Update, or the first one after the given seconds; RunCoroutine steps a
 * coroutine on the scheduler. Clear drops pending delays and listeners and stops the coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Nirvana
{
    public sealed class Scheduler : MonoBehaviour
    {
        private static Scheduler instance;

        private readonly LinkedList<Action> frameListeners = new LinkedList<Action>();
        private readonly List<KeyValuePair<float, Action>> delays = new List<KeyValuePair<float, Action>>();
        private readonly List<Action> dueCalls = new List<Action>();

        private static Scheduler Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("Scheduler");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<Scheduler>();
                }
                return instance;
            }
        }

        public static Coroutine RunCoroutine(IEnumerator coroutine)
        {
            return Instance.StartCoroutine(coroutine);
        }

        public static LinkedListNode<Action> AddFrameListener(Action action)
        {
            return Instance.frameListeners.AddLast(action);
        }

        public static void Delay(Action action)
        {
            Delay(action, 0f);
        }

        public static void Delay(Action action, float seconds)
        {
            Instance.delays.Add(new KeyValuePair<float, Action>(Time.time + seconds, action));
        }

        public static void Clear()
        {
            if (instance == null)
            {
                return;
            }
            instance.frameListeners.Clear();
            instance.delays.Clear();
            instance.StopAllCoroutines();
        }

        private void Update()
        {
            var node = frameListeners.First;
            while (node != null)
            {
                // The next node is taken first so a listener may remove itself.
                var next = node.Next;
                SafeCall(node.Value);
                node = next;
            }

            float now = Time.time;
            for (int i = delays.Count - 1; i >= 0; i--)
            {
                if (delays[i].Key <= now)
                {
                    dueCalls.Add(delays[i].Value);
                    delays.RemoveAt(i);
                }
            }
            // Due calls run in the order they were scheduled.
            for (int i = dueCalls.Count - 1; i >= 0; i--)
            {
                SafeCall(dueCalls[i]);
            }
            dueCalls.Clear();
        }

        private static void SafeCall(Action action)
        {
            try
            {
                action?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
