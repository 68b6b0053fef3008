using System;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// A range of offset lengths: offsets at least minLength and at most maxLength long.
    /// </summary>
    [Serializable]
    public struct Vector3Range
    {
        public float minLength;
        public float maxLength;

        /// <summary>
        /// The range holding the one length only.
        /// </summary>
        public static Vector3Range OneLength(float length)
        {
            return new Vector3Range { minLength = length, maxLength = length };
        }
    }
}
