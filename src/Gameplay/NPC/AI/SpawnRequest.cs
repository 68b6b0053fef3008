using ResourceAssets;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// One unit to spawn over the network: what, where, for which team and level, and the
    /// entry it comes from.
    /// </summary>
    public struct SpawnRequest
    {
        public int SpawnedUnit;
        public CloneStarObjectRef Prefab;
        public Vector3 Position;
        public int Team;
        public int Level;
        public int SpawnId;
        public CompactRotation Rotation;
        public byte LocalEntryIndex;
    }
}
