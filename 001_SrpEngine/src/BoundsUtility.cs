/*
 * Finds the axis-aligned box around a set of points, dropping w from each Vector4. An empty array
 * returns a zero-size box at the origin.
 */
using UnityEngine;

namespace SrpEngine
{
    public class BoundsUtility
    {
        /// <summary>
        /// 以外界盒包围位置信息
        /// </summary>
        /// <param name="positions"></param>
        public static Bounds CalcBoundsInPositions(Vector4[] positions)
        {
            Bounds bounds = default;
            for (int i = 0; i < positions.Length; i++)
            {
                if (i == 0)
                {
                    // Seeding from the first point stops the origin from being included; points
                    // (2,2,2) and (4,4,4) give min (2,2,2), not (0,0,0).
                    bounds.min = positions[i];
                    bounds.max = bounds.min;
                }
                else
                {
                    bounds.Encapsulate(positions[i]);
                }
            }
            return bounds;
        }
    }
}
