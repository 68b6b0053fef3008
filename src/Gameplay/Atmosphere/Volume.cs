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
}
