using UnityEngine;
using Random = UnityEngine.Random;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    /// <summary>
    /// Obstacle spanning from _position to _position + _width on the bar.
    /// </summary>
    public class CrypticPingPongObstacle : MonoBehaviour
    {
        public float _position;
        public float _width;

        /// <summary>
        /// Hits needed to clear the obstacle. Initialize defaults it to 1.
        /// </summary>
        public int HP;

        public ObstacleType Type;

        public bool IsDeactivated, IsFlipping, IsTeleporting;

        public float LeftEdgePosition => _position;

        /// <summary>
        /// For example, position 0.3 with width 0.1 puts the right edge at 0.4.
        /// </summary>
        public float RightEdgePosition => _position + _width;

        public float Position => _position;

        public float Width => _width;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(ObstacleType obstacleType, float obstaclePosition, float obstacleWidth, int hitPoints = 1, bool flipping = false, bool teleporting = false, bool deActivated = false) {}

        /// <summary>
        /// Virtual so obstacle subtypes can accept different keys.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool CorrectInput(AbilityInputAction inputAction) => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ObstacleHit() => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Flip() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangePosition(float newPosition) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeWidth(float newWidth) {}
    }
}
