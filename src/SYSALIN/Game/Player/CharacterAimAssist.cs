using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Aim assist of the player's character: the target it pulls toward, if any.
    /// </summary>
    public class CharacterAimAssist : MonoBehaviour
    {
        public Transform Target;
    }
}
