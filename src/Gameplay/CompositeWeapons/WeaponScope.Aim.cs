using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// The scope's animator, the module it serves and its aim-assist search.
    /// </summary>
    public partial class WeaponScope
    {
        public Animator Animator;

        private AimAssistSearch aimAssist;

        public CompositeWeaponModule SourceModule => WeaponBase;

        public AimAssistSearch AimAssist => aimAssist ??= new AimAssistSearch(transform);

        /// <summary>
        /// Where the aim assist points: the weapon's assisted point, or straight ahead when there
        /// is none.
        /// </summary>
        public Vector3 AimAssistTargetPosition
        {
            get
            {
                var weapon = CompositeWeapon;
                if (weapon != null && weapon.HasAimAssistLocation)
                    return weapon.AimAssistLocation;

                return transform.position + transform.forward * AimAssist.MaxRange;
            }
        }
    }
}
