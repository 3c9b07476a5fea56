/*
 * Static helpers that build the view and projection matrices for rendering a camera's mirror image
 * across a plane given by a normal and a point on it.
 */
using UnityEngine;

namespace SrpEngine.Feature
{
    public class ReflectionUtility : MonoBehaviour
    {
        /// <summary>
        /// 获得反射矩阵
        /// </summary>
        /// <param name="camera"></param>
        /// <param name="normal"></param>
        /// <param name="positionWS"></param>
        /// <param name="worldToCameraMatrix"></param>
        /// <param name="projectionMatrix"></param>
        /// <param name="clipPlaneOffset"></param>
        public static void GetMatrixs(Camera camera, Vector3 normal, Vector3 positionWS, float clipPlaneOffset,
            out Matrix4x4 worldToCameraMatrix, out Matrix4x4 projectionMatrix)
        {
            // The world is mirrored before the camera's own view transform, so the resulting
            // world-to-camera matrix sees the reflected scene.
            Matrix4x4 reflectMatrix = CaculateReflectMatrix(normal, positionWS);
            worldToCameraMatrix = camera.worldToCameraMatrix * reflectMatrix;

            // Plane in the form n·x + d = 0, moved by clipPlaneOffset along the normal.
            float d = -Vector3.Dot(normal, positionWS) - clipPlaneOffset;
            Vector4 reflectionPlane = new Vector4(normal.x, normal.y, normal.z, d);

            // The inverse transpose carries the plane into the space of the reflected camera,
            // which is the camera-space plane CalculateObliqueMatrix takes as its near clip plane.
            Vector4 clipPlaneWS = worldToCameraMatrix.inverse.transpose * reflectionPlane;
            projectionMatrix = camera.CalculateObliqueMatrix(clipPlaneWS);
        }

        /// <summary>
        /// 计算反射矩阵
        /// </summary>
        /// <param name="normal"></param>
        /// <param name="positionWS"></param>
        /// <returns></returns>
        public static Matrix4x4 CaculateReflectMatrix(Vector3 normal, Vector3 positionWS)
        {
            // Builds I - 2nnᵀ with translation -2dn, which assumes a unit-length normal. Example:
            // normal (0,1,0) through (0,2,0) gives d = -2, m11 = -1 and m13 = 4, so y = 5 maps to
            // -1, the mirror of 5 across y = 2.
            float d = -Vector3.Dot(normal, positionWS);
            Matrix4x4 reflectionM = new Matrix4x4
            {
                m00 = (1F - 2F * normal.x * normal.x),
                m01 = (-2F * normal.x * normal.y),
                m02 = (-2F * normal.x * normal.z),
                m03 = (-2F * d * normal.x),
                m10 = (-2F * normal.x * normal.y),
                m11 = (1F - 2F * normal.y * normal.y),
                m12 = (-2F * normal.y * normal.z),
                m13 = (-2F * d * normal.y),
                m20 = (-2F * normal.x * normal.z),
                m21 = (-2F * normal.y * normal.z),
                m22 = (1F - 2F * normal.z * normal.z),
                m23 = (-2F * d * normal.z),
                m30 = 0,
                m31 = 0,
                m32 = 0,
                m33 = 1.0f,
            };

            return reflectionM;
        }
    }
}
