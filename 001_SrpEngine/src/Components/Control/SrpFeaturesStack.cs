/*
 * Holds one freshly created instance per component type, keyed by that exact type, and looks
 * instances up by type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Components.Control
{
    public class SrpFeaturesStack
    {
        internal Dictionary<Type, SrpFeaturesComponent> components;

        /// <summary>
        /// Each call clears and refills the dictionary. Dictionary.Add throws if baseTypes lists a
        /// type twice, and the cast requires every type to derive from SrpFeaturesComponent.
        /// </summary>
        internal void Reload(IEnumerable<Type> baseTypes)
        {
            if (components == null)
                components = new Dictionary<Type, SrpFeaturesComponent>();
            else
                components.Clear();

            foreach (var baseType in baseTypes)
            {
                var component = (SrpFeaturesComponent)ScriptableObject.CreateInstance(baseType);
                components.Add(baseType, component);
            }
        }

        public T GetComponent<T>()
            where T : SrpFeaturesComponent
        {
            return (T)GetComponent(typeof(T));
        }

        /// <summary>
        /// Returns null for a type that was not loaded. Calling this before Reload throws, because
        /// the dictionary is still null.
        /// </summary>
        public SrpFeaturesComponent GetComponent(Type type)
        {
            components.TryGetValue(type, out var comp);
            return comp;
        }
    }

}
