/*
 * Reads back values that a compute kernel appends for debugging, and logs them. AddCSDebug lazily
 * creates a 100-float append buffer, resets its counter to 0 and binds it to the kernel. After the
 * dispatch has run, PrintCSDebugInfo reads the append count, fetches up to 100 values to the CPU
 * and logs them as one error line.
 */
using System.Text;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Terrain
{
    public class TerrainDebug
    {
        static float[] debugInfo = new float[100];
        static ComputeBuffer debugBuffer;
        static ComputeBuffer counterBuffer = new ComputeBuffer(1, 4, ComputeBufferType.IndirectArguments);

        public static void AddCSDebug(CommandBuffer cmd, ComputeShader computeShader, int kernelIndex)
        {
            if (null == debugBuffer)
            {
                debugBuffer = new ComputeBuffer(debugInfo.Length, 4, ComputeBufferType.Append);
                debugBuffer.SetData(debugInfo);
            }
            debugBuffer.SetCounterValue(0);
            cmd.SetComputeBufferParam(computeShader, kernelIndex, TerrainShaderID.DebugInfo, debugBuffer);
        }

        public static void PrintCSDebugInfo()
        {
            if (null == debugBuffer)
            {
                return;
            }

            // Caps the count at 100 so the loop cannot index past debugInfo; an append count of
            // 130 prints 100 values.
            int length = Mathf.Min(GetAppendBufferLength(debugBuffer), debugInfo.Length);
            debugBuffer.GetData(debugInfo);

            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                stringBuilder.Append(debugInfo[i] + "    ,");
            }
            Debug.LogError(stringBuilder);

        }

        /// <summary>
        /// 获取ComputeBuffer的idnex
        /// </summary>
        /// <param name="computeBuffer"></param>
        /// <returns></returns>
        public static int GetAppendBufferLength(ComputeBuffer computeBuffer)
        {
            if (null == counterBuffer)
            {
                counterBuffer = new ComputeBuffer(1, 4, ComputeBufferType.IndirectArguments);
            }

            // CopyCount writes the append buffer's hidden counter into the first int of
            // counterBuffer, and GetData then waits for the GPU result.
            ComputeBuffer.CopyCount(computeBuffer, counterBuffer, 0);

            int[] count = new int[1];
            counterBuffer.GetData(count);
            return count[0];
        }
    }
}
