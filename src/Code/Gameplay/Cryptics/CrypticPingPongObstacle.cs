/*
 * Holds one obstacle's state on the bar: its left edge, width, type, hit points, and flags for
 * deactivated, flipping and teleporting. The game reads the edges to test collision with the
 * cursor, asks CorrectInput whether a key matches the type, and calls ObstacleHit to take a hit
 * point. The HUD reads the same fields to draw the obstacle.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    public class CrypticPingPongObstacle : MonoBehaviour
    {
        public float _position;
        public float _width;

        public int HP;

        public ObstacleType Type;

        /// <summary>
        /// IsDeactivated marks a cleared obstacle that stays in the game's list. IsFlipping makes a
        /// hit the obstacle survives swap its type. IsTeleporting lets the game move the obstacle
        /// after a hit it survives.
        /// </summary>
        public bool IsDeactivated, IsFlipping, IsTeleporting;

        public float LeftEdgePosition => _position;

        public float RightEdgePosition => _position + _width;

        public float Position => _position;

        public float Width => _width;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(ObstacleType obstacleType, float obstaclePosition, float obstacleWidth, int hitPoints = 1, bool flipping = false, bool teleporting = false, bool deActivated = false)
        {
            Type = obstacleType;
            _position = obstaclePosition;
            _width = obstacleWidth;
            HP = hitPoints;
            IsFlipping = flipping;
            IsTeleporting = teleporting;
            IsDeactivated = deActivated;
        }

        /// <summary>
        /// Virtual so obstacle subtypes can accept different keys. A W obstacle takes Up, an S
        /// obstacle Down.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool CorrectInput(AbilityInputAction inputAction)
        {
            return inputAction == (Type == ObstacleType.W ? AbilityInputAction.Up : AbilityInputAction.Down);
        }

        /// <summary>
        /// Takes one hit point and returns whether the obstacle is cleared; a flipping obstacle that
        /// survives the hit flips.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ObstacleHit()
        {
            HP--;
            // The test is <= 0, so an obstacle given 0 or fewer hit points also clears on its
            // first hit.
            if (HP <= 0)
            {
                IsDeactivated = true;
                return true;
            }

            if (IsFlipping)
                Flip();
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Flip()
        {
            // W becomes S and any other type becomes W, so the next hit needs the other key.
            Type = Type == ObstacleType.W ? ObstacleType.S : ObstacleType.W;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangePosition(float newPosition)
        {
            // Only the left edge moves; the width stays the same.
            _position = newPosition;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeWidth(float newWidth)
        {
            _width = newWidth;
        }
    }
}
