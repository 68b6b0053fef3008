using System;
using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Flee variant of point movement; modifiers apply once while close by, tracked by
    /// closeBySpeedModifierApplied so they are not stacked.
    /// </summary>
    [Serializable]
    public class ActFleeTarget : ActMoveToPoint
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
    }
}
