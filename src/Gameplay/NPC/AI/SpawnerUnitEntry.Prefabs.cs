/*
 * Builds a new list of spawn references on every read. For the Group spawn type it holds the
 * reference of each group entry, in order; otherwise it holds the entry's single reference.
 */
using System.Collections.Generic;
using ResourceAssets;

namespace Gameplay.NPC.AI
{
    public partial class SpawnerUnitEntry
    {
        /// <summary>
        /// The objects this entry spawns: its prefab, or each object of its group.
        /// </summary>
        public List<CloneStarObjectRef> TargetPrefabs
        {
            get
            {
                var prefabs = new List<CloneStarObjectRef>();
                if (SpawnType == SpawnerUnitSpawnType.Group)
                {
                    // A missing group or entry list yields an empty list rather than an exception,
                    // and so does a non-group entry that has no reference.
                    if (Group != null && Group.ObjectEntries != null)
                    {
                        foreach (SpawnerEntry entry in Group.ObjectEntries)
                        {
                            prefabs.Add(entry.ObjectRef);
                        }
                    }
                }
                else if (ObjectRef != null)
                {
                    prefabs.Add(ObjectRef);
                }
                return prefabs;
            }
        }
    }
}
