using System;
using System.Runtime.CompilerServices;

namespace Gameplay.NPC.AI
{
    public abstract partial class BaseToggleableAbility
    {
        /// <summary>
        /// Raised with the ability once its cooldown has run out, when it can be used again.
        /// </summary>
        public Action<BaseToggleableAbility> npcEvent;

        /// <summary>
        /// Whether the cooldown was running at the last passive tick.
        /// </summary>
        [NonSerialized]
        public bool wasOnCooldown;

        /// <summary>
        /// When (AI clock, ms) the cast began and when the ability started; the cast lasts
        /// CastTime, then the ability runs ActiveLengthMs and ends.
        /// </summary>
        [NonSerialized]
        public int castStartedAtMs;

        [NonSerialized]
        public int startedAtMs;

        /// <summary>
        /// How long the started ability stays active: a single tick unless it channels.
        /// </summary>
        public virtual int ActiveLengthMs => 0;

        /// <summary>
        /// Besides the base update, watches the cooldown: the tick that first finds it over raises
        /// npcEvent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PassiveTick()
        {
            base.PassiveTick();
            bool onCooldown = IsOnCooldown;
            if (wasOnCooldown && !onCooldown)
            {
                npcEvent?.Invoke(this);
            }
            wasOnCooldown = onCooldown;
        }
    }
}
