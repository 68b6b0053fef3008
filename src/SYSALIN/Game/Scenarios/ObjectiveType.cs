/*
 * Maps an objective type onto the mood of an objective's asset.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    [System.Serializable]
    public enum ObjectiveType
    {
        Primary,
        Secondary,
        ACHIEVE_ON_ALL,
        ACHIEVE_ON_ANY
    }

    public static class ObjectiveTypeExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsValid(this ObjectiveType objectiveType, Objective objective)
        {
            // Primary needs the Primary mood, and every other type, including ACHIEVE_ON_ALL and
            // ACHIEVE_ON_ANY, needs Secondary. A null asset gives false.
            return objective.Asset != null && objective.Asset.ObjectiveMood == (objectiveType is ObjectiveType.Primary ? ObjectiveMood.Primary : ObjectiveMood.Secondary);
        }
    }
}
