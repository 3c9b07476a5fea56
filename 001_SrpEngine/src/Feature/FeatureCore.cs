/*
 * Empty class with no fields or methods.
 */
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Feature
{
    public class FeatureCore
    {
    }
}
