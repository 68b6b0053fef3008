/*
 * Uses one shared FractalNoise, created on first use, and combines it with Time.time times a speed
 * factor.
 */
using UnityEngine;

namespace SYSALIN.Client.Utils.Noise
{
    public class SmoothRandom
    {
        public static FractalNoise s_Noise;

        public static Vector3 GetVector3(float speed)
        {
            float time = Time.time * speed;
            return Get() * time;
        }

        public static Vector3 GetVector3Centered(float speed)
        {
            // The extra 0.5 keeps the factor above zero at the start; with speed 2 at Time.time 1,
            // the factor is 2.5.
            float time = Time.time * speed + 0.5f;
            return (Get() - new Vector3(0.5f, 0.5f, 0.5f)) * time;
        }

        public static float Get(float speed)
        {
            return Get().x * Time.time * speed;
        }

        public static FractalNoise Get()
        {
            if (s_Noise == null)
                s_Noise = new FractalNoise(UnityEngine.Random.Range(0, 100));
            return s_Noise;
        }
    }
}
