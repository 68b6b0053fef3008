using System;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class BehSpawnReinforcements
    {
        /// <summary>
        /// Raised with each reinforcement summoned and where it arrives.
        /// </summary>
        public event Action<OrbitObject, BehSpawnData> BehRepSpawned;

        private void RaiseRepSpawned(OrbitObject unit, Vector3 arrivalSpot, Quaternion rotation)
        {
            BehRepSpawned?.Invoke(unit, new BehSpawnData { ArrivalSpot = arrivalSpot, SpawnRotation = rotation, Identifier = Identifier });
        }
    }

    /// <summary>
    /// One reinforcement spawn: where the unit arrives, how it faces, and the tag it carries.
    /// </summary>
    public class BehSpawnData
    {
        public Vector3 ArrivalSpot;
        public Quaternion SpawnRotation;
        public ResourceAssets.ScriptableObjectRef Identifier;
    }
}
