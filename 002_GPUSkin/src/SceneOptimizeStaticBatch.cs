/*
 * Declares an empty class with no fields or methods.
 */
using UnityEngine;
using SrpEngine.WebGL;
using SrpEngine;

public class SceneOptimizeStaticBatch
{
}
