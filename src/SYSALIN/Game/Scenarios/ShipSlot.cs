using UnityEngine;

namespace SYSALIN.Space.Worlds
{
    /// <summary>
    /// One part slot of a ship: the part's object, its health and whether it belongs to the shield.
    /// </summary>
    public class ShipSlot
    {
        public GameObject Root;
        public int Health;
        public bool IsShieldPart;
    }
}
