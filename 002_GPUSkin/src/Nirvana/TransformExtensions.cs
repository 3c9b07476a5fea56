/*
 * Transform helpers for code and Lua. FindByName searches the whole subtree (breadth first) for a
 * name; with several names each one is searched under the previous match. FindHard takes a
 * '/'-separated path and finds each part anywhere below the previous one. The Set* helpers take
 * the three coordinates separately so Lua need not build a Vector3.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Nirvana
{
    public static class TransformExtensions
    {
        public static Transform FindByName(this Transform transform, string name)
        {
            var queue = new Queue<Transform>();
            queue.Enqueue(transform);
            while (queue.Count > 0)
            {
                var t = queue.Dequeue();
                for (int i = 0; i < t.childCount; i++)
                {
                    var child = t.GetChild(i);
                    if (child.name == name) return child;
                    queue.Enqueue(child);
                }
            }
            return null;
        }

        public static Transform FindByName(this Transform transform, string name1, string name2)
        {
            var t = transform.FindByName(name1);
            return t != null ? t.FindByName(name2) : null;
        }

        public static Transform FindByName(this Transform transform, string name1, string name2, string name3)
        {
            var t = transform.FindByName(name1, name2);
            return t != null ? t.FindByName(name3) : null;
        }

        public static Transform FindHard(this Transform transform, string path)
        {
            var t = transform;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                t = t.FindByName(part);
                if (t == null) return null;
            }
            return t;
        }

        public static void SetLocalScale(this Transform transform, float x, float y, float z)
        {
            transform.localScale = new Vector3(x, y, z);
        }

        public static void SetLocalPosition(this Transform transform, float x, float y, float z)
        {
            transform.localPosition = new Vector3(x, y, z);
        }

        public static void SetPosition(this Transform transform, float x, float y, float z)
        {
            transform.position = new Vector3(x, y, z);
        }
    }
}
