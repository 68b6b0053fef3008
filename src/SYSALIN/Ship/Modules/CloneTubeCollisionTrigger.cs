/*
 * Tracks which Player-tagged colliders are inside this object's trigger collider, so a clone tube
 * reports itself obstructed while at least one remains. Colliders are added on enter only when
 * tagged Player, and removed on exit whatever their tag. TubeIndex is set through Initialize.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    [RequireComponent(typeof(Collider))]
    public class CloneTubeCollisionTrigger : MonoBehaviour
    {
        public readonly ISet<Collider> playerCollidersObstructing = new HashSet<Collider>();

        public int TubeIndex { get; set; }

        public bool IsObstructed => playerCollidersObstructing.Count > 0;

        public void Initialize(int i)
        {
            TubeIndex = i;
        }

        public void OnTriggerEnter(Collider other)
        {
            if(other.CompareTag(Tags.Player))
            {
                playerCollidersObstructing.Add(other);
            }
        }

        public void OnTriggerExit(Collider other)
        {
            if(playerCollidersObstructing.Contains(other))
            {
                playerCollidersObstructing.Remove(other);
            }
        }
    }
}
