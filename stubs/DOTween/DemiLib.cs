// Stand-in for DemiLib (DG.DemiLib), the helper library shipped with DOTween: the value types the game uses.
using System;

namespace DG.DemiLib
{
    /// <summary>A float range from min to max.</summary>
    [Serializable]
    public struct Range
    {
        public float min;
        public float max;

        public Range(float min, float max)
        {
            this.min = min;
            this.max = max;
        }

        /// <summary>A random value between min and max (both included).</summary>
        public float GetRandom()
        {
            return UnityEngine.Random.Range(min, max);
        }

        public override string ToString() => "(" + min + ", " + max + ")";
    }

    /// <summary>An int range from min to max.</summary>
    [Serializable]
    public struct IntRange
    {
        public int min;
        public int max;

        public IntRange(int min, int max)
        {
            this.min = min;
            this.max = max;
        }

        /// <summary>A random value between min and max (both included).</summary>
        public int GetRandom()
        {
            return UnityEngine.Random.Range(min, max + 1);
        }
    }
}
