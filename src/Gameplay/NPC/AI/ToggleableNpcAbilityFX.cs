using Gameplay.Tags;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace Gameplay.NPC.AI
{
    public class ToggleableNpcAbilityFX<T> : NpcAbilityFX<T> where T : BaseToggleableAbility
    {
        public UnityEvent<T> OnAbilityCastStart;
        public UnityEvent<T> OnAbilityCastEnd;
        /// <summary>
        /// The former name keeps event bindings already serialised under the old channel name.
        /// </summary>
        [FormerlySerializedAs("OnAbilityChannelStart")]
        public UnityEvent<T> OnAbilityStarted;
        [FormerlySerializedAs("OnAbilityChannelEnd")]
        public UnityEvent<T> OnAbilityEnded;
        public override void SubscribeToAbility()
        {
            // Both cast handlers are attached to the same npcEvent, so start and end fire together
            // on each event.
            Ability.npcEvent += AbilityCastStart;
            Ability.npcEvent += AbilityCastEnd;
            Ability.OnAbilityActivated += AbilityStart;
            Ability.OnAbilityDeactivated += AbilityEnd;

        }

        public override void UnsubscribeToAbility()
        {
            Ability.npcEvent -= AbilityCastStart;
            Ability.npcEvent -= AbilityCastEnd;
            Ability.OnAbilityActivated -= AbilityStart;
            Ability.OnAbilityDeactivated -= AbilityEnd;
        }
        public virtual void AbilityCastStart(BaseToggleableAbility ability)
        {
            OnAbilityCastStart.Invoke((T)ability);
        }
        public virtual void AbilityCastEnd(BaseToggleableAbility ability)
        {
            OnAbilityCastEnd.Invoke((T)ability);
        }
        public virtual void AbilityStart(BaseToggleableAbility ability)
        {
            OnAbilityStarted.Invoke((T)ability);
        }
        public virtual void AbilityEnd(BaseToggleableAbility ability)
        {
            OnAbilityEnded.Invoke((T)ability);
        }
    }
}
