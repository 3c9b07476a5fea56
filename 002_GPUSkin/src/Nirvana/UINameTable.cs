/*
 * Names the widgets of a UI prefab so code and Lua reach them by name instead of by hierarchy
 * path. The serialized bind list is turned into a name lookup on first use; Add extends both and
 * refuses a name already bound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Nirvana
{
    public sealed class UINameTable : MonoBehaviour
    {
        [Serializable]
        public struct BindPair
        {
            public string Name;
            public GameObject Widget;
        }

        [SerializeField] private List<BindPair> binds = new List<BindPair>();

        private Dictionary<string, GameObject> lookup;

        public Dictionary<string, GameObject> Lookup
        {
            get
            {
                if (lookup == null)
                {
                    lookup = new Dictionary<string, GameObject>(StringComparer.Ordinal);
                    foreach (var pair in binds)
                    {
                        if (!string.IsNullOrEmpty(pair.Name) && !lookup.ContainsKey(pair.Name))
                        {
                            lookup.Add(pair.Name, pair.Widget);
                        }
                    }
                }
                return lookup;
            }
        }

        public GameObject Find(string name)
        {
            GameObject widget;
            return Lookup.TryGetValue(name, out widget) ? widget : null;
        }

        public bool Add(string name, GameObject widget)
        {
            if (string.IsNullOrEmpty(name) || Lookup.ContainsKey(name))
            {
                return false;
            }
            binds.Add(new BindPair { Name = name, Widget = widget });
            lookup.Add(name, widget);
            return true;
        }

        public int GetCount()
        {
            return binds.Count;
        }

        public BindPair GetBindPair(int index)
        {
            return binds[index];
        }

        public void GetBindPair2(int index, out string name, out GameObject widget)
        {
            var pair = binds[index];
            name = pair.Name;
            widget = pair.Widget;
        }
    }
}
