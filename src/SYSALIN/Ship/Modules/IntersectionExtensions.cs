using UnityEngine;

namespace SYSALIN.Ship
{
    /// <summary>
    /// Where lines meet circles and spheres.
    /// </summary>
    public static class IntersectionExtensions
    {
        /// <summary>
        /// The points where the line through <paramref name="lineStart"/> and
        /// <paramref name="lineEnd"/> crosses the sphere around <paramref name="center"/>; answers
        /// how many there are (0, 1 or 2). Points that do not exist are left at zero.
        /// </summary>
        public static int LineCircleIntersections(Vector3 lineStart, Vector3 lineEnd, Vector3 center, float radius, out Vector3 intersection1, out Vector3 intersection2)
        {
            intersection1 = Vector3.zero;
            intersection2 = Vector3.zero;

            var direction = lineEnd - lineStart;
            var toStart = lineStart - center;
            var a = Vector3.Dot(direction, direction);
            var b = 2f * Vector3.Dot(direction, toStart);
            var c = Vector3.Dot(toStart, toStart) - radius * radius;

            if (a <= Mathf.Epsilon)
            {
                return 0;
            }

            var discriminant = b * b - 4f * a * c;
            if (discriminant < 0f)
            {
                return 0;
            }
            if (discriminant == 0f)
            {
                intersection1 = lineStart + direction * (-b / (2f * a));
                return 1;
            }

            var root = Mathf.Sqrt(discriminant);
            intersection1 = lineStart + direction * ((-b + root) / (2f * a));
            intersection2 = lineStart + direction * ((-b - root) / (2f * a));
            return 2;
        }
    }
}
