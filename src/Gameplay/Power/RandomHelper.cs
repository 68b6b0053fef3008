namespace Gameplay.Power
{
    /// <summary>
    /// Random numbers drawn from a seed and an index, so every client that draws with the same
    /// seed in the same order gets the same sequence.
    /// </summary>
    public static class RandomHelper
    {
        private static uint Hash(int seed, uint index)
        {
            unchecked
            {
                uint h = (uint)seed * 0x9E3779B1u ^ index * 0x85EBCA77u;
                h ^= h >> 16;
                h *= 0x7FEB352Du;
                h ^= h >> 15;
                h *= 0x846CA68Bu;
                h ^= h >> 16;
                return h;
            }
        }

        /// <summary>
        /// A number from 0 up to (not including) 1.
        /// </summary>
        public static float GetRandomFloat(int seed, uint index)
        {
            return (Hash(seed, index) >> 8) / 16777216f;
        }

        public static byte GetRandomByte(int seed, uint index)
        {
            return (byte)(Hash(seed, index) >> 24);
        }
    }
}
