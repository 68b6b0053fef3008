using UnityEngine;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// The ship's thrust per direction: slots 0-7 are the input directions (forward, back,
    /// strafe right, strafe left, up, down, turn right, turn left) and slots 8-15 the same
    /// directions by speed, 8 higher. A named direction gives the larger of its two slots.
    /// </summary>
    public class ShipThrustValues
    {
        /// <summary>
        /// Number of slots: 8 input directions and 8 speed directions.
        /// </summary>
        public const int Count = 16;

        private readonly float[] values = new float[Count];

        public float this[int index]
        {
            get => values[index];
            set => values[index] = value;
        }

        public float Forward => Direction(0);
        public float Back => Direction(1);
        public float StrafeRight => Direction(2);
        public float StrafeLeft => Direction(3);
        public float Up => Direction(4);
        public float Down => Direction(5);
        public float TurnRight => Direction(6);
        public float TurnLeft => Direction(7);

        private float Direction(int inputIndex)
        {
            return Mathf.Max(values[inputIndex], values[inputIndex + 8]);
        }
    }
}
