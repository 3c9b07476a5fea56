// Stand-in for Unity's Rect, Bounds, Plane, Ray and GeometryUtility: only the members this project calls.
using System;

namespace UnityEngine
{
    public partial struct Rect : IEquatable<Rect>
    {
        float m_X, m_Y, m_W, m_H;
        public Rect(float x, float y, float width, float height) { m_X = x; m_Y = y; m_W = width; m_H = height; }
        public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) => new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
        public float x { get => m_X; set => m_X = value; }
        public float y { get => m_Y; set => m_Y = value; }
        public float width { get => m_W; set => m_W = value; }
        public float height { get => m_H; set => m_H = value; }
        public Vector2 position { get => new Vector2(m_X, m_Y); set { m_X = value.x; m_Y = value.y; } }
        public Vector2 size { get => new Vector2(m_W, m_H); set { m_W = value.x; m_H = value.y; } }
        public Vector2 min => new Vector2(xMin, yMin);
        public Vector2 max => new Vector2(xMax, yMax);
        /// <summary>
        /// These getters return the lesser and greater edge even for a negative width or height, so
        /// a flipped rect still contains points; Unity returns the stored edges, so there xMax can
        /// fall below xMin and Contains fails.
        /// </summary>
        public float xMin { get => MathF.Min(m_X, m_X + m_W); set { float o = xMax; m_X = value; m_W = o - m_X; } }
        public float yMin { get => MathF.Min(m_Y, m_Y + m_H); set { float o = yMax; m_Y = value; m_H = o - m_Y; } }
        public float xMax { get => MathF.Max(m_X, m_X + m_W); set => m_W = value - m_X; }
        public float yMax { get => MathF.Max(m_Y, m_Y + m_H); set => m_H = value - m_Y; }
        public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
        public static bool operator ==(Rect a, Rect b) => a.Equals(b);
        public static bool operator !=(Rect a, Rect b) => !a.Equals(b);
        public bool Equals(Rect o) => m_X.Equals(o.m_X) && m_Y.Equals(o.m_Y) && m_W.Equals(o.m_W) && m_H.Equals(o.m_H);
        public override bool Equals(object o) => o is Rect r && Equals(r);
        public override int GetHashCode() => HashCode.Combine(m_X, m_Y, m_W, m_H);
        public override string ToString() => $"(x:{m_X:F2}, y:{m_Y:F2}, width:{m_W:F2}, height:{m_H:F2})";
    }

    public partial struct Bounds : IEquatable<Bounds>
    {
        Vector3 m_Center, m_Extents;
        public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }
        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 extents { get => m_Extents; set => m_Extents = value; }
        public Vector3 size { get => m_Extents * 2f; set => m_Extents = value * 0.5f; }
        public Vector3 min { get => m_Center - m_Extents; set => SetMinMax(value, max); }
        public Vector3 max { get => m_Center + m_Extents; set => SetMinMax(min, value); }
        public void SetMinMax(Vector3 min, Vector3 max) { m_Extents = (max - min) * 0.5f; m_Center = min + m_Extents; }
        public void Encapsulate(Vector3 p) => SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p));
        public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
        public bool Equals(Bounds o) => m_Center.Equals(o.m_Center) && m_Extents.Equals(o.m_Extents);
        public override bool Equals(object o) => o is Bounds b && Equals(b);
        public override int GetHashCode() => m_Center.GetHashCode() ^ (m_Extents.GetHashCode() << 2);
        public override string ToString() => $"Center: {m_Center}, Extents: {m_Extents}";
    }

    public partial struct Plane
    {
        Vector3 m_Normal; float m_Distance;
        public Plane(Vector3 inNormal, Vector3 inPoint) { m_Normal = inNormal.normalized; m_Distance = -Vector3.Dot(m_Normal, inPoint); }
        public Plane(Vector3 a, Vector3 b, Vector3 c) { m_Normal = Vector3.Cross(b - a, c - a).normalized; m_Distance = -Vector3.Dot(m_Normal, a); }
        public Vector3 normal { get => m_Normal; set => m_Normal = value; }
        public float distance { get => m_Distance; set => m_Distance = value; }
        public bool Raycast(Ray ray, out float enter)
        {
            float vdot = Vector3.Dot(ray.direction, m_Normal), ndot = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
            // Rays with |vdot| under 1e-6 count as parallel and miss; Unity rejects only a vdot
            // that Mathf.Approximately equates with zero, which is a far smaller range.
            if (MathF.Abs(vdot) < 1e-6f) { enter = 0f; return false; }
            enter = ndot / vdot;
            return enter > 0f;
        }
        public override string ToString() => $"(normal:{m_Normal}, distance:{m_Distance:F2})";
    }

    public partial struct Ray
    {
        Vector3 m_Origin, m_Direction;
        public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
        public Vector3 origin { get => m_Origin; set => m_Origin = value; }
        public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }
        public Vector3 GetPoint(float d) => m_Origin + m_Direction * d;
        public override string ToString() => $"Origin: {m_Origin}, Dir: {m_Direction}";
    }

    public static partial class GeometryUtility
    {
        // Planes face inwards, ordered left, right, bottom, top, near, far (Gribb-Hartmann on projection * view).
        public static void CalculateFrustumPlanes(Camera camera, Plane[] planes)
        {
            var m = camera.projectionMatrix * camera.worldToCameraMatrix;
            Vector4 r0 = m.GetRow(0), r1 = m.GetRow(1), r2 = m.GetRow(2), r3 = m.GetRow(3);
            Vector4[] p = { r3 + r0, r3 - r0, r3 + r1, r3 - r1, r3 + r2, r3 - r2 };
            // Unity throws ArgumentException unless the array has length 6; here a longer array
            // just gets its first six entries set, and a shorter one throws
            // IndexOutOfRangeException after being partly filled.
            for (int i = 0; i < 6; i++)
            {
                float len = ((Vector3)p[i]).magnitude;
                var pl = new Plane { normal = (Vector3)p[i] / len, distance = p[i].w / len };
                planes[i] = pl;
            }
        }
    }
}
