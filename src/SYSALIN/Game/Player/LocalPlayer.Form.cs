using System;
using Opsive.UltimateCharacterController.Character;

namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        /// <summary>
        /// The player's current character form, through which its abilities are stopped.
        /// </summary>
        public LocalPlayerForm LocalPlayerForm => new LocalPlayerForm(GetComponent<UltimateCharacterLocomotion>());
    }

    /// <summary>
    /// The local player's character form and the activator of its abilities.
    /// </summary>
    public class LocalPlayerForm
    {
        public readonly LocalPlayerFormActivator AbilityActivator;

        public LocalPlayerForm(UltimateCharacterLocomotion locomotion)
        {
            AbilityActivator = new LocalPlayerFormActivator(locomotion);
        }
    }

    /// <summary>
    /// Stops the form's active abilities by type.
    /// </summary>
    public class LocalPlayerFormActivator
    {
        public readonly UltimateCharacterLocomotion Locomotion;

        public LocalPlayerFormActivator(UltimateCharacterLocomotion locomotion)
        {
            Locomotion = locomotion;
        }

        public void ForceStopAbility(Type abilityType)
        {
            if (Locomotion == null)
                return;
            foreach (var ability in Locomotion.ActiveAbilities)
            {
                if (abilityType.IsInstanceOfType(ability))
                    Locomotion.TryStopAbility(ability, true);
            }
        }
    }
}
