// Stand-in for Unity.Mathematics: vector, matrix and quaternion types with real component-wise math, conversions to and from the engine's types, and the math functions the code calls.
using System;
using System.Runtime.CompilerServices;

namespace Unity.Mathematics
{
    /// <summary>2 bool components.</summary>
    [Serializable]
    public struct bool2 : IEquatable<bool2>
    {
        public bool x, y;
        public bool2(bool x, bool y) { this.x = x; this.y = y; }
        public bool2(bool v) { x = v; y = v; }
        public static readonly bool2 zero = default;
        public static implicit operator bool2(bool v) => new bool2(v);
        public static bool2 operator &(bool2 a, bool2 b) => new bool2(a.x & b.x, a.y & b.y);
        public static bool2 operator |(bool2 a, bool2 b) => new bool2(a.x | b.x, a.y | b.y);
        public static bool2 operator ^(bool2 a, bool2 b) => new bool2(a.x ^ b.x, a.y ^ b.y);
        public static bool2 operator !(bool2 a) => new bool2(!a.x, !a.y);
        public static bool2 operator ==(bool2 a, bool2 b) => new bool2(a.x == b.x, a.y == b.y);
        public static bool2 operator !=(bool2 a, bool2 b) => new bool2(a.x != b.x, a.y != b.y);
        public bool Equals(bool2 o) => x.Equals(o.x) && y.Equals(o.y);
        public override bool Equals(object o) => o is bool2 v && Equals(v);
        /// <summary>
        /// Hashes the components with fixed multipliers and XOR, so values differ from
        /// Unity.Mathematics, which hashes through math.hash.
        /// </summary>
        public override int GetHashCode() => (x.GetHashCode() * 17) ^ (y.GetHashCode() * 48);
        public override string ToString() => $"bool2("+x + ", " + y+")";
        /// <summary>
        /// An index other than 0 or 1 always throws IndexOutOfRangeException here;
        /// Unity.Mathematics throws ArgumentException, and only when collection checks are enabled.
        /// </summary>
        public bool this[int i] { get { switch (i) { case 0: return x; case 1: return y; default: throw new IndexOutOfRangeException(); } } set { switch (i) { case 0: x = value; break; case 1: y = value; break; default: throw new IndexOutOfRangeException(); } } }
        public bool2 yx => new bool2(y, x);
        public bool2 xx => new bool2(x, x);
        public bool2 yy => new bool2(y, y);

    }

    /// <summary>2 int components.</summary>
    [Serializable]
    public struct int2 : IEquatable<int2>
    {
        public int x, y;
        public int2(int x, int y) { this.x = x; this.y = y; }
        public int2(int v) { x = v; y = v; }
        public static readonly int2 zero = default;
        public static int2 one => new int2(1);
        public static implicit operator int2(int v) => new int2(v);
        public static implicit operator UnityEngine.Vector2Int(int2 v) => new UnityEngine.Vector2Int(v.x, v.y);
        public static implicit operator int2(UnityEngine.Vector2Int v) => new int2(v.x, v.y);
        public static explicit operator int2(float2 v) => new int2((int)v.x, (int)v.y);
        public static explicit operator int2(uint2 v) => new int2((int)v.x, (int)v.y);
        public static int2 operator +(int2 a, int2 b) => new int2(a.x + b.x, a.y + b.y);
        public static int2 operator +(int2 a, int b) => new int2(a.x + b, a.y + b);
        public static int2 operator +(int a, int2 b) => new int2(a + b.x, a + b.y);
        public static int2 operator -(int2 a, int2 b) => new int2(a.x - b.x, a.y - b.y);
        public static int2 operator -(int2 a, int b) => new int2(a.x - b, a.y - b);
        public static int2 operator -(int a, int2 b) => new int2(a - b.x, a - b.y);
        public static int2 operator *(int2 a, int2 b) => new int2(a.x * b.x, a.y * b.y);
        public static int2 operator *(int2 a, int b) => new int2(a.x * b, a.y * b);
        public static int2 operator *(int a, int2 b) => new int2(a * b.x, a * b.y);
        public static int2 operator /(int2 a, int2 b) => new int2(a.x / b.x, a.y / b.y);
        public static int2 operator /(int2 a, int b) => new int2(a.x / b, a.y / b);
        public static int2 operator /(int a, int2 b) => new int2(a / b.x, a / b.y);
        public static int2 operator %(int2 a, int2 b) => new int2(a.x % b.x, a.y % b.y);
        public static int2 operator %(int2 a, int b) => new int2(a.x % b, a.y % b);
        public static int2 operator %(int a, int2 b) => new int2(a % b.x, a % b.y);
        public static int2 operator -(int2 a) => new int2(-a.x, -a.y);
        public static int2 operator ++(int2 a) => a + 1;
        public static int2 operator --(int2 a) => a - 1;
        public static bool2 operator <(int2 a, int2 b) => new bool2(a.x < b.x, a.y < b.y);
        public static bool2 operator >(int2 a, int2 b) => new bool2(a.x > b.x, a.y > b.y);
        public static bool2 operator <=(int2 a, int2 b) => new bool2(a.x <= b.x, a.y <= b.y);
        public static bool2 operator >=(int2 a, int2 b) => new bool2(a.x >= b.x, a.y >= b.y);
        public static bool2 operator ==(int2 a, int2 b) => new bool2(a.x == b.x, a.y == b.y);
        public static bool2 operator !=(int2 a, int2 b) => new bool2(a.x != b.x, a.y != b.y);
        public bool Equals(int2 o) => x.Equals(o.x) && y.Equals(o.y);
        public override bool Equals(object o) => o is int2 v && Equals(v);
        /// <summary>
        /// Hashes with fixed multipliers and XOR, so hash values differ from Unity.Mathematics,
        /// which uses math.hash.
        /// </summary>
        public override int GetHashCode() => (x.GetHashCode() * 17) ^ (y.GetHashCode() * 48);
        public override string ToString() => $"int2("+x + ", " + y+")";
        /// <summary>
        /// An index outside 0..1 always throws IndexOutOfRangeException here, unlike
        /// Unity.Mathematics, which throws ArgumentException only when collection checks are
        /// enabled.
        /// </summary>
        public int this[int i] { get { switch (i) { case 0: return x; case 1: return y; default: throw new IndexOutOfRangeException(); } } set { switch (i) { case 0: x = value; break; case 1: y = value; break; default: throw new IndexOutOfRangeException(); } } }
        public int2 yx => new int2(y, x);
        public int2 xx => new int2(x, x);
        public int2 yy => new int2(y, y);

    }

    /// <summary>2 uint components.</summary>
    [Serializable]
    public struct uint2 : IEquatable<uint2>
    {
        public uint x, y;
        public uint2(uint x, uint y) { this.x = x; this.y = y; }
        public uint2(uint v) { x = v; y = v; }
        public static readonly uint2 zero = default;
        public static uint2 one => new uint2(1u);
        public static implicit operator uint2(uint v) => new uint2(v);
        public static explicit operator uint2(int2 v) => new uint2((uint)v.x, (uint)v.y);
        public static uint2 operator +(uint2 a, uint2 b) => new uint2(a.x + b.x, a.y + b.y);
        public static uint2 operator +(uint2 a, uint b) => new uint2(a.x + b, a.y + b);
        public static uint2 operator +(uint a, uint2 b) => new uint2(a + b.x, a + b.y);
        public static uint2 operator -(uint2 a, uint2 b) => new uint2(a.x - b.x, a.y - b.y);
        public static uint2 operator -(uint2 a, uint b) => new uint2(a.x - b, a.y - b);
        public static uint2 operator -(uint a, uint2 b) => new uint2(a - b.x, a - b.y);
        public static uint2 operator *(uint2 a, uint2 b) => new uint2(a.x * b.x, a.y * b.y);
        public static uint2 operator *(uint2 a, uint b) => new uint2(a.x * b, a.y * b);
        public static uint2 operator *(uint a, uint2 b) => new uint2(a * b.x, a * b.y);
        public static uint2 operator /(uint2 a, uint2 b) => new uint2(a.x / b.x, a.y / b.y);
        public static uint2 operator /(uint2 a, uint b) => new uint2(a.x / b, a.y / b);
        public static uint2 operator /(uint a, uint2 b) => new uint2(a / b.x, a / b.y);
        public static uint2 operator %(uint2 a, uint2 b) => new uint2(a.x % b.x, a.y % b.y);
        public static uint2 operator %(uint2 a, uint b) => new uint2(a.x % b, a.y % b);
        public static uint2 operator %(uint a, uint2 b) => new uint2(a % b.x, a % b.y);
        public static uint2 operator ++(uint2 a) => a + 1u;
        public static uint2 operator --(uint2 a) => a - 1u;
        public static bool2 operator <(uint2 a, uint2 b) => new bool2(a.x < b.x, a.y < b.y);
        public static bool2 operator >(uint2 a, uint2 b) => new bool2(a.x > b.x, a.y > b.y);
        public static bool2 operator <=(uint2 a, uint2 b) => new bool2(a.x <= b.x, a.y <= b.y);
        public static bool2 operator >=(uint2 a, uint2 b) => new bool2(a.x >= b.x, a.y >= b.y);
        public static bool2 operator ==(uint2 a, uint2 b) => new bool2(a.x == b.x, a.y == b.y);
        public static bool2 operator !=(uint2 a, uint2 b) => new bool2(a.x != b.x, a.y != b.y);
        public bool Equals(uint2 o) => x.Equals(o.x) && y.Equals(o.y);
        public override bool Equals(object o) => o is uint2 v && Equals(v);
        /// <summary>
        /// Hashes with fixed multipliers and XOR, so hash values differ from Unity.Mathematics,
        /// which uses math.hash.
        /// </summary>
        public override int GetHashCode() => (x.GetHashCode() * 17) ^ (y.GetHashCode() * 48);
        public override string ToString() => $"uint2("+x + ", " + y+")";
        /// <summary>
        /// An index outside 0..1 always throws IndexOutOfRangeException here, unlike
        /// Unity.Mathematics, which throws ArgumentException only when collection checks are
        /// enabled.
        /// </summary>
        public uint this[int i] { get { switch (i) { case 0: return x; case 1: return y; default: throw new IndexOutOfRangeException(); } } set { switch (i) { case 0: x = value; break; case 1: y = value; break; default: throw new IndexOutOfRangeException(); } } }
        public uint2 yx => new uint2(y, x);
        public uint2 xx => new uint2(x, x);
        public uint2 yy => new uint2(y, y);

    }

