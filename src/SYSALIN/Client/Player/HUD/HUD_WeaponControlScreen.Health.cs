using System;

namespace SYSALIN.Client.Player.HUD
{
    public partial class HUD_WeaponControlScreen
    {
        /// <summary>
        /// Raised with the old and the new hit points when the active weapon module's hit points
        /// change, and when another module becomes active.
        /// </summary>
        public Action<float, float> weaponHealthStates;

        private float _lastWeaponHP;

        /// <summary>
        /// The active weapon module's full hit points; 0 without an active module.
        /// </summary>
        public float MaxHP => ActiveWeaponModule != null ? ActiveWeaponModule.maxHitPoints : 0f;

        public void LateUpdate()
        {
            var hp = ActiveWeaponModule != null ? ActiveWeaponModule.HitPoints : 0f;
            if (hp == _lastWeaponHP)
            {
                return;
            }
            var oldHP = _lastWeaponHP;
            _lastWeaponHP = hp;
            weaponHealthStates?.Invoke(oldHP, hp);
        }
    }
}
