using System.Collections.Generic;
using SYSALIN.Space;

namespace SYSALIN.Client.Combat
{
    /// <summary>
    /// The damage numbers to show on this client: one entry per hit that the local player dealt,
    /// with its target and amount, kept until the display takes them.
    /// </summary>
    public class DamageNumbersManager
    {
        /// <summary>
        /// One damage number: the part that was hit and the damage dealt.
        /// </summary>
        public struct DamageEvent
        {
            public IDamageReceiver Target;
            public float Damage;
        }

        private static DamageNumbersManager singleton;

        public static DamageNumbersManager Singleton => singleton ?? (singleton = new DamageNumbersManager());

        public readonly List<DamageEvent> Events = new List<DamageEvent>();

        public void AddNewDamageEvent(IDamageReceiver target, float damage)
        {
            Events.Add(new DamageEvent { Target = target, Damage = damage });
        }

        /// <summary>
        /// Hands back the numbers gathered so far and starts a new list.
        /// </summary>
        public List<DamageEvent> TakeEvents()
        {
            var taken = new List<DamageEvent>(Events);
            Events.Clear();
            return taken;
        }
    }
}
