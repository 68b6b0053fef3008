using Unity.Mathematics;

namespace Gameplay.Atmosphere
{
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
