using System.Collections.Generic;
using ResourceAssets;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class SpawnerProfile
    {
        /// <summary>
        /// The tag given to the profile's units (the profile data's Identifier).
        /// </summary>
        public ScriptableObjectRef Identifier => ProfileData?.Identifier;

        /// <summary>
        /// The range of target intensity: from the initial to the maximum target intensity.
        /// </summary>
        public Vector2Int MaxIntensity => ProfileData != null
            ? new Vector2Int(ProfileData.InitialTargetIntensity, ProfileData.MaxTargetIntensity)
            : Vector2Int.zero;

        /// <summary>
        /// The units the profile may spawn.
        /// </summary>
        public List<SpawnerUnitEntry> spawnableUnitEntries => ProfileData?.PossibleUnitsToSpawn;

        /// <summary>
        /// A reference to this profile by its own id, used as a resource key.
        /// </summary>
        public ScriptableObjectRef id => new ScriptableObjectRef(this);
    }
}
