/*
 * Roam order limited to an area around a center point.
 */
using System.Runtime.CompilerServices;
using UnityEngine;


namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public class CommandRoamAroundPosition : CommandRoam
    {
        public bool OverridePreviousValues;
        public Vector3 AreaCenter;
        public float MaxDistance;
        
        
        /// <summary>
        /// The defaults give no override, a center at the origin and a maximum distance of 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandRoamAroundPosition(
            bool overridePrevious = false,
            Vector3 areaCenter = default,
            float maxDistance = 0.0f)
        {
            OverridePreviousValues = overridePrevious;
            AreaCenter = areaCenter;
            MaxDistance = maxDistance;
        }
    }
}
