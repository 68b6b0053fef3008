using System;
using System.Collections.Generic;
using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Flee variant of point movement; modifiers apply once while close by, tracked by
    /// closeBySpeedModifierApplied so they are not stacked.
    /// </summary>
    [Serializable]
    public partial class ActFleeTarget : ActMoveToPoint
    {
        public const float FLEE_POINT_DISTANCE_MULTIPLIER = 750f;

        [NonSerialized]
        public OrbitObject   Target;
        public bool          closeBySpeedModifierApplied;
        public List<StatMod> ModifiersWhenCloseBy;
        public float         CloseByDistance;
        public float         MaximumFleeDistance;
        public bool          HasLimitedDuration;
        public int           MaximumFleeTime;
        public int           ActivationTime;

        /// <summary>
        /// Whether the flee time still gets a random spread of its own.
        /// </summary>
        public bool hasJitter = true;

        /// <summary>
        /// Seconds the flight lasts from when it is set (ActivationTime); 0 for no limit. Kept as
        /// HasLimitedDuration and MaximumFleeTime (milliseconds).
        /// </summary>
        public float duration
        {
            get => HasLimitedDuration ? MaximumFleeTime / 1000f : 0f;
            set
            {
                HasLimitedDuration = value > 0f;
                MaximumFleeTime = HasLimitedDuration ? Mathf.RoundToInt(value * 1000f) : 0;
                ActivationTime = PhotonNetwork.ServerTimestamp;
            }
        }

        /// <summary>
        /// True once a limited flight has lasted MaximumFleeTime since ActivationTime, or once the
        /// NPC is maxDistanceToKeepFromTarget from the target.
        /// </summary>
        public override bool IsDone()
        {
            return HasLimitedDuration && PhotonNetwork.ServerTimestamp - ActivationTime >= MaximumFleeTime
                || Target != null && Vector3.Distance(CurrentPosition, Target.transform.position) >= maxDistanceToKeepFromTarget;
        }

        /// <summary>
        /// The distance band the NPC keeps from the target: within the lower one the close-by
        /// modifiers apply, beyond the upper one it stops fleeing.
        /// </summary>
        public float minDistanceToKeepFromTarget
        {
            get => CloseByDistance;
            set => CloseByDistance = value;
        }

        public float maxDistanceToKeepFromTarget
        {
            get => MaximumFleeDistance;
            set => MaximumFleeDistance = value;
        }

        /// <summary>
        /// A change the NPC gets while within MaxDistance of the target: DistanceModifier, plus
        /// ModifierPerMeter for each metre closer.
        /// </summary>
        [Serializable]
        public struct CloseToTargetModifier
        {
            public float MaxDistance;
            public float DistanceModifier;
            public float ModifierPerMeter;
        }

        [NonSerialized]
        public List<CloseToTargetModifier> modifiersWhenCloseToTarget = new List<CloseToTargetModifier>();

        public void ResetModifiersWhenCloseToTarget()
        {
            modifiersWhenCloseToTarget.Clear();
        }

        public void AddModifierWhenCloseToTarget(float maxDistance, float distanceModifier, float modifierPerMeter)
        {
            modifiersWhenCloseToTarget.Add(new CloseToTargetModifier
            {
                MaxDistance = maxDistance,
                DistanceModifier = distanceModifier,
                ModifierPerMeter = modifierPerMeter
            });
        }
    }
}