    /// <summary>2 float components.</summary>
    [Serializable]
    public struct float2 : IEquatable<float2>
    {
        public float x, y;
        public float2(float x, float y) { this.x = x; this.y = y; }
        public float2(float v) { x = v; y = v; }
        public static readonly float2 zero = default;
        public static float2 one => new float2(1f);
        public static implicit operator float2(float v) => new float2(v);
        public static implicit operator UnityEngine.Vector2(float2 v) => new UnityEngine.Vector2(v.x, v.y);
        public static implicit operator float2(UnityEngine.Vector2 v) => new float2(v.x, v.y);
        public static implicit operator float2(int2 v) => new float2(v.x, v.y);
        public static implicit operator float2(uint2 v) => new float2(v.x, v.y);
        public static explicit operator float2(double2 v) => new float2((float)v.x, (float)v.y);
        public static implicit operator float2(half v) => new float2((float)v);
        public static float2 operator +(float2 a, float2 b) => new float2(a.x + b.x, a.y + b.y);
        public static float2 operator +(float2 a, float b) => new float2(a.x + b, a.y + b);
        public static float2 operator +(float a, float2 b) => new float2(a + b.x, a + b.y);
        public static float2 operator -(float2 a, float2 b) => new float2(a.x - b.x, a.y - b.y);
        public static float2 operator -(float2 a, float b) => new float2(a.x - b, a.y - b);
        public static float2 operator -(float a, float2 b) => new float2(a - b.x, a - b.y);
        public static float2 operator *(float2 a, float2 b) => new float2(a.x * b.x, a.y * b.y);
        public static float2 operator *(float2 a, float b) => new float2(a.x * b, a.y * b);
        public static float2 operator *(float a, float2 b) => new float2(a * b.x, a * b.y);
        public static float2 operator /(float2 a, float2 b) => new float2(a.x / b.x, a.y / b.y);
        public static float2 operator /(float2 a, float b) => new float2(a.x / b, a.y / b);
        public static float2 operator /(float a, float2 b) => new float2(a / b.x, a / b.y);
        public static float2 operator %(float2 a, float2 b) => new float2(a.x % b.x, a.y % b.y);
        public static float2 operator %(float2 a, float b) => new float2(a.x % b, a.y % b);
        public static float2 operator %(float a, float2 b) => new float2(a % b.x, a % b.y);
        public static float2 operator -(float2 a) => new float2(-a.x, -a.y);
        public static float2 operator ++(float2 a) => a + 1f;
        public static float2 operator --(float2 a) => a - 1f;
        public static bool2 operator <(float2 a, float2 b) => new bool2(a.x < b.x, a.y < b.y);
        public static bool2 operator >(float2 a, float2 b) => new bool2(a.x > b.x, a.y > b.y);
        public static bool2 operator <=(float2 a, float2 b) => new bool2(a.x <= b.x, a.y <= b.y);
        public static bool2 operator >=(float2 a, float2 b) => new bool2(a.x >= b.x, a.y >= b.y);
        public static bool2 operator ==(float2 a, float2 b) => new bool2(a.x == b.x, a.y == b.y);
        public static bool2 operator !=(float2 a, float2 b) => new bool2(a.x != b.x, a.y != b.y);
        /// <summary>
        /// Compares each component with float.Equals, so NaN components count as equal here, unlike
        /// Unity.Mathematics, which compares with == and treats NaN as unequal.
        /// </summary>
        public bool Equals(float2 o) => x.Equals(o.x) && y.Equals(o.y);
        public override bool Equals(object o) => o is float2 v && Equals(v);
        /// <summary>
        /// Hashes with fixed multipliers and XOR, so hash values differ from Unity.Mathematics,
        /// which uses math.hash.
        /// </summary>
        public override int GetHashCode() => (x.GetHashCode() * 17) ^ (y.GetHashCode() * 48);
        /// <summary>
        /// Prints the components without the f suffix that Unity.Mathematics writes after each
        /// float.
        /// </summary>
        public override string ToString() => $"float2("+x + ", " + y+")";
        /// <summary>
        /// An index outside 0..1 always throws IndexOutOfRangeException here, unlike
        /// Unity.Mathematics, which throws ArgumentException only when collection checks are
        /// enabled.
        /// </summary>
        public float this[int i] { get { switch (i) { case 0: return x; case 1: return y; default: throw new IndexOutOfRangeException(); } } set { switch (i) { case 0: x = value; break; case 1: y = value; break; default: throw new IndexOutOfRangeException(); } } }
        public float2 yx => new float2(y, x);
        public float2 xx => new float2(x, x);
        public float2 yy => new float2(y, y);

    }

    /// <summary>2 double components.</summary>
    [Serializable]
    public struct double2 : IEquatable<double2>
    {
        public double x, y;
        public double2(double x, double y) { this.x = x; this.y = y; }
        public double2(double v) { x = v; y = v; }
        public static readonly double2 zero = default;
        public static double2 one => new double2(1.0);
        public static implicit operator double2(double v) => new double2(v);
        public static implicit operator double2(float2 v) => new double2(v.x, v.y);
        public static implicit operator double2(int2 v) => new double2(v.x, v.y);
        public static explicit operator UnityEngine.Vector2(double2 v) => new UnityEngine.Vector2((float)v.x, (float)v.y);
        public static implicit operator double2(UnityEngine.Vector2 v) => new double2(v.x, v.y);
        public static double2 operator +(double2 a, double2 b) => new double2(a.x + b.x, a.y + b.y);
        public static double2 operator +(double2 a, double b) => new double2(a.x + b, a.y + b);
        public static double2 operator +(double a, double2 b) => new double2(a + b.x, a + b.y);
        public static double2 operator -(double2 a, double2 b) => new double2(a.x - b.x, a.y - b.y);
        public static double2 operator -(double2 a, double b) => new double2(a.x - b, a.y - b);
        public static double2 operator -(double a, double2 b) => new double2(a - b.x, a - b.y);
        public static double2 operator *(double2 a, double2 b) => new double2(a.x * b.x, a.y * b.y);
        public static double2 operator *(double2 a, double b) => new double2(a.x * b, a.y * b);
        public static double2 operator *(double a, double2 b) => new double2(a * b.x, a * b.y);
        public static double2 operator /(double2 a, double2 b) => new double2(a.x / b.x, a.y / b.y);
        public static double2 operator /(double2 a, double b) => new double2(a.x / b, a.y / b);
        public static double2 operator /(double a, double2 b) => new double2(a / b.x, a / b.y);
        public static double2 operator %(double2 a, double2 b) => new double2(a.x % b.x, a.y % b.y);
        public static double2 operator %(double2 a, double b) => new double2(a.x % b, a.y % b);
        public static double2 operator %(double a, double2 b) => new double2(a % b.x, a % b.y);
        public static double2 operator -(double2 a) => new double2(-a.x, -a.y);
        public static double2 operator ++(double2 a) => a + 1.0;
        public static double2 operator --(double2 a) => a - 1.0;
        public static bool2 operator <(double2 a, double2 b) => new bool2(a.x < b.x, a.y < b.y);
        public static bool2 operator >(double2 a, double2 b) => new bool2(a.x > b.x, a.y > b.y);
        public static bool2 operator <=(double2 a, double2 b) => new bool2(a.x <= b.x, a.y <= b.y);
        public static bool2 operator >=(double2 a, double2 b) => new bool2(a.x >= b.x, a.y >= b.y);
        public static bool2 operator ==(double2 a, double2 b) => new bool2(a.x == b.x, a.y == b.y);
        public static bool2 operator !=(double2 a, double2 b) => new bool2(a.x != b.x, a.y != b.y);
        /// <summary>
        /// Compares each component with double.Equals, so NaN components count as equal here,
        /// unlike Unity.Mathematics, which compares with == and treats NaN as unequal.
        /// </summary>
        public bool Equals(double2 o) => x.Equals(o.x) && y.Equals(o.y);
        public override bool Equals(object o) => o is double2 v && Equals(v);
        /// <summary>
        /// Hashes with fixed multipliers and XOR, so hash values differ from Unity.Mathematics,
        /// which uses math.hash.
        /// </summary>
        public override int GetHashCode() => (x.GetHashCode() * 17) ^ (y.GetHashCode() * 48);
        public override string ToString() => $"double2("+x + ", " + y+")";
        /// <summary>
        /// An index outside 0..1 always throws IndexOutOfRangeException here, unlike
        /// Unity.Mathematics, which throws ArgumentException only when collection checks are
        /// enabled.
        /// </summary>
        public double this[int i] { get { switch (i) { case 0: return x; case 1: return y; default: throw new IndexOutOfRangeException(); } } set { switch (i) { case 0: x = value; break; case 1: y = value; break; default: throw new IndexOutOfRangeException(); } } }
        public double2 yx => new double2(y, x);
        public double2 xx => new double2(x, x);
        public double2 yy => new double2(y, y);

    }

