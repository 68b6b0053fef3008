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
    }
}
