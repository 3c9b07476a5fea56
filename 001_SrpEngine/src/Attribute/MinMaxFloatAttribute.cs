/*
 * Supplies a Unity PropertyAttribute that stores a min, a max and an optional tooltip (empty by
 * default). Also supplies a serializable struct holding a min and max pair. Neither checks that
 * min is not above max.
 */
using System;
using UnityEngine;


namespace SrpEngine.Attribute
{
    public class MinMaxFloatAttribute : PropertyAttribute
    {
        public float min;
        public float max;
        public string toolTip;

        public MinMaxFloatAttribute(float min, float max, string toolTip = "")
        {
            this.min = min;
            this.max = max;
            this.toolTip = toolTip;
        }
    }

    [Serializable]
    public struct MinMaxFloat
    {
        public float min;
        public float max;

        public MinMaxFloat(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