    /// <summary>3 bool components.</summary>
    [Serializable]
    public struct bool3 : IEquatable<bool3>
    {
        public bool x, y, z;
        public bool3(bool x, bool y, bool z) { this.x = x; this.y = y; this.z = z; }
        public bool3(bool v) { x = v; y = v; z = v; }
        public bool3(bool2 xy, bool z) { x = xy.x; y = xy.y; this.z = z; }
        public static readonly bool3 zero = default;
        public static implicit operator bool3(bool v) => new bool3(v);
        public static bool3 operator &(bool3 a, bool3 b) => new bool3(a.x & b.x, a.y & b.y, a.z & b.z);
        public static bool3 operator |(bool3 a, bool3 b) => new bool3(a.x | b.x, a.y | b.y, a.z | b.z);
        public static bool3 operator ^(bool3 a, bool3 b) => new bool3(a.x ^ b.x, a.y ^ b.y, a.z ^ b.z);
        public static bool3 operator !(bool3 a) => new bool3(!a.x, !a.y, !a.z);
        public static bool3 operator ==(bool3 a, bool3 b) => new bool3(a.x == b.x, a.y == b.y, a.z == b.z);
        public static bool3 operator !=(bool3 a, bool3 b) => new bool3(a.x != b.x, a.y != b.y, a.z != b.z);
        public bool Equals(bool3 o) => x.Equals(o.x) && y.Equals(o.y) && z.Equals(o.z);
        public override bool Equals(object o) => o is bool3 v && Equals(v);
        /// <summary>
        /// Hashes with fixed multipliers and XOR, so hash values differ from Unity.Mathematics,
        /// which uses math.hash.
        /// </summary>
        public override int GetHashCode() => (x.GetHashCode() * 17) ^ (y.GetHashCode() * 48) ^ (z.GetHashCode() * 79);
        public override string ToString() => $"bool3("+x + ", " + y + ", " + z+")";
        /// <summary>
        /// An index outside 0..2 always throws IndexOutOfRangeException here, unlike
        /// Unity.Mathematics, which throws ArgumentException only when collection checks are
        /// enabled.
        /// </summary>
        public bool this[int i] { get { switch (i) { case 0: return x; case 1: return y; case 2: return z; default: throw new IndexOutOfRangeException(); } } set { switch (i) { case 0: x = value; break; case 1: y = value; break; case 2: z = value; break; default: throw new IndexOutOfRangeException(); } } }
        public bool2 xy { get => new bool2(x, y); set { x = value.x; y = value.y; } }
        public bool2 xz { get => new bool2(x, z); set { x = value.x; z = value.y; } }
        public bool2 yz { get => new bool2(y, z); set { y = value.x; z = value.y; } }
        public bool2 zx => new bool2(z, x);
        public bool3 zyx => new bool3(z, y, x);
        public bool3 xzy => new bool3(x, z, y);
        public bool3 yzx => new bool3(y, z, x);
        public bool3 zxy => new bool3(z, x, y);
        public bool3 xxx => new bool3(x, x, x);
        public bool3 xyx => new bool3(x, y, x);
        public bool4 xyzx => new bool4(x, y, z, x);

    }

    /// <summary>3 int components.</summary>
    [Serializable]
    public struct int3 : IEquatable<int3>
    {
        public int x, y, z;
        public int3(int x, int y, int z) { this.x = x; this.y = y; this.z = z; }
        public int3(int v) { x = v; y = v; z = v; }
        public int3(int2 xy, int z) { x = xy.x; y = xy.y; this.z = z; }
        public static readonly int3 zero = default;
        public static int3 one => new int3(1);
        public static implicit operator int3(int v) => new int3(v);
        public static implicit operator UnityEngine.Vector3Int(int3 v) => new UnityEngine.Vector3Int(v.x, v.y, v.z);
        public static implicit operator int3(UnityEngine.Vector3Int v) => new int3(v.x, v.y, v.z);
        public static explicit operator int3(float3 v) => new int3((int)v.x, (int)v.y, (int)v.z);
        public static explicit operator int3(uint3 v) => new int3((int)v.x, (int)v.y, (int)v.z);
        public static int3 operator +(int3 a, int3 b) => new int3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static int3 operator +(int3 a, int b) => new int3(a.x + b, a.y + b, a.z + b);
        public static int3 operator +(int a, int3 b) => new int3(a + b.x, a + b.y, a + b.z);
        public static int3 operator -(int3 a, int3 b) => new int3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static int3 operator -(int3 a, int b) => new int3(a.x - b, a.y - b, a.z - b);
        public static int3 operator -(int a, int3 b) => new int3(a - b.x, a - b.y, a - b.z);
        public static int3 operator *(int3 a, int3 b) => new int3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static int3 operator *(int3 a, int b) => new int3(a.x * b, a.y * b, a.z * b);
        public static int3 operator *(int a, int3 b) => new int3(a * b.x, a * b.y, a * b.z);
        public static int3 operator /(int3 a, int3 b) => new int3(a.x / b.x, a.y / b.y, a.z / b.z);
        public static int3 operator /(int3 a, int b) => new int3(a.x / b, a.y / b, a.z / b);
        public static int3 operator /(int a, int3 b) => new int3(a / b.x, a / b.y, a / b.z);
        public static int3 operator %(int3 a, int3 b) => new int3(a.x % b.x, a.y % b.y, a.z % b.z);
        public static int3 operator %(int3 a, int b) => new int3(a.x % b, a.y % b, a.z % b);
        public static int3 operator %(int a, int3 b) => new int3(a % b.x, a % b.y, a % b.z);
        public static int3 operator -(int3 a) => new int3(-a.x, -a.y, -a.z);
        public static int3 operator ++(int3 a) => a + 1;
        public static int3 operator --(int3 a) => a - 1;
        public static bool3 operator <(int3 a, int3 b) => new bool3(a.x < b.x, a.y < b.y, a.z < b.z);
        public static bool3 operator >(int3 a, int3 b) => new bool3(a.x > b.x, a.y > b.y, a.z > b.z);
        public static bool3 operator <=(int3 a, int3 b) => new bool3(a.x <= b.x, a.y <= b.y, a.z <= b.z);
        public static bool3 operator >=(int3 a, int3 b) => new bool3(a.x >= b.x, a.y >= b.y, a.z >= b.z);
        public static bool3 operator ==(int3 a, int3 b) => new bool3(a.x == b.x, a.y == b.y, a.z == b.z);
        public static bool3 operator !=(int3 a, int3 b) => new bool3(a.x != b.x, a.y != b.y, a.z != b.z);
        public bool Equals(int3 o) => x.Equals(o.x) && y.Equals(o.y) && z.Equals(o.z);
        public override bool Equals(object o) => o is int3 v && Equals(v);
        /// <summary>
        /// Hashes with fixed multipliers and XOR, so hash values differ from Unity.Mathematics,
        /// which uses math.hash.
        /// </summary>
        public override int GetHashCode() => (x.GetHashCode() * 17) ^ (y.GetHashCode() * 48) ^ (z.GetHashCode() * 79);
        public override string ToString() => $"int3("+x + ", " + y + ", " + z+")";
        /// <summary>
        /// An index outside 0..2 always throws IndexOutOfRangeException here, unlike
        /// Unity.Mathematics, which throws ArgumentException only when collection checks are
        /// enabled.
        /// </summary>
        public int this[int i] { get { switch (i) { case 0: return x; case 1: return y; case 2: return z; default: throw new IndexOutOfRangeException(); } } set { switch (i) { case 0: x = value; break; case 1: y = value; break; case 2: z = value; break; default: throw new IndexOutOfRangeException(); } } }
        public int2 xy { get => new int2(x, y); set { x = value.x; y = value.y; } }
        public int2 xz { get => new int2(x, z); set { x = value.x; z = value.y; } }
        public int2 yz { get => new int2(y, z); set { y = value.x; z = value.y; } }
        public int2 zx => new int2(z, x);
        public int3 zyx => new int3(z, y, x);
        public int3 xzy => new int3(x, z, y);
        public int3 yzx => new int3(y, z, x);
        public int3 zxy => new int3(z, x, y);
        public int3 xxx => new int3(x, x, x);
        public int3 xyx => new int3(x, y, x);
        public int4 xyzx => new int4(x, y, z, x);

    }

