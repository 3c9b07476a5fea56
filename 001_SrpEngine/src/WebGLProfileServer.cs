/*
 * Static start and stop entry points for FPS, memory and CPU profile collection; every body is
 * empty, so calls change no state.
 */
using UnityEngine;
using SrpEngine;

public class WebGLProfileServer
{
    private static bool isFpsCollectStart;
    private static bool isMemCollectStart;
    private static bool isCpuProfileCollectStart;

    public static void StartCollectFps()
    {
    }

    public static void StopCollectFps()
    {
    }

    public static void StartCollectMem()
    {
    }

    public static void StopCollectMem()
    {
    }

    public static void StartCpuProfile()
    {
    }

    public static void StopCpuProfile()
    {
    }
}
