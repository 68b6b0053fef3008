/*
 * Keeps one global table of which target each weapon module is paired with, shared by all callers.
 */
using System.Collections.Generic;
using SYSALIN.Space;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Which object each weapon module is paired (locked) to.
    /// </summary>
    public static class ModuleObjectPairingManager
    {
        public static readonly Dictionary<CellModule, OrbitObject> WeaponPairings = new Dictionary<CellModule, OrbitObject>();

        public static void PairWeapon(CellModule weapon, OrbitObject target)
        {
            // A null weapon is ignored. Pairing a weapon again replaces its old target, and a null
            // target is stored as given.
            if (weapon != null)
                WeaponPairings[weapon] = target;
        }

        public static void RemoveWeaponPairings(CellModule weapon)
        {
            if (weapon != null)
                WeaponPairings.Remove(weapon);
        }
    }
}
