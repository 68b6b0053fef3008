using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.Mutators
{
    /// <summary>
    /// A mutator effect on weapons, a component beside its Mutator: while the mutator is active its
    /// weapon spawn modifiers stand in the session's list that every spawned weapon goes through.
    /// </summary>
    public abstract class MutatorEffectWeapon : MonoBehaviour
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnMutatorActivated()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnMutatorDeactivated()
        {
        }

        /// <summary>
        /// Adds the modifier to the current session's weapon spawn modifiers.
        /// </summary>
        public void ApplySpawnModifier(WeaponSpawnModifier modifier)
        {
            GameSession.Instance?.RegisterWeaponProjectileSpawnModifier(modifier);
        }

        /// <summary>
        /// Takes the modifier out of the current session's weapon spawn modifiers.
        /// </summary>
        public void RemoveSpawnModifier(WeaponSpawnModifier modifier)
        {
            GameSession.Instance?.globalWeaponSpawnModifiers.Remove(modifier);
        }
    }
}
