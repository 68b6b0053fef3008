using UnityEngine;

namespace Code.Utilities
{
    /// <summary>
    /// Random picks from a Vector2Int read as a range (x the least, y the most).
    /// </summary>
    public static class Vector2IntExtensions
    {
        /// <summary>
        /// A whole number from x to y, both included; the bounds may be given in either order.
        /// </summary>
        public static int RandomRangeInt(this Vector2Int range)
        {
            int min = Mathf.Min(range.x, range.y);
            int max = Mathf.Max(range.x, range.y);
            return Random.Range(min, max + 1);
        }
    }
}
