/*
 * Attribute that can be repeated on a class to pair a menu path with a feature type; it only
 * stores the two constructor values.
 */
using System;
using UnityEngine;

namespace SrpEngine.Components.Control
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class SrpFeaturesComponentMenu : System.Attribute
    {
        public readonly string menu;
        public readonly Type typeFeature;

        public SrpFeaturesComponentMenu(string menu, Type typeFeature)
        {
            this.menu = menu;
            this.typeFeature = typeFeature;
        }
    }
}
