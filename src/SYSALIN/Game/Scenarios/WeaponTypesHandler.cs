using System;
using ResourceAssets;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// The kinds of weapon the game hands out, with the prefab each kind is delivered in.
    /// </summary>
    public class WeaponTypesHandler
    {
        /// <summary>
        /// One kind of weapon: the prefab of the build box it comes in.
        /// </summary>
        [Serializable]
        public class WeaponType
        {
            public GUIDUnion buildBoxPrefab;
        }

        public static WeaponTypesHandler Instance { get; set; } = new WeaponTypesHandler();

        /// <summary>
        /// The composite weapons, built from a build box.
        /// </summary>
        public WeaponType Weapon = new WeaponType();
    }
}