    /// <summary>3 uint components.</summary>
    [Serializable]
    public struct uint3 : IEquatable<uint3>
    {
        public uint x, y, z;
        public uint3(uint x, uint y, uint z) { this.x = x; this.y = y; this.z = z; }
        public uint3(uint v) { x = v; y = v; z = v; }
        public uint3(uint2 xy, uint z) { x = xy.x; y = xy.y; this.z = z; }
        public static readonly uint3 zero = default;
        public static uint3 one => new uint3(1u);
        public static implicit operator uint3(uint v) => new uint3(v);
        public static explicit operator uint3(int3 v) => new uint3((uint)v.x, (uint)v.y, (uint)v.z);
        public static uint3 operator +(uint3 a, uint3 b) => new uint3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static uint3 operator +(uint3 a, uint b) => new uint3(a.x + b, a.y + b, a.z + b);
        public static uint3 operator +(uint a, uint3 b) => new uint3(a + b.x, a + b.y, a + b.z);
        public static uint3 operator -(uint3 a, uint3 b) => new uint3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static uint3 operator -(uint3 a, uint b) => new uint3(a.x - b, a.y - b, a.z - b);
        public static uint3 operator -(uint a, uint3 b) => new uint3(a - b.x, a - b.y, a - b.z);
        public static uint3 operator *(uint3 a, uint3 b) => new uint3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static uint3 operator *(uint3 a, uint b) => new uint3(a.x * b, a.y * b, a.z * b);
        public static uint3 operator *(uint a, uint3 b) => new uint3(a * b.x, a * b.y, a * b.z);
        public static uint3 operator /(uint3 a, uint3 b) => new uint3(a.x / b.x, a.y / b.y, a.z / b.z);
        public static uint3 operator /(uint3 a, uint b) => new uint3(a.x / b, a.y / b, a.z / b);
        public static uint3 operator /(uint a, uint3 b) => new uint3(a / b.x, a / b.y, a / b.z);
        public static uint3 operator %(uint3 a, uint3 b) => new uint3(a.x % b.x, a.y % b.y, a.z % b.z);
        public static uint3 operator %(uint3 a, uint b) => new uint3(a.x % b, a.y % b, a.z % b);
        public static uint3 operator %(uint a, uint3 b) => new uint3(a % b.x, a % b.y, a % b.z);
        public static uint3 operator ++(uint3 a) => a + 1u;
        public static uint3 operator --(uint3 a) => a - 1u;
        public static bool3 operator <(uint3 a, uint3 b) => new bool3(a.x < b.x, a.y < b.y, a.z < b.z);
        public static bool3 operator >(uint3 a, uint3 b) => new bool3(a.x > b.x, a.y > b.y, a.z > b.z);
        public static bool3 operator <=(uint3 a, uint3 b) => new bool3(a.x <= b.x, a.y <= b.y, a.z <= b.z);
        public static bool3 operator >=(uint3 a, uint3 b) => new bool3(a.x >= b.x, a.y >= b.y, a.z >= b.z);
        public static bool3 operator ==(uint3 a, uint3 b) => new bool3(a.x == b.x, a.y == b.y, a.z == b.z);
        public static bool3 operator !=(uint3 a, uint3 b) => new bool3(a.x != b.x, a.y != b.y, a.z != b.z);
        public bool Equals(uint3 o) => x.Equals(o.x) && y.Equals(o.y) && z.Equals(o.z);
        public override bool Equals(object o) => o is uint3 v && Equals(v);
        /// <summary>
        /// Hashes with fixed multipliers and XOR, so hash values differ from Unity.Mathematics,
        /// which uses math.hash.
        /// </summary>
        public override int GetHashCode() => (x.GetHashCode() * 17) ^ (y.GetHashCode() * 48) ^ (z.GetHashCode() * 79);
        public override string ToString() => $"uint3("+x + ", " + y + ", " + z+")";
        /// <summary>
        /// An index outside 0..2 always throws IndexOutOfRangeException here, unlike
        /// Unity.Mathematics, which throws ArgumentException only when collection checks are
        /// enabled.
        /// </summary>
        public uint this[int i] { get { switch (i) { case 0: return x; case 1: return y; case 2: return z; default: throw new IndexOutOfRangeException(); } } set { switch (i) { case 0: x = value; break; case 1: y = value; break; case 2: z = value; break; default: throw new IndexOutOfRangeException(); } } }
        public uint2 xy { get => new uint2(x, y); set { x = value.x; y = value.y; } }
        public uint2 xz { get => new uint2(x, z); set { x = value.x; z = value.y; } }
        public uint2 yz { get => new uint2(y, z); set { y = value.x; z = value.y; } }
        public uint2 zx => new uint2(z, x);
        public uint3 zyx => new uint3(z, y, x);
        public uint3 xzy => new uint3(x, z, y);
        public uint3 yzx => new uint3(y, z, x);
        public uint3 zxy => new uint3(z, x, y);
        public uint3 xxx => new uint3(x, x, x);
        public uint3 xyx => new uint3(x, y, x);
        public uint4 xyzx => new uint4(x, y, z, x);

    }

    /// <summary>3 float components.</summary>
    [Serializable]
    public struct float3 : IEquatable<float3>
    {
        public float x, y, z;
        public float3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float3(float v) { x = v; y = v; z = v; }
        public float3(float2 xy, float z) { x = xy.x; y = xy.y; this.z = z; }
        public static readonly float3 zero = default;
        public static float3 one => new float3(1f);
        public static implicit operator float3(float v) => new float3(v);
        public static implicit operator UnityEngine.Vector3(float3 v) => new UnityEngine.Vector3(v.x, v.y, v.z);
        public static implicit operator float3(UnityEngine.Vector3 v) => new float3(v.x, v.y, v.z);
        public static implicit operator float3(int3 v) => new float3(v.x, v.y, v.z);
        public static implicit operator float3(uint3 v) => new float3(v.x, v.y, v.z);
        public static explicit operator float3(double3 v) => new float3((float)v.x, (float)v.y, (float)v.z);
        public static implicit operator float3(half v) => new float3((float)v);
        public static float3 operator +(float3 a, float3 b) => new float3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static float3 operator +(float3 a, float b) => new float3(a.x + b, a.y + b, a.z + b);
        public static float3 operator +(float a, float3 b) => new float3(a + b.x, a + b.y, a + b.z);
        public static float3 operator -(float3 a, float3 b) => new float3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static float3 operator -(float3 a, float b) => new float3(a.x - b, a.y - b, a.z - b);
        public static float3 operator -(float a, float3 b) => new float3(a - b.x, a - b.y, a - b.z);
        public static float3 operator *(float3 a, float3 b) => new float3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static float3 operator *(float3 a, float b) => new float3(a.x * b, a.y * b, a.z * b);
        public static float3 operator *(float a, float3 b) => new float3(a * b.x, a * b.y, a * b.z);
        public static float3 operator /(float3 a, float3 b) => new float3(a.x / b.x, a.y / b.y, a.z / b.z);
        public static float3 operator /(float3 a, float b) => new float3(a.x / b, a.y / b, a.z / b);
        public static float3 operator /(float a, float3 b) => new float3(a / b.x, a / b.y, a / b.z);
        public static float3 operator %(float3 a, float3 b) => new float3(a.x % b.x, a.y % b.y, a.z % b.z);
        public static float3 operator %(float3 a, float b) => new float3(a.x % b, a.y % b, a.z % b);
        public static float3 operator %(float a, float3 b) => new float3(a % b.x, a % b.y, a % b.z);
        public static float3 operator -(float3 a) => new float3(-a.x, -a.y, -a.z);
        public static float3 operator ++(float3 a) => a + 1f;
        public static float3 operator --(float3 a) => a - 1f;
        public static bool3 operator <(float3 a, float3 b) => new bool3(a.x < b.x, a.y < b.y, a.z < b.z);
        public static bool3 operator >(float3 a, float3 b) => new bool3(a.x > b.x, a.y > b.y, a.z > b.z);
        public static bool3 operator <=(float3 a, float3 b) => new bool3(a.x <= b.x, a.y <= b.y, a.z <= b.z);
        public static bool3 operator >=(float3 a, float3 b) => new bool3(a.x >= b.x, a.y >= b.y, a.z >= b.z);
        public static bool3 operator ==(float3 a, float3 b) => new bool3(a.x == b.x, a.y == b.y, a.z == b.z);
        public static bool3 operator !=(float3 a, float3 b) => new bool3(a.x != b.x, a.y != b.y, a.z != b.z);
        /// <summary>
        /// Compares each component with float.Equals, so NaN components count as equal here, unlike
        /// Unity.Mathematics, which compares with == and treats NaN as unequal.
        /// </summary>
        public bool Equals(float3 o) => x.Equals(o.x) && y.Equals(o.y) && z.Equals(o.z);
        public override bool Equals(object o) => o is float3 v && Equals(v);
        /// <summary>
        /// Hashes with fixed multipliers and XOR, so hash values differ from Unity.Mathematics,
        /// which uses math.hash.
        /// </summary>
        public override int GetHashCode() => (x.GetHashCode() * 17) ^ (y.GetHashCode() * 48) ^ (z.GetHashCode() * 79);
        /// <summary>
        /// Prints the components without the f suffix that Unity.Mathematics writes after each
        /// float.
        /// </summary>
        public override string ToString() => $"float3("+x + ", " + y + ", " + z+")";
        /// <summary>
        /// An index outside 0..2 always throws IndexOutOfRangeException here, unlike
        /// Unity.Mathematics, which throws ArgumentException only when collection checks are
        /// enabled.
        /// </summary>
        public float this[int i] { get { switch (i) { case 0: return x; case 1: return y; case 2: return z; default: throw new IndexOutOfRangeException(); } } set { switch (i) { case 0: x = value; break; case 1: y = value; break; case 2: z = value; break; default: throw new IndexOutOfRangeException(); } } }
        public float2 xy { get => new float2(x, y); set { x = value.x; y = value.y; } }
        public float2 xz { get => new float2(x, z); set { x = value.x; z = value.y; } }
        public float2 yz { get => new float2(y, z); set { y = value.x; z = value.y; } }
        public float2 zx => new float2(z, x);
        public float3 zyx => new float3(z, y, x);
        public float3 xzy => new float3(x, z, y);
        public float3 yzx => new float3(y, z, x);
        public float3 zxy => new float3(z, x, y);
        public float3 xxx => new float3(x, x, x);
        public float3 xyx => new float3(x, y, x);
        public float4 xyzx => new float4(x, y, z, x);

    }

