using UnityEngine;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// Per-character helpers: holds the ship space the character belongs to.
    /// </summary>
    public class CharacterUtilities : MonoBehaviour
    {
        public PlayerShip OwnerSpace;
    }
}
