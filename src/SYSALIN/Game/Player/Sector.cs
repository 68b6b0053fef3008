using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A part of the scene the local player can stand in, found by its id.
    /// </summary>
    public class Sector : MonoBehaviour
    {
        public int sectorId;
    }
}
