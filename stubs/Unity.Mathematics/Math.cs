// Stand-in for Unity.Mathematics: matrices, quaternion, half and the math functions the code calls, with real math.
using System;

namespace Unity.Mathematics
{
    /// <summary>A 16-bit float, kept here as a float rounded through System.Half-like precision.</summary>
    [Serializable]
    public struct half : IEquatable<half>
    {
        public ushort value;

        public half(float v)
        {
            value = FloatToHalf(v);
        }

        public static readonly half zero = default;
        public static float MaxValue => 65504f;
        public static float MinValue => -65504f;
        public static implicit operator float(half h) => HalfToFloat(h.value);
        public static explicit operator half(float f) => new half(f);
        public static implicit operator double(half h) => HalfToFloat(h.value);
        public bool Equals(half o) => value == o.value;
        public override bool Equals(object o) => o is half h && Equals(h);
        public override int GetHashCode() => value;
        public static bool operator ==(half a, half b) => a.value == b.value;
        public static bool operator !=(half a, half b) => a.value != b.value;
        public override string ToString() => ((float)this).ToString();

        private static ushort FloatToHalf(float f)
        {
            int i = BitConverter.SingleToInt32Bits(f);
            int s = (i >> 16) & 0x8000;
            int e = ((i >> 23) & 0xff) - 127 + 15;
            int m = i & 0x7fffff;
            if (e <= 0)
            {
                if (e < -10) return (ushort)s;
                m = (m | 0x800000) >> (1 - e);
                return (ushort)(s | ((m + 0x1000) >> 13));
            }
            if (e >= 31) return (ushort)(s | 0x7c00 | (((i >> 23) & 0xff) == 0xff && m != 0 ? 0x200 : 0));
            int r = s | (e << 10) | ((m + 0x1000) >> 13);
            return (ushort)r;
        }

        private static float HalfToFloat(ushort h)
        {
            int s = (h & 0x8000) << 16;
            int e = (h >> 10) & 0x1f;
            int m = h & 0x3ff;
            if (e == 0)
            {
                if (m == 0) return BitConverter.Int32BitsToSingle(s);
                float f = m / 1024f * (float)Math.Pow(2, -14);
                return s != 0 ? -f : f;
            }
            if (e == 31) return BitConverter.Int32BitsToSingle(s | 0x7f800000 | (m << 13));
            return BitConverter.Int32BitsToSingle(s | ((e - 15 + 127) << 23) | (m << 13));
        }
    }

    /// <summary>A 2x2 matrix stored by columns.</summary>
    [Serializable]
    public struct float2x2
    {
        public float2 c0, c1;
        public float2x2(float2 c0, float2 c1) { this.c0 = c0; this.c1 = c1; }
        public float2x2(float m00, float m01, float m10, float m11) { c0 = new float2(m00, m10); c1 = new float2(m01, m11); }
        public static readonly float2x2 identity = new float2x2(1f, 0f, 0f, 1f);
        public static readonly float2x2 zero = default;
        public float2 this[int i] { get { switch (i) { case 0: return c0; case 1: return c1; default: throw new IndexOutOfRangeException(); } } }
        public static float2x2 operator *(float2x2 a, float b) => new float2x2(a.c0 * b, a.c1 * b);
        public static float2x2 operator +(float2x2 a, float2x2 b) => new float2x2(a.c0 + b.c0, a.c1 + b.c1);
        public static float2x2 operator -(float2x2 a, float2x2 b) => new float2x2(a.c0 - b.c0, a.c1 - b.c1);
    }

    /// <summary>A 3x3 matrix stored by columns.</summary>
    [Serializable]
    public struct float3x3
    {
        public float3 c0, c1, c2;
        public float3x3(float3 c0, float3 c1, float3 c2) { this.c0 = c0; this.c1 = c1; this.c2 = c2; }
        public float3x3(float m00, float m01, float m02, float m10, float m11, float m12, float m20, float m21, float m22) { c0 = new float3(m00, m10, m20); c1 = new float3(m01, m11, m21); c2 = new float3(m02, m12, m22); }
        public static readonly float3x3 identity = new float3x3(1f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 1f);
        public static readonly float3x3 zero = default;
        public float3 this[int i] { get { switch (i) { case 0: return c0; case 1: return c1; case 2: return c2; default: throw new IndexOutOfRangeException(); } } }
        public static float3x3 operator *(float3x3 a, float b) => new float3x3(a.c0 * b, a.c1 * b, a.c2 * b);
        public static float3x3 operator +(float3x3 a, float3x3 b) => new float3x3(a.c0 + b.c0, a.c1 + b.c1, a.c2 + b.c2);
        public static float3x3 operator -(float3x3 a, float3x3 b) => new float3x3(a.c0 - b.c0, a.c1 - b.c1, a.c2 - b.c2);
        public float3x3(quaternion q)
        {
            float4 v = q.value;
            float x = v.x, y = v.y, z = v.z, w = v.w;
            c0 = new float3(1 - 2 * (y * y + z * z), 2 * (x * y + w * z), 2 * (x * z - w * y));
            c1 = new float3(2 * (x * y - w * z), 1 - 2 * (x * x + z * z), 2 * (y * z + w * x));
            c2 = new float3(2 * (x * z + w * y), 2 * (y * z - w * x), 1 - 2 * (x * x + y * y));
        }
    }

    /// <summary>A 3x4 matrix stored by columns.</summary>
    [Serializable]
    public struct float3x4
    {
        public float3 c0, c1, c2, c3;
        public float3x4(float3 c0, float3 c1, float3 c2, float3 c3) { this.c0 = c0; this.c1 = c1; this.c2 = c2; this.c3 = c3; }
        public float3x4(float m00, float m01, float m02, float m03, float m10, float m11, float m12, float m13, float m20, float m21, float m22, float m23) { c0 = new float3(m00, m10, m20); c1 = new float3(m01, m11, m21); c2 = new float3(m02, m12, m22); c3 = new float3(m03, m13, m23); }
        public static readonly float3x4 zero = default;
        public float3 this[int i] { get { switch (i) { case 0: return c0; case 1: return c1; case 2: return c2; case 3: return c3; default: throw new IndexOutOfRangeException(); } } }
        public static float3x4 operator *(float3x4 a, float b) => new float3x4(a.c0 * b, a.c1 * b, a.c2 * b, a.c3 * b);
        public static float3x4 operator +(float3x4 a, float3x4 b) => new float3x4(a.c0 + b.c0, a.c1 + b.c1, a.c2 + b.c2, a.c3 + b.c3);
        public static float3x4 operator -(float3x4 a, float3x4 b) => new float3x4(a.c0 - b.c0, a.c1 - b.c1, a.c2 - b.c2, a.c3 - b.c3);
    }

    /// <summary>A 4x3 matrix stored by columns.</summary>
    [Serializable]
    public struct float4x3
    {
        public float4 c0, c1, c2;
        public float4x3(float4 c0, float4 c1, float4 c2) { this.c0 = c0; this.c1 = c1; this.c2 = c2; }
        public float4x3(float m00, float m01, float m02, float m10, float m11, float m12, float m20, float m21, float m22, float m30, float m31, float m32) { c0 = new float4(m00, m10, m20, m30); c1 = new float4(m01, m11, m21, m31); c2 = new float4(m02, m12, m22, m32); }
        public static readonly float4x3 zero = default;
        public float4 this[int i] { get { switch (i) { case 0: return c0; case 1: return c1; case 2: return c2; default: throw new IndexOutOfRangeException(); } } }
        public static float4x3 operator *(float4x3 a, float b) => new float4x3(a.c0 * b, a.c1 * b, a.c2 * b);
        public static float4x3 operator +(float4x3 a, float4x3 b) => new float4x3(a.c0 + b.c0, a.c1 + b.c1, a.c2 + b.c2);
        public static float4x3 operator -(float4x3 a, float4x3 b) => new float4x3(a.c0 - b.c0, a.c1 - b.c1, a.c2 - b.c2);
    }

