/*
 * Holds one shadow slice's view, projection and shadow matrices, its atlas offset and its
 * resolution, with Clear restoring defaults for reuse.
 */
using UnityEngine;

namespace SrpEngine
{
    public class ShadowSliceData
    {
        public Matrix4x4 viewMatrix;
        public Matrix4x4 projectionMatrix;
        public Matrix4x4 shadowTransform;
        public int offsetX, offsetY;
        public int resolution;

        public ShadowSliceData()
        {
            Clear();
        }

        public void Clear()
        {
            viewMatrix = Matrix4x4.identity;
            projectionMatrix = Matrix4x4.identity;
            shadowTransform = Matrix4x4.identity;
            offsetX = offsetY = 0;
            // New and cleared slices both start at 1024 with identity matrices.
            resolution = 1024;
        }
    }
}
