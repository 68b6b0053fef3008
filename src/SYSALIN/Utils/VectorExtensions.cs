/*
 * Component-wise arithmetic, rounding, rotation, clamping and grid snapping for Unity's Vector2,
 * Vector3 and Vector3Int, plus conversion between Vector3Int and int arrays. SnapToGrid chains
 * Divide, RoundToVector3Int and Multiply and writes the result back through its ref parameter.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Utils
{
    public static partial class VectorExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3 Divide(this Vector3Int a, Vector3 b)
        {
            // Division happens in float, so a zero component in b gives infinity or NaN instead of
            // throwing.
            return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3 Divide(this Vector3 a, Vector3Int b)
        {
            return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3 Divide(this Vector3 a, Vector3 b)
        {
            return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3Int FloorToVector3Int(this Vector3 v)
        {
            // Floors toward negative infinity: (-0.5, 1.7, 2) gives (-1, 1, 2).
            return Vector3Int.FloorToInt(v);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3 Multiply(this Vector3Int a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3 Multiply(this Vector3 a, Vector3Int b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3 Multiply(this Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector2 Rotate(this Vector2 v, float degrees)
        {
            // Positive degrees turn counter-clockwise in a y-up plane: (1, 0) rotated by 90 gives
            // about (0, 1).
            float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
            float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);
            float tx = v.x;
            float ty = v.y;
            return new Vector2((cos * tx) - (sin * ty), (sin * tx) + (cos * ty));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3Int RoundToVector3Int(this Vector3 v)
        {
            // Mathf.RoundToInt sends exact halves to the even integer, so 2.5 becomes 2 and 3.5
            // becomes 4.
            return Vector3Int.RoundToInt(v);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3 SnapRotation(this Vector3 v, bool clampXZ = true)
        {
            // The length is lost and a unit vector comes back. With clampXZ only the yaw is kept,
            // so (1, 1, 0) becomes (1, 0, 0).
            var ang = Quaternion.LookRotation(v).eulerAngles;

            if (clampXZ)
            {
                ang.x = 0;
                ang.z = 0;
            }
            return Quaternion.Euler(ang) * Vector3.forward;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SnapToGrid(this ref Vector3 v, Vector3Int gridSize)
        {
            // Works per axis: (7, -3, 12) on a grid of (5, 5, 5) divides to (1.4, -0.6, 2.4),
            // rounds to (1, -1, 2) and returns (5, -5, 10).
            v = v.Divide(gridSize).RoundToVector3Int().Multiply(gridSize);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SnapToGrid(this ref float v, float gridSize)
        {
            // A gridSize of 0 gives NaN: 7 / 0 is infinity, and infinity times 0 is NaN.
            v = Mathf.Round(v / gridSize) * gridSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int[] ToArray(this Vector3Int v)
        {
            return new int[] { v.x, v.y, v.z };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3Int ToVector(this int[] v)
        {
            // Reads the first three elements and ignores any beyond them.
            return new Vector3Int(v[0], v[1], v[2]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector2Int ToVector2Int(this Vector2 v)
        {
            // Rounds each axis up, not to the nearest value: (1.2, -1.8) gives (2, -1).
            return Vector2Int.CeilToInt(v);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3 Clamp(this Vector3 v, Vector3 from, Vector3 to)
        {
            return new Vector3(Mathf.Clamp(v.x, from.x, to.x), Mathf.Clamp(v.y, from.y, to.y), Mathf.Clamp(v.z, from.z, to.z));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3 AxesSaturate(this Vector3 v, float treshold)
        {
            // Each axis becomes 1, -1 or 0, depending on whether it is above treshold, below minus
            // treshold or in between. With treshold 0.5, (0.7, -0.2, -0.9) gives (1, 0, -1), and a
            // value exactly at the threshold gives 0.
            return new Vector3(
                v.x > treshold ? 1.0f : v.x < -treshold ? -1.0f : 0.0f,
                v.y > treshold ? 1.0f : v.y < -treshold ? -1.0f : 0.0f,
                v.z > treshold ? 1.0f : v.z < -treshold ? -1.0f : 0.0f
                );
        }

    }
}