    /// <summary>3 double components.</summary>
    [Serializable]
    public struct double3 : IEquatable<double3>
    {
        public double x, y, z;
        public double3(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public double3(double v) { x = v; y = v; z = v; }
        public double3(double2 xy, double z) { x = xy.x; y = xy.y; this.z = z; }
        public static readonly double3 zero = default;
        public static double3 one => new double3(1.0);
        public static implicit operator double3(double v) => new double3(v);
        public static implicit operator double3(float3 v) => new double3(v.x, v.y, v.z);
        public static implicit operator double3(int3 v) => new double3(v.x, v.y, v.z);
        public static explicit operator UnityEngine.Vector3(double3 v) => new UnityEngine.Vector3((float)v.x, (float)v.y, (float)v.z);
        public static implicit operator double3(UnityEngine.Vector3 v) => new double3(v.x, v.y, v.z);
        public static double3 operator +(double3 a, double3 b) => new double3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static double3 operator +(double3 a, double b) => new double3(a.x + b, a.y + b, a.z + b);
        public static double3 operator +(double a, double3 b) => new double3(a + b.x, a + b.y, a + b.z);
        public static double3 operator -(double3 a, double3 b) => new double3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static double3 operator -(double3 a, double b) => new double3(a.x - b, a.y - b, a.z - b);
        public static double3 operator -(double a, double3 b) => new double3(a - b.x, a - b.y, a - b.z);
        public static double3 operator *(double3 a, double3 b) => new double3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static double3 operator *(double3 a, double b) => new double3(a.x * b, a.y * b, a.z * b);
        public static double3 operator *(double a, double3 b) => new double3(a * b.x, a * b.y, a * b.z);
        public static double3 operator /(double3 a, double3 b) => new double3(a.x / b.x, a.y / b.y, a.z / b.z);
        public static double3 operator /(double3 a, double b) => new double3(a.x / b, a.y / b, a.z / b);
        public static double3 operator /(double a, double3 b) => new double3(a / b.x, a / b.y, a / b.z);
        public static double3 operator %(double3 a, double3 b) => new double3(a.x % b.x, a.y % b.y, a.z % b.z);
        public static double3 operator %(double3 a, double b) => new double3(a.x % b, a.y % b, a.z % b);
        public static double3 operator %(double a, double3 b) => new double3(a % b.x, a % b.y, a % b.z);
        public static double3 operator -(double3 a) => new double3(-a.x, -a.y, -a.z);
        public static double3 operator ++(double3 a) => a + 1.0;
        public static double3 operator --(double3 a) => a - 1.0;
        public static bool3 operator <(double3 a, double3 b) => new bool3(a.x < b.x, a.y < b.y, a.z < b.z);
        public static bool3 operator >(double3 a, double3 b) => new bool3(a.x > b.x, a.y > b.y, a.z > b.z);
        public static bool3 operator <=(double3 a, double3 b) => new bool3(a.x <= b.x, a.y <= b.y, a.z <= b.z);
        public static bool3 operator >=(double3 a, double3 b) => new bool3(a.x >= b.x, a.y >= b.y, a.z >= b.z);
        public static bool3 operator ==(double3 a, double3 b) => new bool3(a.x == b.x, a.y == b.y, a.z == b.z);
        public static bool3 operator !=(double3 a, double3 b) => new bool3(a.x != b.x, a.y != b.y, a.z != b.z);
        /// <summary>
        /// Compares each component with double.Equals, so NaN components count as equal here,
        /// unlike Unity.Mathematics, which compares with == and treats NaN as unequal.
        /// </summary>
        public bool Equals(double3 o) => x.Equals(o.x) && y.Equals(o.y) && z.Equals(o.z);
        public override bool Equals(object o) => o is double3 v && Equals(v);
        /// <summary>
        /// Hashes with fixed multipliers and XOR, so hash values differ from Unity.Mathematics,
        /// which uses math.hash.
        /// </summary>
        public override int GetHashCode() => (x.GetHashCode() * 17) ^ (y.GetHashCode() * 48) ^ (z.GetHashCode() * 79);
        public override string ToString() => $"double3("+x + ", " + y + ", " + z+")";
        /// <summary>
        /// An index outside 0..2 always throws IndexOutOfRangeException here, unlike
        /// Unity.Mathematics, which throws ArgumentException only when collection checks are
        /// enabled.
        /// </summary>
        public double this[int i] { get { switch (i) { case 0: return x; case 1: return y; case 2: return z; default: throw new IndexOutOfRangeException(); } } set { switch (i) { case 0: x = value; break; case 1: y = value; break; case 2: z = value; break; default: throw new IndexOutOfRangeException(); } } }
        public double2 xy { get => new double2(x, y); set { x = value.x; y = value.y; } }
        public double2 xz { get => new double2(x, z); set { x = value.x; z = value.y; } }
        public double2 yz { get => new double2(y, z); set { y = value.x; z = value.y; } }
        public double2 zx => new double2(z, x);
        public double3 zyx => new double3(z, y, x);
        public double3 xzy => new double3(x, z, y);
        public double3 yzx => new double3(y, z, x);
        public double3 zxy => new double3(z, x, y);
        public double3 xxx => new double3(x, x, x);
        public double3 xyx => new double3(x, y, x);
        public double4 xyzx => new double4(x, y, z, x);

    }

