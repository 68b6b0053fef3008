using Gameplay.CompositeWeapons;

namespace SYSALIN.Client.Player.HUD
{
    public partial class HUD_WeaponControlScreen
    {
        /// <summary>
        /// The weapon of the module this screen controls; null when it controls none.
        /// </summary>
        public CompositeWeapon GetFacingCompositeWeapon()
        {
            return ActiveWeaponModule != null ? ActiveWeaponModule.CompositeWeapon : null;
        }
    }
}
