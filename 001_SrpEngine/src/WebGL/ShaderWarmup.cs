/*
 * Wraps a single ShaderWarmupItem built from the given bundle, with fixed asset names and a 0.3f
 * argument. Every call is ignored until Initialize, and Clear returns the wrapper to that state.
 */
using System;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public class ShaderWarmup
    {
        private static bool isInitialized = false;
        private static ShaderWarmupItem allWarmItem;

        public static void Initialize(AssetBundle ab)
        {
            isInitialized = true;
            // Calling Initialize again replaces the item held here.
            allWarmItem = new ShaderWarmupItem(ab, "allvariants.shadervariants", "shaderwarmup.asset", 0.3f);
        }

        public static void Clear()
        {
            if (!isInitialized)
                return;
            isInitialized = false;
            allWarmItem.Clear();
        }

        /// <summary>
        /// The delay and interval values are passed to the item unchanged.
        /// </summary>
        public static void StartWarmup(float delay = 0.01f, float interval = 0.2f)
        {
            if (!isInitialized)
                return;
            allWarmItem.StartWarmup(delay, interval);
        }

        public static void StopWarmup()
        {
            if (!isInitialized)
                return;
            allWarmItem.StopWarmup();
        }

        public static void WamrupAll(Action callback)
        {
            if (!isInitialized)
            {
                // The callback still runs when there is no item, so callers waiting on warmup go
                // on.
                callback?.Invoke();
                return;
            }
            allWarmItem.WamrupAll(callback);
        }

        public static void Update()
        {
            if (!isInitialized)
                return;
            // The item advances only while the wrapper is initialized.
            allWarmItem.Update();
        }
    }
}