    /// <summary>4 bool components.</summary>
    [Serializable]
    public struct bool4 : IEquatable<bool4>
    {
        public bool x, y, z, w;
        public bool4(bool x, bool y, bool z, bool w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public bool4(bool v) { x = v; y = v; z = v; w = v; }
        public bool4(bool3 xyz, bool w) { x = xyz.x; y = xyz.y; z = xyz.z; this.w = w; }
        public bool4(bool2 xy, bool z, bool w) { x = xy.x; y = xy.y; this.z = z; this.w = w; }
        public bool4(bool2 xy, bool2 zw) { x = xy.x; y = xy.y; z = zw.x; w = zw.y; }
        public static readonly bool4 zero = default;
        public static implicit operator bool4(bool v) => new bool4(v);
        public static bool4 operator &(bool4 a, bool4 b) => new bool4(a.x & b.x, a.y & b.y, a.z & b.z, a.w & b.w);
        public static bool4 operator |(bool4 a, bool4 b) => new bool4(a.x | b.x, a.y | b.y, a.z | b.z, a.w | b.w);
        public static bool4 operator ^(bool4 a, bool4 b) => new bool4(a.x ^ b.x, a.y ^ b.y, a.z ^ b.z, a.w ^ b.w);
        public static bool4 operator !(bool4 a) => new bool4(!a.x, !a.y, !a.z, !a.w);
        public static bool4 operator ==(bool4 a, bool4 b) => new bool4(a.x == b.x, a.y == b.y, a.z == b.z, a.w == b.w);
        public static bool4 operator !=(bool4 a, bool4 b) => new bool4(a.x != b.x, a.y != b.y, a.z != b.z, a.w != b.w);
        public bool Equals(bool4 o) => x.Equals(o.x) && y.Equals(o.y) && z.Equals(o.z) && w.Equals(o.w);
        public override bool Equals(object o) => o is bool4 v && Equals(v);
        /// <summary>
        /// Hashes with fixed multipliers and XOR, so hash values differ from Unity.Mathematics,
        /// which uses math.hash.
        /// </summary>
        public override int GetHashCode() => (x.GetHashCode() * 17) ^ (y.GetHashCode() * 48) ^ (z.GetHashCode() * 79) ^ (w.GetHashCode() * 110);
        public override string ToString() => $"bool4("+x + ", " + y + ", " + z + ", " + w+")";
        /// <summary>
        /// An index outside 0..3 always throws IndexOutOfRangeException here, unlike
        /// Unity.Mathematics, which throws ArgumentException only when collection checks are
        /// enabled.
        /// </summary>
        public bool this[int i] { get { switch (i) { case 0: return x; case 1: return y; case 2: return z; case 3: return w; default: throw new IndexOutOfRangeException(); } } set { switch (i) { case 0: x = value; break; case 1: y = value; break; case 2: z = value; break; case 3: w = value; break; default: throw new IndexOutOfRangeException(); } } }
        public bool2 xy { get => new bool2(x, y); set { x = value.x; y = value.y; } }
        public bool2 xz { get => new bool2(x, z); set { x = value.x; z = value.y; } }
        public bool2 yz { get => new bool2(y, z); set { y = value.x; z = value.y; } }
        public bool2 zx => new bool2(z, x);
        public bool3 zyx => new bool3(z, y, x);
        public bool3 xzy => new bool3(x, z, y);
        public bool3 yzx => new bool3(y, z, x);
        public bool3 zxy => new bool3(z, x, y);
        public bool3 xyz { get => new bool3(x, y, z); set { x = value.x; y = value.y; z = value.z; } }
        public bool2 zw { get => new bool2(z, w); set { z = value.x; w = value.y; } }

    }

    /// <summary>4 int components.</summary>
    [Serializable]
    public struct int4 : IEquatable<int4>
    {
        public int x, y, z, w;
        public int4(int x, int y, int z, int w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public int4(int v) { x = v; y = v; z = v; w = v; }
        public int4(int3 xyz, int w) { x = xyz.x; y = xyz.y; z = xyz.z; this.w = w; }
        public int4(int2 xy, int z, int w) { x = xy.x; y = xy.y; this.z = z; this.w = w; }
        public int4(int2 xy, int2 zw) { x = xy.x; y = xy.y; z = zw.x; w = zw.y; }
        public static readonly int4 zero = default;
        public static int4 one => new int4(1);
        public static implicit operator int4(int v) => new int4(v);
        public static explicit operator int4(float4 v) => new int4((int)v.x, (int)v.y, (int)v.z, (int)v.w);
        public static explicit operator int4(uint4 v) => new int4((int)v.x, (int)v.y, (int)v.z, (int)v.w);
        public static int4 operator +(int4 a, int4 b) => new int4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w);
        public static int4 operator +(int4 a, int b) => new int4(a.x + b, a.y + b, a.z + b, a.w + b);
        public static int4 operator +(int a, int4 b) => new int4(a + b.x, a + b.y, a + b.z, a + b.w);
        public static int4 operator -(int4 a, int4 b) => new int4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w);
        public static int4 operator -(int4 a, int b) => new int4(a.x - b, a.y - b, a.z - b, a.w - b);
        public static int4 operator -(int a, int4 b) => new int4(a - b.x, a - b.y, a - b.z, a - b.w);
        public static int4 operator *(int4 a, int4 b) => new int4(a.x * b.x, a.y * b.y, a.z * b.z, a.w * b.w);
        public static int4 operator *(int4 a, int b) => new int4(a.x * b, a.y * b, a.z * b, a.w * b);
        public static int4 operator *(int a, int4 b) => new int4(a * b.x, a * b.y, a * b.z, a * b.w);
        public static int4 operator /(int4 a, int4 b) => new int4(a.x / b.x, a.y / b.y, a.z / b.z, a.w / b.w);
        public static int4 operator /(int4 a, int b) => new int4(a.x / b, a.y / b, a.z / b, a.w / b);
        public static int4 operator /(int a, int4 b) => new int4(a / b.x, a / b.y, a / b.z, a / b.w);
        public static int4 operator %(int4 a, int4 b) => new int4(a.x % b.x, a.y % b.y, a.z % b.z, a.w % b.w);
        public static int4 operator %(int4 a, int b) => new int4(a.x % b, a.y % b, a.z % b, a.w % b);
        public static int4 operator %(int a, int4 b) => new int4(a % b.x, a % b.y, a % b.z, a % b.w);
        public static int4 operator -(int4 a) => new int4(-a.x, -a.y, -a.z, -a.w);
        public static int4 operator ++(int4 a) => a + 1;
        public static int4 operator --(int4 a) => a - 1;
        public static bool4 operator <(int4 a, int4 b) => new bool4(a.x < b.x, a.y < b.y, a.z < b.z, a.w < b.w);
        public static bool4 operator >(int4 a, int4 b) => new bool4(a.x > b.x, a.y > b.y, a.z > b.z, a.w > b.w);
        public static bool4 operator <=(int4 a, int4 b) => new bool4(a.x <= b.x, a.y <= b.y, a.z <= b.z, a.w <= b.w);
        public static bool4 operator >=(int4 a, int4 b) => new bool4(a.x >= b.x, a.y >= b.y, a.z >= b.z, a.w >= b.w);
        public static bool4 operator ==(int4 a, int4 b) => new bool4(a.x == b.x, a.y == b.y, a.z == b.z, a.w == b.w);
        public static bool4 operator !=(int4 a, int4 b) => new bool4(a.x != b.x, a.y != b.y, a.z != b.z, a.w != b.w);
        public bool Equals(int4 o) => x.Equals(o.x) && y.Equals(o.y) && z.Equals(o.z) && w.Equals(o.w);
        public override bool Equals(object o) => o is int4 v && Equals(v);
        /// <summary>
        /// Hashes with fixed multipliers and XOR, so hash values differ from Unity.Mathematics,
        /// which uses math.hash.
        /// </summary>
        public override int GetHashCode() => (x.GetHashCode() * 17) ^ (y.GetHashCode() * 48) ^ (z.GetHashCode() * 79) ^ (w.GetHashCode() * 110);
        public override string ToString() => $"int4("+x + ", " + y + ", " + z + ", " + w+")";
        /// <summary>
        /// An index outside 0..3 always throws IndexOutOfRangeException here, unlike
        /// Unity.Mathematics, which throws ArgumentException only when collection checks are
        /// enabled.
        /// </summary>
        public int this[int i] { get { switch (i) { case 0: return x; case 1: return y; case 2: return z; case 3: return w; default: throw new IndexOutOfRangeException(); } } set { switch (i) { case 0: x = value; break; case 1: y = value; break; case 2: z = value; break; case 3: w = value; break; default: throw new IndexOutOfRangeException(); } } }
        public int2 xy { get => new int2(x, y); set { x = value.x; y = value.y; } }
        public int2 xz { get => new int2(x, z); set { x = value.x; z = value.y; } }
        public int2 yz { get => new int2(y, z); set { y = value.x; z = value.y; } }
        public int2 zx => new int2(z, x);
        public int3 zyx => new int3(z, y, x);
        public int3 xzy => new int3(x, z, y);
        public int3 yzx => new int3(y, z, x);
        public int3 zxy => new int3(z, x, y);
        public int3 xyz { get => new int3(x, y, z); set { x = value.x; y = value.y; z = value.z; } }
        public int2 zw { get => new int2(z, w); set { z = value.x; w = value.y; } }

    }

