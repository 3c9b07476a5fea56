/*
 * Holds static, process-wide lists of Bounds and float3 normals plus a radius; the component
 * itself has no behavior.
 */
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Terrain
{
    public class TerrainDebugDraw : MonoBehaviour
    {

        public static List<Bounds> drawBoundsList = new List<Bounds>();
        public static List<float3> drawNormalList = new List<float3>();

        public static float drawRadius;
    }
}