    /// <summary>A 4x4 matrix stored by columns.</summary>
    [Serializable]
    public struct float4x4
    {
        public float4 c0, c1, c2, c3;
        public float4x4(float4 c0, float4 c1, float4 c2, float4 c3) { this.c0 = c0; this.c1 = c1; this.c2 = c2; this.c3 = c3; }
        public float4x4(float m00, float m01, float m02, float m03, float m10, float m11, float m12, float m13, float m20, float m21, float m22, float m23, float m30, float m31, float m32, float m33) { c0 = new float4(m00, m10, m20, m30); c1 = new float4(m01, m11, m21, m31); c2 = new float4(m02, m12, m22, m32); c3 = new float4(m03, m13, m23, m33); }
        public static readonly float4x4 identity = new float4x4(1f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f);
        public static readonly float4x4 zero = default;
        public float4 this[int i] { get { switch (i) { case 0: return c0; case 1: return c1; case 2: return c2; case 3: return c3; default: throw new IndexOutOfRangeException(); } } }
        public static float4x4 operator *(float4x4 a, float b) => new float4x4(a.c0 * b, a.c1 * b, a.c2 * b, a.c3 * b);
        public static float4x4 operator +(float4x4 a, float4x4 b) => new float4x4(a.c0 + b.c0, a.c1 + b.c1, a.c2 + b.c2, a.c3 + b.c3);
        public static float4x4 operator -(float4x4 a, float4x4 b) => new float4x4(a.c0 - b.c0, a.c1 - b.c1, a.c2 - b.c2, a.c3 - b.c3);
        public static implicit operator UnityEngine.Matrix4x4(float4x4 m)
        {
            var r = new UnityEngine.Matrix4x4();
            r.m00 = m.c0.x;
            r.m10 = m.c0.y;
            r.m20 = m.c0.z;
            r.m30 = m.c0.w;
            r.m01 = m.c1.x;
            r.m11 = m.c1.y;
            r.m21 = m.c1.z;
            r.m31 = m.c1.w;
            r.m02 = m.c2.x;
            r.m12 = m.c2.y;
            r.m22 = m.c2.z;
            r.m32 = m.c2.w;
            r.m03 = m.c3.x;
            r.m13 = m.c3.y;
            r.m23 = m.c3.z;
            r.m33 = m.c3.w;
            return r;
        }
        public static implicit operator float4x4(UnityEngine.Matrix4x4 m) => new float4x4(m.m00, m.m01, m.m02, m.m03, m.m10, m.m11, m.m12, m.m13, m.m20, m.m21, m.m22, m.m23, m.m30, m.m31, m.m32, m.m33);
        public float4x4(float3x3 rotation, float3 translation) { c0 = new float4(rotation.c0, 0f); c1 = new float4(rotation.c1, 0f); c2 = new float4(rotation.c2, 0f); c3 = new float4(translation, 1f); }
        public float4x4(quaternion rotation, float3 translation) : this(new float3x3(rotation), translation) { }
        public static float4x4 TRS(float3 translation, quaternion rotation, float3 scale) { var r = new float3x3(rotation); return new float4x4(new float4(r.c0 * scale.x, 0f), new float4(r.c1 * scale.y, 0f), new float4(r.c2 * scale.z, 0f), new float4(translation, 1f)); }
        public static float4x4 Translate(float3 v) => new float4x4(float3x3.identity, v);
        public static float4x4 Scale(float3 s) => new float4x4(new float4(s.x, 0, 0, 0), new float4(0, s.y, 0, 0), new float4(0, 0, s.z, 0), new float4(0, 0, 0, 1));
    }

    /// <summary>A rotation quaternion (x, y, z, w in value).</summary>
    [Serializable]
    public struct quaternion : IEquatable<quaternion>
    {
        public float4 value;

        public quaternion(float x, float y, float z, float w)
        {
            value = new float4(x, y, z, w);
        }

        public quaternion(float4 value)
        {
            this.value = value;
        }

        public quaternion(float3x3 m)
        {
            float3 u = m.c0, v = m.c1, w = m.c2;
            float tr = u.x + v.y + w.z;
            if (tr > 0f)
            {
                float s = (float)Math.Sqrt(tr + 1f) * 2f;
                value = new float4((v.z - w.y) / s, (w.x - u.z) / s, (u.y - v.x) / s, 0.25f * s);
            }
            else if (u.x > v.y && u.x > w.z)
            {
                float s = (float)Math.Sqrt(1f + u.x - v.y - w.z) * 2f;
                value = new float4(0.25f * s, (v.x + u.y) / s, (w.x + u.z) / s, (v.z - w.y) / s);
            }
            else if (v.y > w.z)
            {
                float s = (float)Math.Sqrt(1f + v.y - u.x - w.z) * 2f;
                value = new float4((v.x + u.y) / s, 0.25f * s, (w.y + v.z) / s, (w.x - u.z) / s);
            }
            else
            {
                float s = (float)Math.Sqrt(1f + w.z - u.x - v.y) * 2f;
                value = new float4((w.x + u.z) / s, (w.y + v.z) / s, 0.25f * s, (u.y - v.x) / s);
            }
        }

        public static readonly quaternion identity = new quaternion(0f, 0f, 0f, 1f);

        public static implicit operator UnityEngine.Quaternion(quaternion q) => new UnityEngine.Quaternion(q.value.x, q.value.y, q.value.z, q.value.w);
        public static implicit operator quaternion(UnityEngine.Quaternion q) => new quaternion(q.x, q.y, q.z, q.w);

        public static quaternion AxisAngle(float3 axis, float angle)
        {
            float s = (float)Math.Sin(angle * 0.5f), c = (float)Math.Cos(angle * 0.5f);
            return new quaternion(new float4(axis * s, c));
        }

        public static quaternion EulerXYZ(float3 xyz) => math.mul(RotateZ(xyz.z), math.mul(RotateY(xyz.y), RotateX(xyz.x)));
        public static quaternion EulerZXY(float3 xyz) => math.mul(RotateY(xyz.y), math.mul(RotateX(xyz.x), RotateZ(xyz.z)));
        public static quaternion Euler(float3 xyz) => EulerZXY(xyz);
        public static quaternion Euler(float x, float y, float z) => EulerZXY(new float3(x, y, z));
        public static quaternion RotateX(float angle) => AxisAngle(new float3(1f, 0f, 0f), angle);
        public static quaternion RotateY(float angle) => AxisAngle(new float3(0f, 1f, 0f), angle);
        public static quaternion RotateZ(float angle) => AxisAngle(new float3(0f, 0f, 1f), angle);

        public static quaternion LookRotation(float3 forward, float3 up)
        {
            float3 t = math.normalize(math.cross(up, forward));
            return new quaternion(new float3x3(t, math.cross(forward, t), forward));
        }

        public static quaternion LookRotationSafe(float3 forward, float3 up)
        {
            float fl = math.lengthsq(forward), ul = math.lengthsq(up);
            if (fl < 1e-12f || ul < 1e-12f) return identity;
            float3 f = forward / (float)Math.Sqrt(fl);
            float3 t = math.cross(up, f);
            if (math.lengthsq(t) < 1e-12f) return identity;
            t = math.normalize(t);
            return new quaternion(new float3x3(t, math.cross(f, t), f));
        }

        public bool Equals(quaternion o) => value.Equals(o.value);
        public override bool Equals(object o) => o is quaternion q && Equals(q);
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => "quaternion(" + value.x + ", " + value.y + ", " + value.z + ", " + value.w + ")";
    }

