using UnityEngine;

namespace SYSALIN.Game.Player.Animation
{
    /// <summary>
    /// Animates the player's body from the positions it has moved through.
    /// </summary>
    public class PlayerAnimationController : MonoBehaviour
    {
        /// <summary>
        /// How many past positions are kept.
        /// </summary>
        public const int MAXLASTPOS = 8;

        public Vector3[] lastCharacterPositions = new Vector3[MAXLASTPOS];

        /// <summary>
        /// The cached direction into the character's space; none until worked out again.
        /// </summary>
        public Vector3? _inverseTransformDirection;
    }
}