    /// <summary>4 uint components.</summary>
    [Serializable]
    public struct uint4 : IEquatable<uint4>
    {
        public uint x, y, z, w;
        public uint4(uint x, uint y, uint z, uint w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public uint4(uint v) { x = v; y = v; z = v; w = v; }
        public uint4(uint3 xyz, uint w) { x = xyz.x; y = xyz.y; z = xyz.z; this.w = w; }
        public uint4(uint2 xy, uint z, uint w) { x = xy.x; y = xy.y; this.z = z; this.w = w; }
        public uint4(uint2 xy, uint2 zw) { x = xy.x; y = xy.y; z = zw.x; w = zw.y; }
        public static readonly uint4 zero = default;
        public static uint4 one => new uint4(1u);
        public static implicit operator uint4(uint v) => new uint4(v);
        public static explicit operator uint4(int4 v) => new uint4((uint)v.x, (uint)v.y, (uint)v.z, (uint)v.w);
        public static uint4 operator +(uint4 a, uint4 b) => new uint4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w);
        public static uint4 operator +(uint4 a, uint b) => new uint4(a.x + b, a.y + b, a.z + b, a.w + b);
        public static uint4 operator +(uint a, uint4 b) => new uint4(a + b.x, a + b.y, a + b.z, a + b.w);
        public static uint4 operator -(uint4 a, uint4 b) => new uint4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w);
        public static uint4 operator -(uint4 a, uint b) => new uint4(a.x - b, a.y - b, a.z - b, a.w - b);
        public static uint4 operator -(uint a, uint4 b) => new uint4(a - b.x, a - b.y, a - b.z, a - b.w);
        public static uint4 operator *(uint4 a, uint4 b) => new uint4(a.x * b.x, a.y * b.y, a.z * b.z, a.w * b.w);
        public static uint4 operator *(uint4 a, uint b) => new uint4(a.x * b, a.y * b, a.z * b, a.w * b);
        public static uint4 operator *(uint a, uint4 b) => new uint4(a * b.x, a * b.y, a * b.z, a * b.w);
        public static uint4 operator /(uint4 a, uint4 b) => new uint4(a.x / b.x, a.y / b.y, a.z / b.z, a.w / b.w);
        public static uint4 operator /(uint4 a, uint b) => new uint4(a.x / b, a.y / b, a.z / b, a.w / b);
        public static uint4 operator /(uint a, uint4 b) => new uint4(a / b.x, a / b.y, a / b.z, a / b.w);
        public static uint4 operator %(uint4 a, uint4 b) => new uint4(a.x % b.x, a.y % b.y, a.z % b.z, a.w % b.w);
        public static uint4 operator %(uint4 a, uint b) => new uint4(a.x % b, a.y % b, a.z % b, a.w % b);
        public static uint4 operator %(uint a, uint4 b) => new uint4(a % b.x, a % b.y, a % b.z, a % b.w);
        public static uint4 operator ++(uint4 a) => a + 1u;
        public static uint4 operator --(uint4 a) => a - 1u;
        public static bool4 operator <(uint4 a, uint4 b) => new bool4(a.x < b.x, a.y < b.y, a.z < b.z, a.w < b.w);
        public static bool4 operator >(uint4 a, uint4 b) => new bool4(a.x > b.x, a.y > b.y, a.z > b.z, a.w > b.w);
        public static bool4 operator <=(uint4 a, uint4 b) => new bool4(a.x <= b.x, a.y <= b.y, a.z <= b.z, a.w <= b.w);
        public static bool4 operator >=(uint4 a, uint4 b) => new bool4(a.x >= b.x, a.y >= b.y, a.z >= b.z, a.w >= b.w);
        public static bool4 operator ==(uint4 a, uint4 b) => new bool4(a.x == b.x, a.y == b.y, a.z == b.z, a.w == b.w);
        public static bool4 operator !=(uint4 a, uint4 b) => new bool4(a.x != b.x, a.y != b.y, a.z != b.z, a.w != b.w);
        public bool Equals(uint4 o) => x.Equals(o.x) && y.Equals(o.y) && z.Equals(o.z) && w.Equals(o.w);
        public override bool Equals(object o) => o is uint4 v && Equals(v);
        /// <summary>
        /// Hashes with fixed multipliers and XOR, so hash values differ from Unity.Mathematics,
        /// which uses math.hash.
        /// </summary>
        public override int GetHashCode() => (x.GetHashCode() * 17) ^ (y.GetHashCode() * 48) ^ (z.GetHashCode() * 79) ^ (w.GetHashCode() * 110);
        public override string ToString() => $"uint4("+x + ", " + y + ", " + z + ", " + w+")";
        /// <summary>
        /// An index outside 0..3 always throws IndexOutOfRangeException here, unlike
        /// Unity.Mathematics, which throws ArgumentException only when collection checks are
        /// enabled.
        /// </summary>
        public uint this[int i] { get { switch (i) { case 0: return x; case 1: return y; case 2: return z; case 3: return w; default: throw new IndexOutOfRangeException(); } } set { switch (i) { case 0: x = value; break; case 1: y = value; break; case 2: z = value; break; case 3: w = value; break; default: throw new IndexOutOfRangeException(); } } }
        public uint2 xy { get => new uint2(x, y); set { x = value.x; y = value.y; } }
        public uint2 xz { get => new uint2(x, z); set { x = value.x; z = value.y; } }
        public uint2 yz { get => new uint2(y, z); set { y = value.x; z = value.y; } }
        public uint2 zx => new uint2(z, x);
        public uint3 zyx => new uint3(z, y, x);
        public uint3 xzy => new uint3(x, z, y);
        public uint3 yzx => new uint3(y, z, x);
        public uint3 zxy => new uint3(z, x, y);
        public uint3 xyz { get => new uint3(x, y, z); set { x = value.x; y = value.y; z = value.z; } }
        public uint2 zw { get => new uint2(z, w); set { z = value.x; w = value.y; } }

    }

