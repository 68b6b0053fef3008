using Unity.Mathematics;

namespace Reese.Math
{
    /// <summary>
    /// An axis-aligned box of space: its centre and its size along each axis.
    /// </summary>
    public struct Volume
    {
        public float3 center;
        public float3 size;

        public Volume(float3 center, float3 size)
        {
            this.center = center;
            this.size = size;
        }
    }

    /// <summary>
    /// Reads of box sides.
    /// </summary>
    public static class VolumeExtensions
    {
        /// <summary>
        /// The longer of the two sides.
        /// </summary>
        public static float Axis(this float2 sides)
        {
            return math.cmax(sides);
        }
    }
}
