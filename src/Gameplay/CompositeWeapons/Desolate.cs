using SYSALIN.Ship.Object;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Prefabs the game shares across systems, set once at start.
    /// </summary>
    public static class Desolate
    {
        /// <summary>
        /// The build box a composite weapon is delivered in.
        /// </summary>
        public static CompositeWeaponBuildBox WeaponBuildBoxPrefab;
    }
}
