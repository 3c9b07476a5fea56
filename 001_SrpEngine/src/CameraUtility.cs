/*
 * Computes camera frustum geometry and view-projection matrices. Corners, planes and bounds are
 * first gathered into static scratch arrays that every call shares, then copied into storage the
 * caller supplies. The bounds helper builds on the corner helper. The three matrix helpers differ
 * only in whether the projection first passes through GL.GetGPUProjectionMatrix for the current
 * graphics API.
 */
using Unity.Collections;
using Unity.Mathematics;
using UnityEngine;

namespace SrpEngine
{
	public class CameraUtility
	{
		static Vector3[] outCorners = new Vector3[4];
		/// <summary>
		/// Fills a caller-owned array of exactly 8 entries. Entries 0-3 are the near-plane corners
		/// and 4-7 the far-plane corners, both for the full viewport rect. Any other length logs an
		/// error and leaves the array untouched.
		/// </summary>
		public static void GetFrustumCorners(Camera camera, Vector3[] frustumCorners)
		{
			if (frustumCorners == null || frustumCorners.Length != 8)
			{
				Debug.LogError("[CameraUtility] GetFrustumCorners, frustumCorners参数不对，长度必须为8");
				return;
			}

			camera.CalculateFrustumCorners(new Rect(0, 0, 1, 1), camera.nearClipPlane, Camera.MonoOrStereoscopicEye.Mono, outCorners);

			for(int i = 0; i < outCorners.Length; ++i)
			{
				frustumCorners[i] = outCorners[i];
			}

			camera.CalculateFrustumCorners(new Rect(0, 0, 1, 1), camera.farClipPlane, Camera.MonoOrStereoscopicEye.Mono, outCorners);

			for (int i = 0; i < outCorners.Length; ++i)
			{
				frustumCorners[4 + i] = outCorners[i];
			}
		}

		static Plane[] planes = new Plane[6];
		/// <summary>
		/// Each plane is stored as xyz = normal and w = distance, in the order
		/// GeometryUtility.CalculateFrustumPlanes returns them.
		/// </summary>
		public static void GetFrustumPlanes(Camera camera, Vector4[] frustumPlanes)
		{
			if (frustumPlanes == null || frustumPlanes.Length != 6)
			{
				Debug.LogError("[CameraUtility] GetFrustumPlanes, frustumPlanes参数不对，长度必须为6");
				return;
			}
			GeometryUtility.CalculateFrustumPlanes(camera, planes);

			for (int i = 0; i < frustumPlanes.Length; ++i)
			{
				Vector3 newPlane = planes[i].normal;
				frustumPlanes[i] = new Vector4(newPlane.x, newPlane.y, newPlane.z, planes[i].distance);
			}
		}

		public static void GetFrustumPlanes(Camera camera, float4[] frustumPlanes)
		{
			if (frustumPlanes == null || frustumPlanes.Length != 6)
			{
				Debug.LogError("[CameraUtility] GetFrustumPlanes, frustumPlanes参数不对，长度必须为6");
				return;
			}
			GeometryUtility.CalculateFrustumPlanes(camera, planes);

			for (int i = 0; i < frustumPlanes.Length; ++i)
			{
				Vector3 newPlane = planes[i].normal;
				frustumPlanes[i] = new float4(newPlane.x, newPlane.y, newPlane.z, planes[i].distance);
			}
		}

		/// <summary>
		/// Uses the same plane layout as the overloads above, written in place into native storage
		/// the caller allocates.
		/// </summary>
		public static void GetFrustumPlanes(Camera camera, NativeArray<float4> frustumPlanes)
		{
			GeometryUtility.CalculateFrustumPlanes(camera, planes);

			for (int i = 0; i < frustumPlanes.Length; ++i)
			{
				Vector3 newPlane = planes[i].normal;
				frustumPlanes[i] = new Vector4(newPlane.x, newPlane.y, newPlane.z, planes[i].distance);
			}
		}

		static Vector3[] frustumCorners = new Vector3[8];
		/// <summary>
		/// Builds an axis-aligned box around the eight corners. It starts from corner 0 and widens
		/// with component-wise min and max.
		/// </summary>
		public static void GetFrustumBounds(Camera camera, out Vector3 minPos, out Vector3 maxPos)
		{
			GetFrustumCorners(camera, frustumCorners);

			minPos = frustumCorners[0];
			maxPos = frustumCorners[0];

			for(int i = 1; i < frustumCorners.Length; ++i)
			{
				minPos = math.min(minPos, frustumCorners[i]);
				maxPos = math.max(maxPos, frustumCorners[i]);
			}
		}

		public static Matrix4x4 GetGpuVpMatrix(Camera camera, bool renderIntoTexture = false)// renderIntoTexture一般为false，为true时，会翻转Y轴。
		{
			Matrix4x4 viewMatrix = camera.worldToCameraMatrix;
			//对用于投影的gpu矩阵进行特定平台调整。
			Matrix4x4 projectionMatrix = GL.GetGPUProjectionMatrix(camera.projectionMatrix, renderIntoTexture);

			//得到从世界空间到裁切空间的矩阵
			return projectionMatrix * viewMatrix;
		}

		/// <summary>
		/// Returns the inverse of GetGpuVpMatrix, computed as inverse(view) * inverse(projection)
		/// because inverse(P*V) = V⁻¹*P⁻¹. It maps clip-space points back to world space.
		/// </summary>
		public static Matrix4x4 GetGpuInvVpMatrix(Camera camera, bool renderIntoTexture = false)
		{
			Matrix4x4 viewMatrix = camera.worldToCameraMatrix;
			Matrix4x4 projectionMatrix = UnityEngine.GL.GetGPUProjectionMatrix(camera.projectionMatrix, renderIntoTexture);

			Matrix4x4 viewInverseMatrix = Matrix4x4.Inverse(viewMatrix);
			Matrix4x4 projectionInverseMatrix = Matrix4x4.Inverse(projectionMatrix);

			return viewInverseMatrix * projectionInverseMatrix;
		}

		/// <summary>
		/// Uses the projection exactly as the camera reports it, without the platform adjustment,
		/// so it can differ from the matrix GetGpuVpMatrix builds.
		/// </summary>
		public static Matrix4x4 GetCpuVpMatrix(Camera camera)
		{
			Matrix4x4 viewMatrix = camera.worldToCameraMatrix;
			Matrix4x4 projectionMatrix = camera.projectionMatrix;

			//得到从世界空间到裁切空间的矩阵
			return projectionMatrix * viewMatrix;
		}
	}
}
