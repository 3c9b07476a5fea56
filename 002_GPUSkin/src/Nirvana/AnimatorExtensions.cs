/*
 * Animator helpers for code and Lua. GetAnimationClip finds a clip of the animator's controller by
 * name. Animation events reach listeners through an EventDispatcher added to the animator's object:
 * a clip event calling OnAnimatorEvent with the event name as its string runs every listener of
 * that name with the name and the base layer's current state. ListenEvent returns the handle that
 * removes the listener; WaitEvent waits for one occurrence (as a coroutine, or by callback).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Nirvana
{
    public static class AnimatorExtensions
    {
        public static AnimationClip GetAnimationClip(this Animator animator, string name)
        {
            var controller = animator.runtimeAnimatorController;
            if (controller == null) return null;
            foreach (var clip in controller.animationClips)
            {
                if (clip != null && clip.name == name) return clip;
            }
            return null;
        }

        public static SignalHandle ListenEvent(this Animator animator, string eventName, Action<string, AnimatorStateInfo> callback)
        {
            return animator.GetOrAddComponent<EventDispatcher>().Listen(eventName, callback);
        }

        public static IEnumerator WaitEvent(this Animator animator, string eventName)
        {
            bool fired = false;
            var handle = animator.ListenEvent(eventName, (name, state) => fired = true);
            while (!fired) yield return null;
            handle.Dispose();
        }

        public static void WaitEvent(this Animator animator, string eventName, Action<string, AnimatorStateInfo> callback)
        {
            SignalHandle handle = null;
            handle = animator.ListenEvent(eventName, (name, state) =>
            {
                handle.Dispose();
                callback?.Invoke(name, state);
            });
        }

        public sealed class EventDispatcher : MonoBehaviour
        {
            private readonly Dictionary<string, LinkedList<Action<string, AnimatorStateInfo>>> listeners =
                new Dictionary<string, LinkedList<Action<string, AnimatorStateInfo>>>();

            internal SignalHandle Listen(string eventName, Action<string, AnimatorStateInfo> callback)
            {
                LinkedList<Action<string, AnimatorStateInfo>> list;
                if (!listeners.TryGetValue(eventName, out list))
                {
                    list = new LinkedList<Action<string, AnimatorStateInfo>>();
                    listeners.Add(eventName, list);
                }
                var node = list.AddLast(callback);
                return new SignalHandle(() => { if (node.List == list) list.Remove(node); });
            }

            private void OnAnimatorEvent(string eventName)
            {
                LinkedList<Action<string, AnimatorStateInfo>> list;
                if (!listeners.TryGetValue(eventName, out list)) return;
                var state = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                var node = list.First;
                while (node != null)
                {
                    var next = node.Next;
                    node.Value?.Invoke(eventName, state);
                    node = next;
                }
            }
        }
    }
}
