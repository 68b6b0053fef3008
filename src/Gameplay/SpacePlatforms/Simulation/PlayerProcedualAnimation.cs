using UnityEngine;

namespace SYSALIN.Game.Player.Animation
{
    /// <summary>
    /// Procedural animation of the player's body, switched off while the player floats without gravity.
    /// </summary>
    public class PlayerProcedualAnimation : MonoBehaviour
    {
    }
}
