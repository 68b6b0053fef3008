/*
 * Scout order around either a moving object or a fixed world point, within the band from MinRange
 * to MaxRange.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using UnityEngine;


namespace Gameplay.NPC.AI
{
    public class CommandScoutAroundTarget : BaseCommand
    {
        public OrbitObject TargetObject;
        public Vector3 FallbackTargetPoint;

        public float MinRange;
        public float MaxRange;


        /// <summary>
        /// Leaves all fields at their defaults: no object, a zero point and ranges of 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandScoutAroundTarget() { }

        /// <summary>
        /// Object form: FallbackTargetPoint is reset to the zero vector.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandScoutAroundTarget(
            OrbitObject targetObject,
            float minRange, 
            float maxRange)
        {
            TargetObject = targetObject;
            FallbackTargetPoint = default;
            MinRange = minRange;
            MaxRange = maxRange;
        }

        /// <summary>
        /// Point form: TargetObject is null, so the fallback point is the only target.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandScoutAroundTarget(
            Vector3 wsPoint,
            float minRange,
            float maxRange)
        {
            TargetObject = default;
            FallbackTargetPoint = wsPoint;
            MinRange = minRange;
            MaxRange = maxRange;
        }
    }
}
