using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A location of the ship (an airlock, an escape pod, a hangar): a player entering its trigger
    /// is at it until they leave.
    /// </summary>
    public class ShipLocation : MonoBehaviour
    {
        [SerializeField]
        public LocationType LocationType;

        public void OnTriggerEnter(Collider other)
        {
            var player = other != null ? other.GetComponentInParent<Player>() : null;
            if (player != null)
            {
                player.EnterLocation(this);
            }
        }

        public void OnTriggerExit(Collider other)
        {
            var player = other != null ? other.GetComponentInParent<Player>() : null;
            if (player != null)
            {
                player.LeaveLocation(this);
            }
        }
    }
}
