// Stand-in for Unity's Camera, Light, ReflectionProbe and Projector: only the members this project calls. They keep
// their settings; Camera derives its matrices from its Transform and settings as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    [Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }
    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3, Rectangle = 3, Disc = 4 }
    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
    public enum LightmapBakeType { Realtime = 4, Baked = 2, Mixed = 1 }
    public enum MixedLightingMode { IndirectOnly = 0, Shadowmask = 2, Subtractive = 1 }

    public partial class Camera : Behaviour
    {
        public enum MonoOrStereoscopicEye { Left = 0, Right = 1, Mono = 2 }
        public delegate void CameraCallback(Camera cam);

        Matrix4x4? m_Projection, m_WorldToCamera, m_Culling;
        public static Camera current { get; internal set; }
        public static Camera main => allCameras.FirstOrDefault(c => c.CompareTag("MainCamera"));
        public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).OrderBy(c => c.depth).ToArray();
        public static int allCamerasCount => allCameras.Length;
        public static int GetAllCameras(Camera[] cameras)
        {
            var all = allCameras;
            int n = Math.Min(all.Length, cameras.Length);
            Array.Copy(all, cameras, n);
            return n;
        }

        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }
        public RenderTexture activeTexture => targetTexture;
        public DepthTextureMode depthTextureMode { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Rect pixelRect
        {
            get { float w = targetTexture ? targetTexture.width : Screen.width, h = targetTexture ? targetTexture.height : Screen.height; return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h); }
            set { float w = targetTexture ? targetTexture.width : Screen.width, h = targetTexture ? targetTexture.height : Screen.height; rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h); }
        }
        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;
        public int scaledPixelWidth => (int)(pixelWidth * ScalableBufferManager.s_Width);
        public int scaledPixelHeight => (int)(pixelHeight * ScalableBufferManager.s_Height);
        public float aspect => pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f;

        public Matrix4x4 projectionMatrix
        {
            get => m_Projection ?? (orthographic
                ? Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane)
                : Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane));
            set => m_Projection = value;
        }
        public Matrix4x4 worldToCameraMatrix
        {
            get => m_WorldToCamera ?? Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
            set => m_WorldToCamera = value;
        }
        public Matrix4x4 cullingMatrix { get => m_Culling ?? projectionMatrix * worldToCameraMatrix; set => m_Culling = value; }
        public void ResetCullingMatrix() => m_Culling = null;

        public bool TryGetCullingParameters(out ScriptableCullingParameters cullingParameters)
        {
            // Only the camera, mask, orthographic flag and plane count are filled in. Success
            // depends only on a non-empty viewport rect. Unity computes the culling planes and
            // matrix from the camera itself.
            cullingParameters = new ScriptableCullingParameters { camera = this, cullingMask = (uint)cullingMask, isOrthographic = orthographic, cullingPlaneCount = 6 };
            return rect.width > 0 && rect.height > 0;
        }

        // Oblique near plane (Lengyel), clipPlane in camera space.
        public Matrix4x4 CalculateObliqueMatrix(Vector4 clipPlane)
        {
            var p = projectionMatrix;
            var q = p.inverse * new Vector4(Math.Sign(clipPlane.x), Math.Sign(clipPlane.y), 1f, 1f);
            var c = clipPlane * (2f / Vector4.Dot(clipPlane, q));
            p.m20 = c.x - p.m30; p.m21 = c.y - p.m31; p.m22 = c.z - p.m32; p.m23 = c.w - p.m33;
            return p;
        }

        // Corners of the view frustum at distance z, in camera space (z forward), counterclockwise from bottom-left.
        public void CalculateFrustumCorners(Rect viewport, float z, MonoOrStereoscopicEye eye, Vector3[] outCorners)
        {
            float hh = orthographic ? orthographicSize : z * MathF.Tan(fieldOfView * 0.5f * MathF.PI / 180f), hw = hh * aspect;
            float x0 = -hw + 2 * hw * viewport.xMin, x1 = -hw + 2 * hw * viewport.xMax, y0 = -hh + 2 * hh * viewport.yMin, y1 = -hh + 2 * hh * viewport.yMax;
            outCorners[0] = new Vector3(x0, y0, z); outCorners[1] = new Vector3(x0, y1, z); outCorners[2] = new Vector3(x1, y1, z); outCorners[3] = new Vector3(x1, y0, z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var v = worldToCameraMatrix.MultiplyPoint(position);
            var c = projectionMatrix * new Vector4(v.x, v.y, v.z, 1f);
            float w = c.w != 0 ? c.w : 1f;
            return new Vector3((c.x / w + 1f) * 0.5f, (c.y / w + 1f) * 0.5f, -v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            var r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }
        Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var inv = (projectionMatrix * worldToCameraMatrix).inverse;
            var near = inv * new Vector4(position.x * 2f - 1f, position.y * 2f - 1f, -1f, 1f);
            var far = inv * new Vector4(position.x * 2f - 1f, position.y * 2f - 1f, 1f, 1f);
            Vector3 n = (Vector3)near / near.w, f = (Vector3)far / far.w;
            var dir = (f - n).normalized;
            float along = Vector3.Dot(dir, transform.forward);
            return n + dir * ((position.z - nearClipPlane) / (along != 0 ? along : 1f));
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var r = pixelRect;
            return ViewportToWorldPoint(new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z));
        }
        public Ray ScreenPointToRay(Vector3 pos)
        {
            var n = ScreenToWorldPoint(new Vector3(pos.x, pos.y, nearClipPlane));
            var f = ScreenToWorldPoint(new Vector3(pos.x, pos.y, farClipPlane));
            // For a perspective camera the ray starts at the camera's own position. Unity starts
            // the ray on the near clip plane for both projection modes.
            return new Ray(orthographic ? n : transform.position, f - n);
        }
    }

    public partial struct LightBakingOutput
    {
        public LightmapBakeType lightmapBakeType;
        public MixedLightingMode mixedLightingMode;
    }

    public partial class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public LightShadows shadows { get; set; }
        public float shadowStrength { get; set; } = 1f;
        public float shadowNearPlane { get; set; } = 0.2f;
        public int renderingLayerMask { get; set; } = 1;
        public LightBakingOutput bakingOutput { get; set; }
    }

    public partial class ReflectionProbe : Behaviour
    {
        public enum ReflectionProbeEvent { ReflectionProbeAdded = 0, ReflectionProbeRemoved = 1 }
        public Vector3 size { get; set; } = new Vector3(10, 10, 10);
        public Vector3 center { get; set; }
        public Bounds bounds => new Bounds(transform.position + center, size);
        /// <summary>
        /// This always returns the custom baked texture. Unity returns whichever texture the probe
        /// is using: baked, realtime or custom, depending on its mode.
        /// </summary>
        public Texture texture => customBakedTexture;
        public Texture customBakedTexture { get; set; }
        /// <summary>
        /// This is a fixed value. Unity derives the decode values from the probe's actual texture.
        /// </summary>
        public Vector4 textureHDRDecodeValues => new Vector4(1, 1, 0, 0);
    }

    public partial class Projector : Behaviour
    {
        public float nearClipPlane { get; set; } = 0.1f;
        public float farClipPlane { get; set; } = 100f;
        public float fieldOfView { get; set; } = 60f;
        public float aspectRatio { get; set; } = 1f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 10f;
        public int ignoreLayers { get; set; }
        public Material material { get; set; }
    }
}
