/*
 * Narrows elapsed milliseconds to int, which wraps after about 24.8 days.
 */
using System.Diagnostics;

using LuaInterface;

public static class StopWatchExtensions
{
    public static int GetElapsedMilliseconds(this Stopwatch stopwatch)
    {
        return (int)stopwatch.ElapsedMilliseconds;
    }
}
