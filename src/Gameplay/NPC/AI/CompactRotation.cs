using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A rotation sent as three whole Euler angles in degrees.
    /// </summary>
    public struct CompactRotation
    {
        public short X;
        public short Y;
        public short Z;

        public CompactRotation(int x, int y, int z)
        {
            X = (short)(x % 360);
            Y = (short)(y % 360);
            Z = (short)(z % 360);
        }

        /// <summary>
        /// The rotation these angles stand for.
        /// </summary>
        public Quaternion ToQuaternion() => Quaternion.Euler(X, Y, Z);
    }
}
