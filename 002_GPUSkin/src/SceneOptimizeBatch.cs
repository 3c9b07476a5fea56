/*
 * Declares an empty class; it has no fields, methods or behavior.
 */
using Game;
using SrpEngine.WebGL;
using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.SceneManagement;

public class SceneOptimizeBatch
{
}
