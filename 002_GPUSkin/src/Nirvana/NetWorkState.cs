/*
 * Tells one listener when the device's network reachability changes, with the new state as a
 * number (0 none, 1 carrier data, 2 local area network) and its name. Setting null stops it.
 */
using System;
using UnityEngine;

namespace Nirvana
{
    public static class NetWorkState
    {
        private static Action<int, string> listener;
        private static NetworkReachability state;
        private static bool watching;

        public static void SetNetWorkStateListener(Action<int, string> callback)
        {
            listener = callback;
            state = Application.internetReachability;
            if (!watching)
            {
                watching = true;
                Scheduler.AddFrameListener(Check);
            }
        }

        private static void Check()
        {
            var now = Application.internetReachability;
            if (now == state) return;
            state = now;
            listener?.Invoke((int)now, now.ToString());
        }
    }
}
