using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// How the ship's point defense fares in each jump phase: the share of the ship's watch range
    /// its countermeasures cover, how fast projectiles and torpedoes come at it, how long a struck
    /// projectile takes to break up, and how long a burst lasts.
    /// </summary>
    public partial class VoidJumpSystem
    {
        [SerializeField] public float counterMeasureRange = 1f;
        [SerializeField] public float counterMeasureProjectileSpeed = 1f;
        [SerializeField] public float counterMeasureTorpedoSpeed = 1f;
        [SerializeField] public float counterMeasureDestructionDelay;
        [SerializeField] public float kpdBurstMultiplier = 1f;

        /// <summary>
        /// The jump's phase now: its active state.
        /// </summary>
        public VoidJumpState State => activeState;

        public float GetCounterMeasureRange() => counterMeasureRange;

        public float GetCounterMeasureProjectileSpeed() => counterMeasureProjectileSpeed;

        public float GetCounterMeasureTorpedoSpeed() => counterMeasureTorpedoSpeed;

        /// <summary>
        /// Seconds between a point-defense strike and the struck projectile's destruction.
        /// </summary>
        public float GetCounterMeasureDestructionDelay() => counterMeasureDestructionDelay;

        public float GetKpdBurstMultiplier() => kpdBurstMultiplier;
    }
}
