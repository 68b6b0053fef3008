using SYSALIN.Space;
using System;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// An NpcAbility that slows down a ship's speed.
    /// Because the target it tied to this ability and not to the parent AI ability or FSM, it can't target others until this one is over.
    /// This means it doesn't target and slowdown others.
    /// </summary>
    [Serializable]
    public class SlowDownTargetAbility : BaseDurationAbility
    {
        /// <summary>
        /// The target being slowed down.
        /// If not set, it'll be the target chosen by the AI.
        /// If set it will be that target that will be affected at all times, coroutines taking place will have to wait until the overriding target is not set anymore.
        /// </summary>
        [NonSerialized]
        public OrbitObject OverridenTarget;
        /// <summary>
        /// The curve aplied to the slowdown that will indefinitely last.
        /// </summary>
        public AnimationCurve SlowDownCurve;
        public OrbitObject Target
        {
            get
            {
                // An overriding target always takes priority over the AI's current target.
                return OverridenTarget ?? ai.CurrentTargetObject;
            }
        }
        public Vector3 snapshotTargetVelocity;
        /// <inheritdoc cref="BaseDurationAbility.OnAbilityActivated"/>
        public override void OnAbilityActivated()
        {
            base.OnAbilityActivated();
            if(Target)
                snapshotTargetVelocity = Vector3.zero;
        }
        /// <inheritdoc cref="BaseDurationAbility.OnTicked"/>
        public override void OnTicked()
        {
            if(Target)
            {
                // The curve is evaluated at game seconds since activation, for example 2.5 seconds
                // after activation reads the curve at 2.5.
                Target.forcedVelocityScale.Value = SlowDownCurve.Evaluate((float)(GameTimeManager.ActiveTime - ai.GameTimeAbilityActivated));
            }
        }
    }
}
