using UnityEngine;

namespace SYSALIN.Client.Utils.Noise
{
    /// <summary>
    /// Seeded fractal (several octaves of Perlin) noise. Read as a vector it gives the noise at the
    /// current time on three axes, each in 0..1, so SmoothRandom can scale or centre it.
    /// </summary>
    public class FractalNoise
    {
        public const int Octaves = 4;
        public const float Lacunarity = 2.0f;
        public const float Gain = 0.5f;

        public readonly int Seed;

        public FractalNoise(int seed)
        {
            Seed = seed;
        }

        /// <summary>
        /// Sum of the octaves at (t, axis row), normalised back into 0..1.
        /// </summary>
        public float Sample(float t, int axis)
        {
            float sum = 0f;
            float amplitude = 1f;
            float frequency = 1f;
            float norm = 0f;
            float row = Seed * 7.31f + axis * 31.7f;
            for (int i = 0; i < Octaves; i++)
            {
                sum += Mathf.PerlinNoise(t * frequency + Seed, row + i * 3.1f) * amplitude;
                norm += amplitude;
                amplitude *= Gain;
                frequency *= Lacunarity;
            }
            return sum / norm;
        }

        public Vector3 Sample(float t)
        {
            return new Vector3(Sample(t, 0), Sample(t, 1), Sample(t, 2));
        }

        public float x => Sample(Time.time, 0);
        public float y => Sample(Time.time, 1);
        public float z => Sample(Time.time, 2);

        public static implicit operator Vector3(FractalNoise noise) => noise.Sample(Time.time);

        public static Vector3 operator *(FractalNoise noise, float scale) => noise.Sample(Time.time) * scale;

        public static Vector3 operator -(FractalNoise noise, Vector3 offset) => noise.Sample(Time.time) - offset;
    }
}