    /// <summary>4 float components.</summary>
    [Serializable]
    public struct float4 : IEquatable<float4>
    {
        public float x, y, z, w;
        public float4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public float4(float v) { x = v; y = v; z = v; w = v; }
        public float4(float3 xyz, float w) { x = xyz.x; y = xyz.y; z = xyz.z; this.w = w; }
        public float4(float2 xy, float z, float w) { x = xy.x; y = xy.y; this.z = z; this.w = w; }
        public float4(float2 xy, float2 zw) { x = xy.x; y = xy.y; z = zw.x; w = zw.y; }
        public static readonly float4 zero = default;
        public static float4 one => new float4(1f);
        public static implicit operator float4(float v) => new float4(v);
        public static implicit operator UnityEngine.Vector4(float4 v) => new UnityEngine.Vector4(v.x, v.y, v.z, v.w);
        public static implicit operator float4(UnityEngine.Vector4 v) => new float4(v.x, v.y, v.z, v.w);
        public static implicit operator UnityEngine.Color(float4 v) => new UnityEngine.Color(v.x, v.y, v.z, v.w);
        public static implicit operator float4(UnityEngine.Color v) => new float4(v.r, v.g, v.b, v.a);
        public static implicit operator float4(int4 v) => new float4(v.x, v.y, v.z, v.w);
        public static implicit operator float4(uint4 v) => new float4(v.x, v.y, v.z, v.w);
        public static explicit operator float4(double4 v) => new float4((float)v.x, (float)v.y, (float)v.z, (float)v.w);
        public static implicit operator float4(half v) => new float4((float)v);
        public static float4 operator +(float4 a, float4 b) => new float4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w);
        public static float4 operator +(float4 a, float b) => new float4(a.x + b, a.y + b, a.z + b, a.w + b);
        public static float4 operator +(float a, float4 b) => new float4(a + b.x, a + b.y, a + b.z, a + b.w);
        public static float4 operator -(float4 a, float4 b) => new float4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w);
        public static float4 operator -(float4 a, float b) => new float4(a.x - b, a.y - b, a.z - b, a.w - b);
        public static float4 operator -(float a, float4 b) => new float4(a - b.x, a - b.y, a - b.z, a - b.w);
        public static float4 operator *(float4 a, float4 b) => new float4(a.x * b.x, a.y * b.y, a.z * b.z, a.w * b.w);
        public static float4 operator *(float4 a, float b) => new float4(a.x * b, a.y * b, a.z * b, a.w * b);
        public static float4 operator *(float a, float4 b) => new float4(a * b.x, a * b.y, a * b.z, a * b.w);
        public static float4 operator /(float4 a, float4 b) => new float4(a.x / b.x, a.y / b.y, a.z / b.z, a.w / b.w);
        public static float4 operator /(float4 a, float b) => new float4(a.x / b, a.y / b, a.z / b, a.w / b);
        public static float4 operator /(float a, float4 b) => new float4(a / b.x, a / b.y, a / b.z, a / b.w);
        public static float4 operator %(float4 a, float4 b) => new float4(a.x % b.x, a.y % b.y, a.z % b.z, a.w % b.w);
        public static float4 operator %(float4 a, float b) => new float4(a.x % b, a.y % b, a.z % b, a.w % b);
        public static float4 operator %(float a, float4 b) => new float4(a % b.x, a % b.y, a % b.z, a % b.w);
        public static float4 operator -(float4 a) => new float4(-a.x, -a.y, -a.z, -a.w);
        public static float4 operator ++(float4 a) => a + 1f;
        public static float4 operator --(float4 a) => a - 1f;
        public static bool4 operator <(float4 a, float4 b) => new bool4(a.x < b.x, a.y < b.y, a.z < b.z, a.w < b.w);
        public static bool4 operator >(float4 a, float4 b) => new bool4(a.x > b.x, a.y > b.y, a.z > b.z, a.w > b.w);
        public static bool4 operator <=(float4 a, float4 b) => new bool4(a.x <= b.x, a.y <= b.y, a.z <= b.z, a.w <= b.w);
        public static bool4 operator >=(float4 a, float4 b) => new bool4(a.x >= b.x, a.y >= b.y, a.z >= b.z, a.w >= b.w);
        public static bool4 operator ==(float4 a, float4 b) => new bool4(a.x == b.x, a.y == b.y, a.z == b.z, a.w == b.w);
        public static bool4 operator !=(float4 a, float4 b) => new bool4(a.x != b.x, a.y != b.y, a.z != b.z, a.w != b.w);
        /// <summary>
        /// Compares each component with float.Equals, so NaN components count as equal here, unlike
        /// Unity.Mathematics, which compares with == and treats NaN as unequal.
        /// </summary>
        public bool Equals(float4 o) => x.Equals(o.x) && y.Equals(o.y) && z.Equals(o.z) && w.Equals(o.w);
        public override bool Equals(object o) => o is float4 v && Equals(v);
        /// <summary>
        /// Hashes with fixed multipliers and XOR, so hash values differ from Unity.Mathematics,
        /// which uses math.hash.
        /// </summary>
        public override int GetHashCode() => (x.GetHashCode() * 17) ^ (y.GetHashCode() * 48) ^ (z.GetHashCode() * 79) ^ (w.GetHashCode() * 110);
        /// <summary>
        /// Prints the components without the f suffix that Unity.Mathematics writes after each
        /// float.
        /// </summary>
        public override string ToString() => $"float4("+x + ", " + y + ", " + z + ", " + w+")";
        /// <summary>
        /// An index outside 0..3 always throws IndexOutOfRangeException here, unlike
        /// Unity.Mathematics, which throws ArgumentException only when collection checks are
        /// enabled.
        /// </summary>
        public float this[int i] { get { switch (i) { case 0: return x; case 1: return y; case 2: return z; case 3: return w; default: throw new IndexOutOfRangeException(); } } set { switch (i) { case 0: x = value; break; case 1: y = value; break; case 2: z = value; break; case 3: w = value; break; default: throw new IndexOutOfRangeException(); } } }
        public float2 xy { get => new float2(x, y); set { x = value.x; y = value.y; } }
        public float2 xz { get => new float2(x, z); set { x = value.x; z = value.y; } }
        public float2 yz { get => new float2(y, z); set { y = value.x; z = value.y; } }
        public float2 zx => new float2(z, x);
        public float3 zyx => new float3(z, y, x);
        public float3 xzy => new float3(x, z, y);
        public float3 yzx => new float3(y, z, x);
        public float3 zxy => new float3(z, x, y);
        public float3 xyz { get => new float3(x, y, z); set { x = value.x; y = value.y; z = value.z; } }
        public float2 zw { get => new float2(z, w); set { z = value.x; w = value.y; } }

    }

    /// <summary>4 double components.</summary>
    [Serializable]
    public struct double4 : IEquatable<double4>
    {
        public double x, y, z, w;
        public double4(double x, double y, double z, double w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public double4(double v) { x = v; y = v; z = v; w = v; }
        public double4(double3 xyz, double w) { x = xyz.x; y = xyz.y; z = xyz.z; this.w = w; }
        public double4(double2 xy, double z, double w) { x = xy.x; y = xy.y; this.z = z; this.w = w; }
        public double4(double2 xy, double2 zw) { x = xy.x; y = xy.y; z = zw.x; w = zw.y; }
        public static readonly double4 zero = default;
        public static double4 one => new double4(1.0);
        public static implicit operator double4(double v) => new double4(v);
        public static implicit operator double4(float4 v) => new double4(v.x, v.y, v.z, v.w);
        public static implicit operator double4(int4 v) => new double4(v.x, v.y, v.z, v.w);
        public static explicit operator UnityEngine.Vector4(double4 v) => new UnityEngine.Vector4((float)v.x, (float)v.y, (float)v.z, (float)v.w);
        public static implicit operator double4(UnityEngine.Vector4 v) => new double4(v.x, v.y, v.z, v.w);
        public static double4 operator +(double4 a, double4 b) => new double4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w);
        public static double4 operator +(double4 a, double b) => new double4(a.x + b, a.y + b, a.z + b, a.w + b);
        public static double4 operator +(double a, double4 b) => new double4(a + b.x, a + b.y, a + b.z, a + b.w);
        public static double4 operator -(double4 a, double4 b) => new double4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w);
        public static double4 operator -(double4 a, double b) => new double4(a.x - b, a.y - b, a.z - b, a.w - b);
        public static double4 operator -(double a, double4 b) => new double4(a - b.x, a - b.y, a - b.z, a - b.w);
        public static double4 operator *(double4 a, double4 b) => new double4(a.x * b.x, a.y * b.y, a.z * b.z, a.w * b.w);
        public static double4 operator *(double4 a, double b) => new double4(a.x * b, a.y * b, a.z * b, a.w * b);
        public static double4 operator *(double a, double4 b) => new double4(a * b.x, a * b.y, a * b.z, a * b.w);
        public static double4 operator /(double4 a, double4 b) => new double4(a.x / b.x, a.y / b.y, a.z / b.z, a.w / b.w);
        public static double4 operator /(double4 a, double b) => new double4(a.x / b, a.y / b, a.z / b, a.w / b);
        public static double4 operator /(double a, double4 b) => new double4(a / b.x, a / b.y, a / b.z, a / b.w);
        public static double4 operator %(double4 a, double4 b) => new double4(a.x % b.x, a.y % b.y, a.z % b.z, a.w % b.w);
        public static double4 operator %(double4 a, double b) => new double4(a.x % b, a.y % b, a.z % b, a.w % b);
        public static double4 operator %(double a, double4 b) => new double4(a % b.x, a % b.y, a % b.z, a % b.w);
        public static double4 operator -(double4 a) => new double4(-a.x, -a.y, -a.z, -a.w);
        public static double4 operator ++(double4 a) => a + 1.0;
        public static double4 operator --(double4 a) => a - 1.0;
        public static bool4 operator <(double4 a, double4 b) => new bool4(a.x < b.x, a.y < b.y, a.z < b.z, a.w < b.w);
        public static bool4 operator >(double4 a, double4 b) => new bool4(a.x > b.x, a.y > b.y, a.z > b.z, a.w > b.w);
        public static bool4 operator <=(double4 a, double4 b) => new bool4(a.x <= b.x, a.y <= b.y, a.z <= b.z, a.w <= b.w);
        public static bool4 operator >=(double4 a, double4 b) => new bool4(a.x >= b.x, a.y >= b.y, a.z >= b.z, a.w >= b.w);
        public static bool4 operator ==(double4 a, double4 b) => new bool4(a.x == b.x, a.y == b.y, a.z == b.z, a.w == b.w);
        public static bool4 operator !=(double4 a, double4 b) => new bool4(a.x != b.x, a.y != b.y, a.z != b.z, a.w != b.w);
        /// <summary>
        /// Compares each component with double.Equals, so NaN components count as equal here,
        /// unlike Unity.Mathematics, which compares with == and treats NaN as unequal.
        /// </summary>
        public bool Equals(double4 o) => x.Equals(o.x) && y.Equals(o.y) && z.Equals(o.z) && w.Equals(o.w);
        public override bool Equals(object o) => o is double4 v && Equals(v);
        /// <summary>
        /// Hashes with fixed multipliers and XOR, so hash values differ from Unity.Mathematics,
        /// which uses math.hash.
        /// </summary>
        public override int GetHashCode() => (x.GetHashCode() * 17) ^ (y.GetHashCode() * 48) ^ (z.GetHashCode() * 79) ^ (w.GetHashCode() * 110);
        public override string ToString() => $"double4("+x + ", " + y + ", " + z + ", " + w+")";
        /// <summary>
        /// An index outside 0..3 always throws IndexOutOfRangeException here, unlike
        /// Unity.Mathematics, which throws ArgumentException only when collection checks are
        /// enabled.
        /// </summary>
        public double this[int i] { get { switch (i) { case 0: return x; case 1: return y; case 2: return z; case 3: return w; default: throw new IndexOutOfRangeException(); } } set { switch (i) { case 0: x = value; break; case 1: y = value; break; case 2: z = value; break; case 3: w = value; break; default: throw new IndexOutOfRangeException(); } } }
        public double2 xy { get => new double2(x, y); set { x = value.x; y = value.y; } }
        public double2 xz { get => new double2(x, z); set { x = value.x; z = value.y; } }
        public double2 yz { get => new double2(y, z); set { y = value.x; z = value.y; } }
        public double2 zx => new double2(z, x);
        public double3 zyx => new double3(z, y, x);
        public double3 xzy => new double3(x, z, y);
        public double3 yzx => new double3(y, z, x);
        public double3 zxy => new double3(z, x, y);
        public double3 xyz { get => new double3(x, y, z); set { x = value.x; y = value.y; z = value.z; } }
        public double2 zw { get => new double2(z, w); set { z = value.x; w = value.y; } }

    }

}
