/*
 * Moves a cursor of a given width along a bar from 0 to 1 at a signed speed, once per frame. At an
 * edge it bounces back, or, when it falls off edges, it stops and raises CursorFellOff. Initialize
 * sets the position, width and speed and keeps the starting speed in _baseVelocity. Accelerate
 * multiplies the current speed, and IsCollidingObstacle tests whether the cursor overlaps an
 * obstacle's span.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    public class CrypticPingPongCursor : MonoBehaviour
    {
        public float _cursorPosition;
        public float _cursorWidth;
        public float _linearVelocity;
        public float _baseVelocity;
        public bool _fallOffEdges = false;

        public Action CursorFellOff;

        public float CursorPosition => _cursorPosition;
        public float CursorWidth => _cursorWidth;
        public float CursorVelocity => _linearVelocity;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(float cursorPosition, float cursorWidth, float linearVelocity, bool fallingOffEdges = false)
        {
            _cursorPosition = cursorPosition;
            _cursorWidth = cursorWidth;
            _linearVelocity = linearVelocity;
            _baseVelocity = linearVelocity;
            _fallOffEdges = fallingOffEdges;
        }

        /// <summary>
        /// Moves the cursor by its velocity; at an edge it bounces back, or stops there and falls
        /// off when it falls off edges.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            _cursorPosition += _linearVelocity * Time.deltaTime;
            // The cursor is in range only when it fits wholly inside the bar. For example,
            // position 0.95 with width 0.1 ends at 1.05, so it goes on to the clamp.
            if (_cursorPosition >= 0 && _cursorPosition + _cursorWidth <= 1)
                return;

            // The clamp to 0..1-width runs before either branch, so after this frame the cursor
            // lies inside the bar.
            _cursorPosition = Mathf.Clamp(_cursorPosition, 0, 1 - _cursorWidth);
            if (_fallOffEdges)
            {
                _linearVelocity = 0;
                CursorFellOff?.Invoke();
                return;
            }

            ReverseMovementDirection();
        }

        //Return true if it's colliding
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsCollidingObstacle(CrypticPingPongObstacle obstacle)
        {
            // Both comparisons are inclusive, so edges that just touch count as overlap.
            return _cursorPosition <= obstacle.RightEdgePosition && _cursorPosition + _cursorWidth >= obstacle.LeftEdgePosition;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReverseMovementDirection()
        {
            _linearVelocity = -_linearVelocity;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Accelerate(float velocityMultiplier)
        {
            // The sign is kept, so the direction of travel stays the same. For example, 1.1 turns
            // a speed of -0.5 into -0.55.
            _linearVelocity *= velocityMultiplier;
        }
    }
}
