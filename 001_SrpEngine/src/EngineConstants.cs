/*
 * Package-relative asset paths for the engine root and its Shaders and Res folders, held as static
 * strings.
 */
namespace SrpEngine
{
    public static class EngineConstants
    {
        public static string EnginePath = "Packages/com.unity.srp.engine";
        public static string EngineShadersPath = "Packages/com.unity.srp.engine/Shaders";
        public static string EngineResPath = "Packages/com.unity.srp.engine/Res";
    }
}
