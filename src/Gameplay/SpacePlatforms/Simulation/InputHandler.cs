using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Takes the player's input for its character; while setID is off (during a platform's simulation step) the input is not tied to the character.
    /// </summary>
    public class InputHandler : MonoBehaviour
    {
        /// <summary>
        /// True while the input is tied to this character.
        /// </summary>
        public bool setID = true;
    }
}
