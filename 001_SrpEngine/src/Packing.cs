/*
 * Static helpers that pack values into integer bit fields and encode normals compactly. The 16:16
 * functions, the field extract and insert functions and the R10G10B10A2 functions form inverse
 * pairs: packing multiplies a [0,1] float by the field's maximum and rounds, and unpacking divides
 * by that maximum. The hemi-octahedral pair maps a normal with non-negative z to two floats and
 * back.
 */
using Unity.Mathematics;

namespace SrpEngine
{
    /// <summary>
    /// 位域处理辅助工具集。
    /// </summary>
    public class Packing
    {
        /// <summary>
        /// 把两个16位数据打包成一个32位整型。
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static int Pack1616To32(int2 data)
        {
            // x goes to the high 16 bits and y to the low 16, each masked first; (3, 5) gives
            // 0x00030005, and an x of 0x8000 or more sets the sign bit, so the result is negative.
            return ((0 | ((data.x) & 0xffff)) << 16) | (data.y & 0xffff);
        }

        /// <summary>
        /// 解析。
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static int2 UnPack32To1616(int data)
        {
            // Both halves come back in 0..65535, so negative 16-bit inputs return as positive; for
            // example, y = -1 returns 65535.
            return new int2()
            {
                y = data & 0xffff,
                x = (data >> 16) & 0xffff,
            };
        }

        /// <summary>
        /// 从32位整型中取出位字段。
        /// </summary>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        /// <param name="numBits"></param>
        /// <returns></returns>
        public static uint BitFieldExtract(uint data, int offset, int numBits)
        {
            // For example, data 0b11010000 with offset 4 and numBits 3 gives 0b1101 & 0b111 = 5.
            uint mask = (uint)((1 << numBits) - 1);
            return (data >> offset) & mask;
        }

        /// <summary>
        /// Convert float to int with a specific bits precision.
        /// </summary>
        /// <param name="f"></param>
        /// <param name="numBits"></param>
        /// <returns></returns>
        public static int UnpackInt(float f, int numBits)
        {
            uint scale = (uint)((1 << numBits) - 1);
            // Scales [0,1] to 0..2^numBits-1 and rounds by adding 0.5 before truncation; 0.5 with
            // 10 bits gives 512. Inputs outside [0,1] are not clamped.
            return (int)(f * scale + 0.5);
        }

        /// <summary>
        /// 将浮点数打包到整数的位字段中。
        /// </summary>
        /// <param name="src"></param>
        /// <param name="offset"></param>
        /// <param name="numBits"></param>
        /// <returns></returns>
        public static uint PackFloatToUInt(float src, int offset, int numBits)
        {
            // The rounded value is shifted into place; callers combine the fields with bitwise OR.
            return (uint)(UnpackInt(src, numBits) << offset);
        }

        /// <summary>
        /// Unpack UInt value into a float.
        /// </summary>
        /// <param name="src"></param>
        /// <param name="offset"></param>
        /// <param name="numBits"></param>
        /// <returns></returns>
        public static float UnpackUIntToFloat(uint src, int offset, int numBits)
        {
            uint maxVal = (uint)((1 << numBits) - 1);
            // With 2 bits the possible results are 0, 1/3, 2/3 and 1.
            return BitFieldExtract(src, offset, numBits) * (1.0f / maxVal);
        }

        /// <summary>
        /// 把 R10G10B10A2 的浮点数打包成32位整数。
        /// </summary>
        /// <param name="rgba">4分量</param>
        /// <returns>压缩后的整数。</returns>
        public uint PackToR10G10B10A2(float4 rgba)
        {
            // From the least significant bit, x takes bits 0-9, y bits 10-19, z bits 20-29 and w
            // bits 30-31.
            return PackFloatToUInt(rgba.x, 0, 10) |
                   PackFloatToUInt(rgba.y, 10, 10) |
                   PackFloatToUInt(rgba.z, 20, 10) |
                   PackFloatToUInt(rgba.w, 30, 2);
        }

        /// <summary>
        /// 解析 R10G10B10A2 的正规化浮点数
        /// </summary>
        /// <param name="rgba"></param>
        /// <returns></returns>
        public static float4 UnpackFromR10G10B10A2(uint rgba)
        {
            return new float4()
            {
                x = UnpackUIntToFloat(rgba, 0, 10),
                y = UnpackUIntToFloat(rgba, 10, 10),
                z = UnpackUIntToFloat(rgba, 20, 10),
                w = UnpackUIntToFloat(rgba, 30, 2)
            };
        }

        /// <summary>
        /// 用半八面体编码压缩法线 (hemi-oct-anglar format).
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public static float2 PackNormalHemiOctEncode(float3 n)
        {
            // Dividing by the L1 norm projects the normal onto the octahedron, and the sum and
            // difference rotate xy by 45 degrees. z is dropped, so only normals with z >= 0
            // survive the round trip; (1,0,0) encodes to (1,1).
            float l1norm = (float)math.dot(math.abs(n), 1.0);
            float2 res0 = n.xy * (1.0f / l1norm); 
            return new float2(res0.x + res0.y, res0.x - res0.y); 
        }

        /// <summary>
        /// 解码半八面体编码的法线 (hemi-oct-anglar format).
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        public static float3 UnpackNormalHemiOctEncode(float2 f)
        {
            // Undoes the rotation by halving the sum and difference, rebuilds z as 1 - |x| - |y|
            // and normalizes; (1,1) decodes back to (1,0,0).
            float2 valOriginal = new float2(f.x + f.y, f.x - f.y) * 0.5f;
            float2 valAbs = math.abs(valOriginal);
            return math.normalize(new float3(valOriginal.x, valOriginal.y, 1.0f - math.dot(valAbs, 1.0f)));
        }
    }
}
