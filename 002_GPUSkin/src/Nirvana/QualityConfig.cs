/*
 * The game's quality settings asset, loaded at boot from misc/bundle "qualityconfig.asset" into
 * Instance. QualityLevel is the current level; setting a different level notifies every listener
 * registered with ListenQualityChanged until it is unlistened. SetMainCameraScale and
 * SetIsUseUILod pass their values on to the pipeline's camera scaling and the UI LOD loader.
 */
using System;
using System.Collections.Generic;
using SrpEngine;
using SrpEngine.WebGL;
using UnityEngine;

namespace Nirvana
{
    public sealed class QualityConfig : ScriptableObject
    {
        private static readonly LinkedList<Action> listeners = new LinkedList<Action>();
        private static int qualityLevel;

        public static QualityConfig Instance { get; set; }

        public static int QualityLevel
        {
            get { return qualityLevel; }
            set
            {
                if (qualityLevel == value) return;
                qualityLevel = value;
                var node = listeners.First;
                while (node != null)
                {
                    var next = node.Next;
                    node.Value?.Invoke();
                    node = next;
                }
            }
        }

        public static void ClearInstance()
        {
            Instance = null;
        }

        public static LinkedListNode<Action> ListenQualityChanged(Action callback)
        {
            return listeners.AddLast(callback);
        }

        public static void UnlistenQualtiy(LinkedListNode<Action> node)
        {
            if (node != null && node.List == listeners) listeners.Remove(node);
        }

        public static void SetMainCameraScale(float scale)
        {
            Cameras.SetMainCameraScale(scale, true);
        }

        public static void SetIsUseUILod(bool value)
        {
            UILods.SetIsUse(value);
        }

        public static void OnGameStop()
        {
            listeners.Clear();
            qualityLevel = 0;
        }
    }
}
