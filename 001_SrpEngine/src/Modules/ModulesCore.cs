/*
 * Declares an empty ModulesCore class with no members.
 */
using System.Diagnostics;
using SrpEngine.WebGL;
using Unity.Collections.LowLevel.Unsafe;
using Unity.Profiling;
using Debug = UnityEngine.Debug;

namespace SrpEngine.Modules
{
    public class ModulesCore
    {

    }
}
