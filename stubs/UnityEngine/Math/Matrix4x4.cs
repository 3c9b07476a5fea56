// Stand-in for Unity's Matrix4x4 (column vectors, fields mRowCol): only the members this project calls.
using System;

namespace UnityEngine
{
    public partial struct Matrix4x4 : IEquatable<Matrix4x4>
    {
        public float m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33;

        public static Matrix4x4 zero => default;
        public static Matrix4x4 identity => new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 };

        // Column-major index, as Unity: index = row + col * 4.
        public float this[int i]
        {
            get => i switch
            {
                0 => m00, 1 => m10, 2 => m20, 3 => m30, 4 => m01, 5 => m11, 6 => m21, 7 => m31,
                8 => m02, 9 => m12, 10 => m22, 11 => m32, 12 => m03, 13 => m13, 14 => m23, 15 => m33,
                _ => throw new IndexOutOfRangeException()
            };
            set
            {
                switch (i)
                {
                    case 0: m00 = value; break; case 1: m10 = value; break; case 2: m20 = value; break; case 3: m30 = value; break;
                    case 4: m01 = value; break; case 5: m11 = value; break; case 6: m21 = value; break; case 7: m31 = value; break;
                    case 8: m02 = value; break; case 9: m12 = value; break; case 10: m22 = value; break; case 11: m32 = value; break;
                    case 12: m03 = value; break; case 13: m13 = value; break; case 14: m23 = value; break; case 15: m33 = value; break;
                    default: throw new IndexOutOfRangeException();
                }
            }
        }
        public float this[int row, int col] { get => this[row + col * 4]; set => this[row + col * 4] = value; }

        public Vector4 GetColumn(int c) => new Vector4(this[0, c], this[1, c], this[2, c], this[3, c]);
        public Vector4 GetRow(int r) => new Vector4(this[r, 0], this[r, 1], this[r, 2], this[r, 3]);

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            var m = new Matrix4x4();
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    m[r, c] = a[r, 0] * b[0, c] + a[r, 1] * b[1, c] + a[r, 2] * b[2, c] + a[r, 3] * b[3, c];
            return m;
        }
        public static Vector4 operator *(Matrix4x4 m, Vector4 v) => new Vector4(
            m.m00 * v.x + m.m01 * v.y + m.m02 * v.z + m.m03 * v.w,
            m.m10 * v.x + m.m11 * v.y + m.m12 * v.z + m.m13 * v.w,
            m.m20 * v.x + m.m21 * v.y + m.m22 * v.z + m.m23 * v.w,
            m.m30 * v.x + m.m31 * v.y + m.m32 * v.z + m.m33 * v.w);

        public Vector3 MultiplyPoint(Vector3 p)
        {
            Vector4 r = this * new Vector4(p.x, p.y, p.z, 1f);
            return new Vector3(r.x / r.w, r.y / r.w, r.z / r.w);
        }

        public Matrix4x4 transpose
        {
            get { var m = new Matrix4x4(); for (int i = 0; i < 16; i++) m[i % 4, i / 4] = this[i / 4, i % 4]; return m; }
        }

        public Matrix4x4 inverse => Inverse(this);
        public static Matrix4x4 Inverse(Matrix4x4 m)
        {
            // Gauss-Jordan elimination with partial pivoting; a singular matrix gives zero, as Unity.
            var a = new float[4, 8];
            for (int r = 0; r < 4; r++) { for (int c = 0; c < 4; c++) a[r, c] = m[r, c]; a[r, 4 + r] = 1f; }
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int r = c + 1; r < 4; r++) if (MathF.Abs(a[r, c]) > MathF.Abs(a[p, c])) p = r;
                if (MathF.Abs(a[p, c]) < 1e-12f) return zero;
                if (p != c) for (int k = 0; k < 8; k++) (a[p, k], a[c, k]) = (a[c, k], a[p, k]);
                float d = a[c, c];
                for (int k = 0; k < 8; k++) a[c, k] /= d;
                for (int r = 0; r < 4; r++)
                {
                    if (r == c) continue;
                    float f = a[r, c];
                    if (f != 0f) for (int k = 0; k < 8; k++) a[r, k] -= f * a[c, k];
                }
            }
            var o = new Matrix4x4();
            for (int r = 0; r < 4; r++) for (int c = 0; c < 4; c++) o[r, c] = a[r, 4 + c];
            return o;
        }

        public static Matrix4x4 Scale(Vector3 s) => new Matrix4x4 { m00 = s.x, m11 = s.y, m22 = s.z, m33 = 1 };
        public static Matrix4x4 TRS(Vector3 t, Quaternion q, Vector3 s)
        {
            float x = q.x, y = q.y, z = q.z, w = q.w;
            var m = new Matrix4x4
            {
                m00 = (1f - 2f * (y * y + z * z)) * s.x, m01 = 2f * (x * y - w * z) * s.y, m02 = 2f * (x * z + w * y) * s.z, m03 = t.x,
                m10 = 2f * (x * y + w * z) * s.x, m11 = (1f - 2f * (x * x + z * z)) * s.y, m12 = 2f * (y * z - w * x) * s.z, m13 = t.y,
                m20 = 2f * (x * z - w * y) * s.x, m21 = 2f * (y * z + w * x) * s.y, m22 = (1f - 2f * (x * x + y * y)) * s.z, m23 = t.z,
                m33 = 1f
            };
            return m;
        }
        public void SetTRS(Vector3 t, Quaternion q, Vector3 s) { this = TRS(t, q, s); }

        // OpenGL-style clip space (z in -1..1), as Unity returns.
        public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
        {
            float f = 1f / MathF.Tan(fov * Mathf.Deg2Rad * 0.5f), d = zNear - zFar;
            return new Matrix4x4 { m00 = f / aspect, m11 = f, m22 = (zFar + zNear) / d, m23 = 2f * zFar * zNear / d, m32 = -1f };
        }
        public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar) => new Matrix4x4
        {
            m00 = 2f / (right - left), m03 = -(right + left) / (right - left),
            m11 = 2f / (top - bottom), m13 = -(top + bottom) / (top - bottom),
            m22 = -2f / (zFar - zNear), m23 = -(zFar + zNear) / (zFar - zNear),
            m33 = 1f
        };

        public bool Equals(Matrix4x4 o)
        {
            for (int i = 0; i < 16; i++) if (!this[i].Equals(o[i])) return false;
            return true;
        }
        public override bool Equals(object o) => o is Matrix4x4 m && Equals(m);
        public override int GetHashCode() => GetColumn(0).GetHashCode() ^ (GetColumn(1).GetHashCode() << 2) ^ (GetColumn(2).GetHashCode() >> 2) ^ (GetColumn(3).GetHashCode() >> 1);
        /// <summary>
        /// Interpolation formats each entry with the current culture, so under some cultures the
        /// decimal separator is a comma. Unity formats each entry with F5 under the invariant
        /// culture, which always gives a point.
        /// </summary>
        public override string ToString() => $"{GetRow(0).x:F5}\t{GetRow(0).y:F5}\t{GetRow(0).z:F5}\t{GetRow(0).w:F5}\n{GetRow(1).x:F5}\t{GetRow(1).y:F5}\t{GetRow(1).z:F5}\t{GetRow(1).w:F5}\n{GetRow(2).x:F5}\t{GetRow(2).y:F5}\t{GetRow(2).z:F5}\t{GetRow(2).w:F5}\n{GetRow(3).x:F5}\t{GetRow(3).y:F5}\t{GetRow(3).z:F5}\t{GetRow(3).w:F5}\n";
    }
}
