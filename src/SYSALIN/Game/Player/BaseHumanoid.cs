using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The humanoid body of a player's character.
    /// </summary>
    public class BaseHumanoid : MonoBehaviour
    {
    }
}
