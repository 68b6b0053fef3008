/*
 * Publishes this trigger's occlusion zone on the zone-changed event whenever a collider tagged
 * Player enters it; the tag is the only check made.
 */
using SYSALIN.Game;
using SYSALIN.Ship;
using UnityEngine;

namespace SYSALIN.Graphics
{
    public class LocalPlayerOcclusionTrigger : MonoBehaviour
    {
        public OcclusionZoneType occlusionZoneType;

        // Publish the zone change when a player body enters the trigger
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                EventController.LocalPlayerShipZoneChanged.Publish(occlusionZoneType);
            }
        }
    }
}