    /// <summary>The math functions, component-wise for vectors.</summary>
    public static partial class math
    {
        public const float PI = 3.14159265358979323846f;
        public const double PI_DBL = 3.14159265358979323846;
        public const float TAU = 6.28318530717958647692f;
        public const float E = 2.71828182845904523536f;
        public const float EPSILON = 1.1920928955078125e-7f;
        public const float INFINITY = float.PositiveInfinity;
        public const float NAN = float.NaN;
        public const float FLT_MIN_NORMAL = 1.175494351e-38f;
        public const float TODEGREES = 57.29577951308232f;
        public const float TORADIANS = 0.017453292519943296f;
        public static float2 float2(float x, float y) => new float2(x, y);
        public static float3 float3(float x, float y, float z) => new float3(x, y, z);
        public static float3 float3(float2 xy, float z) => new float3(xy, z);
        public static float3 float3(float v) => new float3(v);
        public static float4 float4(float x, float y, float z, float w) => new float4(x, y, z, w);
        public static float4 float4(float3 xyz, float w) => new float4(xyz, w);
        public static int2 int2(int x, int y) => new int2(x, y);
        public static int2 int2(float2 v) => new int2((int)v.x, (int)v.y);
        public static int3 int3(int x, int y, int z) => new int3(x, y, z);
        public static int3 int3(float3 v) => new int3((int)v.x, (int)v.y, (int)v.z);
        public static double3 double3(double x, double y, double z) => new double3(x, y, z);
        public static quaternion quaternion(float x, float y, float z, float w) => new quaternion(x, y, z, w);
        public static quaternion quaternion(float3x3 m) => new quaternion(m);
        public static float3x3 float3x3(quaternion q) => new float3x3(q);
        public static bool2 bool2(bool x, bool y) => new bool2(x, y);
        public static bool3 bool3(bool x, bool y, bool z) => new bool3(x, y, z);
        public static half half(float v) => new half(v);
        public static float abs(float x) => Math.Abs(x);
        public static float2 abs(float2 x) => new float2(abs(x.x), abs(x.y));
        public static float3 abs(float3 x) => new float3(abs(x.x), abs(x.y), abs(x.z));
        public static float4 abs(float4 x) => new float4(abs(x.x), abs(x.y), abs(x.z), abs(x.w));
        public static float floor(float x) => (float)Math.Floor(x);
        public static float2 floor(float2 x) => new float2(floor(x.x), floor(x.y));
        public static float3 floor(float3 x) => new float3(floor(x.x), floor(x.y), floor(x.z));
        public static float4 floor(float4 x) => new float4(floor(x.x), floor(x.y), floor(x.z), floor(x.w));
        public static float ceil(float x) => (float)Math.Ceiling(x);
        public static float2 ceil(float2 x) => new float2(ceil(x.x), ceil(x.y));
        public static float3 ceil(float3 x) => new float3(ceil(x.x), ceil(x.y), ceil(x.z));
        public static float4 ceil(float4 x) => new float4(ceil(x.x), ceil(x.y), ceil(x.z), ceil(x.w));
        public static float round(float x) => (float)Math.Round(x, MidpointRounding.ToEven);
        public static float2 round(float2 x) => new float2(round(x.x), round(x.y));
        public static float3 round(float3 x) => new float3(round(x.x), round(x.y), round(x.z));
        public static float4 round(float4 x) => new float4(round(x.x), round(x.y), round(x.z), round(x.w));
        public static float trunc(float x) => (float)Math.Truncate(x);
        public static float2 trunc(float2 x) => new float2(trunc(x.x), trunc(x.y));
        public static float3 trunc(float3 x) => new float3(trunc(x.x), trunc(x.y), trunc(x.z));
        public static float4 trunc(float4 x) => new float4(trunc(x.x), trunc(x.y), trunc(x.z), trunc(x.w));
        public static float frac(float x) => x - (float)Math.Floor(x);
        public static float2 frac(float2 x) => new float2(frac(x.x), frac(x.y));
        public static float3 frac(float3 x) => new float3(frac(x.x), frac(x.y), frac(x.z));
        public static float4 frac(float4 x) => new float4(frac(x.x), frac(x.y), frac(x.z), frac(x.w));
        public static float sqrt(float x) => (float)Math.Sqrt(x);
        public static float2 sqrt(float2 x) => new float2(sqrt(x.x), sqrt(x.y));
        public static float3 sqrt(float3 x) => new float3(sqrt(x.x), sqrt(x.y), sqrt(x.z));
        public static float4 sqrt(float4 x) => new float4(sqrt(x.x), sqrt(x.y), sqrt(x.z), sqrt(x.w));
        public static float rsqrt(float x) => 1f / (float)Math.Sqrt(x);
        public static float2 rsqrt(float2 x) => new float2(rsqrt(x.x), rsqrt(x.y));
        public static float3 rsqrt(float3 x) => new float3(rsqrt(x.x), rsqrt(x.y), rsqrt(x.z));
        public static float4 rsqrt(float4 x) => new float4(rsqrt(x.x), rsqrt(x.y), rsqrt(x.z), rsqrt(x.w));
        public static float rcp(float x) => 1f / x;
        public static float2 rcp(float2 x) => new float2(rcp(x.x), rcp(x.y));
        public static float3 rcp(float3 x) => new float3(rcp(x.x), rcp(x.y), rcp(x.z));
        public static float4 rcp(float4 x) => new float4(rcp(x.x), rcp(x.y), rcp(x.z), rcp(x.w));
        public static float sin(float x) => (float)Math.Sin(x);
        public static float2 sin(float2 x) => new float2(sin(x.x), sin(x.y));
        public static float3 sin(float3 x) => new float3(sin(x.x), sin(x.y), sin(x.z));
        public static float4 sin(float4 x) => new float4(sin(x.x), sin(x.y), sin(x.z), sin(x.w));
        public static float cos(float x) => (float)Math.Cos(x);
        public static float2 cos(float2 x) => new float2(cos(x.x), cos(x.y));
        public static float3 cos(float3 x) => new float3(cos(x.x), cos(x.y), cos(x.z));
        public static float4 cos(float4 x) => new float4(cos(x.x), cos(x.y), cos(x.z), cos(x.w));
        public static float tan(float x) => (float)Math.Tan(x);
        public static float2 tan(float2 x) => new float2(tan(x.x), tan(x.y));
        public static float3 tan(float3 x) => new float3(tan(x.x), tan(x.y), tan(x.z));
        public static float4 tan(float4 x) => new float4(tan(x.x), tan(x.y), tan(x.z), tan(x.w));
        public static float asin(float x) => (float)Math.Asin(x);
        public static float2 asin(float2 x) => new float2(asin(x.x), asin(x.y));
        public static float3 asin(float3 x) => new float3(asin(x.x), asin(x.y), asin(x.z));
        public static float4 asin(float4 x) => new float4(asin(x.x), asin(x.y), asin(x.z), asin(x.w));
        public static float acos(float x) => (float)Math.Acos(x);
        public static float2 acos(float2 x) => new float2(acos(x.x), acos(x.y));
        public static float3 acos(float3 x) => new float3(acos(x.x), acos(x.y), acos(x.z));
        public static float4 acos(float4 x) => new float4(acos(x.x), acos(x.y), acos(x.z), acos(x.w));
        public static float atan(float x) => (float)Math.Atan(x);
        public static float2 atan(float2 x) => new float2(atan(x.x), atan(x.y));
        public static float3 atan(float3 x) => new float3(atan(x.x), atan(x.y), atan(x.z));
        public static float4 atan(float4 x) => new float4(atan(x.x), atan(x.y), atan(x.z), atan(x.w));
        public static float sinh(float x) => (float)Math.Sinh(x);
        public static float2 sinh(float2 x) => new float2(sinh(x.x), sinh(x.y));
        public static float3 sinh(float3 x) => new float3(sinh(x.x), sinh(x.y), sinh(x.z));
        public static float4 sinh(float4 x) => new float4(sinh(x.x), sinh(x.y), sinh(x.z), sinh(x.w));
        public static float cosh(float x) => (float)Math.Cosh(x);
        public static float2 cosh(float2 x) => new float2(cosh(x.x), cosh(x.y));
        public static float3 cosh(float3 x) => new float3(cosh(x.x), cosh(x.y), cosh(x.z));
        public static float4 cosh(float4 x) => new float4(cosh(x.x), cosh(x.y), cosh(x.z), cosh(x.w));
        public static float tanh(float x) => (float)Math.Tanh(x);
        public static float2 tanh(float2 x) => new float2(tanh(x.x), tanh(x.y));
        public static float3 tanh(float3 x) => new float3(tanh(x.x), tanh(x.y), tanh(x.z));
        public static float4 tanh(float4 x) => new float4(tanh(x.x), tanh(x.y), tanh(x.z), tanh(x.w));
        public static float exp(float x) => (float)Math.Exp(x);
        public static float2 exp(float2 x) => new float2(exp(x.x), exp(x.y));
        public static float3 exp(float3 x) => new float3(exp(x.x), exp(x.y), exp(x.z));
        public static float4 exp(float4 x) => new float4(exp(x.x), exp(x.y), exp(x.z), exp(x.w));
        public static float exp2(float x) => (float)Math.Pow(2, x);
        public static float2 exp2(float2 x) => new float2(exp2(x.x), exp2(x.y));
        public static float3 exp2(float3 x) => new float3(exp2(x.x), exp2(x.y), exp2(x.z));
        public static float4 exp2(float4 x) => new float4(exp2(x.x), exp2(x.y), exp2(x.z), exp2(x.w));
        public static float exp10(float x) => (float)Math.Pow(10, x);
        public static float2 exp10(float2 x) => new float2(exp10(x.x), exp10(x.y));
        public static float3 exp10(float3 x) => new float3(exp10(x.x), exp10(x.y), exp10(x.z));
        public static float4 exp10(float4 x) => new float4(exp10(x.x), exp10(x.y), exp10(x.z), exp10(x.w));
        public static float log(float x) => (float)Math.Log(x);
        public static float2 log(float2 x) => new float2(log(x.x), log(x.y));
        public static float3 log(float3 x) => new float3(log(x.x), log(x.y), log(x.z));
        public static float4 log(float4 x) => new float4(log(x.x), log(x.y), log(x.z), log(x.w));
        public static float log2(float x) => (float)Math.Log(x, 2);
        public static float2 log2(float2 x) => new float2(log2(x.x), log2(x.y));
        public static float3 log2(float3 x) => new float3(log2(x.x), log2(x.y), log2(x.z));
        public static float4 log2(float4 x) => new float4(log2(x.x), log2(x.y), log2(x.z), log2(x.w));
        public static float log10(float x) => (float)Math.Log10(x);
        public static float2 log10(float2 x) => new float2(log10(x.x), log10(x.y));
        public static float3 log10(float3 x) => new float3(log10(x.x), log10(x.y), log10(x.z));
        public static float4 log10(float4 x) => new float4(log10(x.x), log10(x.y), log10(x.z), log10(x.w));
        public static float sign(float x) => x > 0f ? 1f : (x < 0f ? -1f : 0f);
        public static float2 sign(float2 x) => new float2(sign(x.x), sign(x.y));
        public static float3 sign(float3 x) => new float3(sign(x.x), sign(x.y), sign(x.z));
        public static float4 sign(float4 x) => new float4(sign(x.x), sign(x.y), sign(x.z), sign(x.w));
        public static float saturate(float x) => x < 0f ? 0f : (x > 1f ? 1f : x);
        public static float2 saturate(float2 x) => new float2(saturate(x.x), saturate(x.y));
        public static float3 saturate(float3 x) => new float3(saturate(x.x), saturate(x.y), saturate(x.z));
        public static float4 saturate(float4 x) => new float4(saturate(x.x), saturate(x.y), saturate(x.z), saturate(x.w));
        public static float radians(float x) => x * TORADIANS;
        public static float2 radians(float2 x) => new float2(radians(x.x), radians(x.y));
        public static float3 radians(float3 x) => new float3(radians(x.x), radians(x.y), radians(x.z));
        public static float4 radians(float4 x) => new float4(radians(x.x), radians(x.y), radians(x.z), radians(x.w));
        public static float degrees(float x) => x * TODEGREES;
        public static float2 degrees(float2 x) => new float2(degrees(x.x), degrees(x.y));
        public static float3 degrees(float3 x) => new float3(degrees(x.x), degrees(x.y), degrees(x.z));
        public static float4 degrees(float4 x) => new float4(degrees(x.x), degrees(x.y), degrees(x.z), degrees(x.w));
        public static double abs(double x) => Math.Abs(x);
        public static double3 abs(double3 x) => new double3(abs(x.x), abs(x.y), abs(x.z));
        public static double floor(double x) => Math.Floor(x);
        public static double3 floor(double3 x) => new double3(floor(x.x), floor(x.y), floor(x.z));
        public static double ceil(double x) => Math.Ceiling(x);
        public static double3 ceil(double3 x) => new double3(ceil(x.x), ceil(x.y), ceil(x.z));
        public static double round(double x) => Math.Round(x, MidpointRounding.ToEven);
        public static double3 round(double3 x) => new double3(round(x.x), round(x.y), round(x.z));
        public static double frac(double x) => x - Math.Floor(x);
        public static double3 frac(double3 x) => new double3(frac(x.x), frac(x.y), frac(x.z));
        public static double sqrt(double x) => Math.Sqrt(x);
        public static double3 sqrt(double3 x) => new double3(sqrt(x.x), sqrt(x.y), sqrt(x.z));
        public static double sin(double x) => Math.Sin(x);
        public static double3 sin(double3 x) => new double3(sin(x.x), sin(x.y), sin(x.z));
        public static double cos(double x) => Math.Cos(x);
        public static double3 cos(double3 x) => new double3(cos(x.x), cos(x.y), cos(x.z));
        public static double tan(double x) => Math.Tan(x);
        public static double3 tan(double3 x) => new double3(tan(x.x), tan(x.y), tan(x.z));
        public static double atan(double x) => Math.Atan(x);
        public static double3 atan(double3 x) => new double3(atan(x.x), atan(x.y), atan(x.z));
        public static double sign(double x) => x > 0 ? 1.0 : (x < 0 ? -1.0 : 0.0);
        public static double3 sign(double3 x) => new double3(sign(x.x), sign(x.y), sign(x.z));
        public static double saturate(double x) => x < 0 ? 0 : (x > 1 ? 1 : x);
        public static double3 saturate(double3 x) => new double3(saturate(x.x), saturate(x.y), saturate(x.z));
        public static double radians(double x) => x * 0.017453292519943296;
        public static double3 radians(double3 x) => new double3(radians(x.x), radians(x.y), radians(x.z));
        public static double degrees(double x) => x * 57.29577951308232;
        public static double3 degrees(double3 x) => new double3(degrees(x.x), degrees(x.y), degrees(x.z));
        public static int abs(int x) => Math.Abs(x);
        public static int2 abs(int2 x) => new int2(abs(x.x), abs(x.y));
        public static int3 abs(int3 x) => new int3(abs(x.x), abs(x.y), abs(x.z));
        public static int4 abs(int4 x) => new int4(abs(x.x), abs(x.y), abs(x.z), abs(x.w));
        public static int sign(int x) => x > 0 ? 1 : (x < 0 ? -1 : 0);
        /// <summary>
        /// A NaN in y gives NaN here, whereas Unity returns x when y is NaN; clamp and the vector
        /// forms built on this inherit the difference.
        /// </summary>
        public static float min(float x, float y) => x < y ? x : y;
        /// <summary>
        /// Same NaN difference as min: when y is NaN this returns y, where Unity returns x.
        /// </summary>
        public static float max(float x, float y) => x > y ? x : y;
        public static float clamp(float x, float a, float b) => max(a, min(b, x));
        public static float2 min(float2 x, float2 y) => new float2(min(x.x, y.x), min(x.y, y.y));
        public static float2 max(float2 x, float2 y) => new float2(max(x.x, y.x), max(x.y, y.y));
        public static float2 clamp(float2 x, float2 a, float2 b) => new float2(clamp(x.x, a.x, b.x), clamp(x.y, a.y, b.y));
        public static float3 min(float3 x, float3 y) => new float3(min(x.x, y.x), min(x.y, y.y), min(x.z, y.z));
        public static float3 max(float3 x, float3 y) => new float3(max(x.x, y.x), max(x.y, y.y), max(x.z, y.z));
        public static float3 clamp(float3 x, float3 a, float3 b) => new float3(clamp(x.x, a.x, b.x), clamp(x.y, a.y, b.y), clamp(x.z, a.z, b.z));
        public static float4 min(float4 x, float4 y) => new float4(min(x.x, y.x), min(x.y, y.y), min(x.z, y.z), min(x.w, y.w));
        public static float4 max(float4 x, float4 y) => new float4(max(x.x, y.x), max(x.y, y.y), max(x.z, y.z), max(x.w, y.w));
        public static float4 clamp(float4 x, float4 a, float4 b) => new float4(clamp(x.x, a.x, b.x), clamp(x.y, a.y, b.y), clamp(x.z, a.z, b.z), clamp(x.w, a.w, b.w));
        /// <summary>
        /// As with the float forms, a NaN in y is returned here, where Unity returns x.
        /// </summary>
        public static double min(double x, double y) => x < y ? x : y;
        public static double max(double x, double y) => x > y ? x : y;
        public static double clamp(double x, double a, double b) => max(a, min(b, x));
        public static double2 min(double2 x, double2 y) => new double2(min(x.x, y.x), min(x.y, y.y));
        public static double2 max(double2 x, double2 y) => new double2(max(x.x, y.x), max(x.y, y.y));
        public static double2 clamp(double2 x, double2 a, double2 b) => new double2(clamp(x.x, a.x, b.x), clamp(x.y, a.y, b.y));
        public static double3 min(double3 x, double3 y) => new double3(min(x.x, y.x), min(x.y, y.y), min(x.z, y.z));
        public static double3 max(double3 x, double3 y) => new double3(max(x.x, y.x), max(x.y, y.y), max(x.z, y.z));
        public static double3 clamp(double3 x, double3 a, double3 b) => new double3(clamp(x.x, a.x, b.x), clamp(x.y, a.y, b.y), clamp(x.z, a.z, b.z));
        public static double4 min(double4 x, double4 y) => new double4(min(x.x, y.x), min(x.y, y.y), min(x.z, y.z), min(x.w, y.w));
        public static double4 max(double4 x, double4 y) => new double4(max(x.x, y.x), max(x.y, y.y), max(x.z, y.z), max(x.w, y.w));
        public static double4 clamp(double4 x, double4 a, double4 b) => new double4(clamp(x.x, a.x, b.x), clamp(x.y, a.y, b.y), clamp(x.z, a.z, b.z), clamp(x.w, a.w, b.w));
        public static int min(int x, int y) => x < y ? x : y;
        public static int max(int x, int y) => x > y ? x : y;
        public static int clamp(int x, int a, int b) => max(a, min(b, x));
        public static int2 min(int2 x, int2 y) => new int2(min(x.x, y.x), min(x.y, y.y));
        public static int2 max(int2 x, int2 y) => new int2(max(x.x, y.x), max(x.y, y.y));
        public static int2 clamp(int2 x, int2 a, int2 b) => new int2(clamp(x.x, a.x, b.x), clamp(x.y, a.y, b.y));
        public static int3 min(int3 x, int3 y) => new int3(min(x.x, y.x), min(x.y, y.y), min(x.z, y.z));
        public static int3 max(int3 x, int3 y) => new int3(max(x.x, y.x), max(x.y, y.y), max(x.z, y.z));
        public static int3 clamp(int3 x, int3 a, int3 b) => new int3(clamp(x.x, a.x, b.x), clamp(x.y, a.y, b.y), clamp(x.z, a.z, b.z));
        public static int4 min(int4 x, int4 y) => new int4(min(x.x, y.x), min(x.y, y.y), min(x.z, y.z), min(x.w, y.w));
        public static int4 max(int4 x, int4 y) => new int4(max(x.x, y.x), max(x.y, y.y), max(x.z, y.z), max(x.w, y.w));
        public static int4 clamp(int4 x, int4 a, int4 b) => new int4(clamp(x.x, a.x, b.x), clamp(x.y, a.y, b.y), clamp(x.z, a.z, b.z), clamp(x.w, a.w, b.w));
        public static uint min(uint x, uint y) => x < y ? x : y;
        public static uint max(uint x, uint y) => x > y ? x : y;
        public static uint clamp(uint x, uint a, uint b) => max(a, min(b, x));
        public static uint2 min(uint2 x, uint2 y) => new uint2(min(x.x, y.x), min(x.y, y.y));
        public static uint2 max(uint2 x, uint2 y) => new uint2(max(x.x, y.x), max(x.y, y.y));
        public static uint2 clamp(uint2 x, uint2 a, uint2 b) => new uint2(clamp(x.x, a.x, b.x), clamp(x.y, a.y, b.y));
        public static uint3 min(uint3 x, uint3 y) => new uint3(min(x.x, y.x), min(x.y, y.y), min(x.z, y.z));
        public static uint3 max(uint3 x, uint3 y) => new uint3(max(x.x, y.x), max(x.y, y.y), max(x.z, y.z));
        public static uint3 clamp(uint3 x, uint3 a, uint3 b) => new uint3(clamp(x.x, a.x, b.x), clamp(x.y, a.y, b.y), clamp(x.z, a.z, b.z));
        public static uint4 min(uint4 x, uint4 y) => new uint4(min(x.x, y.x), min(x.y, y.y), min(x.z, y.z), min(x.w, y.w));
        public static uint4 max(uint4 x, uint4 y) => new uint4(max(x.x, y.x), max(x.y, y.y), max(x.z, y.z), max(x.w, y.w));
        public static uint4 clamp(uint4 x, uint4 a, uint4 b) => new uint4(clamp(x.x, a.x, b.x), clamp(x.y, a.y, b.y), clamp(x.z, a.z, b.z), clamp(x.w, a.w, b.w));
        public static float atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static double atan2(double y, double x) => Math.Atan2(y, x);
        public static float pow(float x, float y) => (float)Math.Pow(x, y);
        public static double pow(double x, double y) => Math.Pow(x, y);
        public static float fmod(float x, float y) => x % y;
        public static float step(float y, float x) => x >= y ? 1f : 0f;
        public static float2 atan2(float2 y, float2 x) => new float2(atan2(y.x, x.x), atan2(y.y, x.y));
        public static float3 atan2(float3 y, float3 x) => new float3(atan2(y.x, x.x), atan2(y.y, x.y), atan2(y.z, x.z));
        public static float4 atan2(float4 y, float4 x) => new float4(atan2(y.x, x.x), atan2(y.y, x.y), atan2(y.z, x.z), atan2(y.w, x.w));
        public static float2 pow(float2 x, float2 y) => new float2(pow(x.x, y.x), pow(x.y, y.y));
        public static float3 pow(float3 x, float3 y) => new float3(pow(x.x, y.x), pow(x.y, y.y), pow(x.z, y.z));
        public static float4 pow(float4 x, float4 y) => new float4(pow(x.x, y.x), pow(x.y, y.y), pow(x.z, y.z), pow(x.w, y.w));
        public static float2 fmod(float2 x, float2 y) => new float2(fmod(x.x, y.x), fmod(x.y, y.y));
        public static float3 fmod(float3 x, float3 y) => new float3(fmod(x.x, y.x), fmod(x.y, y.y), fmod(x.z, y.z));
        public static float4 fmod(float4 x, float4 y) => new float4(fmod(x.x, y.x), fmod(x.y, y.y), fmod(x.z, y.z), fmod(x.w, y.w));
        public static float2 step(float2 x, float2 y) => new float2(step(x.x, y.x), step(x.y, y.y));
        public static float3 step(float3 x, float3 y) => new float3(step(x.x, y.x), step(x.y, y.y), step(x.z, y.z));
        public static float4 step(float4 x, float4 y) => new float4(step(x.x, y.x), step(x.y, y.y), step(x.z, y.z), step(x.w, y.w));
        public static float lerp(float x, float y, float s) => x + s * (y - x);
        public static double lerp(double x, double y, double s) => x + s * (y - x);
        public static float2 lerp(float2 x, float2 y, float s) => x + s * (y - x);
        public static float2 lerp(float2 x, float2 y, float2 s) => x + s * (y - x);
        public static float3 lerp(float3 x, float3 y, float s) => x + s * (y - x);
        public static float3 lerp(float3 x, float3 y, float3 s) => x + s * (y - x);
        public static float4 lerp(float4 x, float4 y, float s) => x + s * (y - x);
        public static float4 lerp(float4 x, float4 y, float4 s) => x + s * (y - x);
        public static double3 lerp(double3 x, double3 y, double s) => x + s * (y - x);
        public static float unlerp(float a, float b, float x) => (x - a) / (b - a);
        public static float remap(float a, float b, float c, float d, float x) => lerp(c, d, unlerp(a, b, x));
        public static float2 unlerp(float2 a, float2 b, float2 x) => (x - a) / (b - a);
        public static float2 remap(float2 a, float2 b, float2 c, float2 d, float2 x) => lerp(c, d, unlerp(a, b, x));
        public static float3 unlerp(float3 a, float3 b, float3 x) => (x - a) / (b - a);
        public static float3 remap(float3 a, float3 b, float3 c, float3 d, float3 x) => lerp(c, d, unlerp(a, b, x));
        public static float4 unlerp(float4 a, float4 b, float4 x) => (x - a) / (b - a);
        public static float4 remap(float4 a, float4 b, float4 c, float4 d, float4 x) => lerp(c, d, unlerp(a, b, x));
        public static float smoothstep(float a, float b, float x) { var t = saturate((x - a) / (b - a)); return t * t * (3f - 2f * t); }
        public static float mad(float a, float b, float c) => a * b + c;
        public static float select(float a, float b, bool c) => c ? b : a;
        public static float2 select(float2 a, float2 b, bool c) => c ? b : a;
        public static float2 select(float2 a, float2 b, bool2 c) => new float2(c.x ? b.x : a.x, c.y ? b.y : a.y);
        public static float3 select(float3 a, float3 b, bool c) => c ? b : a;
        public static float3 select(float3 a, float3 b, bool3 c) => new float3(c.x ? b.x : a.x, c.y ? b.y : a.y, c.z ? b.z : a.z);
        public static float4 select(float4 a, float4 b, bool c) => c ? b : a;
        public static float4 select(float4 a, float4 b, bool4 c) => new float4(c.x ? b.x : a.x, c.y ? b.y : a.y, c.z ? b.z : a.z, c.w ? b.w : a.w);
        public static int select(int a, int b, bool c) => c ? b : a;
        public static int2 select(int2 a, int2 b, bool c) => c ? b : a;
        public static int2 select(int2 a, int2 b, bool2 c) => new int2(c.x ? b.x : a.x, c.y ? b.y : a.y);
        public static int3 select(int3 a, int3 b, bool c) => c ? b : a;
        public static int3 select(int3 a, int3 b, bool3 c) => new int3(c.x ? b.x : a.x, c.y ? b.y : a.y, c.z ? b.z : a.z);
        public static int4 select(int4 a, int4 b, bool c) => c ? b : a;
        public static int4 select(int4 a, int4 b, bool4 c) => new int4(c.x ? b.x : a.x, c.y ? b.y : a.y, c.z ? b.z : a.z, c.w ? b.w : a.w);
        public static double select(double a, double b, bool c) => c ? b : a;
        public static double2 select(double2 a, double2 b, bool c) => c ? b : a;
        public static double2 select(double2 a, double2 b, bool2 c) => new double2(c.x ? b.x : a.x, c.y ? b.y : a.y);
        public static double3 select(double3 a, double3 b, bool c) => c ? b : a;
        public static double3 select(double3 a, double3 b, bool3 c) => new double3(c.x ? b.x : a.x, c.y ? b.y : a.y, c.z ? b.z : a.z);
        public static double4 select(double4 a, double4 b, bool c) => c ? b : a;
        public static double4 select(double4 a, double4 b, bool4 c) => new double4(c.x ? b.x : a.x, c.y ? b.y : a.y, c.z ? b.z : a.z, c.w ? b.w : a.w);
        public static bool any(bool2 v) => v.x || v.y;
        public static bool all(bool2 v) => v.x && v.y;
        public static bool any(float2 v) => v.x != 0 || v.y != 0;
        public static bool all(float2 v) => v.x != 0 && v.y != 0;
        public static bool any(int2 v) => v.x != 0 || v.y != 0;
        public static bool all(int2 v) => v.x != 0 && v.y != 0;
        public static bool any(double2 v) => v.x != 0 || v.y != 0;
        public static bool all(double2 v) => v.x != 0 && v.y != 0;
        public static bool2 isnan(float2 v) => new bool2(float.IsNaN(v.x), float.IsNaN(v.y));
        public static bool2 isinf(float2 v) => new bool2(float.IsInfinity(v.x), float.IsInfinity(v.y));
        public static bool2 isfinite(float2 v) => new bool2(!float.IsNaN(v.x) && !float.IsInfinity(v.x), !float.IsNaN(v.y) && !float.IsInfinity(v.y));
        public static bool2 isnan(double2 v) => new bool2(double.IsNaN(v.x), double.IsNaN(v.y));
        public static bool2 isinf(double2 v) => new bool2(double.IsInfinity(v.x), double.IsInfinity(v.y));
        public static bool2 isfinite(double2 v) => new bool2(!double.IsNaN(v.x) && !double.IsInfinity(v.x), !double.IsNaN(v.y) && !double.IsInfinity(v.y));
        public static float dot(float2 a, float2 b) => a.x * b.x + a.y * b.y;
        public static float csum(float2 a) => a.x + a.y;
        public static float cmin(float2 a) => min(a.x, a.y);
        public static float cmax(float2 a) => max(a.x, a.y);
        public static double dot(double2 a, double2 b) => a.x * b.x + a.y * b.y;
        public static double csum(double2 a) => a.x + a.y;
        public static double cmin(double2 a) => min(a.x, a.y);
        public static double cmax(double2 a) => max(a.x, a.y);
        public static int dot(int2 a, int2 b) => a.x * b.x + a.y * b.y;
        public static int csum(int2 a) => a.x + a.y;
        public static int cmin(int2 a) => min(a.x, a.y);
        public static int cmax(int2 a) => max(a.x, a.y);
        public static float lengthsq(float2 v) => dot(v, v);
        public static float length(float2 v) => (float)Math.Sqrt(dot(v, v));
        public static float distancesq(float2 a, float2 b) => lengthsq(b - a);
        public static float distance(float2 a, float2 b) => length(b - a);
        public static float2 normalize(float2 v) => v / length(v);
        public static float2 normalizesafe(float2 v, float2 defaultvalue = default) { var l = dot(v, v); return l > 1.175494351e-38 ? v / (float)Math.Sqrt(l) : defaultvalue; }
        public static double lengthsq(double2 v) => dot(v, v);
        public static double length(double2 v) => Math.Sqrt(dot(v, v));
        public static double distancesq(double2 a, double2 b) => lengthsq(b - a);
        public static double distance(double2 a, double2 b) => length(b - a);
        public static double2 normalize(double2 v) => v / length(v);
        public static double2 normalizesafe(double2 v, double2 defaultvalue = default) { var l = dot(v, v); return l > 1.175494351e-38 ? v / Math.Sqrt(l) : defaultvalue; }
        public static bool any(bool3 v) => v.x || v.y || v.z;
        public static bool all(bool3 v) => v.x && v.y && v.z;
        public static bool any(float3 v) => v.x != 0 || v.y != 0 || v.z != 0;
        public static bool all(float3 v) => v.x != 0 && v.y != 0 && v.z != 0;
        public static bool any(int3 v) => v.x != 0 || v.y != 0 || v.z != 0;
        public static bool all(int3 v) => v.x != 0 && v.y != 0 && v.z != 0;
        public static bool any(double3 v) => v.x != 0 || v.y != 0 || v.z != 0;
        public static bool all(double3 v) => v.x != 0 && v.y != 0 && v.z != 0;
        public static bool3 isnan(float3 v) => new bool3(float.IsNaN(v.x), float.IsNaN(v.y), float.IsNaN(v.z));
        public static bool3 isinf(float3 v) => new bool3(float.IsInfinity(v.x), float.IsInfinity(v.y), float.IsInfinity(v.z));
        public static bool3 isfinite(float3 v) => new bool3(!float.IsNaN(v.x) && !float.IsInfinity(v.x), !float.IsNaN(v.y) && !float.IsInfinity(v.y), !float.IsNaN(v.z) && !float.IsInfinity(v.z));
        public static bool3 isnan(double3 v) => new bool3(double.IsNaN(v.x), double.IsNaN(v.y), double.IsNaN(v.z));
        public static bool3 isinf(double3 v) => new bool3(double.IsInfinity(v.x), double.IsInfinity(v.y), double.IsInfinity(v.z));
        public static bool3 isfinite(double3 v) => new bool3(!double.IsNaN(v.x) && !double.IsInfinity(v.x), !double.IsNaN(v.y) && !double.IsInfinity(v.y), !double.IsNaN(v.z) && !double.IsInfinity(v.z));
        public static float dot(float3 a, float3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float csum(float3 a) => a.x + a.y + a.z;
        public static float cmin(float3 a) => min(min(a.x, a.y), a.z);
        public static float cmax(float3 a) => max(max(a.x, a.y), a.z);
        public static double dot(double3 a, double3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static double csum(double3 a) => a.x + a.y + a.z;
        public static double cmin(double3 a) => min(min(a.x, a.y), a.z);
        public static double cmax(double3 a) => max(max(a.x, a.y), a.z);
        public static int dot(int3 a, int3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static int csum(int3 a) => a.x + a.y + a.z;
        public static int cmin(int3 a) => min(min(a.x, a.y), a.z);
        public static int cmax(int3 a) => max(max(a.x, a.y), a.z);
        public static float lengthsq(float3 v) => dot(v, v);
        public static float length(float3 v) => (float)Math.Sqrt(dot(v, v));
        public static float distancesq(float3 a, float3 b) => lengthsq(b - a);
        public static float distance(float3 a, float3 b) => length(b - a);
        public static float3 normalize(float3 v) => v / length(v);
        public static float3 normalizesafe(float3 v, float3 defaultvalue = default) { var l = dot(v, v); return l > 1.175494351e-38 ? v / (float)Math.Sqrt(l) : defaultvalue; }
        public static double lengthsq(double3 v) => dot(v, v);
        public static double length(double3 v) => Math.Sqrt(dot(v, v));
        public static double distancesq(double3 a, double3 b) => lengthsq(b - a);
        public static double distance(double3 a, double3 b) => length(b - a);
        public static double3 normalize(double3 v) => v / length(v);
        public static double3 normalizesafe(double3 v, double3 defaultvalue = default) { var l = dot(v, v); return l > 1.175494351e-38 ? v / Math.Sqrt(l) : defaultvalue; }
        public static bool any(bool4 v) => v.x || v.y || v.z || v.w;
        public static bool all(bool4 v) => v.x && v.y && v.z && v.w;
        public static bool any(float4 v) => v.x != 0 || v.y != 0 || v.z != 0 || v.w != 0;
        public static bool all(float4 v) => v.x != 0 && v.y != 0 && v.z != 0 && v.w != 0;
        public static bool any(int4 v) => v.x != 0 || v.y != 0 || v.z != 0 || v.w != 0;
        public static bool all(int4 v) => v.x != 0 && v.y != 0 && v.z != 0 && v.w != 0;
        public static bool any(double4 v) => v.x != 0 || v.y != 0 || v.z != 0 || v.w != 0;
        public static bool all(double4 v) => v.x != 0 && v.y != 0 && v.z != 0 && v.w != 0;
        public static bool4 isnan(float4 v) => new bool4(float.IsNaN(v.x), float.IsNaN(v.y), float.IsNaN(v.z), float.IsNaN(v.w));
        public static bool4 isinf(float4 v) => new bool4(float.IsInfinity(v.x), float.IsInfinity(v.y), float.IsInfinity(v.z), float.IsInfinity(v.w));
        public static bool4 isfinite(float4 v) => new bool4(!float.IsNaN(v.x) && !float.IsInfinity(v.x), !float.IsNaN(v.y) && !float.IsInfinity(v.y), !float.IsNaN(v.z) && !float.IsInfinity(v.z), !float.IsNaN(v.w) && !float.IsInfinity(v.w));
        public static bool4 isnan(double4 v) => new bool4(double.IsNaN(v.x), double.IsNaN(v.y), double.IsNaN(v.z), double.IsNaN(v.w));
        public static bool4 isinf(double4 v) => new bool4(double.IsInfinity(v.x), double.IsInfinity(v.y), double.IsInfinity(v.z), double.IsInfinity(v.w));
        public static bool4 isfinite(double4 v) => new bool4(!double.IsNaN(v.x) && !double.IsInfinity(v.x), !double.IsNaN(v.y) && !double.IsInfinity(v.y), !double.IsNaN(v.z) && !double.IsInfinity(v.z), !double.IsNaN(v.w) && !double.IsInfinity(v.w));
        public static float dot(float4 a, float4 b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        public static float csum(float4 a) => a.x + a.y + a.z + a.w;
        public static float cmin(float4 a) => min(min(min(a.x, a.y), a.z), a.w);
        public static float cmax(float4 a) => max(max(max(a.x, a.y), a.z), a.w);
        public static double dot(double4 a, double4 b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        public static double csum(double4 a) => a.x + a.y + a.z + a.w;
        public static double cmin(double4 a) => min(min(min(a.x, a.y), a.z), a.w);
        public static double cmax(double4 a) => max(max(max(a.x, a.y), a.z), a.w);
        public static int dot(int4 a, int4 b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        public static int csum(int4 a) => a.x + a.y + a.z + a.w;
        public static int cmin(int4 a) => min(min(min(a.x, a.y), a.z), a.w);
        public static int cmax(int4 a) => max(max(max(a.x, a.y), a.z), a.w);
        public static float lengthsq(float4 v) => dot(v, v);
        public static float length(float4 v) => (float)Math.Sqrt(dot(v, v));
        public static float distancesq(float4 a, float4 b) => lengthsq(b - a);
        public static float distance(float4 a, float4 b) => length(b - a);
        public static float4 normalize(float4 v) => v / length(v);
        public static float4 normalizesafe(float4 v, float4 defaultvalue = default) { var l = dot(v, v); return l > 1.175494351e-38 ? v / (float)Math.Sqrt(l) : defaultvalue; }
        public static double lengthsq(double4 v) => dot(v, v);
        public static double length(double4 v) => Math.Sqrt(dot(v, v));
        public static double distancesq(double4 a, double4 b) => lengthsq(b - a);
        public static double distance(double4 a, double4 b) => length(b - a);
        public static double4 normalize(double4 v) => v / length(v);
        public static double4 normalizesafe(double4 v, double4 defaultvalue = default) { var l = dot(v, v); return l > 1.175494351e-38 ? v / Math.Sqrt(l) : defaultvalue; }
        /// <summary>
        /// Returns 1 or 0 as a float, unlike Unity's isnan for a float, which returns a bool.
        /// </summary>
        public static float isnan(float v) => float.IsNaN(v) ? 1 : 0;
        public static float lengthsq(float v) => v * v;
        public static float length(float v) => Math.Abs(v);
        public static float distance(float a, float b) => Math.Abs(b - a);
        public static float dot(float a, float b) => a * b;
        public static float3 cross(float3 a, float3 b) => new float3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static double3 cross(double3 a, double3 b) => new double3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static int3 cross(int3 a, int3 b) => new int3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float3 reflect(float3 i, float3 n) => i - 2f * n * dot(i, n);
        public static float3 project(float3 a, float3 ontoB) => dot(a, ontoB) / dot(ontoB, ontoB) * ontoB;
        public static float3 up() => new float3(0f, 1f, 0f);
        public static float3 down() => new float3(0f, -1f, 0f);
        public static float3 forward() => new float3(0f, 0f, 1f);
        public static float3 back() => new float3(0f, 0f, -1f);
        public static float3 right() => new float3(1f, 0f, 0f);
        public static float3 left() => new float3(-1f, 0f, 0f);
        public static void sincos(float x, out float s, out float c) { s = (float)Math.Sin(x); c = (float)Math.Cos(x); }
        /// <summary>
        /// Uses a floating logarithm instead of counting leading zeros, so it can differ from Unity
        /// at the edges: for zero the logarithm is negative infinity, and its cast to int is not
        /// the -1 Unity returns; for negative input the logarithm is NaN, where Unity gives 31.
        /// </summary>
        public static int floorlog2(int x) => (int)Math.Floor(Math.Log(x, 2));
        public static int ceilpow2(int x) { x -= 1; x |= x >> 1; x |= x >> 2; x |= x >> 4; x |= x >> 8; x |= x >> 16; return x + 1; }
        public static int countbits(int x) { int c = 0; uint u = (uint)x; while (u != 0) { c += (int)(u & 1); u >>= 1; } return c; }
        public static int asint(float x) => BitConverter.SingleToInt32Bits(x);
        public static uint asuint(float x) => (uint)BitConverter.SingleToInt32Bits(x);
        public static float asfloat(int x) => BitConverter.Int32BitsToSingle(x);
        public static float asfloat(uint x) => BitConverter.Int32BitsToSingle((int)x);
        public static uint hash(int2 v) => (uint)(v.x * 0x6E624EB7 + v.y * 0x7383ED49) + 0xDD49C23Bu;
        public static uint hash(int3 v) => (uint)(v.x * 0x43EBD4CF + v.y * 0x2A6B57A5 + v.z * 0x65F7F8E5) + 0x2CB4F5A7u;
        public static uint hash(float3 v) => hash(new int3(asint(v.x), asint(v.y), asint(v.z)));
        public static uint hash(float2 v) => hash(new int2(asint(v.x), asint(v.y)));
        public static float3 mul(float3x3 a, float3 b) => a.c0 * b.x + a.c1 * b.y + a.c2 * b.z;
        public static float3 mul(float3x4 a, float4 b) => a.c0 * b.x + a.c1 * b.y + a.c2 * b.z + a.c3 * b.w;
        public static float4 mul(float4x4 a, float4 b) => a.c0 * b.x + a.c1 * b.y + a.c2 * b.z + a.c3 * b.w;
        public static float4 mul(float4x3 a, float3 b) => a.c0 * b.x + a.c1 * b.y + a.c2 * b.z;
        public static float2 mul(float2x2 a, float2 b) => a.c0 * b.x + a.c1 * b.y;
        public static float3x3 mul(float3x3 a, float3x3 b) => new float3x3(mul(a, b.c0), mul(a, b.c1), mul(a, b.c2));
        public static float4x4 mul(float4x4 a, float4x4 b) => new float4x4(mul(a, b.c0), mul(a, b.c1), mul(a, b.c2), mul(a, b.c3));
        public static float mul(float a, float b) => a * b;
        public static float dot(quaternion a, quaternion b) => dot(a.value, b.value);
        public static quaternion mul(quaternion a, quaternion b)
        {
            float4 p = a.value, q = b.value;
            return new quaternion(
                p.w * q.x + p.x * q.w + p.y * q.z - p.z * q.y,
                p.w * q.y - p.x * q.z + p.y * q.w + p.z * q.x,
                p.w * q.z + p.x * q.y - p.y * q.x + p.z * q.w,
                p.w * q.w - p.x * q.x - p.y * q.y - p.z * q.z);
        }

        public static float3 mul(quaternion q, float3 v)
        {
            float3 u = q.value.xyz;
            float3 t = 2f * cross(u, v);
            return v + q.value.w * t + cross(u, t);
        }

        public static float3 rotate(quaternion q, float3 v) => mul(q, v);
        public static float3 rotate(float4x4 a, float3 b) => (a.c0 * b.x + a.c1 * b.y + a.c2 * b.z).xyz;
        public static float3 transform(float4x4 a, float3 b) => (a.c0 * b.x + a.c1 * b.y + a.c2 * b.z + a.c3).xyz;
        public static quaternion conjugate(quaternion q) => new quaternion(-q.value.x, -q.value.y, -q.value.z, q.value.w);
        public static quaternion inverse(quaternion q) { var d = dot(q.value, q.value); var c = conjugate(q).value; return new quaternion(c / d); }
        public static quaternion normalize(quaternion q) => new quaternion(normalize(q.value));
        public static quaternion normalizesafe(quaternion q) { var l = dot(q.value, q.value); return l > 1.175494351e-38f ? new quaternion(q.value / (float)Math.Sqrt(l)) : Mathematics.quaternion.identity; }
        public static quaternion nlerp(quaternion q1, quaternion q2, float t) { var d = dot(q1.value, q2.value); if (d < 0f) q2.value = -q2.value; return normalize(new quaternion(lerp(q1.value, q2.value, t))); }

        public static quaternion slerp(quaternion q1, quaternion q2, float t)
        {
            float d = dot(q1.value, q2.value);
            if (d < 0f)
            {
                d = -d;
                q2.value = -q2.value;
            }
            if (d < 0.9995f)
            {
                float angle = (float)Math.Acos(d);
                float w1 = (float)Math.Sin((1f - t) * angle), w2 = (float)Math.Sin(t * angle);
                float inv = 1f / (float)Math.Sin(angle);
                return new quaternion(q1.value * (w1 * inv) + q2.value * (w2 * inv));
            }
            return nlerp(q1, q2, t);
        }

        public static float angle(quaternion q1, quaternion q2) { float d = Math.Min(Math.Abs(dot(q1.value, q2.value)), 1f); return 2f * (float)Math.Acos(d); }
        public static float3 forward(quaternion q) => mul(q, new float3(0f, 0f, 1f));
        public static float3 up(quaternion q) => mul(q, new float3(0f, 1f, 0f));
        public static float3 right(quaternion q) => mul(q, new float3(1f, 0f, 0f));

        public static float3x3 transpose(float3x3 m) => new float3x3(new float3(m.c0.x, m.c1.x, m.c2.x), new float3(m.c0.y, m.c1.y, m.c2.y), new float3(m.c0.z, m.c1.z, m.c2.z));
        public static float4x4 transpose(float4x4 m) => new float4x4(new float4(m.c0.x, m.c1.x, m.c2.x, m.c3.x), new float4(m.c0.y, m.c1.y, m.c2.y, m.c3.y), new float4(m.c0.z, m.c1.z, m.c2.z, m.c3.z), new float4(m.c0.w, m.c1.w, m.c2.w, m.c3.w));
        public static float determinant(float3x3 m) => dot(m.c0, cross(m.c1, m.c2));

        public static float3x3 inverse(float3x3 m)
        {
            float3 r0 = cross(m.c1, m.c2), r1 = cross(m.c2, m.c0), r2 = cross(m.c0, m.c1);
            float det = dot(m.c0, r0);
            return transpose(new float3x3(r0, r1, r2)) * (1f / det);
        }

        public static float4x4 inverse(float4x4 m) => (float4x4)((UnityEngine.Matrix4x4)m).inverse;
        /// <summary>
        /// Computes a full inverse, while Unity's fastinverse assumes a matrix of rotation plus
        /// translation, so the two differ for matrices with scale or shear.
        /// </summary>
        public static float4x4 fastinverse(float4x4 m) => inverse(m);

    }

    /// <summary>Noise functions: value-based gradient noise, deterministic.</summary>
    public static class noise
    {
        /// <summary>
        /// Sine-based hash of a lattice point that gives a value in [0, 1); Unity's noise uses its
        /// own gradient hashing, so outputs do not match Unity's.
        /// </summary>
        private static float Hash(float3 p) => math.frac((float)Math.Sin(math.dot(p, new float3(12.9898f, 78.233f, 37.719f))) * 43758.5453f);

        /// <summary>
        /// Value noise: the eight corner hashes of the unit cell are blended with a smoothstep
        /// weight on each axis, and the blend is mapped from [0, 1) to [-1, 1). Unity's cnoise is
        /// gradient (Perlin) noise, so the pattern and the values differ.
        /// </summary>
        public static float cnoise(float3 p)
        {
            float3 i = math.floor(p), f = math.frac(p);
            float3 u = f * f * (3f - 2f * f);
            float n000 = Hash(i), n100 = Hash(i + new float3(1, 0, 0)), n010 = Hash(i + new float3(0, 1, 0)), n110 = Hash(i + new float3(1, 1, 0));
            float n001 = Hash(i + new float3(0, 0, 1)), n101 = Hash(i + new float3(1, 0, 1)), n011 = Hash(i + new float3(0, 1, 1)), n111 = Hash(i + new float3(1, 1, 1));
            float x0 = math.lerp(math.lerp(n000, n100, u.x), math.lerp(n010, n110, u.x), u.y);
            float x1 = math.lerp(math.lerp(n001, n101, u.x), math.lerp(n011, n111, u.x), u.y);
            return math.lerp(x0, x1, u.z) * 2f - 1f;
        }

        public static float cnoise(float2 p) => cnoise(new float3(p, 0f));
        /// <summary>
        /// Unity's snoise is simplex noise, but here it is the same value noise as cnoise, so
        /// snoise and cnoise give equal results for the same point.
        /// </summary>
        public static float snoise(float3 p) => cnoise(p);
        public static float snoise(float2 p) => cnoise(new float3(p, 0f));
        /// <summary>
        /// Folds w into all three coordinates by adding it, so points whose xyz plus w match give
        /// the same value; Unity's 4D simplex noise keeps w as its own axis.
        /// </summary>
        public static float snoise(float4 p) => cnoise(p.xyz + p.w);
    }

}
