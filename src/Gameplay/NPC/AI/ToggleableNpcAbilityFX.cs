/*
 * Relays the four phases of a toggleable NPC ability (cast start, cast end, start and end) to
 * UnityEvents typed to the concrete ability. Subscription runs through the base class, which binds
 * each collected ability in Initialize and unbinds each one in OnDestroy. The handlers cast the
 * BaseToggleableAbility argument back to T.
 */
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
        /// FormerlySerializedAs keeps inspector wiring that was saved under the old channel names.
        /// </summary>
        [FormerlySerializedAs("OnAbilityChannelStart")]
        public UnityEvent<T> OnAbilityStarted;
        [FormerlySerializedAs("OnAbilityChannelEnd")]
        public UnityEvent<T> OnAbilityEnded;
        public override void SubscribeToAbility()
        {
            Ability.OnAbilityCastStart += AbilityCastStart;
            Ability.OnAbilityCastEnd += AbilityCastEnd;
            Ability.OnAbilityStart += AbilityStart;
            Ability.OnAbilityEnd += AbilityEnd;

        }

        public override void UnsubscribeToAbility()
        {
            Ability.OnAbilityCastStart -= AbilityCastStart;
            Ability.OnAbilityCastEnd -= AbilityCastEnd;
            Ability.OnAbilityStart -= AbilityStart;
            Ability.OnAbilityEnd -= AbilityEnd;
        }
        /// <summary>
        /// Virtual so subclasses can react to a phase; an override that skips the base call stops
        /// the UnityEvent from firing.
        /// </summary>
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
