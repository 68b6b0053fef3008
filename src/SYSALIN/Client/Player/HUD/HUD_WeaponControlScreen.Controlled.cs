using Gameplay.CompositeWeapons;

namespace SYSALIN.Client.Player.HUD
{
    public partial class HUD_WeaponControlScreen
    {
        /// <summary>
        /// The guns of the weapon this screen controls.
        /// </summary>
        public class ControlledCompositeWeapons
        {
            /// <summary>
            /// The weapon's beam: its ray projectile; null when it has none.
            /// </summary>
            public WeaponProjectile alphaStreamGun;
        }

        /// <summary>
        /// The guns of the active weapon module; empty when the screen controls none.
        /// </summary>
        public ControlledCompositeWeapons GetControlledCompositeWeapons()
        {
            var weapons = new ControlledCompositeWeapons();
            if (ActiveWeaponModule != null)
            {
                weapons.alphaStreamGun = ActiveWeaponModule.GetComponentInChildren<RayProjectile>(true);
            }

            return weapons;
        }
    }
}
