using System.Collections.Generic;
using SYSALIN.Space;

namespace SYSALIN.Client.Combat
{
    /// <summary>
    /// Collects the hits each object takes, source and damage, on every client, in the order they
    /// land, for whoever reads them next (hit feedback, kill credit).
    /// </summary>
    public class DiveHitManager
    {
        /// <summary>
        /// One hit: who dealt it and how much.
        /// </summary>
        public struct DiveHitEvent
        {
            public OrbitObject Source;
            public float Damage;
        }

        private static DiveHitManager singleton;

        public static DiveHitManager Singleton => singleton ?? (singleton = new DiveHitManager());

        public readonly List<DiveHitEvent> Events = new List<DiveHitEvent>();

        public void AddNewDiveHitEvent(OrbitObject source, float damage)
        {
            Events.Add(new DiveHitEvent { Source = source, Damage = damage });
        }

        /// <summary>
        /// Hands back the hits gathered so far and starts a new list.
        /// </summary>
        public List<DiveHitEvent> TakeEvents()
        {
            var taken = new List<DiveHitEvent>(Events);
            Events.Clear();
            return taken;
        }
    }
}
