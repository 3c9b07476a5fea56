/*
 * Declares a MonoBehaviour component that has no fields or logic.
 */
using System;
using UnityEngine;
using SrpEngine;

using UObject = UnityEngine.Object;

public sealed class AnimatorBoneOptimizer : MonoBehaviour
{
    
}
