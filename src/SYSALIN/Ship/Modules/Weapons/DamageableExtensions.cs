/*
 * Lets code look up components through a damage receiver: a receiver that is a Unity Component is
 * searched on its own object or its parents, and any other receiver gives default.
 */
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Modules.Weapons
{
    /// <summary>
    /// Looks on a damage receiver's object, as components do.
    /// </summary>
    public static class DamageableExtensions
    {
        public static T GetComponent<T>(this IDamageReceiver receiver)
        {
            return receiver is Component component ? component.GetComponent<T>() : default;
        }

        public static T GetComponentInParent<T>(this IDamageReceiver receiver)
        {
            // Unity's GetComponentInParent checks the receiver's own object first, then climbs its
            // parents.
            return receiver is Component component ? component.GetComponentInParent<T>() : default;
        }
    }
}
