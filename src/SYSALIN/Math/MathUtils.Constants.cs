namespace SYSALIN.Math
{
    /// <summary>
    /// Angle constants used by the movement helpers.
    /// </summary>
    public static partial class MathUtils
    {
        /// <summary>
        /// One full turn in radians (2π).
        /// </summary>
        public const float TAU = (float)(System.Math.PI * 2.0);
    }
}
