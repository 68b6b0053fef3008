/*
 * Receives the collisions and trigger entries that ISimulatedBody passes on from its simulated
 * copy.
 */
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    public interface ISimulatedCollisionListener
    {
        public void OnSimulatedCollisionEnter(Collision collision);
        public void OnSimulatedTriggerEnter(Collider collider);
    }
}
