/*
 * Keeps a static list of the turrets the reticle follows. Subscribing ignores nulls and repeats,
 * so each turret appears at most once.
 */
using System.Collections.Generic;
using SYSALIN.Ship.Modules;

namespace UI
{
    /// <summary>
    /// The aiming reticle: the turrets it follows.
    /// </summary>
    public static class ReticleUI
    {
        public static readonly List<TurretModule> Subscribed = new List<TurretModule>();

        public static void Subscribe(TurretModule turret)
        {
            if (turret != null && !Subscribed.Contains(turret))
                Subscribed.Add(turret);
        }

        public static void Unsubscribe(TurretModule turret)
        {
            // Removing a turret that is not listed does nothing.
            Subscribed.Remove(turret);
        }
    }
}
