/*
 * Contract for components that adapt to time, frame rate and CPU and GPU frame times.
 */
using UnityEngine;

namespace SrpEngine
{
    public interface IAdaptivePerformance
    {
        void Update(float nowtTime, float deltaTime, int fps, float cpuFrameTime, float gpuFrameTime);
    }
}
