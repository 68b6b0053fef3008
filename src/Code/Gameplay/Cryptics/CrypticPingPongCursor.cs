using System;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    /// <summary>
    /// Position, width and velocity of the bouncing cursor, in bar units.
    /// </summary>
    public class CrypticPingPongCursor : MonoBehaviour
    {
        public float _cursorPosition;
        public float _cursorWidth;
        public float _linearVelocity;
        public float _baseVelocity;
        /// <summary>
        /// When true, reaching an edge raises CursorFellOff instead of bouncing.
        /// </summary>
        public bool _fallOffEdges = false;

        public Action CursorFellOff;

        public float CursorPosition => _cursorPosition;
        public float CursorWidth => _cursorWidth;
        public float CursorVelocity => _linearVelocity;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(float cursorPosition, float cursorWidth, float linearVelocity, bool fallingOffEdges = false) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update() {}

        //Return true if it's colliding
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsCollidingObstacle(CrypticPingPongObstacle obstacle) => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReverseMovementDirection() {}

        /// <summary>
        /// Scales the current velocity by the given multiplier.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Accelerate(float velocityMultiplier) { }
    }
}
