/*
 * Relays a passive NPC ability's activation and deactivation to UnityEvents. Subscribing and
 * unsubscribing go through Ability, which the base class points at each collected ability in turn.
 * The handlers cast the BaseNpcAbility argument back to T for the listeners.
 */
using Gameplay.Tags;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.NPC.AI
{
    public class PassiveNpcAbilityFX<T> : NpcAbilityFX<T> where T : BasePassiveAbility
    {
        public UnityEvent<T> OnAbilityActivated;
        public UnityEvent<T> OnAbilityDeactivated;
        public override void SubscribeToAbility()
        {
            Ability.AbilityActivated += AbilityActivated;
            Ability.AbilityDeactivated += AbilityDeactivated;
        }

        public override void UnsubscribeToAbility()
        {
            Ability.AbilityActivated -= AbilityActivated;
            Ability.AbilityDeactivated -= AbilityDeactivated;
        }
        public void AbilityActivated(BaseNpcAbility ability)
        {
            OnAbilityActivated.Invoke((T)ability);
        }
        public void AbilityDeactivated(BaseNpcAbility ability)
        {
            OnAbilityDeactivated.Invoke((T)ability);
        }
    }
}
