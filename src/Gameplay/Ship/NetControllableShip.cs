using UnityEngine;

namespace Gameplay.Ship
{
    /// <summary>
    /// Marks whether a networked ship is flown by a player (its engine applies forces) or by
    /// its owner elsewhere.
    /// </summary>
    public class NetControllableShip : MonoBehaviour
    {
        public bool playerControlled;
    }
}
