using System;

namespace Gameplay.Loot
{
    /// <summary>
    /// Random numbers drawn from the name of a space and its seed, so every client that asks for
    /// the same space gets the same numbers in the same order.
    /// </summary>
    public class SeededRandomSupplier
    {
        private readonly Random random;

        public SeededRandomSupplier(string spaceName, int seed)
        {
            random = new Random(SYSALIN.Space.SpaceTag.StableHash(spaceName) ^ seed);
        }

        /// <summary>
        /// A whole number from min up to, but not including, max.
        /// </summary>
        public int Next(int min, int max) => random.Next(min, max);

        /// <summary>
        /// A number from 0 up to, but not including, 1.
        /// </summary>
        public double NextDouble() => random.NextDouble();
    }
}
